/*
 * Reads buildings, accounts, corrections and maintenance costs from an encrypted SQL Server
 * Compact database through a ZenvoriaFdv context, and turns them into cost models. Either
 * constructor opens the context and, once per process, fills the static Cost.AvailableCorrections
 * dictionary that GetMaintenanceCost later depends on. Nearly every query takes a useNewNS3454
 * flag that picks between two parallel account schemes: NS3454_1s/NS3454_2s rows with NS3454_No
 * columns, or CostType1s/CostType2s rows with CostType2Code and CostType columns. GetBuildingCost
 * builds a tree of top-level accounts, second-level accounts and Cost leaves. The XElement
 * overloads rebuild saved models by querying the same rows again and reapplying the stored state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Zenvoria.MaintenanceCost
{
    public class CostLookup
    {
        /// <summary>
        /// Built once in the constructor from the database path and password, and then handed to
        /// the single connection below.
        /// </summary>
        private string _connectionString;
        private SqlCeConnection _conn;
        /// <summary>
        /// Every query in this class goes through this one context, which is created over _conn in
        /// the constructor.
        /// </summary>
        private ZenvoriaFdv Context { get; set; }
         
        /// <summary>
        /// Finds the database file through GetPathFromRegistry and then behaves exactly like the
        /// two-argument constructor.
        /// </summary>
        public CostLookup(string password)
        {
            //Läs in registervärde från ZENVORIA Fdv med installationssökväg
            var databasePath = GetPathFromRegistry();

            // A path D and a password P give "Data Source=D;Password=P;Encrypt=True;".
            _connectionString = string.Format("Data Source={0};Password={1};Encrypt=True;", databasePath, password);
            _conn = new SqlCeConnection(_connectionString);
            Context = new ZenvoriaFdv(_conn);
            //Test
            foreach (var u in Context.Units)
            {
                
            }

            // AvailableCorrections is static on Cost, so only the first CostLookup created in the
            // process fills it. Later instances reuse it, even if they open another database.
            // Dictionary.Add throws if two CostCorrections rows share an ID.
            if (Cost.AvailableCorrections == null)
            {
                Cost.AvailableCorrections = new Dictionary<int, Correction>();
                foreach (var c in Context.CostCorrections)
                {
                    Cost.AvailableCorrections.Add(c.ID, new Correction { ID = c.ID, Group = c.Group, Factor = c.Factor, Description = c.Description, IsDefault = c.IsDefault });
                }
            }
        }

        /// <summary>
        /// Takes the database file path directly instead of reading it from the registry. The rest
        /// of the setup is identical, including the one-time filling of Cost.AvailableCorrections.
        /// </summary>
        public CostLookup(string databasePath, string passWord)
        {
            _connectionString = string.Format("Data Source={0};Password={1};Encrypt=True;", databasePath, passWord);
            _conn = new SqlCeConnection(_connectionString);
            Context = new ZenvoriaFdv(_conn);
            //Test
            foreach (var u in Context.Units)
            {
                
            }

            if (Cost.AvailableCorrections == null)
            {
                Cost.AvailableCorrections = new Dictionary<int, Correction>();
                foreach (var c in Context.CostCorrections)
                {
                    Cost.AvailableCorrections.Add(c.ID, new Correction { ID = c.ID, Group = c.Group, Factor = c.Factor, Description = c.Description, IsDefault = c.IsDefault });
                }
            }
        }

        /// <summary>
        /// Returns the registry-based path only when the file exists there. Otherwise it returns
        /// the Resources path without checking that the fallback file exists.
        /// </summary>
        private string GetPathFromRegistry()
        {
            string path = null;
            // The registry value is read from HKLM. If it is missing, or no ZenvoriaFdv.sdf exists
            // there, the path falls back to Resources beside this assembly.
            object keyValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Qualeria Calvidor\Install", "FdvInstallPath", null);
            if (keyValue != null)
            {
                path = Path.Combine(keyValue.ToString(), "ZenvoriaFdv.sdf");
            }

            if (path == null || !File.Exists(path))
            {
                var myAssembly = Assembly.GetAssembly(typeof(CostLookup));
                // For an assembly loaded from folder D, this gives D\Resources\ZenvoriaFdv.sdf,
                // joined with a literal backslash rather than Path.Combine.
                path = string.Format(@"{0}\Resources\ZenvoriaFdv.sdf", Path.GetDirectoryName(myAssembly.Location));
            }

            return path;
        }

        public IEnumerable<Building> GetBuildingTypes()
        {
            // Buildings whose NS3457Code is one of these four codes are left out. The rest are
            // sorted by the code string, so the order is lexical rather than numeric.
            string[] invalidTypes = new string[] { "1114", "1115", "1524", "1532" };
            return Context.Buildings.Where(b => !invalidTypes.Contains(b.NS3457Code))
                                    .OrderBy(b => b.NS3457Code)
                                    .ToList();
        }

        public IEnumerable<BuildingPart> GetBuildingParts()
        {
            foreach (var bp in Context.BuildingPart5s)
            {
            }

            // The bounds are exclusive, so only NumberInternal 20 through 79 is returned. Parts
            // numbered 19 or 80 are left out.
            return Context.BuildingParts.Where(bd => bd.NumberInternal > 19 && bd.NumberInternal < 80)
                .OrderBy(b => b.NumberInternal)
                .ToList();
        }

        public BuildingPart GetBuildingPart(int number)
        {
            // Returns null when no part has the number, and SingleOrDefault throws if more than
            // one does.
            return Context.BuildingParts.Where(bd => bd.NumberInternal == number).SingleOrDefault();
        }


        /// <summary>
        /// The new scheme projects the NS3454_2s row into CodeAndName(NS1_No, No, Desc). The old
        /// scheme returns the CostType2s row itself. Both branches give null when no row has the
        /// number, and throw when several do.
        /// </summary>
        public ICodeAndName GetAccount(int number, bool useNewNS3454)
        {
            if (useNewNS3454)
            {
                return Context.NS3454_2s
                .Where(ct => ct.No == number)
                .Select(c => new CodeAndName(c.NS1_No, c.No, c.Desc))
                .SingleOrDefault();
            }
            else
            {
                return Context.CostType2s
                .Where(ct => ct.Code == number)
                .SingleOrDefault();
            }
        }


        /// <summary>
        /// Each scheme has a fixed default set of account numbers. A number that has no row in the
        /// database simply does not appear in the result.
        /// </summary>
        public IEnumerable<ICodeAndName> GetDefaultAccounts(bool useNewNS3454)
        {
            if (useNewNS3454)
            {
                return GetAccounts(useNewNS3454, new int[] { 32, 33, 41,
                                                        42, 53, 61,
                                                        62, 63 });
            }
            else
            {
                return GetAccounts(useNewNS3454, new int[] { 31, 32, 41, 42 });
            }

        }

        /// <summary>
        /// A null accountNumbers returns every account of the chosen scheme. Otherwise only the
        /// listed numbers are returned, so an empty list returns nothing. Results are ordered by
        /// ascending number and materialised with ToList before returning.
        /// </summary>
        public IEnumerable<ICodeAndName> GetAccounts(bool useNewNS3454, IEnumerable<int> accountNumbers = null)
        {
            if (useNewNS3454)
            {
                if (accountNumbers != null)
                {
                    return Context.NS3454_2s
                    .Where(ct => accountNumbers.Contains(ct.No))
                    .OrderBy(b => b.No)
                    .Select(c => new CodeAndName(c.NS1_No, c.No, c.Desc))
                    .ToList();
                }
                else
                {
                    return Context.NS3454_2s
                     .OrderBy(b => b.No)
                     .Select(c => new CodeAndName(c.NS1_No, c.No, c.Desc))
                    .ToList();
                }
            }
            else
            {
                if (accountNumbers != null)
                {
                    var accounts = Context.CostType2s
                    .Where(ct => accountNumbers.Contains(ct.Code))
                    .OrderBy(b => b.Code)
                    .ToList();

                    return accounts;
                }
                else
                {
                    var accounts = Context.CostType2s
                    .OrderBy(b => b.Code)
                    .ToList();

                    return accounts;
                }
            }
        }

        /// <summary>
        /// Compares buildingType with the first codeLength characters of each NS3457Code. For
        /// example, codeLength 2 and buildingType 11 match code "1121". FirstOrDefault takes the
        /// first matching row without any ordering, and null is returned when nothing matches.
        /// </summary>
        public BuildingCost GetBuildingCost(int buildingType, int area, decimal energyPrice, bool defaultChecked, int codeLength, bool useNewNS3454)
        {
            var building = Context.Buildings.FirstOrDefault(b => b.NS3457Code.Substring(0, codeLength) == buildingType.ToString());
            if (building != null)
            {
                return GetBuildingCost(building, area, energyPrice, defaultChecked, useNewNS3454);
            }

            return null;
        }

        /// <summary>
        /// Builds the tree in three steps: top-level accounts first, then the per-building
        /// corrections, then one Cost per cost structure of the building. Each Cost is attached
        /// under a second-level account that is created on first use.
        /// </summary>
        public BuildingCost GetBuildingCost(Building building, int area, decimal energyPrice, bool defaultChecked, bool useNewNS3454)
        {
            BuildingCost buildingCost = new BuildingCost();
            if (useNewNS3454)
            {
                // EnergyCostsAccountNumber is static, so every call resets it for all Cost
                // instances to match the scheme of the latest call.
                Cost.EnergyCostsAccountNumber = 51;
            }
            else
            {
                Cost.EnergyCostsAccountNumber = 33;
            }
            // A null building yields an empty BuildingCost with no accounts, corrections or costs.
            if (building != null)
            {
                buildingCost.DisplayName = string.Format("{0} {1}", building.NS3457Code, building.Description);
                // The code is stored as an integer. The XElement overload turns it back into a
                // string with ToString to find the building again.
                buildingCost.BuildingType = int.Parse(building.NS3457Code);
                buildingCost.OrgArea = building.GrossArea ?? 0;
                buildingCost.OrgEnergyPrice = 0.5M;
                buildingCost.Area = area;
                buildingCost.EnergyPrice = energyPrice;
                if (useNewNS3454)
                {
                    // These top-level nodes must exist before the cost loop runs, because each
                    // cost finds its parent by BaseNumber. The new scheme takes first-level rows
                    // with No above 1. The old scheme takes Code 2, 3 and 4.
                    foreach (var accType in Context.NS3454_1s.Where(c => c.No > 1))
                    {
                        var accountNode = new Account(accType.No) { DisplayName = accType.Desc, IsExpanded = true, SelectedIndex = 1, BuildingCost = buildingCost, IsChecked = defaultChecked };
                        buildingCost.AddAccount(accountNode);
                    }
                }
                else
                {
                    foreach (var accType in Context.CostType1s.Where(c => c.Code > 1 && c.Code < 5))
                    {
                        var accountNode = new Account(accType.Code.Value) { DisplayName = accType.Description, IsExpanded = true, SelectedIndex = 1, BuildingCost = buildingCost, IsChecked = defaultChecked };
                        buildingCost.AddAccount(accountNode);
                    }
                }


                // Each BuildingCost gets its own Correction copy of every CostCorrections row,
                // kept apart from the static Cost.AvailableCorrections.
                foreach (var costCorrection in Context.CostCorrections)
                {
                    buildingCost.CostCorrectionsStore.Add(new Correction { ID = costCorrection.ID, Group = costCorrection.Group, Factor = costCorrection.Factor, Description = costCorrection.Description, IsDefault = costCorrection.IsDefault });
                }

                foreach (var costStructure in building.CostsInternal)
                {
                    var cost = new Cost { ID = costStructure.ID };
                    string accDescription = null;
                    if (useNewNS3454)
                    {
                        // BaseNumber is the first decimal digit of the account number. For
                        // example, NS3454_No 53 gives BaseNumber 5 and Number 53, so the cost sits
                        // under the top-level account numbered 5.
                        cost.BaseNumber = Convert.ToInt32(costStructure.NS3454_No.ToString().Substring(0, 1));
                        cost.Number = costStructure.NS3454_No.Value;
                        // Default corrections are attached here, before the cost joins the tree
                        // and before any saved corrections are reapplied.
                        SetupDefaultCorrections(cost, cost.Number, useNewNS3454);
                        // First throws if no NS3454_2s row has this number, so every cost
                        // structure needs a matching account row.
                        accDescription = Context.NS3454_2s.First(i => i.No == cost.Number).Desc;

                    }
                    else
                    {
                        cost.BaseNumber = Convert.ToInt32(costStructure.CostType2Code.ToString().Substring(0, 1));
                        cost.Number = costStructure.CostType2Code;
                        SetupDefaultCorrections(cost, cost.Number, useNewNS3454);
                        accDescription = Context.CostType2s.First(i => i.Code == cost.Number).Description;
                    }
                    cost.BuildingCost = buildingCost;
                    //NY, för att valda NS3420-underkategrier skall kunna namnges korrekt
                    cost.DisplayName = costStructure.AreaCategory.Area;

                    cost.EnergyPrice = buildingCost.EnergyPrice;
                    // Missing High, Low or Normal values become 0 rather than null.
                    cost.OrgHigh = costStructure.High ?? 0;
                    cost.OrgLow = costStructure.Low ?? 0;
                    cost.OrgNormal = costStructure.Normal ?? 0;
                    cost.SelectedIndex = 1;
                    cost.IsChecked = defaultChecked;
                    buildingCost.Costs.Add(cost);

                    // The top-level account is looked up by BaseNumber among the nodes created
                    // above.
                    var accountNode = buildingCost.Accounts.SingleOrDefault(a => a.BaseNumber == cost.BaseNumber);
                    // The second-level node is created once per Number and then reused, so several
                    // costs with the same account share one parent.
                    CostTriple typeNode = accountNode.Children.SingleOrDefault(a => a.Number == cost.Number);
                    if (typeNode == null)
                    {

                        typeNode = new Account(cost.BaseNumber, cost.Number) { DisplayName = accDescription, SelectedIndex = 1, BuildingCost = buildingCost, IsChecked = defaultChecked };
                        accountNode.AddChild(typeNode);
                    }
                    //Kostnaden skall alltid hanteras på vanligt sätt i det fall många areakategorier finns inkluderade
                    if (costStructure.AreaCategory.Area != "Sum areal")
                    {
                        typeNode.AddChild(cost);
                        //total area skall endast hanteras om 2!
                    }
                    else if (cost.BaseNumber == 2)
                    {
                        // A "Sum areal" cost whose BaseNumber is not 2 stays in buildingCost.Costs
                        // but is not attached to the tree. The XML restore can still find it by
                        // ID.
                        typeNode.AddChild(cost);
                    }
                }
            }
            return buildingCost;
        }

        /// <summary>
        /// This is an iterator, so nothing is queried until the result is enumerated. A number of 0
        /// yields an empty sequence. The flag decides whether NS3454_No or CostType2Code is
        /// compared.
        /// </summary>
        public IEnumerable<CostCorrection> GetCostCorrections(int number, bool useNewNs3454)
        {
            if (number != 0)
            {
                if (useNewNs3454)
                {
                    var costTypeCorrections = Context.CostCorrections.Where(c => c.NS3454_No == number);
                    foreach (var corr in costTypeCorrections)
                    {
                        yield return corr;
                    }
                }
                else
                {
                    var costTypeCorrections = Context.CostCorrections.Where(c => c.CostType2Code == number);
                    foreach (var corr in costTypeCorrections)
                    {
                        yield return corr;
                    }
                }
            }
        }

        /// <summary>
        /// Filters maintenance and running costs by cost type, by building part, or by both when
        /// both are given. A costTypeCode of 0 or less together with a null buildingPart returns an
        /// empty list. The scheme flag decides whether NS3454_No or CostType is compared.
        /// </summary>
        public IEnumerable<MroCost> GetMaintenanceCosts(int costTypeCode, BuildingPart buildingPart, bool useNewNS3454)
        {
            // AddRange materialises each query inside the try, so database errors surface in this
            // method rather than during later enumeration of the results.
            List<MaintenanceCost> maintenanceCosts = new List<MaintenanceCost>();
            List<RunningCost> runningCosts = new List<RunningCost>();
            try
            {
                if (useNewNS3454)
                {
                    if (costTypeCode > 0 && buildingPart != null)
                    {
                        maintenanceCosts.AddRange(Context.MaintenanceCosts.Where(c => c.BuildingPart2Number == buildingPart.NumberInternal && c.NS3454_No == costTypeCode));
                        runningCosts.AddRange(Context.RunningCosts.Where(c => c.BuildingPart2Number == buildingPart.NumberInternal && c.NS3454_No == costTypeCode));
                    }
                    else if (costTypeCode > 0)
                    {
                        maintenanceCosts.AddRange(Context.MaintenanceCosts.Where(c => c.NS3454_No == costTypeCode));
                        runningCosts.AddRange(Context.RunningCosts.Where(c => c.NS3454_No == costTypeCode));
                    }
                    else if (buildingPart != null)
                    {
                        maintenanceCosts.AddRange(Context.MaintenanceCosts.Where(c => c.BuildingPart2Number == buildingPart.NumberInternal));
                        runningCosts.AddRange(Context.RunningCosts.Where(c => c.BuildingPart2Number == buildingPart.NumberInternal));
                    }

                }
                else
                {
                    if (costTypeCode > 0 && buildingPart != null)
                    {
                        maintenanceCosts.AddRange(Context.MaintenanceCosts.Where(c => c.BuildingPart2Number == buildingPart.NumberInternal && c.CostType == costTypeCode));
                        runningCosts.AddRange(Context.RunningCosts.Where(c => c.BuildingPart2Number == buildingPart.NumberInternal && c.CostType == costTypeCode));
                    }
                    else if (costTypeCode > 0)
                    {
                        maintenanceCosts.AddRange(Context.MaintenanceCosts.Where(c => c.CostType == costTypeCode));
                        runningCosts.AddRange(Context.RunningCosts.Where(c => c.CostType == costTypeCode));
                    }
                    else if (buildingPart != null)
                    {
                        maintenanceCosts.AddRange(Context.MaintenanceCosts.Where(c => c.BuildingPart2Number == buildingPart.NumberInternal));
                        runningCosts.AddRange(Context.RunningCosts.Where(c => c.BuildingPart2Number == buildingPart.NumberInternal));
                    }
                }
            }
            catch (Exception ex)
            { throw ex; }
            List<MroCost> results = new List<MroCost>();


            // Maintenance rows carry nullable numbers, which are turned into strings with the
            // current culture, and a missing value becomes "". Running rows already hold Low,
            // Normal and High in the form the setters take, and are copied as they are.
            results.AddRange(maintenanceCosts.Select(c => new MroCost(c.BuildingPart5, c.Unit, c, useNewNS3454)
                {
                    Low = c.Low.HasValue ? c.Low.Value.ToString() : "",
                    Normal = c.Normal.HasValue ? c.Normal.Value.ToString() : "",
                    High = c.High.HasValue ? c.High.Value.ToString() : ""
                }));
            // Running costs follow all maintenance costs in the returned list.
            results.AddRange(runningCosts.Select(c => new MroCost(c.BuildingPart5, c.Unit, c, useNewNS3454) { Low = c.Low, Normal = c.Normal, High = c.High }));

            return results;

        }

        /// <summary>
        /// Returns an unexecuted query matched on BuildingPart4Number and CostType. Whether
        /// CostType is compared with NS3454_No or with the old CostType column depends on the flag.
        /// </summary>
        public IEnumerable<B4_Addition> GetCostAdditions(MroCost maintenanceCost, bool useNewNS454)
        {
            if (useNewNS454)
            {
                return Context.B4_Additions.Where(b =>
                                          b.BuildingPart4Number == maintenanceCost.BuildingPart4Number &&
                                          b.NS3454_No == maintenanceCost.CostType);
            }
            else
            {
                return Context.B4_Additions.Where(b =>
                                          b.BuildingPart4Number == maintenanceCost.BuildingPart4Number &&
                                          b.CostType == maintenanceCost.CostType);
            }
        }

        /// <summary>
        /// Rebuilds an MroCost from saved XML. Every element read without a null check must be
        /// present, while Low, Normal and High may be missing and then become null. The money and
        /// hour values use the invariant culture, so "12.5" reads as 12.5 in any locale, whereas
        /// the int.Parse calls use the current culture.
        /// </summary>
        public MroCost GetMaintenanceCost(XElement maintenanceCostStructure, bool useNewNS3454)
        {
            MroCost cost = new MroCost();
            cost.ID = int.Parse(maintenanceCostStructure.Attribute("ID").Value);
            cost.Text = maintenanceCostStructure.Element("Name").Value;
            cost.BuildingPart2Number = int.Parse(maintenanceCostStructure.Element("BuildingPart2Number").Value);
            cost.BuildingPart5Number = int.Parse(maintenanceCostStructure.Element("BuildingPart5Number").Value);
            // BuildingPart5 and Unit are null when no row matches the stored number.
            cost.BuildingPart5 = Context.BuildingPart5s.SingleOrDefault(b => b.Code == cost.BuildingPart5Number);
            cost.CostType = int.Parse(maintenanceCostStructure.Element("CostType").Value);
            cost.Dimension = maintenanceCostStructure.Element("Dimension").Value;
            cost.UnitID = int.Parse(maintenanceCostStructure.Element("UnitId").Value);
            cost.Unit = Context.Units.SingleOrDefault(u => u.ID == cost.UnitID);
            cost.Fg_id = int.Parse(maintenanceCostStructure.Element("ChapterNumber").Value);
            cost.Low = maintenanceCostStructure.Element("Low") != null ? maintenanceCostStructure.Element("Low").Value : null;
            cost.Normal = maintenanceCostStructure.Element("Normal") != null ? maintenanceCostStructure.Element("Normal").Value : null;
            cost.High = maintenanceCostStructure.Element("High") != null ? maintenanceCostStructure.Element("High").Value : null;
            cost.WorkCost = decimal.Parse(maintenanceCostStructure.Element("WorkCost").Value, System.Globalization.NumberFormatInfo.InvariantInfo);
            cost.Hours = double.Parse(maintenanceCostStructure.Element("Hours").Value, System.Globalization.NumberFormatInfo.InvariantInfo);
            cost.MaterialCost = decimal.Parse(maintenanceCostStructure.Element("MaterialCost").Value, System.Globalization.NumberFormatInfo.InvariantInfo);
            cost.SubcontractorCost = decimal.Parse(maintenanceCostStructure.Element("SubcontractorCost").Value, System.Globalization.NumberFormatInfo.InvariantInfo);
            cost.FullCost = decimal.Parse(maintenanceCostStructure.Element("FullCost").Value, System.Globalization.NumberFormatInfo.InvariantInfo);
            cost.TotalCost = decimal.Parse(maintenanceCostStructure.Element("TotalCost").Value, System.Globalization.NumberFormatInfo.InvariantInfo);

            // Saved correction IDs are resolved in the static Cost.AvailableCorrections, so a
            // CostLookup must have been constructed first. An ID missing from the dictionary
            // throws KeyNotFoundException.
            foreach (var elem in maintenanceCostStructure.Element("Corrections").Elements("ID"))
            {
                int corrId = int.Parse(elem.Value);
                cost.AddCostCorrection(Cost.AvailableCorrections[corrId], true);
            }

            return cost;
        }

        /// <summary>
        /// Builds a fresh, unchecked tree from the database through the Building overload and then
        /// applies each saved cost's checked state, selected index and corrections. The building is
        /// found by its whole code string, and SingleOrDefault leaves it null when nothing matches,
        /// which gives an empty BuildingCost.
        /// </summary>
        public BuildingCost GetBuildingCost(XElement buildingCostStructure, bool useNewNS3454)
        {
            var buildingType = int.Parse(buildingCostStructure.Element("BuildingType").Value);
            var area = int.Parse(buildingCostStructure.Element("Area").Value, NumberFormatInfo.InvariantInfo);
            var energyPrice = decimal.Parse(buildingCostStructure.Element("EnergyPrice").Value, NumberFormatInfo.InvariantInfo);
            var building = Context.Buildings.SingleOrDefault(b => b.NS3457Code == buildingType.ToString());
            var buildingCost = GetBuildingCost(building, area, energyPrice, false, useNewNS3454);

            // Descendants finds Cost elements at any depth below the building element, not only
            // its direct children.
            foreach (var element in buildingCostStructure.Descendants("Cost"))
            {
                var id = int.Parse(element.Element("ID").Value);
                // Saved costs whose ID is no longer among the rebuilt costs are skipped. Their
                // Corrections element must still exist, because it is read unconditionally.
                var cost = buildingCost.Costs.Where(c => c.ID == id).SingleOrDefault();
                if (cost != null)
                {
                    cost.IsChecked = bool.Parse(element.Element("IsChecked").Value);
                    cost.SelectedIndex = int.Parse(element.Element("Index").Value);
                }

                foreach (var corrIdNode in element.Element("Corrections").Elements("ID"))
                {
                    var corrId = int.Parse(corrIdNode.Value);
                    var corr = buildingCost.CostCorrections.Where(c => c.ID == corrId).SingleOrDefault();
                    // Correction IDs that do not appear in this building's corrections are
                    // silently ignored.
                    if (corr != null && cost != null)
                    {
                        cost.AddCostCorrection(corr, true);
                    }
                }
                // The tree was built with defaultChecked false, so a parent is checked again only
                // if at least one of its children is checked after restoring.
                if (cost != null && cost.Parent != null && cost.Parent.CheckedChildren.Count() > 0)
                {
                    cost.Parent.SetChecked(true);
                }
            }

            return buildingCost;
        }

        /// <summary>
        /// Adds only the rows flagged IsDefault for the given account code, and at most one per
        /// Group. A group the owner already has a correction in is skipped. So when two defaults
        /// share a group, the one enumerated first wins, and corrections added earlier block the
        /// defaults of their groups.
        /// </summary>
        public void SetupDefaultCorrections(ICorrectionOwner cost, int code, bool useNewNS3454)
        {

            IEnumerable<CostCorrection> allCorrections = null;

            if (useNewNS3454)
            {
                allCorrections = Context.CostCorrections.Where(cc => cc.NS3454_No == code);
            }
            else
            {
                allCorrections = Context.CostCorrections.Where(cc => cc.CostType2Code == code);
            }

            foreach (var corr in allCorrections.Where(corr => corr.IsDefault))
            {
                // SingleOrDefault throws if the owner already holds two corrections in the same
                // group.
                var exists = cost.Corrections.SingleOrDefault(c => c.Group == corr.Group);

                //Finns redan en korrektion från default inställningar i grupp?
                if (exists == null)
                {
                    var corrRow = new Correction
                    {
                        Owner = cost,
                        Description = corr.Description,
                        Factor = corr.Factor,
                        Group = corr.Group,
                        ID = corr.ID
                    };

                    cost.AddCostCorrection(corrRow, true);
                }
            }
        }
    }
}
