/*
 * Maps one row of AR2_AREALTYPE2 for LINQ to SQL as the middle level between an AreaType1 parent
 * and its AreaType3 children. ID is the primary key and AreaType1ID holds the parent's key. The
 * AreaType1 property keeps that key, the parent reference and the parent's internal child set in
 * agreement. Every setter that changes a value surrounds the write with PropertyChanging and
 * PropertyChanged, so the change tracker can record the original value.
 */
namespace Zenvoria.MaintenanceCost {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="AR2_AREALTYPE2")]
    public class AreaType2 : INotifyPropertyChanging, INotifyPropertyChanged {
        
        /// <summary>
        /// One cached argument object serves all changing notices on this type; the empty property
        /// name stands for the whole object.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _Ar2_ar1_ID;
        
        private string _Ar2_Arealtype;
        
        private int _Ar2_ID;
        
        private string _Ar2_Tekst;
        
        private EntitySet<AreaType3> _AreaType3s;
        
        private EntityRef<AreaType1> _AreaType1;

        public AreaType2() {
            // Adding or removing an AreaType3 here fires these callbacks, which set that child's
            // AreaType2 to this instance or to null.
            this._AreaType3s = new EntitySet<AreaType3>(new Action<AreaType3>(this.attach_AreaType3s), new Action<AreaType3>(this.detach_AreaType3s));
            this._AreaType1 = default(EntityRef<AreaType1>);
        }

        /// <summary>
        /// Stores only the parent key; the AreaType1 reference is not reloaded or cleared when this
        /// number changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar2_ar1_ID", Storage="_Ar2_ar1_ID", DbType="Int")]
		internal int AreaType1ID
        {
			get
            {
				return this._Ar2_ar1_ID;
			}

            set
            {
                if ((this._Ar2_ar1_ID != value))
                {
                    this.SendPropertyChanging();
                    this._Ar2_ar1_ID = value;
                    this.SendPropertyChanged("AreaType1ID");
                }
			}
		}
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar2_Arealtype", Storage="_Ar2_Arealtype", DbType="NVarChar(5)")]
        public string AreaType {
            get {
                return this._Ar2_Arealtype;
            }
            set {
                if ((this._Ar2_Arealtype != value)) {
                    this.SendPropertyChanging();
                    this._Ar2_Arealtype = value;
                    this.SendPropertyChanged("AreaType");
                }
            }
        }
        
        /// <summary>
        /// Primary key; because of the change check, reassigning the same ID raises no events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar2_ID", Storage="_Ar2_ID", DbType="Int", IsPrimaryKey=true)]
        public int ID {
            get {
                return this._Ar2_ID;
            }
            set {
                if ((this._Ar2_ID != value)) {
                    this.SendPropertyChanging();
                    this._Ar2_ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="ar2_Tekst", Storage="_Ar2_Tekst", DbType="NVarChar(50)")]
        public string Description {
            get {
                return this._Ar2_Tekst;
            }
            set {
                if ((this._Ar2_Tekst != value)) {
                    this.SendPropertyChanging();
                    this._Ar2_Tekst = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaType2_AreaType3", Storage="_AreaType3s", ThisKey="ID", OtherKey="AreaType2ID")]
        public EntitySet<AreaType3> AreaType3s {
            get {
                return this._AreaType3s;
            }
            set {
                // Assign copies the given items into the existing set, so the callbacks from the
                // constructor stay attached.
                this._AreaType3s.Assign(value);
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="AreaType1_AreaType2", Storage="_AreaType1", ThisKey="AreaType1ID", OtherKey="ID", IsForeignKey=true)]
        public AreaType1 AreaType1 {
            get {
                return this._AreaType1.Entity;
            }
            set {
                AreaType1 previousValue = this._AreaType1.Entity;
                // HasLoadedOrAssignedValue is false for a new object, so even null as the first
                // value gets through and sets the key to 0.
                if (((previousValue != value) 
                            || (this._AreaType1.HasLoadedOrAssignedValue == false))) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        // Example: when moving from parent A to parent B, clearing first means A's
                        // detach callback assigns null to a reference that is already null. That
                        // inner call returns at once, and the code goes on to attach B.
                        this._AreaType1.Entity = null;
                        previousValue.AreaType2sInternal.Remove(this);
                    }
                    // Set before Add because Add runs AreaType1.attach_AreaType2s, which assigns
                    // this property again. With the reference already equal and marked as
                    // assigned, that inner call does nothing instead of looping.
                    this._AreaType1.Entity = value;
                    if ((value != null)) {
                        value.AreaType2sInternal.Add(this);
                        // Copied from the parent at the moment of assignment and written to the
                        // field directly, so no AreaType1ID event fires. A later change to the
                        // parent's ID is not carried over here.
                        this._Ar2_ar1_ID = value.ID;
                    }
                    else {
                        this._Ar2_ar1_ID = default(int);
                    }
                    this.SendPropertyChanged("AreaType1");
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

        private void attach_AreaType3s(AreaType3 entity) {
            // Raised before the child's reference moves, so a listener sees this parent as
            // changing too.
            this.SendPropertyChanging();
            entity.AreaType2 = this;
        }
        
        private void detach_AreaType3s(AreaType3 entity) {
            // Raised before the child is cut loose; its setter then stores 0 as its parent key.
            this.SendPropertyChanging();
            entity.AreaType2 = null;
        }
    }
}
