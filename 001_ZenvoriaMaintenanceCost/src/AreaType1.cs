/*
 * Maps one row of the AR1_AREALTYPE1 table for LINQ to SQL and keeps both ends of its two
 * relationships in step: the AreaType2 rows that point at it, and the AreaCategory it points at.
 * Each setter raises PropertyChanging before it writes a field and PropertyChanged after, so the
 * change tracker sees the old value first. The AreaType2 collection and AreaType2.AreaType1 call
 * each other. The order of steps inside each setter is what stops that from looping.
 */
namespace Zenvoria.MaintenanceCost {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="AR1_AREALTYPE1")]
    public class AreaType1 : INotifyPropertyChanging, INotifyPropertyChanged {
        
        /// <summary>
        /// Shared by every instance and every setter, so a changing notice allocates nothing; the
        /// empty name means no single property is named.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _Ar1_Arealkat_R;
        
        private string _Ar1_Arealtype;
        
        private int _Ar1_ID;
        
        private string _Ar1_Tekst;
        
        private EntitySet<AreaType2> _AreaType2s;
        
        private EntityRef<AreaCategory> _AreaCategory;

        public AreaType1() {
            // These callbacks run on each Add or Remove on this set, so adding a row here also
            // points that row back at this instance.
            this._AreaType2s = new EntitySet<AreaType2>(new Action<AreaType2>(this.attach_AreaType2s), new Action<AreaType2>(this.detach_AreaType2s));
            // A default reference reports no loaded or assigned value, so the first AreaCategory
            // assignment runs even when it is null.
            this._AreaCategory = default(EntityRef<AreaCategory>);
        }

        /// <summary>
        /// Raw foreign key column; this setter changes only the stored number and leaves the
        /// AreaCategory reference as it is.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar1_Arealkat_R", Storage="_Ar1_Arealkat_R", DbType="Int")]
		internal int AreaCategoryID
        {
			get
            {
				return this._Ar1_Arealkat_R;
			}

			set
            {
				if ((this._Ar1_Arealkat_R != value))
                {
					this.SendPropertyChanging();
					this._Ar1_Arealkat_R = value;
					this.SendPropertyChanged("AreaCategoryID");
				}
			}
		}
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar1_Arealtype", Storage="_Ar1_Arealtype", DbType="NVarChar(5)")]
        public string AreaType {
            get {
                return this._Ar1_Arealtype;
            }
            set {
                // String != compares contents, so assigning equal text raises no events; the
                // NVarChar(5) length is not checked here.
                if ((this._Ar1_Arealtype != value)) {
                    this.SendPropertyChanging();
                    this._Ar1_Arealtype = value;
                    this.SendPropertyChanged("AreaType");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar1_ID", Storage="_Ar1_ID", DbType="Int", IsPrimaryKey=true)]
        public int ID {
            get {
                return this._Ar1_ID;
            }
            set {
                if ((this._Ar1_ID != value)) {
                    this.SendPropertyChanging();
                    this._Ar1_ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar1_Tekst", Storage="_Ar1_Tekst", DbType="NVarChar(50)")]
        public string Description {
            get {
                return this._Ar1_Tekst;
            }
            set {
                if ((this._Ar1_Tekst != value)) {
                    this.SendPropertyChanging();
                    this._Ar1_Tekst = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// Internal, so other code changes this relationship through AreaType2.AreaType1. The
        /// setter copies the items into the existing set rather than replacing it, which keeps the
        /// constructor's callbacks wired.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaType1_AreaType2", Storage="_AreaType2s", ThisKey="ID", OtherKey="AreaType1ID")]
        internal EntitySet<AreaType2> AreaType2sInternal {
            get {
                return this._AreaType2s;
            }
            set {
                this._AreaType2s.Assign(value);
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaCategory_AreaType1", Storage="_AreaCategory", ThisKey="AreaCategoryID", OtherKey="ID", IsForeignKey=true)]
        public AreaCategory AreaCategory {
            get {
                return this._AreaCategory.Entity;
            }
            set {
                AreaCategory previousValue = this._AreaCategory.Entity;
                // Runs on a real change, or on the first assignment when nothing is loaded yet, so
                // a fresh object given null still gets key 0.
                if (((previousValue != value) 
                            || (this._AreaCategory.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        // Cleared before Remove, so any call back into this setter during the
                        // removal finds the reference already changed and stops.
                        this._AreaCategory.Entity = null;
                        previousValue.AreaType1sInternal.Remove(this);
                    }
                    this._AreaCategory.Entity = value;
                    if ((value != null)) {
                        value.AreaType1sInternal.Add(this);
                        // Written to the field directly, so no AreaCategoryID change event fires;
                        // the null branch below stores 0.
                        this._Ar1_Arealkat_R = value.ID;
                    }
                    else {
                        this._Ar1_Arealkat_R = default(int);
                    }
                    this.SendPropertyChanged("AreaCategory");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        private void attach_AreaType2s(AreaType2 entity) {
            // Reports this instance as changing before the child's reference moves. AreaType2's
            // setter then updates that child's key and reference.
            this.SendPropertyChanging();
            entity.AreaType1 = this;
        }
        
        private void detach_AreaType2s(AreaType2 entity) {
            this.SendPropertyChanging();
            entity.AreaType1 = null;
        }
    }
}
