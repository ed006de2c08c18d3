/*
 * Maps a row of FDK_FDVKORREKSJON to an object for LINQ to SQL: an ID, an internal cost-type code,
 * a description, a nullable Factor, a sort order, a default flag, a group number and an NS3454_No
 * column. It has no associations and no constructor, so a new object starts with numeric fields at
 * 0, IsDefault false, and Description and the nullable fields null. Each setter raises
 * PropertyChanging, writes its field and raises PropertyChanged only when the new value differs
 * from the stored one.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Data.SqlServerCe;
using System.ComponentModel;
using System.Data;

namespace Zenvoria.MaintenanceCost
{
    [Table(Name = "FDK_FDVKORREKSJON")]
    public class CostCorrection : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared args with an empty property name, reused for every PropertyChanging call from
        /// this class.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _fdk_id;
        private int _fdk_kostnadart;
        private string _fdk_beskr;
        private double? _fdk_faktor;
        private int? _fdk_sort;
        private bool _fdk_default;
        private int _Group;
        private int? _NS3454_No;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fdk_id", Name = "fdk_ID", DbType = "Int", IsPrimaryKey = true)]
        public int ID
        {
            get
            {
                return this._fdk_id;
            }
            set
            {
                if ((this._fdk_id != value))
                {
                    this.SendPropertyChanging();
                    this._fdk_id = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// Internal, so only code inside this assembly reads or sets the cost-type column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fdk_kostnadart", Name = "fdk_Kostnadart", DbType = "Int", IsPrimaryKey = false)]
        internal int CostType2Code
        {
            get
            {
                return this._fdk_kostnadart;
            }
            set
            {
                if ((this._fdk_kostnadart != value))
                {
                    this.SendPropertyChanging();
                    this._fdk_kostnadart = value;
                    this.SendPropertyChanged("CostType2Code");
                }
            }
        }

        /// <summary>
        /// CanBeNull = false maps the column as non-nullable, but the setter does not check for
        /// null, and a new object starts with null here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fdk_beskr", Name = "fdk_beskr", DbType = "nvarchar(80)", IsPrimaryKey = false, CanBeNull = false)]
        public string Description
        {
            get
            {
                return this._fdk_beskr;
            }
            set
            {
                if ((this._fdk_beskr != value))
                {
                    this.SendPropertyChanging();
                    this._fdk_beskr = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fdk_faktor", Name = "fdk_faktor", DbType = "float")]
        public double? Factor
        {
            get
            {
                return this._fdk_faktor;
            }
            set
            {
                // Lifted double comparison: null to null counts as equal, but NaN never equals
                // NaN, so assigning double.NaN when NaN is already stored still raises both
                // events.
                if (((double?)(this._fdk_faktor) != (double?)value))
                {
                    this.SendPropertyChanging();
                    this._fdk_faktor = value;
                    this.SendPropertyChanged("Factor");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fdk_sort", Name = "fdk_sort", DbType = "int")]
        public int? Order
        {
            get
            {
                return this._fdk_sort;
            }
            set
            {
                if ((this._fdk_sort != value))
                {
                    this.SendPropertyChanging();
                    this._fdk_sort = value;
                    this.SendPropertyChanged("Order");
                }
            }
        }

        /// <summary>
        /// The bit column maps to a non-nullable bool, so a new object reads false until it is set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fdk_default", Name = "fdk_default", DbType = "bit")]
        public bool IsDefault
        {
            get
            {
                return this._fdk_default;
            }
            set
            {
                if ((this._fdk_default != value))
                {
                    this.SendPropertyChanging();
                    this._fdk_default = value;
                    this.SendPropertyChanged("IsDefault");
                }
            }
        }

        /// <summary>
        /// Non-nullable group number, starting at 0 on a new object.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Group", Name = "fdk_gruppe", DbType = "int")]
        public int Group
        {
            get
            {
                return this._Group;
            }
            set
            {
                if ((this._Group != value))
                {
                    this.SendPropertyChanging();
                    this._Group = value;
                    this.SendPropertyChanged("Group");
                }
            }
        }

        /// <summary>
        /// Short Column form of the same mapping attribute; INT NULL makes the column nullable,
        /// which matches the int? property.
        /// </summary>
        [Column(Name = "fdk_ns3454", Storage = "_NS3454_No", DbType = "INT NULL")]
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs before each field write so a listening change tracker can copy the object's values
        /// before they change.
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
                // A new args object is built per call, named after the public property such as
                // "Factor" rather than the column fdk_faktor.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
