/*
 * Maps one row of table BFD_BYGGFDVDETALJER to a LINQ to SQL entity. Each column property wraps a
 * private field, and its setter raises PropertyChanging before the write and PropertyChanged after
 * it, but only when the new value differs. These events let a DataContext track edits. Four
 * association properties turn foreign keys into Building, AreaType3, BuildingPart5 and Unit
 * objects held in EntityRef fields. The Building and AreaType3 setters also keep the stored key
 * and the other side's BuildingDetailsInternal collection in step.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Zenvoria.MaintenanceCost
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="BFD_BYGGFDVDETALJER")]
	public class BuildingDetail : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed on every changing
		/// notification, so handlers cannot learn from these arguments which property is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// The backing fields are named by each ColumnAttribute's Storage setting, so LINQ to SQL
		/// fills them directly when reading rows, without going through the setters or raising
		/// notifications.
		/// </summary>
		private System.Nullable<double> _Bfd_antall;
		
		private int _Bfd_ar3_id;
		
		private string _Bfd_beskrivelse;
		
		private System.Nullable<int> _Bfd_Bg_id;
		
		/// <summary>
		/// This is a non-nullable key that joins to BuildingPart5.Code rather than to an ID column.
		/// </summary>
		private int _Bfd_Bygndel5;
		
		private string _Bfd_dim;
		
		private System.Nullable<int> _Bfd_enh_id;
		
		private string _Bfd_Høy;
		
		private System.Nullable<decimal> _Bfd_HøyKr;
		
		private int _Bfd_id;
		
		private int _Bfd_KostType2;
		
		private string _Bfd_lav;
		
		private System.Nullable<decimal> _Bfd_lavKr;
		
		private string _Bfd_Normal;
		
		private System.Nullable<decimal> _Bfd_NormalKr;
		
    /// <summary>
    /// This column has no association; it is only stored and exposed as a nullable number.
    /// </summary>
    private System.Nullable<int> _NS3454_No;

		/// <summary>
		/// A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false until
		/// something is assigned or loaded; the Building and AreaType3 setters depend on that flag.
		/// </summary>
		private EntityRef<Building> _Building;
		
		private EntityRef<AreaType3> _AreaType3;
		
		private EntityRef<BuildingPart5> _BuildingPart;
		
		private EntityRef<Unit> _Unit;
		
		/// <summary>
		/// Sets each reference to its unassigned default, the same state the fields would already
		/// have, so a new detail starts with no related entities.
		/// </summary>
		public BuildingDetail()
		{
			this._Building = default(EntityRef<Building>);
			this._AreaType3 = default(EntityRef<AreaType3>);
			this._BuildingPart = default(EntityRef<BuildingPart5>);
			this._Unit = default(EntityRef<Unit>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_antall", Storage="_Bfd_antall", DbType="float")]
		public System.Nullable<double> Amount
		{
			get
			{
				return this._Bfd_antall;
			}
			set
			{
				// Nullable comparison treats null and null as equal, so assigning null twice
				// raises no events, while null to 5.0 does.
				if ((this._Bfd_antall != value))
				{
					this.SendPropertyChanging();
					this._Bfd_antall = value;
					this.SendPropertyChanged("Amount");
				}
			}
		}
		
		/// <summary>
		/// This key is internal and non-nullable, so callers normally change it through the
		/// AreaType3 property, which writes 0 when the relation is cleared.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_ar3_id", Storage="_Bfd_ar3_id", DbType="Int")]
		internal int AreaType3ID
		{
			get
			{
				return this._Bfd_ar3_id;
			}
			set
			{
				if ((this._Bfd_ar3_id != value))
				{
					this.SendPropertyChanging();
					this._Bfd_ar3_id = value;
					this.SendPropertyChanged("AreaType3ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_beskrivelse", Storage="_Bfd_beskrivelse", DbType="NVarChar(100)")]
		public string Description
		{
			get
			{
				return this._Bfd_beskrivelse;
			}
			set
			{
				// String inequality compares contents, so assigning an equal string held in a
				// different instance raises no events.
				if ((this._Bfd_beskrivelse != value))
				{
					this.SendPropertyChanging();
					this._Bfd_beskrivelse = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		/// <summary>
		/// Setting this key changes only the stored id; it does not replace or reload the Building
		/// held in _Building.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_Bg_id", Storage="_Bfd_Bg_id", DbType="Int")]
		internal System.Nullable<int> BuildingID
		{
			get
			{
				return this._Bfd_Bg_id;
			}
			set
			{
				if ((this._Bfd_Bg_id != value))
				{
					this.SendPropertyChanging();
					this._Bfd_Bg_id = value;
					this.SendPropertyChanged("BuildingID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_Bygndel5", Storage="_Bfd_Bygndel5", DbType="Int")]
		internal int BuildingPart5Number
		{
			get
			{
				return this._Bfd_Bygndel5;
			}
			set
			{
				if ((this._Bfd_Bygndel5 != value))
				{
					this.SendPropertyChanging();
					this._Bfd_Bygndel5 = value;
					this.SendPropertyChanged("BuildingPart5Number");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_dim", Storage="_Bfd_dim", DbType="NVarChar(20)")]
		public string Dimension
		{
			get
			{
				return this._Bfd_dim;
			}
			set
			{
				if ((this._Bfd_dim != value))
				{
					this.SendPropertyChanging();
					this._Bfd_dim = value;
					this.SendPropertyChanged("Dimension");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_enh_id", Storage="_Bfd_enh_id", DbType="Int")]
		internal System.Nullable<int> UnitID
		{
			get
			{
				return this._Bfd_enh_id;
			}
			set
			{
				if ((this._Bfd_enh_id != value))
				{
					this.SendPropertyChanging();
					this._Bfd_enh_id = value;
					this.SendPropertyChanged("UnitID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_Høy", Storage="_Bfd_Høy", DbType="NVarChar(10)")]
		public string High
		{
			get
			{
				return this._Bfd_Høy;
			}
			set
			{
				if ((this._Bfd_Høy != value))
				{
					this.SendPropertyChanging();
					this._Bfd_Høy = value;
					this.SendPropertyChanged("High");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_HøyKr", Storage="_Bfd_HøyKr", DbType="money")]
		public System.Nullable<decimal> HighPrice
		{
			get
			{
				return this._Bfd_HøyKr;
			}
			set
			{
				if ((this._Bfd_HøyKr != value))
				{
					this.SendPropertyChanging();
					this._Bfd_HøyKr = value;
					this.SendPropertyChanged("HighPrice");
				}
			}
		}
		
		/// <summary>
		/// IsPrimaryKey marks this as the identity the DataContext uses to match loaded objects to
		/// rows.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_id", Storage="_Bfd_id", DbType="Int", IsPrimaryKey=true)]
		public int ID
		{
			get
			{
				return this._Bfd_id;
			}
			set
			{
				if ((this._Bfd_id != value))
				{
					this.SendPropertyChanging();
					this._Bfd_id = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_KostType2", Storage="_Bfd_KostType2", DbType="Int")]
		internal int CostType2Code
		{
			get
			{
				return this._Bfd_KostType2;
			}
			set
			{
				if ((this._Bfd_KostType2 != value))
				{
					this.SendPropertyChanging();
					this._Bfd_KostType2 = value;
					this.SendPropertyChanged("CostType2Code");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_lav", Storage="_Bfd_lav", DbType="NVarChar(10)")]
		public string Low
		{
			get
			{
				return this._Bfd_lav;
			}
			set
			{
				if ((this._Bfd_lav != value))
				{
					this.SendPropertyChanging();
					this._Bfd_lav = value;
					this.SendPropertyChanged("Low");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_lavKr", Storage="_Bfd_lavKr", DbType="money")]
		public System.Nullable<decimal> LowPrice
		{
			get
			{
				return this._Bfd_lavKr;
			}
			set
			{
				if ((this._Bfd_lavKr != value))
				{
					this.SendPropertyChanging();
					this._Bfd_lavKr = value;
					this.SendPropertyChanged("LowPrice");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_Normal", Storage="_Bfd_Normal", DbType="NVarChar(10)")]
		public string Normal
		{
			get
			{
				return this._Bfd_Normal;
			}
			set
			{
				if ((this._Bfd_Normal != value))
				{
					this.SendPropertyChanging();
					this._Bfd_Normal = value;
					this.SendPropertyChanged("Normal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="bfd_NormalKr", Storage="_Bfd_NormalKr", DbType="money")]
		public System.Nullable<decimal> NormalPrice
		{
			get
			{
				return this._Bfd_NormalKr;
			}
			set
			{
				if ((this._Bfd_NormalKr != value))
				{
					this.SendPropertyChanging();
					this._Bfd_NormalKr = value;
					this.SendPropertyChanged("NormalPrice");
				}
			}
		}

    [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "bfd_ns3454", Storage = "_NS3454_No", DbType = "INT NULL")]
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Building_BuildingDetail", Storage="_Building", ThisKey="BuildingID", OtherKey="ID", IsForeignKey=true)]
		public Building Building
		{
			get
			{
				return this._Building.Entity;
			}
			set
			{
				Building previousValue = this._Building.Entity;
				// The setter runs when the reference changes, or when nothing has ever been
				// assigned or loaded; for example, assigning null to a new detail still runs and
				// writes a null key.
				if (((previousValue != value) 
							|| (this._Building.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old collection is changed. If that
						// removal leads back into this setter with null, it finds null already
						// stored and the flag set, so it stops instead of repeating the work.
						this._Building.Entity = null;
						previousValue.BuildingDetailsInternal.Remove(this);
					}
					this._Building.Entity = value;
					if ((value != null))
					{
						value.BuildingDetailsInternal.Add(this);
						// The key is copied straight into the field, so only the "Building"
						// notification fires and no separate BuildingID notification is raised.
						this._Bfd_Bg_id = value.ID;
					}
					else
					{
						// Clearing the relation makes the nullable key null, so the row then
						// points at no building.
						this._Bfd_Bg_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Building");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaType3_BuildingDetail", Storage="_AreaType3", ThisKey="AreaType3ID", OtherKey="ID", IsForeignKey=true)]
		public AreaType3 AreaType3
		{
			get
			{
				return this._AreaType3.Entity;
			}
			set
			{
				AreaType3 previousValue = this._AreaType3.Entity;
				if (((previousValue != value) 
							|| (this._AreaType3.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AreaType3.Entity = null;
						previousValue.BuildingDetailsInternal.Remove(this);
					}
					this._AreaType3.Entity = value;
					if ((value != null))
					{
						value.BuildingDetailsInternal.Add(this);
						// The key is copied from the new AreaType3's ID so the stored column
						// matches the attached object.
						this._Bfd_ar3_id = value.ID;
					}
					else
					{
						// The key column is a plain int, so clearing the relation stores 0 rather
						// than null.
						this._Bfd_ar3_id = default(int);
					}
					this.SendPropertyChanged("AreaType3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="BuildingPart5_BuildingDetail", Storage="_BuildingPart", ThisKey="BuildingPart5Number", OtherKey="Code", IsForeignKey=true)]
		public BuildingPart5 BuildingPart
		{
			get
			{
				return this._BuildingPart.Entity;
			}
			set
			{
				// Unlike Building and AreaType3, this setter only swaps the referenced object. It
				// leaves BuildingPart5Number and any collection on BuildingPart5 unchanged, and it
				// does not check HasLoadedOrAssignedValue.
				if ((this._BuildingPart.Entity != value))
				{
					this.SendPropertyChanging();
					this._BuildingPart.Entity = value;
					this.SendPropertyChanged("BuildingPart");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Unit_BuildingDetail", Storage="_Unit", ThisKey="UnitID", OtherKey="ID", IsForeignKey=true)]
		public Unit Unit
		{
			get
			{
				return this._Unit.Entity;
			}
			set
			{
				// As with BuildingPart, only the referenced object changes here; UnitID keeps its
				// previous value.
				if ((this._Unit.Entity != value))
				{
					this.SendPropertyChanging();
					this._Unit.Entity = value;
					this.SendPropertyChanged("Unit");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every setter calls this before writing its field, so a listener such as a DataContext
		/// can record the old state first; with no subscribers nothing is raised.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Called after the field is written, with a new arguments object carrying the property's
		/// public name, for example "HighPrice" for the bfd_HøyKr column.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
