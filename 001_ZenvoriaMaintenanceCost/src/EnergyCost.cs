/*
 * Maps one row of the EN_ENERGIBLUE table to a LINQ to SQL entity. Each property is bound to a
 * column and backed by the private field named in its attribute's Storage. Every setter works in
 * the same order: it skips a value equal to the current one, calls a partial Changing hook with
 * the incoming value, raises PropertyChanging, writes the field, raises PropertyChanged with the
 * property name, and then calls a partial Changed hook. Rows loaded through Storage are written
 * straight into the fields, so loading raises no events. Most columns are nullable, so null on a
 * property means the column holds no value.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.ComponentModel;

namespace Zenvoria.MaintenanceCost
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="EN_ENERGIBLUE")]
    public partial class EnergyCost : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// Backing field for the primary key. It is a plain int, so a new object holds 0 here until
        /// ID is set.
        /// </summary>
        private int _En_id;
        
        /// <summary>
        /// Nullable backing fields such as this one start as null on a new object and stay null
        /// when the column holds NULL.
        /// </summary>
        private System.Nullable<int> _En_fg_id;
        
        private System.Nullable<int> _En_Kostnadsart;
        
        private System.Nullable<int> _En_Bygndel2;
        
        private System.Nullable<int> _En_Bygndel5;
        
        private string _En_BdTekst;
        
        private string _En_Frekvens;
        
        private System.Nullable<int> _En_Lav;
        
        private System.Nullable<int> _En_Norm;
        
        private System.Nullable<int> _En_Hg;

        private string _En_Teller;
        
        private string _En_Tekst;
        
        private string _En_Dim;
        
        private System.Nullable<int> _En_enh_id;
        
        /// <summary>
        /// Double-valued fields back the Float columns: EnergyFactoru, TemperatureFactor, FullCost,
        /// kWh and TotalCost all use this storage type.
        /// </summary>
        private System.Nullable<double> _En_Energifaktor;
        
        private System.Nullable<int> _En_Timeforbruk;
        
        private System.Nullable<double> _En_Tempfaktor;
        
        private System.Nullable<double> _En_Selvkost;
        
        private System.Nullable<double> _En_kWh;
        
        private System.Nullable<double> _En_enhetsPris;

        /// <summary>
        /// Backing field for NS3454_No, named in that property's Storage and written only through
        /// it or by loading.
        /// </summary>
        private System.Nullable<int> _NS3454_No;

        #region Extensibility Method Definitions
        /// <summary>
        /// One shared args instance with an empty property name serves every PropertyChanging
        /// raise, so no object is allocated per setter call. Listeners are told that some property
        /// is about to change, but not which one.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised before a field is overwritten. The null check makes the call a no-op when nothing
        /// has subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Raised after the field is written. It passes a new args object carrying the public
        /// property name, for example "TotalCost", rather than the field name or the column name.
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
        /// Leaves every field at its default: ID is 0, and all strings and nullable values are
        /// null.
        /// </summary>
        public EnergyCost()
        {
        }

        /// <summary>
        /// IsPrimaryKey makes ID the row identity used to match this object to its database row.
        /// Storage points LINQ to SQL at _En_id, so loading bypasses the setter and raises no
        /// events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_id", Storage = "_En_id", DbType = "Int", IsPrimaryKey = true)]
        public int ID
        {
            get
            {
                return this._En_id;
            }
            set
            {
                // The inequality guard means that assigning the current value again fires no hook
                // or event, so the entity is not reported as edited. The same guard is used in
                // every setter below.
                if ((this._En_id != value))
                {
                    // The Changing hook runs before the event and before the write, so an
                    // implementation still sees the old field value alongside the incoming one.
                    this.Onen_idChanging(value);
                    this.SendPropertyChanging();
                    this._En_id = value;
                    this.SendPropertyChanged("ID");
                    this.Onen_idChanged();
                }
            }
        }

        /// <summary>
        /// Nullable int column. The property keeps the column's spelling, and its hooks are named
        /// Onen_fg_idChanging and Onen_fg_idChanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_fg_id", Storage = "_En_fg_id", DbType = "Int")]
        public int? En_fg_id
        {
            get
            {
                return this._En_fg_id;
            }
            set
            {
                // Lifted != on int? treats null and a number as different. For example, a field
                // holding 3 with an incoming null differs, so both events fire. Null against null
                // is equal, so nothing fires.
                if ((this._En_fg_id != value))
                {
                    this.Onen_fg_idChanging(value);
                    this.SendPropertyChanging();
                    this._En_fg_id = value;
                    this.SendPropertyChanged("En_fg_id");
                    this.Onen_fg_idChanged();
                }
            }
        }

        /// <summary>
        /// Uses the short Column alias, which has the same effect as the fully qualified
        /// ColumnAttribute on the other properties.
        /// </summary>
        [Column(Name="en_Kostnadsart", Storage="_En_Kostnadsart", DbType="Int")]
        public int? CostType
        {
            get
            {
                return this._En_Kostnadsart;
            }
            set
            {
                if ((this._En_Kostnadsart != value))
                {
                    this.OnCostTypeChanging(value);
                    this.SendPropertyChanging();
                    this._En_Kostnadsart = value;
                    this.SendPropertyChanged("CostType");
                    this.OnCostTypeChanged();
                }
            }
        }

        /// <summary>
        /// BuildingPart2Number and BuildingPart5Number are separate nullable columns. Neither
        /// setter checks one against the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Bygndel2", Storage = "_En_Bygndel2", DbType = "Int")]
        public int? BuildingPart2Number
        {
            get
            {
                return this._En_Bygndel2;
            }
            set
            {
                if ((this._En_Bygndel2 != value))
                {
                    this.OnBuildingPart2NumberChanging(value);
                    this.SendPropertyChanging();
                    this._En_Bygndel2 = value;
                    this.SendPropertyChanged("BuildingPart2Number");
                    this.OnBuildingPart2NumberChanged();
                }
            }
        }

        /// <summary>
        /// A nullable int here. In RunningCost the same property name is a non-nullable int that
        /// also serves as an association key.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Bygndel5", Storage = "_En_Bygndel5", DbType = "Int")]
        public int? BuildingPart5Number
        {
            get
            {
                return this._En_Bygndel5;
            }
            set
            {
                if ((this._En_Bygndel5 != value))
                {
                    this.OnBuildingPart5NumberChanging(value);
                    this.SendPropertyChanging();
                    this._En_Bygndel5 = value;
                    this.SendPropertyChanged("BuildingPart5Number");
                    this.OnBuildingPart5NumberChanged();
                }
            }
        }

        /// <summary>
        /// NVarChar(50) declares the column width. The setter does not check length, so a longer
        /// string is stored in the field unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_BdTekst", Storage = "_En_BdTekst", DbType = "NVarChar(50)")]
        public string BuildingText
        {
            get
            {
                return this._En_BdTekst;
            }
            set
            {
                // String != compares content, not reference, so assigning an equal string built
                // elsewhere raises no events. Null against an empty string counts as a change.
                if ((this._En_BdTekst != value))
                {
                    this.OnBuildingTextChanging(value);
                    this.SendPropertyChanging();
                    this._En_BdTekst = value;
                    this.SendPropertyChanged("BuildingText");
                    this.OnBuildingTextChanged();
                }
            }
        }

        /// <summary>
        /// Frequency is free text limited by its column to 7 characters. Nothing here parses or
        /// validates it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Frekvens", Storage = "_En_Frekvens", DbType = "NVarChar(7)")]
        public string Frequency
        {
            get
            {
                return this._En_Frekvens;
            }
            set
            {
                if ((this._En_Frekvens != value))
                {
                    this.OnFrequencyChanging(value);
                    this.SendPropertyChanging();
                    this._En_Frekvens = value;
                    this.SendPropertyChanged("Frequency");
                    this.OnFrequencyChanged();
                }
            }
        }

        /// <summary>
        /// Loq, Normal and High are three independent nullable int columns. Each setter stands
        /// alone, and no order between the three values is enforced.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Lav", Storage = "_En_Lav", DbType = "Int")]
        public int? Loq
        {
            get
            {
                return this._En_Lav;
            }
            set
            {
                if ((this._En_Lav != value))
                {
                    this.OnLoqChanging(value);
                    this.SendPropertyChanging();
                    this._En_Lav = value;
                    this.SendPropertyChanged("Loq");
                    this.OnLoqChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Norm", Storage = "_En_Norm", DbType = "Int")]
        public int? Normal
        {
            get
            {
                return this._En_Norm;
            }
            set
            {
                if ((this._En_Norm != value))
                {
                    this.OnNormalChanging(value);
                    this.SendPropertyChanging();
                    this._En_Norm = value;
                    this.SendPropertyChanged("Normal");
                    this.OnNormalChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Hg", Storage = "_En_Hg", DbType = "Int")]
        public int? High
        {
            get
            {
                return this._En_Hg;
            }
            set
            {
                if ((this._En_Hg != value))
                {
                    this.OnHighChanging(value);
                    this.SendPropertyChanging();
                    this._En_Hg = value;
                    this.SendPropertyChanged("High");
                    this.OnHighChanged();
                }
            }
        }

        /// <summary>
        /// Counter is a two-character string column in this table, whereas RunningCost declares a
        /// property of the same name as int?.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Teller", Storage = "_En_Teller", DbType = "NVarChar(2)")]
        public string Counter
        {
            get
            {
                return this._En_Teller;
            }
            set
            {
                if ((this._En_Teller != value))
                {
                    this.OnCounterChanging(value);
                    this.SendPropertyChanging();
                    this._En_Teller = value;
                    this.SendPropertyChanged("Counter");
                    this.OnCounterChanged();
                }
            }
        }

        /// <summary>
        /// Text is bound to an NVarChar(70) column and follows the same content-based change check
        /// as the other strings.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Tekst", Storage = "_En_Tekst", DbType = "NVarChar(70)")]
        public string Text
        {
            get
            {
                return this._En_Tekst;
            }
            set
            {
                if ((this._En_Tekst != value))
                {
                    this.OnTextChanging(value);
                    this.SendPropertyChanging();
                    this._En_Tekst = value;
                    this.SendPropertyChanged("Text");
                    this.OnTextChanged();
                }
            }
        }

        /// <summary>
        /// Dimension is stored as up to 20 characters of text, not as a number.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Dim", Storage = "_En_Dim", DbType = "NVarChar(20)")]
        public string Dimension
        {
            get
            {
                return this._En_Dim;
            }
            set
            {
                if ((this._En_Dim != value))
                {
                    this.OnDimensionChanging(value);
                    this.SendPropertyChanging();
                    this._En_Dim = value;
                    this.SendPropertyChanged("Dimension");
                    this.OnDimensionChanged();
                }
            }
        }

        /// <summary>
        /// UnitID is a nullable int column. No association attribute is declared on it in this
        /// class, unlike UnitID in RunningCost.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_enh_id", Storage = "_En_enh_id", DbType = "Int")]
        public int? UnitID
        {
            get
            {
                return this._En_enh_id;
            }
            set
            {
                if ((this._En_enh_id != value))
                {
                    this.OnUnitIDChanging(value);
                    this.SendPropertyChanging();
                    this._En_enh_id = value;
                    this.SendPropertyChanged("UnitID");
                    this.OnUnitIDChanged();
                }
            }
        }

        /// <summary>
        /// The Float column maps to double?, so values round-trip as binary floating point rather
        /// than as exact decimals.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Energifaktor", Storage = "_En_Energifaktor", DbType = "Float")]
        public double? EnergyFactoru
        {
            get
            {
                return this._En_Energifaktor;
            }
            set
            {
                // Lifted != on double? compares by value. For example, 1.5 against 1.5 is equal
                // and fires nothing, while null against 0.0 counts as a change.
                if ((this._En_Energifaktor != value))
                {
                    this.OnEnergyFactoruChanging(value);
                    this.SendPropertyChanging();
                    this._En_Energifaktor = value;
                    this.SendPropertyChanged("EnergyFactoru");
                    this.OnEnergyFactoruChanged();
                }
            }
        }

        /// <summary>
        /// Hours is stored as whole numbers here, whereas RunningCost keeps its Hours as double?.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Timeforbruk", Storage = "_En_Timeforbruk", DbType = "Int")]
        public int? Hours
        {
            get
            {
                return this._En_Timeforbruk;
            }
            set
            {
                if ((this._En_Timeforbruk != value))
                {
                    this.OnHoursChanging(value);
                    this.SendPropertyChanging();
                    this._En_Timeforbruk = value;
                    this.SendPropertyChanged("Hours");
                    this.OnHoursChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Tempfaktor", Storage = "_En_Tempfaktor", DbType = "Float")]
        public double? TemperatureFactor
        {
            get
            {
                return this._En_Tempfaktor;
            }
            set
            {
                if ((this._En_Tempfaktor != value))
                {
                    this.OnTemperatureFactorChanging(value);
                    this.SendPropertyChanging();
                    this._En_Tempfaktor = value;
                    this.SendPropertyChanged("TemperatureFactor");
                    this.OnTemperatureFactorChanged();
                }
            }
        }

        /// <summary>
        /// FullCost is a Float column held as double?, unlike RunningCost, where the same property
        /// name is a decimal money value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_Selvkost", Storage = "_En_Selvkost", DbType = "Float")]
        public double? FullCost
        {
            get
            {
                return this._En_Selvkost;
            }
            set
            {
                if ((this._En_Selvkost != value))
                {
                    this.OnFullCostChanging(value);
                    this.SendPropertyChanging();
                    this._En_Selvkost = value;
                    this.SendPropertyChanged("FullCost");
                    this.OnFullCostChanged();
                }
            }
        }

        /// <summary>
        /// kWh is a Float column. Like the other numeric values, it is stored as given, and no
        /// setter derives it from other fields.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_kWh", Storage = "_En_kWh", DbType = "Float")]
        public double? kWh
        {
            get
            {
                return this._En_kWh;
            }
            set
            {
                if ((this._En_kWh != value))
                {
                    this.OnkWhChanging(value);
                    this.SendPropertyChanging();
                    this._En_kWh = value;
                    this.SendPropertyChanged("kWh");
                    this.OnkWhChanged();
                }
            }
        }

        /// <summary>
        /// TotalCost is bound to en_enhetsPris through _En_enhetsPris. Because the property name
        /// and the column name differ, queries written against TotalCost translate to that column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_enhetsPris", Storage = "_En_enhetsPris", DbType = "Float")]
        public double? TotalCost
        {
            get
            {
                return this._En_enhetsPris;
            }
            set
            {
                if ((this._En_enhetsPris != value))
                {
                    this.OnTotalCostChanging(value);
                    this.SendPropertyChanging();
                    this._En_enhetsPris = value;
                    this.SendPropertyChanged("TotalCost");
                    this.OnTotalCostChanged();
                }
            }
        }

        /// <summary>
        /// DbType "INT NULL" declares the column nullable, which matches the int? property type.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "en_ns4354", Storage = "_NS3454_No", DbType = "INT NULL")]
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
        #region Extensibility Method Definitions
        /// <summary>
        /// Partial hooks: each property has a Changing hook that receives the incoming value and a
        /// Changed hook called after the write. A hook with no implementing declaration has no
        /// effect.
        /// </summary>
        partial void OnCreated();
        /// <summary>
        /// ID's hooks use the names Onen_idChanging and Onen_idChanged. An implementation must
        /// match these names and the int parameter exactly to be wired into the ID setter.
        /// </summary>
        partial void Onen_idChanging(int value);
        partial void Onen_idChanged();
        partial void Onen_fg_idChanging(int? value);
        partial void Onen_fg_idChanged();
        partial void OnCostTypeChanging(int? value);
        partial void OnCostTypeChanged();
        partial void OnBuildingPart2NumberChanging(int? value);
        partial void OnBuildingPart2NumberChanged();
        partial void OnBuildingPart5NumberChanging(int? value);
        partial void OnBuildingPart5NumberChanged();
        partial void OnBuildingTextChanging(string value);
        partial void OnBuildingTextChanged();
        partial void OnFrequencyChanging(string value);
        partial void OnFrequencyChanged();
        partial void OnLoqChanging(int? value);
        partial void OnLoqChanged();
        partial void OnNormalChanging(int? value);
        partial void OnNormalChanged();
        partial void OnHighChanging(int? value);
        partial void OnHighChanged();
        partial void OnCounterChanging(string value);
        partial void OnCounterChanged();
        partial void OnTextChanging(string value);
        partial void OnTextChanged();
        partial void OnDimensionChanging(string value);
        partial void OnDimensionChanged();
        partial void OnUnitIDChanging(int? value);
        partial void OnUnitIDChanged();
        partial void OnEnergyFactoruChanging(double? value);
        partial void OnEnergyFactoruChanged();
        partial void OnHoursChanging(int? value);
        partial void OnHoursChanged();
        partial void OnTemperatureFactorChanging(double? value);
        partial void OnTemperatureFactorChanged();
        partial void OnFullCostChanging(double? value);
        partial void OnFullCostChanged();
        partial void OnkWhChanging(double? value);
        partial void OnkWhChanged();
        partial void OnTotalCostChanging(double? value);
        partial void OnTotalCostChanged();
        /// <summary>
        /// The parameter type of each Changing hook matches its property, so the NS3454_No hook
        /// receives int?, including null.
        /// </summary>
        partial void OnNS3454_NoChanging(int? value);
        partial void OnNS3454_NoChanged();
        #endregion
    }
}
