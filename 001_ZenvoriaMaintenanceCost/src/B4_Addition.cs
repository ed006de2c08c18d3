/*
 * Maps one row of the B4_TILLEGG table to an object for LINQ to SQL, with one property per column
 * and a reference to the AdditionalCost row it points at. Every column setter follows the same
 * order: compare with the stored value, raise PropertyChanging, write the backing field, then
 * raise PropertyChanged with the property's name, so assigning an equal value raises nothing. LINQ
 * to SQL fills the backing fields named in Storage directly when it reads rows, so loading does
 * not go through these setters.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Data.SqlServerCe;
using System.ComponentModel;

namespace Zenvoria.MaintenanceCost
{
    [Table(Name = "B4_TILLEGG")]
    public class B4_Addition : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name is passed to every PropertyChanging
        /// handler, so a handler learns that this object is about to change but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _B4_ID;

        private Nullable<int> _B4_Kostnadsart;

        private int _B4_FTY_ID;

        private Nullable<int> _B4_Bygndel4;

        private Nullable<int> _B4_Sort;

        private Nullable<int> _NS3454_No;

        /// <summary>
        /// Holds the AdditionalCost this row refers to through AdditionalCostID; EntityRef is a
        /// struct, so its default state has no entity loaded or assigned.
        /// </summary>
        private EntityRef<AdditionalCost> _AdditionalCost;

        public B4_Addition()
        {
            this._AdditionalCost = default(EntityRef<AdditionalCost>);
        }

        /// <summary>
        /// Primary key, which LINQ to SQL uses as the object's identity.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_B4_ID", Name = "b4_ID", DbType = "Int", IsPrimaryKey = true)]
        public int ID
        {
            get
            {
                return this._B4_ID;
            }
            set
            {
                if ((this._B4_ID != value))
                {
                    this.SendPropertyChanging();
                    this._B4_ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_B4_Kostnadsart", Name = "b4_Kostnadsart", DbType = "Int", IsPrimaryKey = false)]
        public Nullable<int> CostType
        {
            get
            {
                return this._B4_Kostnadsart;
            }
            set
            {
                // Lifted comparison on int?: null to null counts as equal and raises nothing,
                // while null to 5 or 5 to null raises both events.
                if ((this._B4_Kostnadsart != value))
                {
                    this.SendPropertyChanging();
                    this._B4_Kostnadsart = value;
                    this.SendPropertyChanged("CostType");
                }
            }
        }

        /// <summary>
        /// Key column matched against AdditionalCost.ID by the association below; it is
        /// non-nullable, so a new object holds 0 until it is assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_B4_FTY_ID", Name = "b4_FTY_ID", DbType = "int")]
        public int AdditionalCostID
        {
            get
            {
                return this._B4_FTY_ID;
            }
            set
            {
                if ((this._B4_FTY_ID != value))
                {
                    this.SendPropertyChanging();
                    this._B4_FTY_ID = value;
                    this.SendPropertyChanged("AdditionalCostID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_B4_Bygndel4", Name = "b4_Bygndel4", DbType = "Int", IsPrimaryKey = false)]
        public Nullable<int> BuildingPart4Number
        {
            get
            {
                return this._B4_Bygndel4;
            }
            set
            {
                if ((this._B4_Bygndel4 != value))
                {
                    this.SendPropertyChanging();
                    this._B4_Bygndel4 = value;
                    this.SendPropertyChanged("BuildingPart4Number");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_B4_Sort", Name = "b4_Sort", DbType = "Int", IsPrimaryKey = false)]
        public Nullable<int> Order
        {
            get
            {
                return this._B4_Sort;
            }
            set
            {
                if ((this._B4_Sort != value))
                {
                    this.SendPropertyChanging();
                    this._B4_Sort = value;
                    this.SendPropertyChanged("Order");
                }
            }
        }

        [Column(Name = "b4_ns3454", Storage = "_NS3454_No", DbType = "INT NULL")]
        public Nullable<int> NS3454_No
        {
            get
            {
                return _NS3454_No;
            }
            set
            {
                if ((this._NS3454_No != value))
                {
                    this.SendPropertyChanging();
                    _NS3454_No = value;
                    this.SendPropertyChanged("NS3454_No");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "AdditionalCost_B4_Addition", Storage = "_AdditionalCost", ThisKey = "AdditionalCostID", OtherKey = "ID", IsForeignKey = true)]
        public AdditionalCost AdditionalCost
        {
            get
            {
                return this._AdditionalCost.Entity;
            }
            set
            {
                // Reference comparison, so assigning the same AdditionalCost instance again raises
                // no events. Only the entity is replaced here; AdditionalCostID keeps its value
                // and is changed through its own setter.
                if ((this._AdditionalCost.Entity != value))
                {
                    this.SendPropertyChanging();
                    this._AdditionalCost.Entity = value;
                    this.SendPropertyChanged("AdditionalCost");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each field write so a listening change tracker can record the object's
        /// values before the change.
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
                // A new args object is built per call, carrying the public property name rather
                // than the column or field name.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
