/*
 * Maps each row of the ENP_ENERGIPRIS table to an object through LINQ to SQL attributes, exposing
 * three float columns as Price, AverageTemperature and NominalInterestRate.
 */
using System.Data.Linq.Mapping;

namespace Zenvoria.MaintenanceCost
{
    [Table(Name = "ENP_ENERGIPRIS")]
    public class EnergyPrice
    {
        private double _enp_EnergiPrice;
        private double _enp_midTemp;
        private double _enp_nomint;

        /// <summary>
        /// LINQ to SQL builds each entity through this parameterless constructor before filling in
        /// its fields.
        /// </summary>
        public EnergyPrice()
        {
        }

        /// <summary>
        /// Storage names the backing field, so LINQ to SQL writes loaded values straight into that
        /// field rather than through this setter; SQL float maps to the C# double.
        /// </summary>
        [Column(Storage = "_enp_EnergiPrice", Name = "enp_EnergiPrice", DbType = "float")]
        public double Price
        {
            get
            {
                return this._enp_EnergiPrice;
            }
            set
            {
                if (this._enp_EnergiPrice != value)
                {
                    this._enp_EnergiPrice = value;
                }
            }
        }

        [Column(Storage = "_enp_midTemp", Name = "enp_midTemp", DbType = "float")]
        public double AverageTemperature
        {
            get
            {
                return this._enp_midTemp;
            }
            set
            {
                if (this._enp_midTemp != value)
                {
                    this._enp_midTemp = value;
                }
            }
        }

        [Column(Storage = "_enp_nomint", Name = "enp_nomint", DbType = "float")]
        public double NominalInterestRate
        {
            get
            {
                return this._enp_nomint;
            }
            set
            {
                if (this._enp_nomint != value)
                {
                    this._enp_nomint = value;
                }
            }
        }
    }
}
