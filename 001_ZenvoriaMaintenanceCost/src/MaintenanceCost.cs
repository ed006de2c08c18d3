/*
 * Maps each row of table VH_VEDLIKEHOLDBLUE to a LINQ to SQL entity with one primary key,
 * change-notifying properties for the scalar columns, and two foreign-key associations held in
 * EntityRef fields. Each mapped setter follows the same order: compare, raise PropertyChanging,
 * write the storage field, then raise PropertyChanged with the property name. Read-only helpers
 * sit on top of the mapped members and are computed on every read. BuildingPart4Number cuts digits
 * from BuildingPart5Number, and BuildingPartDisplayName joins that number with the linked
 * BuildingPart5's description. Number, Name and Fg_id pass straight through to CostType, Text and
 * Vh_fg_id.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Zenvoria.MaintenanceCost {
	[global::System.Data.Linq.Mapping.TableAttribute(Name="VH_VEDLIKEHOLDBLUE")]
	public class MaintenanceCost : INotifyPropertyChanging, INotifyPropertyChanged, ICost
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Vh_id;
		
		private int _Vh_Kostnadsart;
		
		private int _Vh_Bygndel2;
		
		private int _Vh_Bygndel5;
		
		private System.Nullable<int> _Vh_Lav;
		
		private System.Nullable<int> _Vh_Norm;
		
		private System.Nullable<int> _Vh_Hg;
		
		private System.Nullable<int> _Vh_fg_id;
		
		private System.Nullable<int> _Vh_Teller;
		
		private string _Vh_Tekst;
		
		private string _Vh_NSkort;
		
		private string _Vh_Dim;
		
		private System.Nullable<int> _Vh_Enh_id;
		
		private System.Nullable<decimal> _Vh_Matkost;
		
		private System.Nullable<decimal> _Vh_UE;
		
		private System.Nullable<double> _Vh_Timer;
		
		private System.Nullable<decimal> _Vh_ArbKost;
		
		private System.Nullable<decimal> _Vh_SelvKost;
		
		private System.Nullable<decimal> _Vh_EnhPris;
		
		private System.Nullable<int> _NS3454_No;
		
		/// <summary>
		/// Holds the related BuildingPart5 joined through BuildingPart5Number; when a DataContext
		/// materializes the row it can fill this field so the related row is fetched on first
		/// access to BuildingPart5.
		/// </summary>
		private EntityRef<BuildingPart5> _BuildingPart5;

        private EntityRef<Unit> _Unit;
		
    public event PropertyChangingEventHandler PropertyChanging;
		
    public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Both association references start as default, that is empty with no related object;
		/// OnCreated runs last and has an empty body.
		/// </summary>
		public MaintenanceCost()
		{
			this._BuildingPart5 = default(EntityRef<BuildingPart5>);
			this._Unit = default(EntityRef<Unit>);
			OnCreated();
		}
		
		/// <summary>
		/// IsPrimaryKey makes this the identity LINQ to SQL uses to match loaded rows to objects it
		/// already tracks and to locate the row for updates and deletes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_id", Storage="_Vh_id", DbType="Int", IsPrimaryKey=true)]
		public int ID
		{
			get
			{
				return this._Vh_id;
			}
			set
			{
				if ((this._Vh_id != value))
				{
					this.SendPropertyChanging();
					this._Vh_id = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_Kostnadsart", Storage="_Vh_Kostnadsart", DbType="Int")]
		public int CostType
		{
			get
			{
				return this._Vh_Kostnadsart;
			}
			set
			{
				if ((this._Vh_Kostnadsart != value))
				{
					this.SendPropertyChanging();
					this._Vh_Kostnadsart = value;
					this.SendPropertyChanged("CostType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_Bygndel2", Storage="_Vh_Bygndel2", DbType="Int")]
		public int BuildingPart2Number
		{
			get
			{
				return this._Vh_Bygndel2;
			}
			set
			{
				if ((this._Vh_Bygndel2 != value))
				{
					this.SendPropertyChanging();
					this._Vh_Bygndel2 = value;
					this.SendPropertyChanged("BuildingPart2Number");
				}
			}
		}
		
		/// <summary>
		/// Also the ThisKey of the BuildingPart5 association and the source of BuildingPart4Number,
		/// so one value feeds both the join and the derived four-digit number.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_Bygndel5", Storage="_Vh_Bygndel5", DbType="Int")]
		public int BuildingPart5Number
		{
			get
			{
				return this._Vh_Bygndel5;
			}
			set
			{
				if ((this._Vh_Bygndel5 != value))
				{
					this.SendPropertyChanging();
					this._Vh_Bygndel5 = value;
					this.SendPropertyChanged("BuildingPart5Number");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "vh_Lav", Storage = "_Vh_Lav", DbType = "Int")]
		public System.Nullable<int> Low
		{
			get
			{
				return this._Vh_Lav;
			}
			set
			{
				if ((this._Vh_Lav != value))
				{
					this.SendPropertyChanging();
					this._Vh_Lav = value;
					this.SendPropertyChanged("Low");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "vh_Norm", Storage = "_Vh_Norm", DbType = "Int")]
		public System.Nullable<int> Normal
		{
			get
			{
				return this._Vh_Norm;
			}
			set
			{
				if ((this._Vh_Norm != value))
				{
					this.SendPropertyChanging();
					this._Vh_Norm = value;
					this.SendPropertyChanged("Normal");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "vh_Hg", Storage = "_Vh_Hg", DbType = "Int")]
		public System.Nullable<int> High
		{
			get
			{
				return this._Vh_Hg;
			}
			set
			{
				if ((this._Vh_Hg != value))
				{
					this.SendPropertyChanging();
					this._Vh_Hg = value;
					this.SendPropertyChanged("High");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "vh_fg_id", Storage = "_Vh_fg_id", DbType = "Int")]
		public System.Nullable<int> Vh_fg_id
		{
			get
			{
				return this._Vh_fg_id;
			}
			set
			{
				if ((this._Vh_fg_id != value))
				{
					this.SendPropertyChanging();
					this._Vh_fg_id = value;
					this.SendPropertyChanged("Vh_fg_id");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "vh_Teller", Storage = "_Vh_Teller", DbType = "Int")]
		public System.Nullable<int> Counter
		{
			get
			{
				return this._Vh_Teller;
			}
			set
			{
				if ((this._Vh_Teller != value))
				{
					this.SendPropertyChanging();
					this._Vh_Teller = value;
					this.SendPropertyChanged("Counter");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_Tekst", Storage="_Vh_Tekst", DbType="NVarChar(70)")]
		public string Text
		{
			get
			{
				return this._Vh_Tekst;
			}
			set
			{
				if ((this._Vh_Tekst != value))
				{
					this.SendPropertyChanging();
					this._Vh_Tekst = value;
					this.SendPropertyChanged("Text");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_NSkort", Storage="_Vh_NSkort", DbType="NVarChar(3)")]
		public string NSShortText
		{
			get
			{
				return this._Vh_NSkort;
			}
			set
			{
				if ((this._Vh_NSkort != value))
				{
					this.SendPropertyChanging();
					this._Vh_NSkort = value;
					this.SendPropertyChanged("NSShortText");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_Dim", Storage="_Vh_Dim", DbType="NVarChar(20)")]
		public string Dimension
		{
			get
			{
				return this._Vh_Dim;
			}
			set
			{
				if ((this._Vh_Dim != value))
				{
					this.SendPropertyChanging();
					this._Vh_Dim = value;
					this.SendPropertyChanged("Dimension");
				}
			}
		}
		
		/// <summary>
		/// ThisKey of the Unit association; this setter writes only the key field and leaves
		/// whatever Unit reference _Unit already holds untouched.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_Enh_id", Storage="_Vh_Enh_id", DbType="Int")]
		public System.Nullable<int> UnitID
		{
			get
			{
				return this._Vh_Enh_id;
			}
			set
			{
				if ((this._Vh_Enh_id != value))
				{
					this.SendPropertyChanging();
					this._Vh_Enh_id = value;
					this.SendPropertyChanged("UnitID");
				}
			}
		}
		
		/// <summary>
		/// The money columns map to nullable decimals, and the lifted comparison in each setter
		/// counts null versus any amount as a change but two nulls as equal.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_Matkost", Storage="_Vh_Matkost", DbType="money NULL")]
		public System.Nullable<decimal> MaterialCost
		{
			get
			{
				return this._Vh_Matkost;
			}
			set
			{
				if ((this._Vh_Matkost != value))
				{
					this.SendPropertyChanging();
					this._Vh_Matkost = value;
					this.SendPropertyChanged("MaterialCost");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_UE", Storage="_Vh_UE", DbType="money NULL")]
		public System.Nullable<decimal> SubcontractorCost
		{
			get
			{
				return this._Vh_UE;
			}
			set
			{
				if ((this._Vh_UE != value))
				{
					this.SendPropertyChanging();
					this._Vh_UE = value;
					this.SendPropertyChanged("SubcontractorCost");
				}
			}
		}
		
		/// <summary>
		/// Being a double, NaN never equals itself, so assigning NaN raises both events every time,
		/// even when the field already holds NaN.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_Timer", Storage="_Vh_Timer", DbType="Float")]
		public System.Nullable<double> Hours
		{
			get
			{
				return this._Vh_Timer;
			}
			set
			{
				if ((this._Vh_Timer != value))
				{
					this.SendPropertyChanging();
					this._Vh_Timer = value;
					this.SendPropertyChanged("Hours");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_ArbKost", Storage="_Vh_ArbKost", DbType="money NULL")]
		public System.Nullable<decimal> WorkCost
		{
			get
			{
				return this._Vh_ArbKost;
			}
			set
			{
				if ((this._Vh_ArbKost != value))
				{
					this.SendPropertyChanging();
					this._Vh_ArbKost = value;
					this.SendPropertyChanged("WorkCost");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_SelvKost", Storage="_Vh_SelvKost", DbType="money NULL")]
		public System.Nullable<decimal> FullCost
		{
			get
			{
				return this._Vh_SelvKost;
			}
			set
			{
				if ((this._Vh_SelvKost != value))
				{
					this.SendPropertyChanging();
					this._Vh_SelvKost = value;
					this.SendPropertyChanged("FullCost");
				}
			}
		}
		
		/// <summary>
		/// Property name and column name differ here; the ColumnAttribute Name, not the property
		/// name, decides which column is read and written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="vh_EnhPris", Storage="_Vh_EnhPris", DbType="money NULL")]
		public System.Nullable<decimal> TotalCost
		{
			get
			{
				return this._Vh_EnhPris;
			}
			set
			{
				if ((this._Vh_EnhPris != value))
				{
					this.SendPropertyChanging();
					this._Vh_EnhPris = value;
					this.SendPropertyChanged("TotalCost");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "vh_ns3454", Storage = "_NS3454_No", DbType = "INT NULL")]
		public System.Nullable<int> NS3454_No
		{
			get
			{
				return this._NS3454_No;
			}
			set
			{
				if ((this._NS3454_No != value))
				{
					this.SendPropertyChanging();
					this._NS3454_No = value;
					this.SendPropertyChanged("NS3454_No");
				}
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as holding the key: BuildingPart5Number on this row matches
		/// Code on BuildingPart5. Reading the getter may run a query the first time if the row came
		/// from a DataContext with deferred loading.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="BuildingPart5_MaintenanceCost", Storage="_BuildingPart5", ThisKey="BuildingPart5Number", OtherKey="Code", IsForeignKey=true)]
		public BuildingPart5 BuildingPart5
		{
			get
			{
				return this._BuildingPart5.Entity;
			}
			set
			{
				BuildingPart5 previousValue = this._BuildingPart5.Entity;
				// The cast to object makes this a reference comparison, so a different but equal
				// BuildingPart5 instance still counts as a change; only the reference is written,
				// and BuildingPart5Number keeps its value.
				if (((object)previousValue != (object)value))
				{
					this.SendPropertyChanging();
					this._BuildingPart5.Entity = value;
					this.SendPropertyChanged("BuildingPart5");
				}
			}
		}
		
		/// <summary>
		/// Same pattern as BuildingPart5, joining the nullable UnitID on this row to ID on Unit.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Unit_MaintenanceCost", Storage="_Unit", ThisKey="UnitID", OtherKey="ID", IsForeignKey=true)]
		public Unit Unit
		{
			get
			{
				return this._Unit.Entity;
			}
			set
			{
				Unit previousValue = this._Unit.Entity;
				if (((object)previousValue != (object)value))
				{
					this.SendPropertyChanging();
					this._Unit.Entity = value;
					this.SendPropertyChanged("Unit");
				}
			}
		}
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Each setter passes a literal that must match its property name exactly for bindings to
		/// refresh, so renaming a property means editing that string too.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	    /// <summary>
	    /// Takes the first four characters of the decimal text of BuildingPart5Number and parses
	    /// them back: 23456 gives "2345" and then 2345. A value shorter than four characters, such
	    /// as 123, makes Substring throw ArgumentOutOfRangeException. A negative value keeps its
	    /// minus sign, so -12345 yields -123.
	    /// </summary>
	    public int BuildingPart4Number
	    {
	        get { return int.Parse(BuildingPart5Number.ToString().Substring(0,4)); }
	    }
        /// <summary>
        /// Reads the BuildingPart5 association, which may trigger a load, and throws
        /// NullReferenceException when no related object is attached; for 23456 and description
        /// "Walls" it returns "23456 - Walls".
        /// </summary>
        public string BuildingPartDisplayName
        {
            get { return BuildingPart5Number + " - " + this.BuildingPart5.Description; }
        }
	    /// <summary>
	    /// Read-only alias for CostType; it has no setter and raises no events of its own.
	    /// </summary>
	    public int Number
	    {
	        get { return CostType; }
	    }

	    /// <summary>
	    /// Read-only alias for Text, so it is null whenever vh_Tekst is.
	    /// </summary>
	    public string Name
	    {
	        get { return Text; }
	    }
	    private void OnCreated()
	    {
	    
	    }

        /// <summary>
        /// Passes through Vh_fg_id in both directions, so a write here goes through that property's
        /// comparison and raises change events under the name "Vh_fg_id", not "Fg_id".
        /// </summary>
        public int? Fg_id
        {
            get { return Vh_fg_id; }
            set { Vh_fg_id = value; }
        }
    }
}
