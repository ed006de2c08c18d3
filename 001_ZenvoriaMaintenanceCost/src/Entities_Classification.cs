/*
 * Maps area categories, building parts, old cost-type accounts and both levels of NS 3454:2013 to
 * tables for LINQ to SQL. AreaCategory and CostType2 announce each real change twice:
 * PropertyChanging before the field is written and PropertyChanged after. They raise neither when
 * the new value equals the old. AreaCategory owns four child sets whose callbacks point each child
 * at the category on add and clear that link on remove. CostType2 keeps its CostType1 reference,
 * the parent's set and its key column in step through one setter. BuildingPart, NS3454_1 and
 * NS3454_2 carry plain auto-properties with no change events.
 */
namespace Zenvoria.MaintenanceCost
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Area category of a building ("Sum areal", "Kontor"...); the area types and the costs of the
	/// category are kept in step through the sets below.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="AK_AREALKATEGORI")]
	public class AreaCategory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event of
		/// the class, so listeners learn that a change is coming but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _Ak_ID;

		private string _Ak_Areal;

		private EntitySet<AreaType1> _AreaType1s;

		private EntitySet<AreaType3> _AreaType3s;

		private EntitySet<AreaCost> _AreaCosts;

		private EntitySet<AccountCost> _Costs;

		public AreaCategory()
		{
			// Each callback raises PropertyChanging on the category before pointing the child at
			// it or clearing its reference. Adding an area type to AreaType1sInternal therefore
			// also sets that area type's AreaCategory to this category.
			this._AreaType1s = new EntitySet<AreaType1>(e => { this.SendPropertyChanging(); e.AreaCategory = this; }, e => { this.SendPropertyChanging(); e.AreaCategory = null; });
			this._AreaType3s = new EntitySet<AreaType3>(e => { this.SendPropertyChanging(); e.AreaCategory = this; }, e => { this.SendPropertyChanging(); e.AreaCategory = null; });
			this._AreaCosts = new EntitySet<AreaCost>(e => { this.SendPropertyChanging(); e.AreaCategory = this; }, e => { this.SendPropertyChanging(); e.AreaCategory = null; });
			this._Costs = new EntitySet<AccountCost>(e => { this.SendPropertyChanging(); e.AreaCategory = this; }, e => { this.SendPropertyChanging(); e.AreaCategory = null; });
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ak_ID", Name="ak_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ID
		{
			get { return this._Ak_ID; }
			set
			{
				if ((this._Ak_ID != value))
				{
					this.SendPropertyChanging();
					this._Ak_ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}

		/// <summary>
		/// The category's name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ak_Areal", Name="ak_Areal", DbType="NVarChar(50)")]
		public string Area
		{
			get { return this._Ak_Areal; }
			set
			{
				if ((this._Ak_Areal != value))
				{
					this.SendPropertyChanging();
					this._Ak_Areal = value;
					this.SendPropertyChanged("Area");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaCategory_AreaType1", Storage="_AreaType1s", ThisKey="ID", OtherKey="AreaCategoryID")]
		internal EntitySet<AreaType1> AreaType1sInternal
		{
			get { return this._AreaType1s; }
			// Assign fills the existing set with the given entities instead of replacing the
			// field, so the attach and detach callbacks from the constructor still run for them.
			set { this._AreaType1s.Assign(value); }
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaCategory_AreaType3", Storage="_AreaType3s", ThisKey="ID", OtherKey="AreaCategoryID")]
		internal EntitySet<AreaType3> AreaType3sInternal
		{
			get { return this._AreaType3s; }
			set { this._AreaType3s.Assign(value); }
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaCategory_AreaCost", Storage="_AreaCosts", ThisKey="ID", OtherKey="AreaCategoryID")]
		internal EntitySet<AreaCost> AreaCostsInternal
		{
			get { return this._AreaCosts; }
			set { this._AreaCosts.Assign(value); }
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaCategory_AccountCost", Storage="_Costs", ThisKey="ID", OtherKey="AreaCategoryID")]
		internal EntitySet<AccountCost> CostsInternal
		{
			get { return this._Costs; }
			set { this._Costs.Assign(value); }
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called by each setter before the field is written, so a PropertyChanging listener still
		/// sees the old value.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
				this.PropertyChanging(this, emptyChangingEventArgs);
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Two-digit building part (NS 3451), such as 23 "Yttervegger". Read only.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="BD2_BYGNDEL2")]
	public class BuildingPart
	{
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bd2_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ID { get; set; }

		/// <summary>
		/// The building part's number from column bd2_Nr, kept apart from the key ID; ToString
		/// shows this number, not ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bd2_Nr", DbType="Int NOT NULL")]
		public int NumberInternal { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bd2_Tekst", DbType="NVarChar(50)")]
		public string Text { get; set; }

		/// <summary>
		/// The number and text, as the building part is listed.
		/// </summary>
		public override string ToString()
		{
			// The two parts are separated by one space; a null Text leaves the number followed by
			// a trailing space.
			return string.Format("{0} {1}", NumberInternal, Text);
		}
	}

	/// <summary>
	/// Account of the old cost-type standard (kostnadsart), such as 31, under its CostType1.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="CT2_COSTTYPE2")]
	public class CostType2 : ICodeAndName, INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _Ct2_ID;

		private int _Ct2_No;

		private string _Ct2_desc;

		private int _Ct2_ct1_ID;

		private EntityRef<CostType1> _CostType1;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ct2_ID", Name="ct2_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ID
		{
			get { return this._Ct2_ID; }
			set
			{
				if ((this._Ct2_ID != value))
				{
					this.SendPropertyChanging();
					this._Ct2_ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ct2_No", Name="ct2_No", DbType="Int NOT NULL")]
		public int Code
		{
			get { return this._Ct2_No; }
			set
			{
				if ((this._Ct2_No != value))
				{
					this.SendPropertyChanging();
					this._Ct2_No = value;
					this.SendPropertyChanged("Code");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ct2_desc", Name="ct2_desc", DbType="NVarChar(50)")]
		public string Description
		{
			get { return this._Ct2_desc; }
			set
			{
				if ((this._Ct2_desc != value))
				{
					this.SendPropertyChanging();
					this._Ct2_desc = value;
					this.SendPropertyChanged("Description");
				}
			}
		}

		/// <summary>
		/// The account's name is its description.
		/// </summary>
		public string Name
		{
			// Code and Name make the account an ICodeAndName. Name has no storage of its own and
			// always follows Description, so it raises no change event of its own.
			get { return Description; }
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ct2_ct1_ID", Name="ct2_ct1_ID", DbType="Int NOT NULL")]
		internal int CostType1ID
		{
			get { return this._Ct2_ct1_ID; }
			set
			{
				if ((this._Ct2_ct1_ID != value))
				{
					// Once the CostType1 reference is loaded or assigned, writing a different key
					// here throws ForeignKeyReferenceAlreadyHasValueException. The key can then
					// change only through the CostType1 setter, so key and reference cannot
					// disagree.
					if (this._CostType1.HasLoadedOrAssignedValue)
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					this.SendPropertyChanging();
					this._Ct2_ct1_ID = value;
					this.SendPropertyChanged("CostType1ID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CostType1_CostType2", Storage="_CostType1", ThisKey="CostType1ID", OtherKey="ID", IsForeignKey=true)]
		public CostType1 CostType1
		{
			get { return this._CostType1.Entity; }
			set
			{
				CostType1 previousValue = this._CostType1.Entity;
				// Proceeds when the parent changes, or on the first assignment even of the same
				// value or null, which marks the reference as assigned. Setting the same loaded
				// parent again does nothing.
				if (((previousValue != value) || (this._CostType1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before leaving the old parent's set, so if that
						// removal sets this property back to null, the nested call finds nothing
						// to change.
						this._CostType1.Entity = null;
						previousValue.CostType2sInternal.Remove(this);
					}
					this._CostType1.Entity = value;
					if ((value != null))
					{
						// Joining the new parent's set and copying its ID keep both sides and the
						// key column in step; for example, a parent with ID 4 gives CostType1ID 4.
						value.CostType2sInternal.Add(this);
						this._Ct2_ct1_ID = value.ID;
					}
					else
					{
						// With no parent, the key falls back to 0.
						this._Ct2_ct1_ID = default(int);
					}
					this.SendPropertyChanged("CostType1");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
				this.PropertyChanging(this, emptyChangingEventArgs);
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Main class of NS 3454:2013, such as 3 "Drifts- og vedlikeholdskostnader". Read only.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NS3454_1")]
	public class NS3454_1
	{
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ns1_No", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int No { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ns1_Desc", DbType="NVarChar(80)")]
		public string Desc { get; set; }
	}

	/// <summary>
	/// Account of NS 3454:2013, such as 32 "Vedlikehold", under its main class NS1_No. Read only.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NS3454_2")]
	public class NS3454_2
	{
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ns2_No", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int No { get; set; }

		/// <summary>
		/// NS1_No holds the main class's No as a plain value. This class maps no association to
		/// NS3454_1, so the link rests on matching numbers.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ns2_ns1_No", DbType="Int NOT NULL")]
		public int NS1_No { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ns2_Desc", DbType="NVarChar(80)")]
		public string Desc { get; set; }
	}
}
