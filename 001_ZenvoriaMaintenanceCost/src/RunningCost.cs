/*
 * Maps one row of DT_DRIFTBLUE to a LINQ to SQL entity, using the same setter order as EnergyCost:
 * skip an unchanged value, call the Changing hook, raise PropertyChanging, write the field, raise
 * PropertyChanged, then call the Changed hook. Several columns here are non-nullable ints, and
 * money amounts are decimals. Two associations link each row to a Unit through UnitID and to a
 * BuildingPart5 through BuildingPart5Number. The BuildingPart5 setter keeps the parent's
 * RunningCosts collection and the stored key in step. Read-only members derive a display name and
 * the Number and Name pair.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.ComponentModel;

namespace Zenvoria.MaintenanceCost
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="DT_DRIFTBLUE")]
    public partial class RunningCost : INotifyPropertyChanging, INotifyPropertyChanged, ICost
    {
        
        /// <summary>
        /// Backing field for the primary key ID. It starts at 0 on a new object.
        /// </summary>
        private int _Dt_id;
        
        private System.Nullable<int> _Dt_fte_Code;
        
        /// <summary>
        /// CostType, BuildingPart2Number, BuildingPart5Number and Dt_Fg_id use plain int storage,
        /// so a new object holds 0 in each, and the properties can never report null.
        /// </summary>
        private int _Dt_Kostnadsart;
        
        private int _Dt_Bygndel2;
        
        private int _Dt_Bygndel5;
        
        private string _Dt_Frekvens;
        
        private int _Dt_Fg_id;
        
        private System.Nullable<int> _Dt_Teller;
        
        private string _Dt_Tekst;
        
        private string _Dt_Nskort;
        
        private string _Dt_Dim;
        
        private System.Nullable<int> _Dt_Enh_id;
        
        /// <summary>
        /// Money columns are held as decimal?, so amounts such as 10.25 are kept exactly, with no
        /// binary rounding.
        /// </summary>
        private System.Nullable<decimal> _Dt_Matkost;
        
        private System.Nullable<decimal> _Dt_UE;
        
        private System.Nullable<double> _Dt_Timer;
        
        private System.Nullable<decimal> _Dt_ArbKr;
        
        private System.Nullable<decimal> _Dt_Selvkost;
        
        private System.Nullable<decimal> _Dt_enhPris;
        
        /// <summary>
        /// Low, Normal and High are text fields here, limited by their columns to 7 characters,
        /// unlike EnergyCost, where they are nullable ints.
        /// </summary>
        private string _Dt_lav;
        
        private string _Dt_norm;
        
        private string _Dt_hg;

        private System.Nullable<int> _NS3454_No;

        /// <summary>
        /// Holds the loaded or assigned BuildingPart5 entity. The key that the association joins on
        /// remains _Dt_Bygndel5.
        /// </summary>
        private EntityRef<BuildingPart5> _BuildingPart5;

        #region Extensibility Method Definitions
        /// <summary>
        /// One shared args instance with an empty property name is reused for every
        /// PropertyChanging raise, so listeners learn that a change is coming but not which
        /// property it affects.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. It is called before each field write, and once
        /// per BuildingPart5 swap.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Builds fresh args carrying the public property name, for example "MaterialCost", after
        /// the field already holds the new value.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        /// <summary>
        /// Resets the association holder before calling OnCreated, so a creation hook that reads
        /// BuildingPart5 finds it empty and not yet loaded or assigned.
        /// </summary>
        public RunningCost()
        {
            this._BuildingPart5 = default(EntityRef<BuildingPart5>);
            this.OnCreated();
        }

        // Read-only properties
        public int BuildingPart4Number { get { return int.Parse(this.BuildingPart5Number.ToString().Substring(0, 4)); } }
        /// <summary>
        /// Joins the stored number with the related part's Description; for example, 12345 becomes
        /// "12345 - " followed by that description. The getter dereferences BuildingPart5 without a
        /// null check, so reading it needs the part to be loaded or assigned.
        /// </summary>
        public string BuildingPartDisplayName { get { return this.BuildingPart5Number.ToString() + " - " + this.BuildingPart5.Description; } }

        /// <summary>
        /// Unit joins UnitID to Unit.ID, and Fg_id forwards to the stored Dt_Fg_id.
        /// </summary>
        [Association(Name="Unit_RunningCost", Storage="_Unit", ThisKey="UnitID", OtherKey="ID", IsForeignKey=true)]
        public Unit Unit { get { return _Unit.Entity; } set { _Unit.Entity = value; } }

        /// <summary>
        /// Not assigned in the constructor. In its default state Unit reads as null until it is
        /// loaded or set.
        /// </summary>
        private EntityRef<Unit> _Unit;

        /// <summary>
        /// Nullable view over Dt_Fg_id. A read never returns null, because a stored 0 comes back as
        /// 0. Writing null stores 0, so setting null and reading back gives 0. Writes go through
        /// Dt_Fg_id's setter and raise events named "Dt_Fg_id", not "Fg_id".
        /// </summary>
        public int? Fg_id { get { return Dt_Fg_id; } set { Dt_Fg_id = value ?? 0; } }

        /// <summary>
        /// IsPrimaryKey makes ID the row identity. Storage sends loaded values straight into
        /// _Dt_id, so loading raises no events.
        /// </summary>
        [Column(Name="dt_id", Storage="_Dt_id", DbType="Int", IsPrimaryKey=true)]
        public int ID
        {
            get
            {
                return this._Dt_id;
            }
            set
            {
                if ((this._Dt_id != value))
                {
                    // ID's hooks are named OndtFte_idChanging and OndtFte_idChanged. An
                    // implementation must use those names to react to key changes.
                    this.OndtFte_idChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_id = value;
                    this.SendPropertyChanged("ID");
                    this.OndtFte_idChanged();
                }
            }
        }

        [Column(Name="dt_fte_Code", Storage="_Dt_fte_Code", DbType="Int")]
        public int? Dt_fte_Code
        {
            get
            {
                return this._Dt_fte_Code;
            }
            set
            {
                if ((this._Dt_fte_Code != value))
                {
                    this.OnDt_fte_CodeChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_fte_Code = value;
                    this.SendPropertyChanged("Dt_fte_Code");
                    this.OnDt_fte_CodeChanged();
                }
            }
        }

        /// <summary>
        /// CostType is non-nullable, so a NULL column value cannot be represented. Number returns
        /// this value unchanged.
        /// </summary>
        [Column(Name = "dt_Kostnadsart", Storage = "_Dt_Kostnadsart", DbType = "Int")]
        public int CostType
        {
            get
            {
                return this._Dt_Kostnadsart;
            }
            set
            {
                // Plain int comparison. For example, changing from 0 to 0 fires nothing, and only
                // a different number runs the hooks and events.
                if ((this._Dt_Kostnadsart != value))
                {
                    this.OnCostTypeChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Kostnadsart = value;
                    this.SendPropertyChanged("CostType");
                    this.OnCostTypeChanged();
                }
            }
        }

        [Column(Name = "dt_Bygndel2", Storage = "_Dt_Bygndel2", DbType = "Int")]
        public int BuildingPart2Number
        {
            get
            {
                return this._Dt_Bygndel2;
            }
            set
            {
                if ((this._Dt_Bygndel2 != value))
                {
                    this.OnBuildingPart2NumberChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Bygndel2 = value;
                    this.SendPropertyChanged("BuildingPart2Number");
                    this.OnBuildingPart2NumberChanged();
                }
            }
        }

        /// <summary>
        /// BuildingPart5Number is also the ThisKey of the BuildingPart5 association. Setting it
        /// directly changes only the key field; the _BuildingPart5 reference and the parent's
        /// RunningCosts collection are left as they were.
        /// </summary>
        [Column(Name = "dt_Bygndel5", Storage = "_Dt_Bygndel5", DbType = "Int")]
        public int BuildingPart5Number
        {
            get
            {
                return this._Dt_Bygndel5;
            }
            set
            {
                if ((this._Dt_Bygndel5 != value))
                {
                    this.OnBuildingPart5NumberChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Bygndel5 = value;
                    this.SendPropertyChanged("BuildingPart5Number");
                    this.OnBuildingPart5NumberChanged();
                }
            }
        }

        [Column(Name="dt_Frekvens", Storage="_Dt_Frekvens", DbType="NVarChar(7)")]
        public string Frequency
        {
            get
            {
                return this._Dt_Frekvens;
            }
            set
            {
                if ((this._Dt_Frekvens != value))
                {
                    this.OnFrequencyChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Frekvens = value;
                    this.SendPropertyChanged("Frequency");
                    this.OnFrequencyChanged();
                }
            }
        }

        /// <summary>
        /// Non-nullable key column that Fg_id also reads and writes. A null passed through Fg_id
        /// arrives here as 0.
        /// </summary>
        [Column(Name = "dt_Fg_id", Storage = "_Dt_Fg_id", DbType = "Int")]
        public int Dt_Fg_id
        {
            get
            {
                return this._Dt_Fg_id;
            }
            set
            {
                if ((this._Dt_Fg_id != value))
                {
                    this.OndtFg_idChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Fg_id = value;
                    this.SendPropertyChanged("Dt_Fg_id");
                    this.OndtFg_idChanged();
                }
            }
        }

        /// <summary>
        /// Counter is an int? stored in an "INT NULL" column, whereas EnergyCost keeps a property
        /// of the same name as text.
        /// </summary>
        [Column(Name="dt_Teller", Storage="_Dt_Teller", DbType="INT NULL")]
        public int? Counter
        {
            get
            {
                return this._Dt_Teller;
            }
            set
            {
                if ((this._Dt_Teller != value))
                {
                    this.OnCounterChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Teller = value;
                    this.SendPropertyChanged("Counter");
                    this.OnCounterChanged();
                }
            }
        }

        [Column(Name="dt_Tekst", Storage="_Dt_Tekst", DbType="NVarChar(70)")]
        public string Text
        {
            get
            {
                return this._Dt_Tekst;
            }
            set
            {
                if ((this._Dt_Tekst != value))
                {
                    this.OnTextChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Tekst = value;
                    this.SendPropertyChanged("Text");
                    this.OnTextChanged();
                }
            }
        }

        /// <summary>
        /// NSShortText is limited by its column to 3 characters. The setter does not shorten or
        /// check the value.
        /// </summary>
        [Column(Name="dt_Nskort", Storage="_Dt_Nskort", DbType="NVarChar(3)")]
        public string NSShortText
        {
            get
            {
                return this._Dt_Nskort;
            }
            set
            {
                if ((this._Dt_Nskort != value))
                {
                    this.OnNSShortTextChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Nskort = value;
                    this.SendPropertyChanged("NSShortText");
                    this.OnNSShortTextChanged();
                }
            }
        }

        [Column(Name="dt_Dim", Storage="_Dt_Dim", DbType="NVarChar(20)")]
        public string Dimension
        {
            get
            {
                return this._Dt_Dim;
            }
            set
            {
                if ((this._Dt_Dim != value))
                {
                    this.OnDimensionChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Dim = value;
                    this.SendPropertyChanged("Dimension");
                    this.OnDimensionChanged();
                }
            }
        }

        /// <summary>
        /// UnitID is the ThisKey of the Unit association and is matched against Unit.ID.
        /// </summary>
        [Column(Name="dt_Enh_id", Storage="_Dt_Enh_id", DbType="Int")]
        public int? UnitID
        {
            get
            {
                return this._Dt_Enh_id;
            }
            set
            {
                if ((this._Dt_Enh_id != value))
                {
                    this.OnUnitIDChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Enh_id = value;
                    this.SendPropertyChanged("UnitID");
                    this.OnUnitIDChanged();
                }
            }
        }

        /// <summary>
        /// The "money NULL" column maps to decimal?, so null means no material amount is recorded.
        /// </summary>
        [Column(Name="dt_Matkost", Storage="_Dt_Matkost", DbType="money NULL")]
        public System.Nullable<decimal> MaterialCost
        {
            get
            {
                return this._Dt_Matkost;
            }
            set
            {
                // Lifted decimal comparison is by value. For example, 10.0m against 10.00m is
                // equal and raises nothing, while null against 0m counts as a change.
                if ((this._Dt_Matkost != value))
                {
                    this.OnMaterialCostChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Matkost = value;
                    this.SendPropertyChanged("MaterialCost");
                    this.OnMaterialCostChanged();
                }
            }
        }

        [Column(Name="dt_UE", Storage="_Dt_UE", DbType="money NULL")]
        public System.Nullable<decimal> SubcontractorCost
        {
            get
            {
                return this._Dt_UE;
            }
            set
            {
                if ((this._Dt_UE != value))
                {
                    this.OnSubcontractorCostChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_UE = value;
                    this.SendPropertyChanged("SubcontractorCost");
                    this.OnSubcontractorCostChanged();
                }
            }
        }

        /// <summary>
        /// Hours is a Float column held as double?, so fractional hours such as 1.5 are allowed.
        /// </summary>
        [Column(Name="dt_Timer", Storage="_Dt_Timer", DbType="Float")]
        public System.Nullable<double> Hours
        {
            get
            {
                return this._Dt_Timer;
            }
            set
            {
                if ((this._Dt_Timer != value))
                {
                    this.OnHoursChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Timer = value;
                    this.SendPropertyChanged("Hours");
                    this.OnHoursChanged();
                }
            }
        }

        [Column(Name="dt_ArbKr", Storage="_Dt_ArbKr", DbType="money NULL")]
        public System.Nullable<decimal> WorkCost
        {
            get
            {
                return this._Dt_ArbKr;
            }
            set
            {
                if ((this._Dt_ArbKr != value))
                {
                    this.OnWorkCostChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_ArbKr = value;
                    this.SendPropertyChanged("WorkCost");
                    this.OnWorkCostChanged();
                }
            }
        }

        /// <summary>
        /// FullCost and TotalCost are separate money columns. No setter derives one from the other
        /// or from MaterialCost, SubcontractorCost or WorkCost.
        /// </summary>
        [Column(Name="dt_Selvkost", Storage="_Dt_Selvkost", DbType="money NULL")]
        public System.Nullable<decimal> FullCost
        {
            get
            {
                return this._Dt_Selvkost;
            }
            set
            {
                if ((this._Dt_Selvkost != value))
                {
                    this.OnFullCostChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_Selvkost = value;
                    this.SendPropertyChanged("FullCost");
                    this.OnFullCostChanged();
                }
            }
        }

        [Column(Name="dt_enhPris", Storage="_Dt_enhPris", DbType="money NULL")]
        public System.Nullable<decimal> TotalCost
        {
            get
            {
                return this._Dt_enhPris;
            }
            set
            {
                if ((this._Dt_enhPris != value))
                {
                    this.OnTotalCostChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_enhPris = value;
                    this.SendPropertyChanged("TotalCost");
                    this.OnTotalCostChanged();
                }
            }
        }

        /// <summary>
        /// Low, Normal and High are independent strings. Each one is compared by content in its own
        /// setter.
        /// </summary>
        [Column(Name="dt_lav", Storage="_Dt_lav", DbType="NVarChar(7)")]
        public string Low
        {
            get
            {
                return this._Dt_lav;
            }
            set
            {
                if ((this._Dt_lav != value))
                {
                    this.OnLowChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_lav = value;
                    this.SendPropertyChanged("Low");
                    this.OnLowChanged();
                }
            }
        }

        [Column(Name="dt_norm", Storage="_Dt_norm", DbType="NVarChar(7)")]
        public string Normal
        {
            get
            {
                return this._Dt_norm;
            }
            set
            {
                if ((this._Dt_norm != value))
                {
                    this.OnNormalChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_norm = value;
                    this.SendPropertyChanged("Normal");
                    this.OnNormalChanged();
                }
            }
        }

        [Column(Name="dt_hg", Storage="_Dt_hg", DbType="NVarChar(7)")]
        public string High
        {
            get
            {
                return this._Dt_hg;
            }
            set
            {
                if ((this._Dt_hg != value))
                {
                    this.OnHighChanging(value);
                    this.SendPropertyChanging();
                    this._Dt_hg = value;
                    this.SendPropertyChanged("High");
                    this.OnHighChanged();
                }
            }
        }

        /// <summary>
        /// DbType "INT NULL" matches the nullable property type, so null is stored as NULL in
        /// dt_NS3454.
        /// </summary>
        [Column(Name = "dt_NS3454", Storage = "_NS3454_No", DbType = "INT NULL")]
		public int? NS3454_No
		{
			get
			{
				return this._NS3454_No;
			}
			set
			{
				if ((this._NS3454_No != value))
				{
					this.OnNS3454_NoChanging(value);
					this.SendPropertyChanging();
					this._NS3454_No = value;
					this.SendPropertyChanged("NS3454_No");
					this.OnNS3454_NoChanged();
				}
			}
		}

        /// <summary>
        /// IsForeignKey marks this side as the holder of the key: BuildingPart5Number here is
        /// matched against Code on BuildingPart5.
        /// </summary>
        [Association(Name="BuildingPart5_RunningCost", Storage="_BuildingPart5", ThisKey="BuildingPart5Number", OtherKey="Code", IsForeignKey=true)]
        public BuildingPart5 BuildingPart5
        {
            get
            {
                return this._BuildingPart5.Entity;
            }
            set
            {
                // The current parent is captured before any change, so it can still be detached
                // from its collection after the reference is cleared.
                BuildingPart5 previousValue = this._BuildingPart5.Entity;
                // The HasLoadedOrAssignedValue test lets the first assignment run even when the
                // reference is unchanged. For example, setting null on a fresh object still
                // records the reference as assigned and writes key 0.
                if (((previousValue != value) 
                            || (this._BuildingPart5.HasLoadedOrAssignedValue == false)))
                {
                    // A single PropertyChanging is raised for the whole swap, before the old
                    // parent's collection is touched.
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before Remove, so while the old parent's
                        // collection is being updated this row already points at no parent.
                        this._BuildingPart5.Entity = null;
                        previousValue.RunningCosts.Remove(this);
                    }
                    this._BuildingPart5.Entity = value;
                    if ((value != null))
                    {
                        // Adding this row to the new parent's collection and copying the parent's
                        // Code keep both sides and the key consistent. For example, assigning a
                        // part with Code 12345 makes BuildingPart5Number read 12345.
                        value.RunningCosts.Add(this);
                        // The field is written directly rather than through BuildingPart5Number,
                        // so no BuildingPart5Number hooks or events fire; listeners see only the
                        // "BuildingPart5" change.
                        this._Dt_Bygndel5 = value.Code;
                    }
                    else
                    {
                        // Clearing the parent resets the key to 0, because the column's storage is
                        // a non-nullable int.
                        this._Dt_Bygndel5 = default(int);
                    }
                    this.SendPropertyChanged("BuildingPart5");
                }
            }
        }

        #region Partial Methods Definition

        /// <summary>
        /// OnCreated is the one hook called from the constructor, after the association holder is
        /// reset. The others are called from the property setters.
        /// </summary>
        partial void OnCreated();
        /// <summary>
        /// The ID hooks carry the names OndtFte_id rather than the property name, and they take the
        /// non-nullable int being assigned.
        /// </summary>
        partial void OndtFte_idChanging(int value);
        partial void OndtFte_idChanged();
        partial void OnDt_fte_CodeChanging(int? value);
        partial void OnDt_fte_CodeChanged();
        partial void OnCostTypeChanging(int value);
        partial void OnCostTypeChanged();
        partial void OnBuildingPart2NumberChanging(int value);
        partial void OnBuildingPart2NumberChanged();
        partial void OnBuildingPart5NumberChanging(int value);
        partial void OnBuildingPart5NumberChanged();
        partial void OnFrequencyChanging(string value);
        partial void OnFrequencyChanged();
        /// <summary>
        /// Dt_Fg_id's hooks also fire for writes made through Fg_id, because that property forwards
        /// to Dt_Fg_id's setter.
        /// </summary>
        partial void OndtFg_idChanging(int value);
        partial void OndtFg_idChanged();
        partial void OnCounterChanging(int? value);
        partial void OnCounterChanged();
        partial void OnTextChanging(string value);
        partial void OnTextChanged();
        partial void OnNSShortTextChanging(string value);
        partial void OnNSShortTextChanged();
        partial void OnDimensionChanging(string value);
        partial void OnDimensionChanged();
        partial void OnUnitIDChanging(int? value);
        partial void OnUnitIDChanged();
        partial void OnMaterialCostChanging(System.Nullable<decimal> value);
        partial void OnMaterialCostChanged();
        partial void OnSubcontractorCostChanging(System.Nullable<decimal> value);
        partial void OnSubcontractorCostChanged();
        partial void OnHoursChanging(System.Nullable<double> value);
        partial void OnHoursChanged();
        partial void OnWorkCostChanging(System.Nullable<decimal> value);
        partial void OnWorkCostChanged();
        partial void OnFullCostChanging(System.Nullable<decimal> value);
        partial void OnFullCostChanged();
        partial void OnTotalCostChanging(System.Nullable<decimal> value);
        partial void OnTotalCostChanged();
        partial void OnLowChanging(string value);
        partial void OnLowChanged();
        partial void OnNormalChanging(string value);
        partial void OnNormalChanged();
        partial void OnHighChanging(string value);
        partial void OnHighChanged();
        partial void OnNS3454_NoChanging(int? value);
        partial void OnNS3454_NoChanged();

        #endregion
        /// <summary>
        /// Number gives read-only access to CostType. It has no setter and raises no events.
        /// </summary>
        public int Number
        {
            get { return this.CostType; }
        }

        /// <summary>
        /// Name gives read-only access to Text, so it is null whenever Text is null.
        /// </summary>
        public string Name
        {
            get { return this.Text; }
        }
    }
}
