/*
 * Opens a LINQ to SQL data context over either a connection string or an existing IDbConnection,
 * maps entity classes through their attributes, and exposes one Table property per entity for
 * querying and changing rows. Every constructor ends by calling OnCreated, which sets load options
 * so that each Building query also fetches its CostsInternal rows in the same query instead of
 * loading them lazily later.
 */
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;

namespace Zenvoria.MaintenanceCost
{
    internal class ZenvoriaFdv : DataContext
    {
        /// <summary>
        /// Static, so every context built without an explicit mapping source reuses this one
        /// attribute mapping object.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// LoadOptions can only be set before the context runs its first query, which is why each
        /// constructor sets it at once instead of leaving it to callers.
        /// </summary>
        void OnCreated()
        {
            var _ops = new DataLoadOptions();
            _ops.LoadWith<Building>(b => b.CostsInternal);
            this.LoadOptions = _ops;
        }

        public ZenvoriaFdv(string connection) : 
                base(connection, mappingSource)
		{
            OnCreated();
		}

		public ZenvoriaFdv(IDbConnection connection) : 
				base(connection, mappingSource)
		{
            OnCreated();
		}

		/// <summary>
		/// The mappingSource parameter hides the static field here, so these two overloads use the
		/// caller's mapping rather than the shared attribute mapping.
		/// </summary>
		public ZenvoriaFdv(string connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
            OnCreated();
		}

		public ZenvoriaFdv(IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
            OnCreated();
		}
        
		/// <summary>
		/// Each table property defers its query: the LINQ expression is translated to SQL and run
		/// only when enumerated, and inserts or deletes queued on a table reach the database only
		/// on SubmitChanges.
		/// </summary>
		public Table<AreaCategory> AreaCategories
		{
			get
			{
				return this.GetTable<AreaCategory>();
			}
		}
        
		public Table<AreaType1> AreaType1s
		{
			get
			{
				return this.GetTable<AreaType1>();
			}
		}
        
		public Table<AreaType2> AreaType2s
		{
			get
			{
				return this.GetTable<AreaType2>();
			}
		}
        
		public Table<AreaType3> AreaType3s
		{
			get
			{
				return this.GetTable<AreaType3>();
			}
		}
        
		public Table<BuildingPart> BuildingParts
		{
			get
			{
				return this.GetTable<BuildingPart>();
			}
		}

		public Table<BuildingPart5> BuildingPart5s
		{
			get
			{
				return this.GetTable<BuildingPart5>();
			}
		}

		public Table<BuildingDetail> BuildingDetails
		{
			get
			{
				return this.GetTable<BuildingDetail>();
			}
		}
        
		/// <summary>
		/// Buildings read through this table arrive with CostsInternal already filled, because of
		/// the options set in OnCreated.
		/// </summary>
		public Table<Building> Buildings
		{
			get
			{
				return this.GetTable<Building>();
			}
		}
        
		public Table<CostType1> CostType1s
		{
			get
			{
				return this.GetTable<CostType1>();
			}
		}

        public Table<CostType2> CostType2s
		{
			get
			{
				return this.GetTable<CostType2>();
			}
		}
				
		public Table<Unit> Units
		{
			get
			{
				return this.GetTable<Unit>();
			}
		}
        
		public Table<AreaCost> AreaCosts
		{
			get
			{
				return this.GetTable<AreaCost>();
			}
		}
        
		public Table<AccountCost> AccountCosts
		{
			get
			{
				return this.GetTable<AccountCost>();
			}
		}
        
		public Table<CostCorrection> CostCorrections
		{
			get
			{
				return this.GetTable<CostCorrection>();
			}
		}
        
		public Table<EnergyPrice> EnergyPrices
		{
			get
			{
				return this.GetTable<EnergyPrice>();
			}
		}
        
		public Table<CapitalCost> CapitalCosts
		{
			get
			{
				return this.GetTable<CapitalCost>();
			}
		}
        
		public Table<B4_Addition> B4_Additions
		{
			get
			{
				return this.GetTable<B4_Addition>();
			}
		}
        
		public Table<RunningCost> RunningCosts
		{
			get
			{
				return this.GetTable<RunningCost>();
			}
		}
        
		public Table<EnergyCost> EnergyCosts
		{
			get
			{
				return this.GetTable<EnergyCost>();
			}
		}
        
		public Table<SpecialTerms> SpecialTerms
		{
			get
			{
				return this.GetTable<SpecialTerms>();
			}
		}
        
		public Table<TimeUnit> TimeUnits
		{
			get
			{
				return this.GetTable<TimeUnit>();
			}
		}
        
		public Table<AdditionalCost> AdditionalCosts
		{
			get
			{
				return this.GetTable<AdditionalCost>();
			}
		}
        
		/// <summary>
		/// GetTable returns the same Table object on repeated reads within one context, so reading
		/// a property again shares its pending inserts and deletes.
		/// </summary>
		public Table<MaintenanceCost> MaintenanceCosts
		{
			get
			{
				return this.GetTable<MaintenanceCost>();
			}
		}
        
		public Table<NS3454_1> NS3454_1s
		{
			get
			{
				return this.GetTable<NS3454_1>();
			}
		}
        
		public Table<NS3454_2> NS3454_2s
		{
			get
			{
				return this.GetTable<NS3454_2>();
			}
		}
	}
}
