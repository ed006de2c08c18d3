/*
 * Defines LINQ to SQL entity classes for four tables: a cost type, a unit lookup, an area-based
 * maintenance cost and an account-based maintenance cost, each column mapped to a private field
 * through a Storage attribute. Every property setter compares the new value with the field, raises
 * PropertyChanging before writing and PropertyChanged after, so a change tracker can capture the
 * original value before it is overwritten. The foreign-key references in AreaCost and AccountCost
 * keep both sides of each relation in step: assigning a parent removes the row from the old
 * parent's collection, adds it to the new one and copies the parent's ID into the raw key column.
 * CostType1 holds its CostType2 children in an EntitySet whose add and remove callbacks point each
 * child's back reference at this parent or clear it.
 */
namespace Zenvoria.MaintenanceCost
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Maps table CT1_COSTTYPE1 with ID as primary key, and exposes the CostType2 rows whose
	/// CostType1ID equals this ID through the internal CostType2sInternal set.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="CT1_COSTTYPE1")]
	public class CostType1 : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single static instance with an empty property name, shared by all CostType1 objects
		/// and passed on every changing notification, so listeners learn that some property is
		/// about to change but not which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Ct1_desc;
		
		private int _Ct1_ID;
		
		private System.Nullable<int> _Ct1_No;
		
		/// <summary>
		/// EntitySet of child rows; it defers loading from the database until first enumerated when
		/// the entity is attached to a context.
		/// </summary>
		private EntitySet<CostType2> _CostType2s;

		public CostType1()
		{
			// The attach and detach callbacks run whenever a CostType2 is added to or removed from
			// the set, so editing the collection also updates each child's CostType1 reference.
			this._CostType2s = new EntitySet<CostType2>(new Action<CostType2>(this.attach_CostType2s), new Action<CostType2>(this.detach_CostType2s));
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ct1_desc", DbType="NVarChar(50)", Name = "ct1_desc")]
		public string Description
		{
			get
			{
				return this._Ct1_desc;
			}
			set
			{
				// String inequality compares by value, so assigning an equal string raises no
				// events and leaves the entity unchanged in the eyes of the tracker.
				if ((this._Ct1_desc != value))
				{
					// Changing must fire before the field is written; if the order were reversed a
					// tracker snapshotting on this event would copy the new value as the original.
					this.SendPropertyChanging();
					this._Ct1_desc = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ct1_ID", DbType="Int", IsPrimaryKey=true, Name = "ct1_ID")]
		public int ID
		{
			get
			{
				return this._Ct1_ID;
			}
			set
			{
				if ((this._Ct1_ID != value))
				{
					this.SendPropertyChanging();
					this._Ct1_ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Lifted nullable comparison: null to 5 counts as a change and raises both events, while
		/// null to null or 5 to 5 does not.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ct1_No", DbType="Int", Name = "ct1_No")]
		public System.Nullable<int> Code
		{
			get
			{
				return this._Ct1_No;
			}
			set
			{
				if ((this._Ct1_No != value))
				{
					this.SendPropertyChanging();
					this._Ct1_No = value;
					this.SendPropertyChanged("Code");
				}
			}
		}
		
		/// <summary>
		/// ThisKey ID matches OtherKey CostType1ID on the child; the setter uses Assign to replace
		/// the contents of the existing set rather than swapping the instance, so the attach and
		/// detach callbacks stay wired.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CostType1_CostType2", Storage="_CostType2s", ThisKey="ID", OtherKey="CostType1ID")]
		internal EntitySet<CostType2> CostType2sInternal
		{
			get
			{
				return this._CostType2s;
			}
			set
			{
				this._CostType2s.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Events are raised only when someone has subscribed; with no handlers the setters just
		/// write the field.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Raises changing on the parent first, then sets the added child's CostType1 to this
		/// object so the reference and the collection agree.
		/// </summary>
		private void attach_CostType2s(CostType2 entity)
		{
			this.SendPropertyChanging();
			entity.CostType1 = this;
		}

		/// <summary>
		/// Mirror of attach_CostType2s: a child removed from the set has its CostType1 reference
		/// cleared.
		/// </summary>
		private void detach_CostType2s(CostType2 entity)
		{
			this.SendPropertyChanging();
			entity.CostType1 = null;
		}
	}

	/// <summary>
	/// Maps table ENH_ENHET as a plain lookup with a primary key, a name and a description, and
	/// holds no associations to other entities.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ENH_ENHET")]
	public class Unit : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _Enh_Beskr;
		
		private int _Enh_ID;
		
		private string _Enh_Navn;

		public Unit()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Enh_Beskr", DbType="NVarChar(50)", Name = "enh_Beskr")]
		public string Description
		{
			get
			{
				return this._Enh_Beskr;
			}
			set
			{
				if ((this._Enh_Beskr != value))
				{
					this.SendPropertyChanging();
					this._Enh_Beskr = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Enh_ID", DbType="Int", IsPrimaryKey=true, Name = "enh_ID")]
		public int ID
		{
			get
			{
				return this._Enh_ID;
			}
			set
			{
				if ((this._Enh_ID != value))
				{
					this.SendPropertyChanging();
					this._Enh_ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// The column is NVarChar(7); the setter does not check length, so a longer name is
		/// accepted here and only meets the limit when written to the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Enh_Navn", DbType="NVarChar(7)", Name = "enh_Navn")]
		public string Name
		{
			get
			{
				return this._Enh_Navn;
			}
			set
			{
				if ((this._Enh_Navn != value))
				{
					this.SendPropertyChanging();
					this._Enh_Navn = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// Maps table FKA_FDVKOSTAREAL: one row links an area category, an AreaType3 and a building by
	/// ID and stores low, normal and high money amounts plus a cost type code and an NS3454 number.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="FKA_FDVKOSTAREAL")]
	public class AreaCost : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Fka_ak_id;
		
		private int _Fka_ar3_id;
		
		private int _Fka_bg_id;
		
		private System.Nullable<decimal> _Fka_høy;
		
		private int _Fka_id;
		
		private int _Fka_kostType2;
		
		private System.Nullable<decimal> _Fka_lav;
		
		private System.Nullable<decimal> _Fka_normal;
		
		private System.Nullable<int> _NS3454_No;
		
		/// <summary>
		/// The EntityRef fields hold the loaded or assigned parent objects, while the internal ID
		/// properties hold the raw key columns that the association setters overwrite.
		/// </summary>
		private EntityRef<AreaCategory> _AreaCategory;
		
		private EntityRef<AreaType3> _AreaType31;
		
		private EntityRef<Building> _Building;

		public AreaCost()
		{
			// A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false
			// until a value is assigned or loaded.
			this._AreaCategory = default(EntityRef<AreaCategory>);
			this._AreaType31 = default(EntityRef<AreaType3>);
			this._Building = default(EntityRef<Building>);
		}

		/// <summary>
		/// Internal raw key column; outside code is expected to set the AreaCategory property,
		/// which writes this field directly without raising a separate event for it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fka_ak_id", DbType="Int", Name = "fka_ak_id")]
		internal int AreaCategoryID
		{
			get
			{
				return this._Fka_ak_id;
			}
			set
			{
				if ((this._Fka_ak_id != value))
				{
					this.SendPropertyChanging();
					this._Fka_ak_id = value;
					this.SendPropertyChanged("AreaCategoryID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fka_ar3_id", DbType="Int", Name = "fka_ar3_id")]
		internal int AreaType3ID
		{
			get
			{
				return this._Fka_ar3_id;
			}
			set
			{
				if ((this._Fka_ar3_id != value))
				{
					this.SendPropertyChanging();
					this._Fka_ar3_id = value;
					this.SendPropertyChanged("AreaType3ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fka_bg_id", DbType="Int", Name = "fka_bg_id")]
		internal int BuildingID
		{
			get
			{
				return this._Fka_bg_id;
			}
			set
			{
				if ((this._Fka_bg_id != value))
				{
					this.SendPropertyChanging();
					this._Fka_bg_id = value;
					this.SendPropertyChanged("BuildingID");
				}
			}
		}
		
		/// <summary>
		/// Money columns are read as nullable decimal; null means no amount is stored, not zero.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fka_høy", DbType="money", Name = "fka_høy")]
		public System.Nullable<decimal> High
		{
			get
			{
				return this._Fka_høy;
			}
			set
			{
				if ((this._Fka_høy != value))
				{
					this.SendPropertyChanging();
					this._Fka_høy = value;
					this.SendPropertyChanged("High");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fka_id", DbType="Int", IsPrimaryKey=true, Name = "fka_id")]
		public int ID
		{
			get
			{
				return this._Fka_id;
			}
			set
			{
				if ((this._Fka_id != value))
				{
					this.SendPropertyChanging();
					this._Fka_id = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// A plain int column with no association declared in this class, so no entity reference is
		/// kept in step with it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fka_kostType2", DbType="Int", Name = "fka_kostType2")]
		internal int CostType2Code
		{
			get
			{
				return this._Fka_kostType2;
			}
			set
			{
				if ((this._Fka_kostType2 != value))
				{
					this.SendPropertyChanging();
					this._Fka_kostType2 = value;
					this.SendPropertyChanged("CostType2Code");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fka_lav", DbType="money", Name = "fka_lav")]
		public System.Nullable<decimal> Low
		{
			get
			{
				return this._Fka_lav;
			}
			set
			{
				if ((this._Fka_lav != value))
				{
					this.SendPropertyChanging();
					this._Fka_lav = value;
					this.SendPropertyChanged("Low");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fka_normal", DbType="money", Name = "fka_normal")]
		public System.Nullable<decimal> Normal
		{
			get
			{
				return this._Fka_normal;
			}
			set
			{
				if ((this._Fka_normal != value))
				{
					this.SendPropertyChanging();
					this._Fka_normal = value;
					this.SendPropertyChanged("Normal");
				}
			}
		}
		
		/// <summary>
		/// Declared with DbType INT NULL, and mapped to a nullable int so a missing number reads
		/// back as null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NS3454_No", DbType="INT NULL", Name = "fka_ns3454")]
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
		/// Foreign-key association: ThisKey AreaCategoryID is matched to the parent's ID, and the
		/// setter maintains the parent's AreaCostsInternal collection as well as the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaCategory_AreaCost", Storage="_AreaCategory", ThisKey="AreaCategoryID", OtherKey="ID", IsForeignKey=true)]
		public AreaCategory AreaCategory
		{
			get
			{
				return this._AreaCategory.Entity;
			}
			set
			{
				AreaCategory previousValue = this._AreaCategory.Entity;
				// The second test lets the body run on a first assignment even when the value
				// equals the current one; for example, assigning null to a new AreaCost still sets
				// the key to 0 and marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._AreaCategory.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removal, so if removing from the
						// parent's collection leads back into this setter with null, the reference
						// is already null and marked assigned and the nested call changes nothing.
						this._AreaCategory.Entity = null;
						previousValue.AreaCostsInternal.Remove(this);
					}
					this._AreaCategory.Entity = value;
					if ((value != null))
					{
						// Added only after the reference holds the new parent, so a nested
						// assignment of the same parent during Add fails the inequality test and
						// does nothing.
						value.AreaCostsInternal.Add(this);
						// The key follows the parent: assigning a category whose ID is 7 sets
						// fka_ak_id to 7 without raising AreaCategoryID events.
						this._Fka_ak_id = value.ID;
					}
					else
					{
						// The key column is a non-nullable int, so clearing the parent stores 0
						// rather than null.
						this._Fka_ak_id = default(int);
					}
					this.SendPropertyChanged("AreaCategory");
				}
			}
		}
		
		/// <summary>
		/// Same two-sided pattern as AreaCategory, keyed by AreaType3ID and keeping the AreaType3's
		/// AreaCostsInternal collection in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaType3_AreaCost", Storage="_AreaType31", ThisKey="AreaType3ID", OtherKey="ID", IsForeignKey=true)]
		public AreaType3 AreaType31
		{
			get
			{
				return this._AreaType31.Entity;
			}
			set
			{
				AreaType3 previousValue = this._AreaType31.Entity;
				if (((previousValue != value) 
							|| (this._AreaType31.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AreaType31.Entity = null;
						previousValue.AreaCostsInternal.Remove(this);
					}
					this._AreaType31.Entity = value;
					if ((value != null))
					{
						value.AreaCostsInternal.Add(this);
						this._Fka_ar3_id = value.ID;
					}
					else
					{
						this._Fka_ar3_id = default(int);
					}
					this.SendPropertyChanged("AreaType31");
				}
			}
		}
		
		/// <summary>
		/// Same pattern again for the building, writing fka_bg_id and updating the Building's
		/// AreaCostsInternal collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Building_AreaCost", Storage="_Building", ThisKey="BuildingID", OtherKey="ID", IsForeignKey=true)]
		public Building Building
		{
			get
			{
				return this._Building.Entity;
			}
			set
			{
				Building previousValue = this._Building.Entity;
				if (((previousValue != value) 
							|| (this._Building.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Building.Entity = null;
						previousValue.AreaCostsInternal.Remove(this);
					}
					this._Building.Entity = value;
					if ((value != null))
					{
						value.AreaCostsInternal.Add(this);
						this._Fka_bg_id = value.ID;
					}
					else
					{
						this._Fka_bg_id = default(int);
					}
					this.SendPropertyChanged("Building");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// Maps table FKV_FDVKOST: like AreaCost it stores low, normal and high money amounts per area
	/// category and building, but has no AreaType3 reference and adds a percentage; the parents
	/// list these rows in their CostsInternal collections.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="FKV_FDVKOST")]
	public class AccountCost : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Fkv_ak_id;
		
		private int _Fkv_bg_ID;
		
		private System.Nullable<decimal> _Fkv_høy;
		
		private int _Fkv_id;
		
		private int _Fkv_kostType2;
		
		private System.Nullable<decimal> _Fkv_lav;
		
		private System.Nullable<decimal> _Fkv_normal;
		
		/// <summary>
		/// SQL float is read as double; null means no percentage is stored.
		/// </summary>
		private System.Nullable<double> _Fkv_prosent;
		
		private System.Nullable<int> _NS3454_No;
		
		private EntityRef<AreaCategory> _AreaCategory;
		
		private EntityRef<Building> _Building;

		public AccountCost()
		{
			this._AreaCategory = default(EntityRef<AreaCategory>);
			this._Building = default(EntityRef<Building>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fkv_ak_id", DbType="Int", Name = "fkv_ak_id")]
		internal int AreaCategoryID
		{
			get
			{
				return this._Fkv_ak_id;
			}
			set
			{
				if ((this._Fkv_ak_id != value))
				{
					this.SendPropertyChanging();
					this._Fkv_ak_id = value;
					this.SendPropertyChanged("AreaCategoryID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fkv_bg_ID", DbType="Int", Name = "fkv_bg_ID")]
		internal int BuildingID
		{
			get
			{
				return this._Fkv_bg_ID;
			}
			set
			{
				if ((this._Fkv_bg_ID != value))
				{
					this.SendPropertyChanging();
					this._Fkv_bg_ID = value;
					this.SendPropertyChanged("BuildingID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fkv_høy", DbType="money", Name = "fkv_høy")]
		public System.Nullable<decimal> High
		{
			get
			{
				return this._Fkv_høy;
			}
			set
			{
				if ((this._Fkv_høy != value))
				{
					this.SendPropertyChanging();
					this._Fkv_høy = value;
					this.SendPropertyChanged("High");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fkv_id", DbType="Int", IsPrimaryKey=true, Name = "fkv_id")]
		public int ID
		{
			get
			{
				return this._Fkv_id;
			}
			set
			{
				if ((this._Fkv_id != value))
				{
					this.SendPropertyChanging();
					this._Fkv_id = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fkv_kostType2", DbType="Int", Name = "fkv_kostType2")]
		internal int CostType2Code
		{
			get
			{
				return this._Fkv_kostType2;
			}
			set
			{
				if ((this._Fkv_kostType2 != value))
				{
					this.SendPropertyChanging();
					this._Fkv_kostType2 = value;
					this.SendPropertyChanged("CostType2Code");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fkv_lav", DbType="money", Name = "fkv_lav")]
		public System.Nullable<decimal> Low
		{
			get
			{
				return this._Fkv_lav;
			}
			set
			{
				if ((this._Fkv_lav != value))
				{
					this.SendPropertyChanging();
					this._Fkv_lav = value;
					this.SendPropertyChanged("Low");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fkv_normal", DbType="money", Name = "fkv_normal")]
		public System.Nullable<decimal> Normal
		{
			get
			{
				return this._Fkv_normal;
			}
			set
			{
				if ((this._Fkv_normal != value))
				{
					this.SendPropertyChanging();
					this._Fkv_normal = value;
					this.SendPropertyChanged("Normal");
				}
			}
		}
		
		/// <summary>
		/// Comparison uses double inequality, so assigning NaN over NaN still counts as a change
		/// and raises both events every time.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fkv_prosent", DbType="float", Name = "fkv_prosent")]
		public System.Nullable<double> Percentage
		{
			get
			{
				return this._Fkv_prosent;
			}
			set
			{
				if ((this._Fkv_prosent != value))
				{
					this.SendPropertyChanging();
					this._Fkv_prosent = value;
					this.SendPropertyChanged("Percentage");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NS3454_No", DbType="INT NULL", Name = "fkv_ns3454")]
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
		/// Same two-sided pattern as in AreaCost, but it keeps the category's CostsInternal
		/// collection in step and writes fkv_ak_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaCategory_AccountCost", Storage="_AreaCategory", ThisKey="AreaCategoryID", OtherKey="ID", IsForeignKey=true)]
		public AreaCategory AreaCategory
		{
			get
			{
				return this._AreaCategory.Entity;
			}
			set
			{
				AreaCategory previousValue = this._AreaCategory.Entity;
				if (((previousValue != value) 
							|| (this._AreaCategory.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AreaCategory.Entity = null;
						previousValue.CostsInternal.Remove(this);
					}
					this._AreaCategory.Entity = value;
					if ((value != null))
					{
						value.CostsInternal.Add(this);
						// Copies the parent's ID into the key column; clearing the parent below
						// stores 0.
						this._Fkv_ak_id = value.ID;
					}
					else
					{
						this._Fkv_ak_id = default(int);
					}
					this.SendPropertyChanged("AreaCategory");
				}
			}
		}
		
		/// <summary>
		/// Keeps the building's CostsInternal collection in step and writes fkv_bg_ID, with 0
		/// stored when the building is cleared.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Building_AccountCost", Storage="_Building", ThisKey="BuildingID", OtherKey="ID", IsForeignKey=true)]
		public Building Building
		{
			get
			{
				return this._Building.Entity;
			}
			set
			{
				Building previousValue = this._Building.Entity;
				if (((previousValue != value) 
							|| (this._Building.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Building.Entity = null;
						previousValue.CostsInternal.Remove(this);
					}
					this._Building.Entity = value;
					if ((value != null))
					{
						value.CostsInternal.Add(this);
						this._Fkv_bg_ID = value.ID;
					}
					else
					{
						this._Fkv_bg_ID = default(int);
					}
					this.SendPropertyChanged("Building");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Uses the same shared empty-name arguments as the other classes, so listeners cannot tell
		/// which column is about to change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
