/*
 * Serializes the repository's project model and the state of several supporting services into one
 * XML file. Save resolves the repository and five services from the Unity container, then builds a
 * single tree under a "Versus" root tagged version 1.0: project, alternatives, cost breakdown
 * structure, budget, and a "Services" element. Each Write method returns a new detached XElement
 * built from its argument, and cost categories are written recursively. Objects written in full in
 * one place are referred to elsewhere by GUID string, as in budget entries, classifications,
 * caboodle entries, colors and rankings. The file is written only after the whole tree is built,
 * so an exception in any Write method means Save never writes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Unity;
using Unity.Lifetime;
using System.Globalization;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using System.Xml;
using Versus.Extensibility;

namespace Versus.Infrastructure 
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of Save calls, each building a fresh
    /// document.
    /// </summary>
    class VersusXmlFileSaver_version_1_0 
    {       
        public VersusXmlFileSaver_version_1_0()
        {
        }

        /// <summary>
        /// All six types are resolved from the container up front, so every Write method gets its
        /// service as an argument rather than touching the container itself.
        /// </summary>
        public void Save(String fileName, IUnityContainer container)
        {
            // Resolve all dependencies
            VersusRepository rep = container.Resolve<VersusRepository>();
            ICostCategoryClassificationService costCatService = container.Resolve<ICostCategoryClassificationService>();
            ICurrencyFormatterService currencyService = container.Resolve<ICurrencyFormatterService>();
            ISparklineService sparkLineService = container.Resolve<ISparklineService>();
            ICostCaboodleService service = container.Resolve<ICostCaboodleService>();
            IGraphicalUserInterfaceService guiService = container.Resolve<IGraphicalUserInterfaceService>();

            // Child order in the output follows the argument order here, so moving a call changes
            // the element order in the file.
            XDocument doc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                new XComment("Qualeria Versus Project"),
                new XElement("Versus",
                    new XAttribute("version", "1.0"),
                    WriteProject(rep.Project),
                    WriteAlternatives(rep.Project.Alternatives),
                    WriteCostBreakdownStructure(rep.CostBreakdownStructure),
                    WriteBudget(rep.Budget),
                    new XElement("Services",
                        WriteCostClassificationService(rep.CostBreakdownStructure, costCatService),
                        WriteCurrencyFormatterService(currencyService),
                        WriteSparklineService(sparkLineService),
                        WriteCostCaboodleService(service),
                        WriteGuiService(guiService)
                    )
                )
            );

            // XDocument.Save with a path creates the file or overwrites an existing one, encoding
            // it as the utf-8 declaration states.
            doc.Save(fileName);
        }
        #region Core model serialization

        private XElement WriteProject(Project project)
        {
            // Alternatives are not nested here even though they belong to the project; Save writes
            // them as a sibling of Project under the root.
            XElement root = new XElement("Project",
                new XElement("Name", project.Name),
                new XElement("Description", project.Description),
                WriteStudyPeriod(project.StudyPeriod),
                WriteDiscountRate(project.DiscountRate),
                WriteGuidID(project.GuidID)
            );

            return root;
        }

        /// <summary>
        /// An empty sequence still yields an empty Alternatives element, so the element is always
        /// present.
        /// </summary>
        private XElement WriteAlternatives(IEnumerable<Alternative> alternatives)
        {
            XElement alternativesRoot = new XElement("Alternatives");

            foreach (Alternative alternative in alternatives)
            {
                alternativesRoot.Add(WriteAlternative(alternative));
            }

            return alternativesRoot;
        }

        private XElement WriteAlternative(Alternative alternative)
        {
            // Each alternative carries its own full DiscountRate element with its own GuidID,
            // written after the alternative's GuidID.
            XElement root = new XElement("Alternative",
                new XElement("Name", alternative.Name),
                new XElement("Description", alternative.Description),
                WriteGuidID(alternative.GuidID),
                WriteDiscountRate(alternative.DiscountRate)
            );

            return root;
        }

        private XElement WriteCostBreakdownStructure(CostBreakdownStructure cbs)
        {
            // Only the main categories are started here; their subcategories are reached through
            // the recursion, and all top-level CostCategory elements follow GuidID and
            // Classification directly under this root.
            XElement root = new XElement("CostBreakdownStructure",
                WriteGuidID(cbs.GuidID)
            );

            XElement classificationRoot = new XElement("Classification");
            // XElement.Value throws ArgumentNullException when set to null, so a null
            // classification leaves the element empty rather than missing.
            if (cbs.Classification != null)
                classificationRoot.Value = cbs.Classification;
            root.Add(classificationRoot);

            foreach (CostCategory costCat in cbs.MainCostCategories)
            {
                RecursivelyWriteCostCategory(costCat, cbs, root);
            }

            return root;
        }

        /// <summary>
        /// Appends one CostCategory element per category to parentElement, nesting children under
        /// SubCostCategories. For a main category A with children B and C, where B has child D, the
        /// result is A &gt; SubCostCategories &gt; (B &gt; SubCostCategories &gt; D, C); C and D
        /// are leaves and get no SubCostCategories element.
        /// </summary>
        private void RecursivelyWriteCostCategory(CostCategory currentCostCategory, CostBreakdownStructure cbs, XElement parentElement)
        {
            XElement costCatElementRoot = new XElement("CostCategory",
                new XElement("Name", currentCostCategory.Name),
                new XElement("Description", currentCostCategory.Description),
                WriteGuidID(currentCostCategory.GuidID)
            );

            // Counting first means a leaf never gets an empty SubCostCategories wrapper.
            if (cbs.GetAdjacentSubCategories(currentCostCategory).Count() > 0)
            {
                XElement subCostCatRootElement = new XElement("SubCostCategories");

                foreach (CostCategory subCostCat in cbs.GetAdjacentSubCategories(currentCostCategory))
                {
                    RecursivelyWriteCostCategory(subCostCat, cbs, subCostCatRootElement);
                }

                costCatElementRoot.Add(subCostCatRootElement);
            }

            // The category is attached to its parent only after its whole subtree has been built.
            parentElement.Add(costCatElementRoot);
        }
        
        private XElement WriteBudget(Budget budget)
        {
            // Cost category and alternative are stored as GUID strings that point at elements
            // written elsewhere in the file, while the cost itself is written in full inside each
            // entry.
            XElement budgetRoot = new XElement("Budget",
                WriteGuidID(budget.GuidID)
            );

            foreach (BudgetItem budgetEntry in budget.BudgetItems)
            {
                budgetRoot.Add(new XElement("BudgetEntry",
                    WriteGuidID(budgetEntry.GuidID),
                    new XElement("CostCategory", budgetEntry.CostCategory.GuidID.ToString()),
                    new XElement("Alternative", budgetEntry.Alternative.GuidID.ToString()),
                    WriteCost(budgetEntry.Cost)
                ));
            }

            return budgetRoot;
        }

        private XElement WriteCost(Cost cost)
        {
            XElement costRoot = new XElement("Cost",
                new XElement("Name", cost.Name),
                new XElement("Description", cost.Description),
                new XElement("Assumptions", cost.Assumptions),
                WriteGuidID(cost.GuidID),
                WriteCostStreamer(cost.CostStreamer)
            );

            return costRoot;
        }

        /// <summary>
        /// The element name records the concrete streamer type, and the branch fields differ per
        /// type. The `is` checks run in order, so a type deriving from an earlier-checked class
        /// takes that earlier branch. Any other streamer type throws InvalidCastException, which
        /// stops Save before the file is written.
        /// </summary>
        private XElement WriteCostStreamer(ICostStreamer streamer)
        {
            XElement costStreamerRoot;

            if (streamer is OnceOffCostStreamer)
            {
                // A once-off cost needs only its start year and value.
                costStreamerRoot = new XElement("OnceOffCostStreamer");
                OnceOffCostStreamer onceOffStreamer = streamer as OnceOffCostStreamer;

                costStreamerRoot.Add(
                    new XElement("StartYear", onceOffStreamer.StartYear.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("InstallmentValue", onceOffStreamer.InstallmentValue.ToString(CultureInfo.InvariantCulture.NumberFormat))
                );

            }
            else if (streamer is ConstantAnnuityCostStreamer)
            {
                // Continuous is passed as a bool, which LINQ to XML writes through XmlConvert as
                // lowercase "true" or "false".
                costStreamerRoot = new XElement("ConstantAnnuityCostStreamer");
                ConstantAnnuityCostStreamer constAnnuityStreamer = streamer as ConstantAnnuityCostStreamer;

                costStreamerRoot.Add(
                    new XElement("StartYear", constAnnuityStreamer.StartYear.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("InstallmentValue", constAnnuityStreamer.InstallmentValue.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("InstallmentCount", constAnnuityStreamer.InstallmentCount.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("Continuous", constAnnuityStreamer.Continuous),
                    new XElement("Interval", constAnnuityStreamer.Interval.ToString(CultureInfo.InvariantCulture.NumberFormat))
                );

            }
            else if (streamer is LinearAnnuityCostStream)
            {
                // Same fields as the constant annuity plus Rate.
                costStreamerRoot = new XElement("LinearAnnuityCostStream");
                LinearAnnuityCostStream linearAnniutyStreamer = streamer as LinearAnnuityCostStream;

                costStreamerRoot.Add(
                    new XElement("StartYear", linearAnniutyStreamer.StartYear.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("InstallmentValue", linearAnniutyStreamer.InstallmentValue.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("InstallmentCount", linearAnniutyStreamer.InstallmentCount.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("Continuous", linearAnniutyStreamer.Continuous),
                    new XElement("Interval", linearAnniutyStreamer.Interval.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("Rate", linearAnniutyStreamer.Rate.ToString(CultureInfo.InvariantCulture.NumberFormat))
                );
            }
            else if (streamer is CompoundedAnnuityCostStream)
            {
                // Field set matches the linear stream exactly, so only the element name tells the
                // two apart.
                costStreamerRoot = new XElement("CompoundedAnnuityCostStream");
                CompoundedAnnuityCostStream compoundedAnniutyStreamer = streamer as CompoundedAnnuityCostStream;

                costStreamerRoot.Add(
                    new XElement("StartYear", compoundedAnniutyStreamer.StartYear.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("InstallmentValue", compoundedAnniutyStreamer.InstallmentValue.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("InstallmentCount", compoundedAnniutyStreamer.InstallmentCount.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("Continuous", compoundedAnniutyStreamer.Continuous),
                    new XElement("Interval", compoundedAnniutyStreamer.Interval.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                    new XElement("Rate", compoundedAnniutyStreamer.Rate.ToString(CultureInfo.InvariantCulture.NumberFormat))
                );
            }
            else
            {
                throw new InvalidCastException("This type of streamer has not been implemented.");
            }

            return costStreamerRoot;
        }

        private XElement WriteStudyPeriod(StudyPeriod studyPeriod)
        {
            // PeriodCount goes through invariant culture, while Period is handed to XElement as
            // content and converted there.
            XElement studyPeriodRoot = new XElement("StudyPeriod",
                new XElement("Period", studyPeriod.Period),
                new XElement("PeriodCount", studyPeriod.PeriodCount.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                WriteGuidID(studyPeriod.GuidID));

            return studyPeriodRoot;
        }

        private XElement WriteDiscountRate(DiscountRate discountRate)
        {
            // Writes its GUID inline, producing the same "GuidID" element as WriteGuidID.
            XElement discountRateRoot = new XElement("DiscountRate",
                new XElement("Rate", discountRate.Rate.ToString(CultureInfo.InvariantCulture.NumberFormat)),
                new XElement("GuidID", discountRate.GuidID.ToString())
            );

            return discountRateRoot;
        }

        /// <summary>
        /// Guid.ToString() with no format gives the hyphenated 8-4-4-4-12 hex form, and every
        /// GuidID element in the file uses it.
        /// </summary>
        private XElement WriteGuidID(Guid guidID)
        {
            XElement guidIDRoot = new XElement("GuidID",
                guidID.ToString()
            );

            return guidIDRoot;
        }
        #endregion

        #region Saving implementations for supporting services

        /// <summary>
        /// Saves the classification for specific cost categories.
        /// </summary>
        /// <param name="cbs">The cbs.</param>
        private XElement WriteCostClassificationService(CostBreakdownStructure cbs, ICostCategoryClassificationService service)
        {
            // Walks every category in the structure, not just the main ones, and skips any without
            // a classification, so this element can be empty.
            XElement collectionRoot = new XElement("CostCategoryClassificationService");
            
            foreach (CostCategory cat in cbs.CostCategories)
            {
                CostCategoryClassification classification = service.GetCostCategoryClassification(cat);

                if (classification != null)
                {
                    XElement root = new XElement("Classification",
                        new XElement("CostCategoryGuidID", cat.GuidID),
                        new XElement("ClassificationID", classification.ClassificationID),
                        new XElement("Description", classification.Description),
                        new XElement("Source", classification.Source)
                    );

                    collectionRoot.Add(root);
                }
            }

            return collectionRoot;
        }

        /// <summary>
        /// Saves the CurrencyFormatInfo.
        /// </summary>
        /// <param name="service">The service.</param>
        private XElement WriteCurrencyFormatterService(ICurrencyFormatterService service)
        {
            XElement root = new XElement("CurrencyFormatterService");

            // Each field is saved separately so the format can be rebuilt piece by piece.
            CurrencyFormatInfo info = service.CurrentCurrencyFormatInfo;

            // XmlConvert.EncodeName escapes characters not allowed in XML names as _xHHHH_, so a
            // comma separator becomes "_x002C_" and a space becomes "_x0020_". Reading these back
            // needs XmlConvert.DecodeName.
            XElement formatInfoRoot = new XElement("CurrencyFormatInfo",
                new XElement("CurrencyDecimalDigits", info.CurrencyDecimalDigits.ToString()),
                new XElement("CurrencyDecimalSeperator", XmlConvert.EncodeName(info.CurrencyDecimalSeparator)),
                new XElement("CurrencyGroupSeperator", XmlConvert.EncodeName(info.CurrencyGroupSeparator)),
                new XElement("CurrencyNegativePattern", info.CurrencyNegativePattern),
                new XElement("CurrencyPositivePattern", info.CurrencyPositivePattern),
                new XElement("CurrencySymbol", XmlConvert.EncodeName(info.CurrencySymbol)),
                new XElement("CurrencyOrder", info.CurrencyOrder.ToString())
            );

            // One GroupSize per array entry in array order: sizes {3} give a single "3", sizes {3,
            // 2} give "3" then "2", and an empty array leaves the element empty.
            XElement sizeRoot = new XElement("CurrencyGroupSizes");
            for (int i = 0; i < info.CurrencyGroupSizes.Length; i++)
            {
                int size = info.CurrencyGroupSizes[i];
                XElement sizeNode = new XElement("GroupSize", size.ToString());
                sizeRoot.Add(sizeNode);
            }

            formatInfoRoot.Add(sizeRoot);

            root.Add(formatInfoRoot);
            return root;
        }

        /// <summary>
        /// Saves the current SparklineType.
        /// </summary>
        /// <param name="service">The service.</param>
        private XElement WriteSparklineService(ISparklineService service)
        {
            // The sparkline type is saved as the text of its ToString().
            XElement root = new XElement("SparklineService",
                new XElement("SparklineType", service.CurrentSparklineType.ToString())
            );

            return root;
        }

        private XElement WriteCostCaboodleService(ICostCaboodleService service)
        {
            // Each caboodle becomes a CostCaboodle with an optional PluginSnapshot followed by a
            // CostCaboodleEntries element that is always present, even when empty.
            XElement root = new XElement("CostCaboodleService");

            XElement costCaboodlesRoot = new XElement("CostCaboodles");
            // Adding a new, parentless element keeps a live reference rather than a copy, so
            // children added to it afterwards still appear in the output.
            root.Add(costCaboodlesRoot);

            foreach (CostCaboodle cCaboodle in service.CostCaboodles)
            {
                XElement costCaboodleRoot = new XElement("CostCaboodle");
                costCaboodlesRoot.Add(costCaboodleRoot);

                PluginSnapshot snapshot = cCaboodle.PluginSnapshot;
                // The snapshot element is omitted when the caboodle has none, so its presence
                // varies between caboodles.
                if(snapshot != null)
                {
                    costCaboodleRoot.Add(WritePluginSnapshot(snapshot));
                }

                XElement costCaboodleEntriesRoot = new XElement("CostCaboodleEntries");
                costCaboodleRoot.Add(costCaboodleEntriesRoot);

                foreach (CostCaboodleEntry cbe in cCaboodle.CostCaboodleEntries)
                {
                    costCaboodleEntriesRoot.Add(WriteCostCaboodleEntry(cbe));
                }
            }
            
            return root;
        }

        private XElement WriteCostCaboodleEntry(CostCaboodleEntry entry)
        {
            // The cost is referenced only by GUID here, unlike budget entries, which write the
            // cost in full.
            XElement root = new XElement("CostCaboodleEntry");

            Cost cost = entry.Cost;
            XElement costGuidIDNode = new XElement("CostGuidID", cost.GuidID.ToString());
            root.Add(costGuidIDNode);

            bool isCostDirty = entry.IsCostDirty;
            // bool.ToString() gives "True" or "False" with a capital letter, unlike the lowercase
            // Continuous values in the streamer elements.
            XElement isCostDirtyNode = new XElement("IsCostDirty", isCostDirty.ToString());
            root.Add(isCostDirtyNode);

            string pluginMoniker = entry.PluginMoniker;
            // A null moniker is ignored as content, which leaves an empty PluginMoniker element.
            XElement pluginMonikerNode = new XElement("PluginMoniker", pluginMoniker);
            root.Add(pluginMonikerNode);

            return root;
        }

        private XElement WritePluginSnapshot(PluginSnapshot pluginSnapshot)
        {
            // Child order is descriptor, then common state, then the per-alternative core states.
            XElement root = new XElement("PluginSnapshot",
                WritePluginDescriptor(pluginSnapshot.PluginDescriptor)
            );

            root.Add(WritePluginCommonSaveState(pluginSnapshot));
            root.Add(WritePluginCoreSaveStates(pluginSnapshot));

            return root;
        }

        private XElement WritePluginCommonSaveState(PluginSnapshot pluginSnapshot)
        {
            XElement root = new XElement("CommonSaveState",
                new XElement("State", pluginSnapshot.CommonSaveState)
            );

            return root;
        }

        private XElement WritePluginCoreSaveStates(PluginSnapshot pluginSnapshot)
        {
            XElement root = new XElement("CoreSaveStates");

            // Each core state is keyed by its alternative's GUID. If the stored XElement already
            // has a parent, LINQ to XML adds a copy of it instead of moving it.
            foreach (KeyValuePair<Alternative, XElement> pair in pluginSnapshot.CoreSaveStates)
            {
                XElement saveState = new XElement("CoreSaveState",
                    new XElement("AlternativeGuidID", pair.Key.GuidID),
                    new XElement("State", pair.Value)
                );
                root.Add(saveState);
            }

            return root;
        }

        private XElement WritePluginDescriptor(IVersusCostPluginDescriptor costPluginDescriptor)
        {
            // Only the plugin's Guid identifies the descriptor in the file.
            XElement root = new XElement("PluginDescriptor");
            XElement guidElement = new XElement("Guid", costPluginDescriptor.Guid);
            root.Add(guidElement);
            return root;
        }

        private XElement WriteAutomatableParameter(AutomatableParameter parameter)
        {
            XElement root = new XElement("AutomatableParameter",
                new XElement("DisplayName", parameter.DisplayName),
                new XElement("Guid", parameter.Guid.ToString()),
                new XElement("MaxValue", parameter.MaxValue.ToString()),
                new XElement("MinValue", parameter.MinValue.ToString()),
                new XElement("Unit", parameter.Unit)
            );

            return root;
        }

        private XElement WriteGuiService(IGraphicalUserInterfaceService service)
        {
            // RankedAlternatives is enumerated twice, once for colors and once for ranks, and both
            // passes produce one entry per alternative in that order.
            XElement root = new XElement("GuiService");

            XElement rootAlternativeColoring = new XElement("AlternativeColorings");
            root.Add(rootAlternativeColoring);

            foreach (Alternative alt in service.RankedAlternatives)
            {
                // Each channel of the WPF color is a byte written in decimal, so every value lies
                // between 0 and 255.
                System.Windows.Media.Color c = service.GetAlternativeColor(alt);
                XElement colorMappingRoot = new XElement("AlternativeColor",
                    new XElement("AlternativeGuidID", alt.GuidID.ToString()),
                    new XElement("Color",
                        new XElement("Alpha", c.A.ToString()),
                        new XElement("Red", c.R.ToString()),
                        new XElement("Green", c.G.ToString()),
                        new XElement("Blue", c.B.ToString())
                    )
                );
                rootAlternativeColoring.Add(colorMappingRoot);
            }

            XElement rootAlternativeOrderingElement = new XElement("AlternativeRankings");
            root.Add(rootAlternativeOrderingElement);

            // Rank is just the position in RankedAlternatives, counted from 0: for ranked
            // alternatives X, Y, Z, X gets 0, Y gets 1 and Z gets 2.
            int alternativeCount = 0;
            foreach (Alternative alternative in service.RankedAlternatives)
            {
                XElement rankingRoot = new XElement("AlternativeRank",
                    new XElement("AlternativeGuidID", alternative.GuidID.ToString()),
                    new XElement("Rank", alternativeCount)
                );
                rootAlternativeOrderingElement.Add(rankingRoot);
                alternativeCount++;
            }

            return root;
        }

        #endregion
    }
}
