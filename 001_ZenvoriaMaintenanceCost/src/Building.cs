/*
 * Maps one row of the BG_BYGG table to a LINQ to SQL entity and reports each edit to change
 * tracking and to any other listener. Every column property has a setter that compares the new
 * value with the stored one. Only when they differ does it raise PropertyChanging, assign the
 * field and raise PropertyChanged. Four EntitySet collections hold the child rows whose BuildingID
 * matches this row's ID. The constructor wires those collections to attach and detach callbacks,
 * which set or clear each child's Building back-reference as children are added or removed.
 */
namespace Zenvoria.MaintenanceCost {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	/// <summary>
	/// LINQ to SQL reads this attribute to bind the class to the BG_BYGG table. Each
	/// ColumnAttribute below names the column, the backing field it fills directly (Storage) and
	/// the database type used when SQL is generated.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="BG_BYGG")]
	public class Building : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single static instance is reused for every PropertyChanging event this class raises.
		/// Its property name is empty, so a listener cannot tell from the event which property is
		/// about to change. It only learns that the entity is about to become dirty.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Nullable<int> _Bg_alder;
		
		private string _Bg_Ansvarlig;
		
		private System.Nullable<int> _Bg_AntallHoder;
		
		private System.Nullable<int> _Bg_BerType;
		
		private string _Bg_Beskr;
		
		private System.Nullable<int> _Bg_BTAutelatt;
		
		private System.Nullable<System.DateTime> _Bg_endret;
		
		private string _Bg_endretav;
		
		private System.Nullable<double> _Bg_Faktor1;
		
		private System.Nullable<double> _Bg_Faktor2;
		
		private System.Nullable<double> _Bg_Faktor3;
		
		private string _Bg_Genforut;
		
		private string _Bg_genforutFDV;
		
		private System.Nullable<int> _Bg_HighExist;
		
		/// <summary>
		/// This is a plain int, unlike most fields here, so it is 0 rather than null until a value
		/// is loaded or assigned. It backs the primary key.
		/// </summary>
		private int _Bg_ID;
		
		private System.Nullable<double> _Bg_InnTemp;
		
		private string _Bg_InternKomm;
		
		private System.Nullable<int> _Bg_KalkPr;
		
		private string _Bg_KostPrHodeBeskrivelse;
		
		private System.Nullable<double> _Bg_kwtHoyFaktor;
		
		private System.Nullable<double> _Bg_kwtLavFaktor;
		
		private System.Nullable<double> _Bg_kwtNormFaktor;
		
		private System.Nullable<int> _Bg_LowExist;
		
		private System.Nullable<int> _Bg_NormExist;
		
		private string _Bg_NS3457_3;
		
		private System.Nullable<int> _Bg_old;
		
		private System.Nullable<System.DateTime> _Bg_opprettet;
		
		private string _Bg_opprettetav;
		
		/// <summary>
		/// This holds the byte content of the bg_Skisse column. It stays null until a value is
		/// loaded or assigned.
		/// </summary>
		private global::System.Data.Linq.Binary _Bg_Skisse;
		
		private System.Nullable<int> _Bg_timeriBruk;
		
		private System.Nullable<double> _Bg_UteTemp;
		
		private System.Nullable<int> _Bg_Utforming;
		
		private System.Nullable<int> _Nychknr;
		
		/// <summary>
		/// The field name does not match its column: the GrossArea property maps it to bg_bta.
		/// </summary>
		private System.Nullable<int> _GrossArea;
		
		/// <summary>
		/// The four EntitySet fields are created once in the constructor and are never replaced
		/// afterwards. The association setters only change what the sets contain, so these
		/// references are never null after construction.
		/// </summary>
		private EntitySet<BuildingDetail> _BuildingDetails;
		
		private EntitySet<AreaCost> _AreaCostsInternal;
		
		private EntitySet<AccountCost> _Costs;
		
		private EntitySet<CapitalCost> _CapitalCosts;

        /// <summary>
        /// Each child collection is built with an attach callback and a detach callback. Adding an
        /// item to a set therefore runs the matching attach_ method, and removing one runs detach_.
        /// Without these callbacks, a child added to a set would keep a stale or null Building
        /// reference.
        /// </summary>
        public Building() {
			this._BuildingDetails = new EntitySet<BuildingDetail>(new Action<BuildingDetail>(this.attach_BuildingDetails), new Action<BuildingDetail>(this.detach_BuildingDetails));
			this._AreaCostsInternal = new EntitySet<AreaCost>(new Action<AreaCost>(this.attach_AreaCostsInternal), new Action<AreaCost>(this.detach_AreaCostsInternal));
			this._Costs = new EntitySet<AccountCost>(new Action<AccountCost>(this.attach_Costs), new Action<AccountCost>(this.detach_Costs));
			this._CapitalCosts = new EntitySet<CapitalCost>(new Action<CapitalCost>(this.attach_CapitalCosts), new Action<CapitalCost>(this.detach_CapitalCosts));
		}
		
		/// <summary>
		/// The setter pattern repeated below uses lifted nullable comparison: null equals null, and
		/// null differs from any number. Example: setting Age from null to 5 raises both events,
		/// but setting 5 again raises none. PropertyChanging is raised before the field changes so
		/// that a change tracker listening to it can still see the old value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_alder", Storage="_Bg_alder", DbType="Int")]
		public System.Nullable<int> Age
		{
			get
			{
				return this._Bg_alder;
			}
			set
			{
				if ((this._Bg_alder != value))
				{
					this.SendPropertyChanging();
					this._Bg_alder = value;
					this.SendPropertyChanged("Age");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this NText column out of the optimistic concurrency check in
		/// generated UPDATE statements. SQL Server cannot compare ntext values with =. The same
		/// setting is on every NText column in this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_Ansvarlig", Storage="_Bg_Ansvarlig", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string Responsible
		{
			get
			{
				return this._Bg_Ansvarlig;
			}
			set
			{
				if ((this._Bg_Ansvarlig != value))
				{
					this.SendPropertyChanging();
					this._Bg_Ansvarlig = value;
					this.SendPropertyChanged("Responsible");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_AntallHoder", Storage="_Bg_AntallHoder", DbType="Int")]
		public System.Nullable<int> NumberOfHeads
		{
			get
			{
				return this._Bg_AntallHoder;
			}
			set
			{
				if ((this._Bg_AntallHoder != value))
				{
					this.SendPropertyChanging();
					this._Bg_AntallHoder = value;
					this.SendPropertyChanged("NumberOfHeads");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_BerType", Storage="_Bg_BerType", DbType="Int")]
		public System.Nullable<int> Bg_BerType
		{
			get
			{
				return this._Bg_BerType;
			}
			set
			{
				if ((this._Bg_BerType != value))
				{
					this.SendPropertyChanging();
					this._Bg_BerType = value;
					this.SendPropertyChanged("Bg_BerType");
				}
			}
		}
		
		/// <summary>
		/// The setter does not check length. The 40-character limit comes from the NVarChar(40)
		/// column type and is applied by the database only when changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_Beskr", Storage="_Bg_Beskr", DbType="NVarChar(40)")]
		public string Description
		{
			get
			{
				return this._Bg_Beskr;
			}
			set
			{
				if ((this._Bg_Beskr != value))
				{
					this.SendPropertyChanging();
					this._Bg_Beskr = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_BTAutelatt", Storage="_Bg_BTAutelatt", DbType="Int")]
		public System.Nullable<int> GrossAreaExcluded
		{
			get
			{
				return this._Bg_BTAutelatt;
			}
			set
			{
				if ((this._Bg_BTAutelatt != value))
				{
					this.SendPropertyChanging();
					this._Bg_BTAutelatt = value;
					this.SendPropertyChanged("GrossAreaExcluded");
				}
			}
		}
		
		/// <summary>
		/// The setter does not fill this or ModifiedBy automatically. They change only when a
		/// caller assigns them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_endret", Storage="_Bg_endret", DbType="DateTime")]
		public System.Nullable<System.DateTime> ModifiedDate
		{
			get
			{
				return this._Bg_endret;
			}
			set
			{
				if ((this._Bg_endret != value))
				{
					this.SendPropertyChanging();
					this._Bg_endret = value;
					this.SendPropertyChanged("ModifiedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_endretav", Storage="_Bg_endretav", DbType="NVarChar(3)")]
		public string ModifiedBy
		{
			get
			{
				return this._Bg_endretav;
			}
			set
			{
				if ((this._Bg_endretav != value))
				{
					this.SendPropertyChanging();
					this._Bg_endretav = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		/// <summary>
		/// Columns declared as SQL float map to nullable double. Because NaN != NaN is true,
		/// assigning NaN again still counts as a change and raises both events each time.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_Faktor1", Storage="_Bg_Faktor1", DbType="float")]
		public System.Nullable<double> Factor1
		{
			get
			{
				return this._Bg_Faktor1;
			}
			set
			{
				if ((this._Bg_Faktor1 != value))
				{
					this.SendPropertyChanging();
					this._Bg_Faktor1 = value;
					this.SendPropertyChanged("Factor1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_Faktor2", Storage="_Bg_Faktor2", DbType="float")]
		public System.Nullable<double> Factor2
		{
			get
			{
				return this._Bg_Faktor2;
			}
			set
			{
				if ((this._Bg_Faktor2 != value))
				{
					this.SendPropertyChanging();
					this._Bg_Faktor2 = value;
					this.SendPropertyChanged("Factor2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_Faktor3", Storage="_Bg_Faktor3", DbType="float")]
		public System.Nullable<double> Factor3
		{
			get
			{
				return this._Bg_Faktor3;
			}
			set
			{
				if ((this._Bg_Faktor3 != value))
				{
					this.SendPropertyChanging();
					this._Bg_Faktor3 = value;
					this.SendPropertyChanged("Factor3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_Genforut", Storage="_Bg_Genforut", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string GenericConditions
		{
			get
			{
				return this._Bg_Genforut;
			}
			set
			{
				if ((this._Bg_Genforut != value))
				{
					this.SendPropertyChanging();
					this._Bg_Genforut = value;
					this.SendPropertyChanged("GenericConditions");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_genforutFDV", Storage="_Bg_genforutFDV", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string GenericConditionsFDV
		{
			get
			{
				return this._Bg_genforutFDV;
			}
			set
			{
				if ((this._Bg_genforutFDV != value))
				{
					this.SendPropertyChanging();
					this._Bg_genforutFDV = value;
					this.SendPropertyChanged("GenericConditionsFDV");
				}
			}
		}
		
		/// <summary>
		/// HighExist, LowExist and NormExist are independent nullable ints. Nothing here keeps them
		/// consistent with the KwhHighFactor, KwhLowFactor and KwhNormalFactor fields.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_HighExist", Storage="_Bg_HighExist", DbType="Int")]
		public System.Nullable<int> HighExist
		{
			get
			{
				return this._Bg_HighExist;
			}
			set
			{
				if ((this._Bg_HighExist != value))
				{
					this.SendPropertyChanging();
					this._Bg_HighExist = value;
					this.SendPropertyChanged("HighExist");
				}
			}
		}
		
		/// <summary>
		/// This is the only primary key column, so LINQ to SQL uses it to identify the entity. It
		/// is also the ThisKey of all four associations below, so child rows link through this
		/// value. It is compared as a plain int, and a default of 0 is treated like any other
		/// value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_ID", Storage="_Bg_ID", DbType="Int", IsPrimaryKey=true)]
		public int ID
		{
			get
			{
				return this._Bg_ID;
			}
			set
			{
				if ((this._Bg_ID != value))
				{
					this.SendPropertyChanging();
					this._Bg_ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_InnTemp", Storage="_Bg_InnTemp", DbType="float")]
		public System.Nullable<double> IndoorTemp
		{
			get
			{
				return this._Bg_InnTemp;
			}
			set
			{
				if ((this._Bg_InnTemp != value))
				{
					this.SendPropertyChanging();
					this._Bg_InnTemp = value;
					this.SendPropertyChanged("IndoorTemp");
				}
			}
		}
		
		/// <summary>
		/// The property name InternalCommen is passed unchanged to SendPropertyChanged. Bindings
		/// that use a different spelling will not receive updates.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_InternKomm", Storage="_Bg_InternKomm", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string InternalCommen
		{
			get
			{
				return this._Bg_InternKomm;
			}
			set
			{
				if ((this._Bg_InternKomm != value))
				{
					this.SendPropertyChanging();
					this._Bg_InternKomm = value;
					this.SendPropertyChanged("InternalCommen");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_KalkPr", Storage="_Bg_KalkPr", DbType="Int")]
		public System.Nullable<int> Bg_KalkPr
		{
			get
			{
				return this._Bg_KalkPr;
			}
			set
			{
				if ((this._Bg_KalkPr != value))
				{
					this.SendPropertyChanging();
					this._Bg_KalkPr = value;
					this.SendPropertyChanged("Bg_KalkPr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_KostPrHodeBeskrivelse", Storage="_Bg_KostPrHodeBeskrivelse", DbType="NVarChar(50)")]
		public string CostPerHeadDescription
		{
			get
			{
				return this._Bg_KostPrHodeBeskrivelse;
			}
			set
			{
				if ((this._Bg_KostPrHodeBeskrivelse != value))
				{
					this.SendPropertyChanging();
					this._Bg_KostPrHodeBeskrivelse = value;
					this.SendPropertyChanged("CostPerHeadDescription");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_kwtHoyFaktor", Storage="_Bg_kwtHoyFaktor", DbType="float")]
		public System.Nullable<double> KwhHighFactor
		{
			get
			{
				return this._Bg_kwtHoyFaktor;
			}
			set
			{
				if ((this._Bg_kwtHoyFaktor != value))
				{
					this.SendPropertyChanging();
					this._Bg_kwtHoyFaktor = value;
					this.SendPropertyChanged("KwhHighFactor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_kwtLavFaktor", Storage="_Bg_kwtLavFaktor", DbType="float")]
		public System.Nullable<double> KwhLowFactor
		{
			get
			{
				return this._Bg_kwtLavFaktor;
			}
			set
			{
				if ((this._Bg_kwtLavFaktor != value))
				{
					this.SendPropertyChanging();
					this._Bg_kwtLavFaktor = value;
					this.SendPropertyChanged("KwhLowFactor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_kwtNormFaktor", Storage="_Bg_kwtNormFaktor", DbType="float")]
		public System.Nullable<double> KwhNormalFactor
		{
			get
			{
				return this._Bg_kwtNormFaktor;
			}
			set
			{
				if ((this._Bg_kwtNormFaktor != value))
				{
					this.SendPropertyChanging();
					this._Bg_kwtNormFaktor = value;
					this.SendPropertyChanged("KwhNormalFactor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_LowExist", Storage="_Bg_LowExist", DbType="Int")]
		public System.Nullable<int> LowExist
		{
			get
			{
				return this._Bg_LowExist;
			}
			set
			{
				if ((this._Bg_LowExist != value))
				{
					this.SendPropertyChanging();
					this._Bg_LowExist = value;
					this.SendPropertyChanged("LowExist");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_NormExist", Storage="_Bg_NormExist", DbType="Int")]
		public System.Nullable<int> NormExist
		{
			get
			{
				return this._Bg_NormExist;
			}
			set
			{
				if ((this._Bg_NormExist != value))
				{
					this.SendPropertyChanging();
					this._Bg_NormExist = value;
					this.SendPropertyChanged("NormExist");
				}
			}
		}
		
		/// <summary>
		/// The column holds at most 4 characters. As with the other NVarChar columns, the limit is
		/// applied only by the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_NS3457_3", Storage="_Bg_NS3457_3", DbType="NVarChar(4)")]
		public string NS3457Code
		{
			get
			{
				return this._Bg_NS3457_3;
			}
			set
			{
				if ((this._Bg_NS3457_3 != value))
				{
					this.SendPropertyChanging();
					this._Bg_NS3457_3 = value;
					this.SendPropertyChanged("NS3457Code");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_old", Storage="_Bg_old", DbType="Int")]
		public System.Nullable<int> Old
		{
			get
			{
				return this._Bg_old;
			}
			set
			{
				if ((this._Bg_old != value))
				{
					this.SendPropertyChanging();
					this._Bg_old = value;
					this.SendPropertyChanged("Old");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_opprettet", Storage="_Bg_opprettet", DbType="DateTime")]
		public System.Nullable<System.DateTime> CreatedDate
		{
			get
			{
				return this._Bg_opprettet;
			}
			set
			{
				if ((this._Bg_opprettet != value))
				{
					this.SendPropertyChanging();
					this._Bg_opprettet = value;
					this.SendPropertyChanged("CreatedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_opprettetav", Storage="_Bg_opprettetav", DbType="NVarChar(3)")]
		public string CreatedBy
		{
			get
			{
				return this._Bg_opprettetav;
			}
			set
			{
				if ((this._Bg_opprettetav != value))
				{
					this.SendPropertyChanging();
					this._Bg_opprettetav = value;
					this.SendPropertyChanged("CreatedBy");
				}
			}
		}
		
		/// <summary>
		/// The column is declared as Binary(1), a single byte. The Binary wrapper is stored as
		/// given, and the change test compares the new value with the current one before raising
		/// events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_Skisse", Storage="_Bg_Skisse", DbType="Binary(1)")]
		public global::System.Data.Linq.Binary Scetch
		{
			get
			{
				return this._Bg_Skisse;
			}
			set
			{
				if ((this._Bg_Skisse != value))
				{
					this.SendPropertyChanging();
					this._Bg_Skisse = value;
					this.SendPropertyChanged("Scetch");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_timeriBruk", Storage="_Bg_timeriBruk", DbType="Int")]
		public System.Nullable<int> HoursInUse
		{
			get
			{
				return this._Bg_timeriBruk;
			}
			set
			{
				if ((this._Bg_timeriBruk != value))
				{
					this.SendPropertyChanging();
					this._Bg_timeriBruk = value;
					this.SendPropertyChanged("HoursInUse");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_UteTemp", Storage="_Bg_UteTemp", DbType="float")]
		public System.Nullable<double> OutdoorTemp
		{
			get
			{
				return this._Bg_UteTemp;
			}
			set
			{
				if ((this._Bg_UteTemp != value))
				{
					this.SendPropertyChanging();
					this._Bg_UteTemp = value;
					this.SendPropertyChanged("OutdoorTemp");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_Utforming", Storage="_Bg_Utforming", DbType="Int")]
		public System.Nullable<int> Design
		{
			get
			{
				return this._Bg_Utforming;
			}
			set
			{
				if ((this._Bg_Utforming != value))
				{
					this.SendPropertyChanging();
					this._Bg_Utforming = value;
					this.SendPropertyChanged("Design");
				}
			}
		}
		
		/// <summary>
		/// Without a Name, LINQ to SQL uses the member name Nychknr as the column name. This is the
		/// only column mapping here without an explicit bg_ name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nychknr", DbType="Int")]
		public System.Nullable<int> Nychknr
		{
			get
			{
				return this._Nychknr;
			}
			set
			{
				if ((this._Nychknr != value))
				{
					this.SendPropertyChanging();
					this._Nychknr = value;
					this.SendPropertyChanged("Nychknr");
				}
			}
		}
		
		/// <summary>
		/// The DbType text includes "null", marking the column as nullable when a schema is
		/// generated. This matches the Nullable&lt;int&gt; property type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bg_bta", Storage="_GrossArea", DbType="int null")]
		public System.Nullable<int> GrossArea
		{
			get
			{
				return this._GrossArea;
			}
			set
			{
				if ((this._GrossArea != value))
				{
					this.SendPropertyChanging();
					this._GrossArea = value;
					this.SendPropertyChanged("GrossArea");
				}
			}
		}
		
		/// <summary>
		/// The rows are joined where BuildingDetail.BuildingID equals this ID. The setter calls
		/// Assign instead of replacing the field. This keeps the EntitySet created in the
		/// constructor, so attach_BuildingDetails and detach_BuildingDetails still run for the
		/// items it adds and removes.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Building_BuildingDetail", Storage="_BuildingDetails", ThisKey="ID", OtherKey="BuildingID")]
		internal EntitySet<BuildingDetail> BuildingDetailsInternal {
			get {
				return this._BuildingDetails;
			}
			set {
				this._BuildingDetails.Assign(value);
			}
		}
		
		/// <summary>
		/// This follows the same Assign pattern, for AreaCost rows joined on BuildingID. It is
		/// internal, so it can be reached only from inside this assembly.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Building_AreaCost", Storage="_AreaCostsInternal", ThisKey="ID", OtherKey="BuildingID")]
		internal EntitySet<AreaCost> AreaCostsInternal {
			get {
				return this._AreaCostsInternal;
			}
			set {
				this._AreaCostsInternal.Assign(value);
			}
		}
		
		/// <summary>
		/// The property name CostsInternal differs from its storage field _Costs. The Storage
		/// setting ties them together for LINQ to SQL.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Building_AccountCost", Storage="_Costs", ThisKey="ID", OtherKey="BuildingID")]
		internal EntitySet<AccountCost> CostsInternal {
			get {
				return this._Costs;
			}
			set {
				this._Costs.Assign(value);
			}
		}
		
		/// <summary>
		/// Of the four associations, only this one is public, so code outside the assembly can read
		/// capital costs directly. Assigning a sequence here replaces the set's contents through
		/// Assign, which runs attach_CapitalCosts or detach_CapitalCosts for each item.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Building_CapitalCost", Storage="_CapitalCosts", ThisKey="ID", OtherKey="BuildingID")]
		public EntitySet<CapitalCost> CapitalCosts {
			get {
				return this._CapitalCosts;
			}
			set {
				this._CapitalCosts.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Nothing is raised when there are no subscribers. Every call passes the shared empty-name
		/// args, and both the property setters and the attach and detach callbacks use it.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new args object is created on each call so that listeners receive the actual property
		/// name, unlike SendPropertyChanging.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The EntitySet calls this when a BuildingDetail is added. Raising PropertyChanging first
		/// marks this building as changing. The child's Building reference is then pointed back at
		/// this building, so both sides of the link agree.
		/// </summary>
		private void attach_BuildingDetails(BuildingDetail entity)
		{
			this.SendPropertyChanging();
			entity.Building = this;
		}
		
		/// <summary>
		/// The EntitySet calls this when a BuildingDetail is removed. It clears the child's
		/// Building reference, leaving the child linked to no building.
		/// </summary>
		private void detach_BuildingDetails(BuildingDetail entity)
		{
			this.SendPropertyChanging();
			entity.Building = null;
		}
		
		/// <summary>
		/// This is the add side of the AreaCost association and follows the same order as
		/// attach_BuildingDetails: notify, then set the back-reference.
		/// </summary>
		private void attach_AreaCostsInternal(AreaCost entity)
		{
			this.SendPropertyChanging();
			entity.Building = this;
		}
		
		/// <summary>
		/// This runs when an AreaCost leaves AreaCostsInternal and clears its Building reference.
		/// </summary>
		private void detach_AreaCostsInternal(AreaCost entity)
		{
			this.SendPropertyChanging();
			entity.Building = null;
		}
		
		/// <summary>
		/// This runs when an AccountCost joins the set behind CostsInternal. It sets that child's
		/// Building reference to this building.
		/// </summary>
		private void attach_Costs(AccountCost entity)
		{
			this.SendPropertyChanging();
			entity.Building = this;
		}
		
		/// <summary>
		/// This runs when an AccountCost is removed from CostsInternal and sets its Building
		/// reference to null.
		/// </summary>
		private void detach_Costs(AccountCost entity)
		{
			this.SendPropertyChanging();
			entity.Building = null;
		}
		
		/// <summary>
		/// This runs for each CapitalCost added, including items added through Assign in the public
		/// CapitalCosts setter.
		/// </summary>
		private void attach_CapitalCosts(CapitalCost entity)
		{
			this.SendPropertyChanging();
			entity.Building = this;
		}
		
		/// <summary>
		/// This runs for each CapitalCost removed, including the ones cleared when Assign replaces
		/// the set's contents.
		/// </summary>
		private void detach_CapitalCosts(CapitalCost entity)
		{
			this.SendPropertyChanging();
			entity.Building = null;
		}
	}
}
