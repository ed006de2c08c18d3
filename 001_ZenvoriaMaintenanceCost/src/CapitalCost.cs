/*
 * Maps a row of KK_KAPITALKOST to an object for LINQ to SQL: an area, three money amounts
 * (PriceLow, PriceNormal, PriceHigh) with matching standard texts, an account, and a link to the
 * Building the row belongs to. Column setters share one pattern of compare, PropertyChanging,
 * write, PropertyChanged, so an unchanged assignment raises no events. The Building setter does
 * extra work: it keeps the building's CapitalCosts collection and the BuildingID key in step with
 * the reference, moving this object from the old building's collection to the new one.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.ComponentModel;

namespace Zenvoria.MaintenanceCost
{
    [Table(Name = "KK_KAPITALKOST")]
    public class CapitalCost : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One args instance with an empty property name is reused for every PropertyChanging call,
        /// so handlers cannot tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int? _Kk_bdNr;
        private int? _Kk_bg_id;
        private int? _Kk_bta;
        private int _Kk_ID;
        private decimal? _Kk_krBtaHøy;
        private decimal? _Kk_krBtaLav;
        private decimal? _Kk_krBtaNormal;
        private int? _Kk_kto1;
        private string _Kk_stdHøy;
        private string _Kk_stdlav;
        private string _Kk_stdNormal;
        /// <summary>
        /// Reference to the owning Building, matched on BuildingID; it starts with nothing loaded
        /// or assigned.
        /// </summary>
        private EntityRef<Building> _Building;

        public CapitalCost()
        {
            this._Building = default(EntityRef<Building>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_bdNr", Name = "kk_bdNr", DbType = "Int", IsPrimaryKey = false)]
        public int? Kk_bdNr
        {
            get
            {
                return this._Kk_bdNr;
            }
            set
            {
                if ((this._Kk_bdNr != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_bdNr = value;
                    this.SendPropertyChanged("Kk_bdNr");
                }
            }
        }

        /// <summary>
        /// Key column matched against Building.ID. It is internal, so code outside this assembly
        /// changes the link only through Building, whose setter writes the backing field directly
        /// and raises no BuildingID events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_bg_id", Name = "kk_bg_id", DbType = "Int", IsPrimaryKey = false)]
        internal int? BuildingID
        {
            get
            {
                return this._Kk_bg_id;
            }
            set
            {
                if ((this._Kk_bg_id != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_bg_id = value;
                    this.SendPropertyChanged("BuildingID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_bta", Name = "kk_bta", DbType = "Int", IsPrimaryKey = false)]
        public int? GrossArea
        {
            get
            {
                return this._Kk_bta;
            }
            set
            {
                if ((this._Kk_bta != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_bta = value;
                    this.SendPropertyChanged("GrossArea");
                }
            }
        }

        /// <summary>
        /// Primary key, which LINQ to SQL uses as the object's identity.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_ID", Name = "kk_ID", DbType = "Int", IsPrimaryKey = true)]
        public int ID
        {
            get
            {
                return this._Kk_ID;
            }
            set
            {
                if ((this._Kk_ID != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// money columns map to decimal?, and null means no amount is stored for that level.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_krBtaHøy", Name = "kk_krBtaHøy", DbType = "money", IsPrimaryKey = false)]
        public decimal? PriceHigh
        {
            get
            {
                return this._Kk_krBtaHøy;
            }
            set
            {
                if ((this._Kk_krBtaHøy != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_krBtaHøy = value;
                    this.SendPropertyChanged("PriceHigh");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_krBtaLav", Name = "kk_krBtaLav", DbType = "money", IsPrimaryKey = false)]
        public decimal? PriceLow
        {
            get
            {
                return this._Kk_krBtaLav;
            }
            set
            {
                if ((this._Kk_krBtaLav != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_krBtaLav = value;
                    this.SendPropertyChanged("PriceLow");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_krBtaNormal", Name = "kk_krBtaNormal", DbType = "money", IsPrimaryKey = false)]
        public decimal? PriceNormal
        {
            get
            {
                return this._Kk_krBtaNormal;
            }
            set
            {
                if ((this._Kk_krBtaNormal != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_krBtaNormal = value;
                    this.SendPropertyChanged("PriceNormal");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_kto1", Name = "kk_kto1", DbType = "Int", IsPrimaryKey = false)]
        public int? AccountID
        {
            get
            {
                return this._Kk_kto1;
            }
            set
            {
                if ((this._Kk_kto1 != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_kto1 = value;
                    this.SendPropertyChanged("AccountID");
                }
            }
        }

        /// <summary>
        /// UpdateCheck.Never keeps this NText column out of the optimistic concurrency comparison
        /// LINQ to SQL adds to UPDATE and DELETE statements; StandardLow and StandardNormal are
        /// mapped the same way.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_stdHøy", Name = "kk_stdHøy", DbType = "NText", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string StandardHigh
        {
            get
            {
                return this._Kk_stdHøy;
            }
            set
            {
                // String != compares contents, so assigning an equal string built elsewhere raises
                // no events.
                if ((this._Kk_stdHøy != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_stdHøy = value;
                    this.SendPropertyChanged("StandardHigh");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_stdlav", Name = "kk_stdlav", DbType = "NText", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string StandardLow
        {
            get
            {
                return this._Kk_stdlav;
            }
            set
            {
                if ((this._Kk_stdlav != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_stdlav = value;
                    this.SendPropertyChanged("StandardLow");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Kk_stdNormal", Name = "kk_stdNormal", DbType = "NText", IsPrimaryKey = false, UpdateCheck = UpdateCheck.Never)]
        public string StandardNormal
        {
            get
            {
                return this._Kk_stdNormal;
            }
            set
            {
                if ((this._Kk_stdNormal != value))
                {
                    this.SendPropertyChanging();
                    this._Kk_stdNormal = value;
                    this.SendPropertyChanged("StandardNormal");
                }
            }
        }

        /// <summary>
        /// IsForeignKey marks this side as the one holding the key: BuildingID here matches ID on
        /// Building.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Building_CapitalCost", Storage = "_Building", ThisKey = "BuildingID", OtherKey = "ID", IsForeignKey = true)]
        public Building Building
        {
            get
            {
                return this._Building.Entity;
            }
            set
            {
                // Reading Entity can trigger the deferred load of the building if it is not loaded
                // yet, so previousValue reflects the stored link.
                Building previousValue = this._Building.Entity;
                // The HasLoadedOrAssignedValue test lets the first assignment through even when it
                // equals the current value; for example, setting null on a fresh object with
                // nothing loaded still marks the reference as assigned and clears BuildingID.
                if (((previousValue != value)
                     || (this._Building.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before the Remove call, so any code reached
                        // from that Remove that reads Building on this object already sees null.
                        this._Building.Entity = null;
                        previousValue.CapitalCosts.Remove(this);
                    }
                    this._Building.Entity = value;
                    if ((value != null))
                    {
                        // Example: moving from the building with ID 3 to the one with ID 7 removes
                        // this object from building 3's CapitalCosts, adds it to building 7's, and
                        // sets the key field to 7 without a separate BuildingID notification.
                        value.CapitalCosts.Add(this);
                        this._Kk_bg_id = value.ID;
                    }
                    else
                    {
                        // A null building also clears the key, so BuildingID becomes null rather
                        // than keeping the old building's ID.
                        this._Kk_bg_id = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Building");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this before writing, passing the shared empty-name args.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Raised after the write and named after the public property, such as "GrossArea" rather
        /// than the column name kk_bta.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
