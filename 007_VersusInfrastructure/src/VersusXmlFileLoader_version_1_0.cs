/*
 * Rebuilds the application state from a saved Versus XML file: the project, alternatives, cost
 * breakdown structure, budget, cost category classifications, currency format, sparkline type,
 * cost caboodles, and GUI colours and rankings. Load drives the sequence. It resolves the
 * repository and services from the Unity container, clears the classification and caboodle
 * services, and then calls one private loader per section. Each loader opens and parses the file
 * again through LoadDocument. Later loaders find objects created by earlier ones by GUID, so the
 * call order in Load matters. LoadTemplateWithEmptyProject instead installs default project
 * settings and reads only categories and classifications from a template; both entry points end by
 * publishing LoadedEvent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Unity;
using Unity.Lifetime;
using Versus.Infrastructure.Models;
using Cost = Versus.Infrastructure.Models.Cost;
using Versus.Infrastructure.Services;
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Events;

namespace Versus.Infrastructure
{
	/// <summary>
	/// Holds no fields. Every result is written into the VersusRepository and the services resolved
	/// from the container passed to each public method.
	/// </summary>
	internal class VersusXmlFileLoader_version_1_0
	{
		/// <summary>
		/// Loads a full saved project. Any missing required element, malformed GUID or unparsable
		/// number throws partway through, leaving the repository holding whatever sections were
		/// already set.
		/// </summary>
		public void Load(string fileName, IUnityContainer container)
		{
			ISparklineService sparklineService = container.Resolve<ISparklineService>();
			ICurrencyFormatterService currencyFormatterService = container.Resolve<ICurrencyFormatterService>();
			
			ICostCategoryClassificationService costCategoryClassificationService = container.Resolve<ICostCategoryClassificationService>();
			// Emptied before any loader maps cost categories to classifications, so mappings from
			// a previously loaded file do not remain alongside the new ones.
			costCategoryClassificationService.Clear();

			ICostCaboodleService costCaboodleService = container.Resolve<ICostCaboodleService>();
			costCaboodleService.Clear();

			IPluginService pluginService = container.Resolve<IPluginService>();
			IGraphicalUserInterfaceService guiService = container.Resolve<IGraphicalUserInterfaceService>();

			VersusRepository repository = container.Resolve<VersusRepository>();

			// The project must be set first: alternatives, the budget, caboodles and GUI settings
			// all look up alternatives through repository.Project.
			LoadProject(fileName, repository);
			LoadAlternativesExtended(fileName, repository);

			LoadCostBreakdownStructure(fileName, repository, container);

			// LoadBudget resolves each entry's category in repository.CostBreakdownStructure and
			// its alternative in repository.Project, so it has to run after the three loaders
			// above.
			LoadBudget(fileName, repository, repository.Project, repository.CostBreakdownStructure);

			// Only categories already created by LoadCostBreakdownStructure can receive a mapping
			// here; classification entries whose category GUID matches none are skipped.
			LoadCostCategoryClassification(fileName, repository.CostBreakdownStructure, costCategoryClassificationService);
			LoadCurrencyFormatterService(fileName, currencyFormatterService);
			LoadSparklineService(fileName, sparklineService);

			// Runs after LoadBudget because caboodle entries find their costs among
			// repository.Budget items, and plugin core states find alternatives in
			// repository.Project.
			LoadCostCaboodleService(fileName, repository, costCaboodleService, pluginService);

			LoadGuiService(fileName, guiService, repository);

			// Published with a null payload only after every section has loaded, so subscribers
			// see a complete repository.
			container.Resolve<IEventAggregator>().GetEvent<LoadedEvent>().Publish(null);
		}

		/// <summary>
		/// Starts a new project from a template file. The project settings are defaults, no
		/// alternatives are read, and the budget is empty.
		/// </summary>
		public void LoadTemplateWithEmptyProject(string templateFileName, IUnityContainer container)
		{
			ISparklineService sparklineService = container.Resolve<ISparklineService>();
			ICurrencyFormatterService currencyFormatterService = container.Resolve<ICurrencyFormatterService>();

			ICostCategoryClassificationService costCategoryClassificationService = container.Resolve<ICostCategoryClassificationService>();
			costCategoryClassificationService.Clear();

			ICostCaboodleService costCaboodleService = container.Resolve<ICostCaboodleService>();
			costCaboodleService.Clear();

			VersusRepository repository = container.Resolve<VersusRepository>();
			// Fixed defaults are used for the name, the description, a 30-year study period and
			// the discount rate, because a template carries none of these.
			repository.SetProject(new Project(Guid.NewGuid()) { Name = "Standard navn", Description = "Standard beskrivelse" });
			repository.SetStudyPeriod(new StudyPeriod(30, TimePeriod.Year, Guid.NewGuid()));
			repository.SetDiscountRate(new DiscountRate(0.0314, Guid.NewGuid()));

			// LoadTemplate clears the classification service again and installs its own new cost
			// breakdown structure before reading categories.
			LoadTemplate(templateFileName, container);
			// A fresh, empty budget with a new ID is set after the template so that no budget
			// items from an earlier project remain.
			repository.SetBudget(new Budget(Guid.NewGuid()));
			container.Resolve<IEventAggregator>().GetEvent<LoadedEvent>().Publish(null);
		}

		/// <summary>
		/// Opens the file read-only and parses it into an in-memory tree. DTD declarations are
		/// ignored and, with a null resolver, no external entities or resources are fetched. The
		/// stream and reader are disposed once parsing ends.
		/// </summary>
		private static XDocument LoadDocument(String fileName)
		{
			XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
			using (FileStream stream = File.OpenRead(fileName))
			using (XmlReader reader = XmlReader.Create(stream, settings))
			{
				return XDocument.Load(reader);
			}
		}

		/// <summary>
		/// Reads Versus/Project. Name, Description, DiscountRate and StudyPeriod are required
		/// children; a missing one throws a NullReferenceException.
		/// </summary>
		private Project LoadProject(String fileName, VersusRepository repository)
		{
			var document = LoadDocument(fileName);
			var project = new Project(Guid.NewGuid());
			// The project is placed in the repository before its fields are filled, so the
			// repository holds this same instance while it is being populated.
			repository.SetProject(project);
			var xerProject = document.Element("Versus").Element("Project");
			project.Name = xerProject.Element("Name").Value;
			project.Description = xerProject.Element("Description").Value;
			repository.SetDiscountRate(LoadDiscountRate(xerProject.Element("DiscountRate")));

			Guid projectID = Guid.NewGuid();
			XElement xProjectID = xerProject.Element("GuidID");
			// An optional GuidID keeps the saved identity; without it, a random GUID is used. Text
			// that is not a valid GUID makes new Guid throw a FormatException.
			if (xProjectID != null)
			{
				projectID = new Guid(xProjectID.Value);
			}
			project.GuidID = projectID;

			repository.SetStudyPeriod(LoadStudyPeriod(xerProject.Element("StudyPeriod")));
			return project;
		}

		/// <summary>
		/// Creates one Alternative per saved entry, in document order, each with its own discount
		/// rate.
		/// </summary>
		private void LoadAlternativesExtended(String fileName, VersusRepository repository)
		{
			var document = LoadDocument(fileName);
			// The parent filter keeps only entries listed under an Alternatives element. For
			// example, an element named Alternative inside some other container is not turned into
			// a new alternative.
			IEnumerable<XElement> xAlternatives = from alt in document.Descendants("Alternative") where alt.Parent.Name == "Alternatives" select alt;
			foreach (XElement xAlt in xAlternatives)
			{
				String name = xAlt.Element("Name").Value;
				String description = xAlt.Element("Description").Value;
				DiscountRate discountRate = LoadDiscountRate(xAlt.Element("DiscountRate"));

				Guid guidID = Guid.NewGuid();
				XElement xID = xAlt.Element("GuidID");
				if (xID != null)
				{
					guidID = new Guid(xID.Value);
				}
				Alternative alternative = new Alternative { Name = name, Description = description, GuidID = guidID };
				repository.AddAlternative(alternative);
				// The alternative is added to the repository before its discount rate is attached.
				repository.SetDiscountRateOnAlternative(discountRate, alternative);
			}
		}

		/// <summary>
		/// Builds the cost category tree. Parent links come from the XML nesting, and each category
		/// keeps its saved GUID so that the budget and classifications can refer to it later.
		/// </summary>
		private void LoadCostBreakdownStructure(String fileName, VersusRepository repository, IUnityContainer container)
		{
			ICostCategoryClassificationService costCategoryClassificationService = container.Resolve<ICostCategoryClassificationService>();

			var document = LoadDocument(fileName);
			// First throws an InvalidOperationException when the file has no
			// CostBreakdownStructure element.
			XElement xCostBreakdownStructure = document.Descendants("CostBreakdownStructure").First();

			Guid guidID = Guid.NewGuid();
			XElement xCBSID = xCostBreakdownStructure.Element("GuidID");
			if (xCBSID != null)
			{
				guidID = new Guid(xCBSID.Value);
			}
			CostBreakdownStructure cbs = new CostBreakdownStructure { GuidID = guidID };
			repository.SetCostBreakdownStructure(cbs);

			XElement xClass = xCostBreakdownStructure.Element("Classification");
			// IsEmpty is true for a self-closing or content-less element such as
			// <Classification/>, which leaves cbs.Classification unset rather than setting an
			// empty string.
			if (xClass != null && !xClass.IsEmpty)
			{
				String Classification = xClass.Value;
				cbs.Classification = Classification;
			}

			// Only categories directly under CostBreakdownStructure start a recursion. Nested
			// categories are reached through their parent's SubCostCategories or SubCategories
			// element.
			IEnumerable<XElement> xCostCategories = from c in document.Descendants("CostCategory") where c.Parent.Name == "CostBreakdownStructure" select c;
			foreach (XElement xCostCategory in xCostCategories)
			{
				LoadCostCategoriesRecursively(xCostCategory, null, cbs, repository, costCategoryClassificationService);
			}
		}

		/// <summary>
		/// Depth-first: the category is created and registered, its classification is mapped, and
		/// then each child is loaded with this category as its parent.
		/// </summary>
		private void LoadCostCategoriesRecursively(XElement costCategoryElement, CostCategory parentCostCategory, CostBreakdownStructure cbs, VersusRepository repository, ICostCategoryClassificationService classificationService)
		{
			String name = costCategoryElement.Element("Name").Value;

			String description = String.Empty;
			XElement xDescription = costCategoryElement.Element("Description");
			if (xDescription != null)
			{
				description = xDescription.Value;
			}

			// The category is added as a main or sub category before its name and GUID are
			// assigned.
			CostCategory costCategory = new CostCategory();
			if (parentCostCategory == null)
				repository.AddMainCostCategory(costCategory);
			else
				repository.AddSubCostCategory(costCategory, parentCostCategory);
			costCategory.Name = name;
			costCategory.Description = description;

			Guid guidID = Guid.NewGuid();
			XElement xCCID = costCategoryElement.Element("GuidID");
			if (xCCID != null)
			{
				guidID = new Guid(xCCID.Value);
			}
			costCategory.GuidID = guidID;

			//Classificazione
			XElement xClassification = costCategoryElement.Element("Classification");
			if (xClassification != null)
			{
				// The classification ID comes from ClassificationID if present, otherwise from
				// Guid, otherwise a random GUID. Description and Source default to empty strings.
				Guid classificationID = Guid.NewGuid();
				if (xClassification.Element("ClassificationID") != null)
				{
					classificationID = new Guid(xClassification.Element("ClassificationID").Value);
				}
				else if (xClassification.Element("Guid") != null)
				{
					classificationID = new Guid(xClassification.Element("Guid").Value);
				}

				String classificationDescription = xClassification.Element("Description") == null ? String.Empty : xClassification.Element("Description").Value;
				String Source = xClassification.Element("Source") == null ? String.Empty : xClassification.Element("Source").Value;

				CostCategoryClassification costCategoryClassification = new CostCategoryClassification(classificationID) { Description = classificationDescription, Source = Source };
				classificationService.MapCostCategoryToCostCategoryClassification(costCategory, costCategoryClassification);
			}

			// Children are read from SubCostCategories when that element exists and from
			// SubCategories only when it does not. If both are present, only SubCostCategories is
			// read.
			if (costCategoryElement.Element("SubCostCategories") != null)
			{
				XElement xSubCostCategory = costCategoryElement.Element("SubCostCategories");
				IEnumerable<XElement> xSubCostCategories = from sub in xSubCostCategory.Elements("CostCategory") select sub;
				foreach (XElement subCostCategory in xSubCostCategories)
				{
					LoadCostCategoriesRecursively(subCostCategory, costCategory, cbs, repository, classificationService);
				}
			}
			else if (costCategoryElement.Element("SubCategories") != null)
			{
				XElement xSubCostCategory = costCategoryElement.Element("SubCategories");
				IEnumerable<XElement> xSubCostCategories = from sub in xSubCostCategory.Elements("CostCategory") select sub;
				foreach (XElement subCostCategory in xSubCostCategories)
				{
					LoadCostCategoriesRecursively(subCostCategory, costCategory, cbs, repository, classificationService);
				}
			}
		}

		/// <summary>
		/// Replaces the cost breakdown structure with the template's categories and
		/// classifications. Existing project settings and alternatives are left as they are.
		/// </summary>
		private void LoadTemplate(String fileName, IUnityContainer container)
		{
			ICostCategoryClassificationService costCategoryClassificationService = container.Resolve<ICostCategoryClassificationService>();
			costCategoryClassificationService.Clear();

			VersusRepository repository = container.Resolve<VersusRepository>();
			// Both branches install a new, empty structure with a fresh GUID, so categories from
			// any earlier structure are dropped.
			if (repository.CostBreakdownStructure == null)
			{
				CostBreakdownStructure newCbs = new CostBreakdownStructure { GuidID = Guid.NewGuid() };
				repository.SetCostBreakdownStructure(newCbs);
			}
			else
			{
				CostBreakdownStructure newCBS = new CostBreakdownStructure { GuidID = Guid.NewGuid() };
				repository.SetCostBreakdownStructure(newCBS);
			}

			var document = LoadDocument(fileName);
			// The first Source element anywhere in the document becomes the structure's
			// classification name; with none present, the name stays unset.
			XElement xSource = document.Descendants("Source").FirstOrDefault();
			if (xSource != null)
			{
				String source = xSource.Value;
				repository.CostBreakdownStructure.Classification = source;
			}
			XElement xCostBreakdownStructure = document.Descendants("CostBreakdownStructure").First();
			// Descendants is searched within the first CostBreakdownStructure, but the parent
			// check restricts the recursion to its direct CostCategory children.
			IEnumerable<XElement> xCostCategories = from c in xCostBreakdownStructure.Descendants("CostCategory") where c.Parent.Name == "CostBreakdownStructure" select c;
			foreach (XElement xCostCategory in xCostCategories)
			{
				// Top-level categories go through LoadCCRecursively, which reads only name,
				// description, GUID and SubCostCategories and does not map a Classification
				// element.
				LoadCCRecursively(xCostCategory, null, repository.CostBreakdownStructure, repository, costCategoryClassificationService);
			}
			XElement xCCSFS = document.Descendants("CostCategoryClassificationService").First();
			// Every Classification element at any depth under the service element is mapped, not
			// only direct children.
			IEnumerable<XElement> xCCFS = from c in xCCSFS.Descendants("Classification") select c;
			foreach (XElement xCCF in xCCFS)
			{
				Guid ccGuidID = new Guid(xCCF.Element("CostCategoryGuidID").Value);
				// The Guid overload returns null instead of throwing when no category has this
				// GUID.
				CostCategory cc = FindCostCategoryByGuidID(ccGuidID, repository.CostBreakdownStructure);
				Guid cfID = new Guid(xCCF.Element("ClassificationID").Value);
				string description = xCCF.Element("Description").Value;
				// Each mapping takes its source from Versus/Template/Source, which must exist; a
				// missing element on that path throws a NullReferenceException.
				string source = document.Element("Versus").Element("Template").Element("Source").Value;
				costCategoryClassificationService.MapCostCategoryToCostCategoryClassification(cc, new CostCategoryClassification(cfID) { Description = description, Source = source });
			}
		}

		/// <summary>
		/// Template variant of the category loader. Children are handed to
		/// LoadCostCategoriesRecursively, so from the second level down, Classification elements
		/// and either child container name are read.
		/// </summary>
		private void LoadCCRecursively(XElement costCategoryElement, CostCategory parentCostCategory, CostBreakdownStructure cbs, VersusRepository repository, ICostCategoryClassificationService classificationService)
		{
			String name = costCategoryElement.Element("Name").Value;

			String description = String.Empty;
			XElement xDescription = costCategoryElement.Element("Description");
			if (xDescription != null)
			{
				description = xDescription.Value;
			}

			CostCategory costCategory = new CostCategory();
			costCategory.Name = name;
			costCategory.Description = description;
			if (parentCostCategory == null)
				repository.AddMainCostCategory(costCategory);
			else
				repository.AddSubCostCategory(costCategory, parentCostCategory);

			Guid guidID = Guid.NewGuid();
			XElement xCCID = costCategoryElement.Element("GuidID");
			if (xCCID != null)
			{
				guidID = new Guid(xCCID.Value);
			}
			costCategory.GuidID = guidID;

			if (costCategoryElement.Element("SubCostCategories") != null)
			{
				XElement xSubCostCategory = costCategoryElement.Element("SubCostCategories");
				IEnumerable<XElement> xSubCostCategories = from sub in xSubCostCategory.Elements("CostCategory") select sub;
				foreach (XElement subCostCategory in xSubCostCategories)
				{
					LoadCostCategoriesRecursively(subCostCategory, costCategory, cbs, repository, classificationService);
				}
			}
		}

		/// <summary>
		/// Creates the budget and one BudgetItem per entry, linking each entry to an existing
		/// category and alternative by GUID and building its cost from the nested Cost element.
		/// </summary>
		private void LoadBudget(String fileName, VersusRepository repository, Project project, CostBreakdownStructure cbs)
		{
			var document = LoadDocument(fileName);
			// Uses the first Budget element in the document; if none exists, First throws.
			XElement xBudget = document.Descendants("Budget").First();
			Guid budgetID;
			XElement xBudgetID = xBudget.Element("GuidID");
			if (xBudgetID != null)
			{
				budgetID = new Guid(xBudgetID.Value);
			}
			else
			{
				budgetID = Guid.NewGuid();
			}

			Budget budget = new Budget(budgetID);
			repository.SetBudget(budget);

			// The parent filter ignores BudgetEntry elements that are not direct children of a
			// Budget element.
			IEnumerable<XElement> xBudgetEntries = from entry in document.Descendants("BudgetEntry") where entry.Parent.Name == "Budget" select entry;

			foreach (XElement xbe in xBudgetEntries)
			{
				String xCostCategoryGuidID = xbe.Element("CostCategory").Value;
				String xAltGuidID = xbe.Element("Alternative").Value;

				// Find correct CostCategory and Alternative
				CostCategory costCategory = FindCostCategoryByGuidID(xCostCategoryGuidID, cbs);
				// The string lookups throw an ArgumentException when the GUID is not found, so one
				// unresolved reference aborts the whole load.
				Alternative alternative = FindAlternativeByGuidID(xAltGuidID, project);

				// Each cost gets a fresh streamer object built from the streamer element found
				// inside Cost.
				Models.Cost cost = LoadCost(xbe.Element("Cost"), project);

				Guid budgetItemID = Guid.NewGuid();
				XElement xBudItemID = xbe.Element("GuidID");
				if (xBudItemID != null)
				{
					budgetItemID = new Guid(xBudItemID.Value);
				}
				repository.AddBudgetItem(new Models.BudgetItem { CostCategory = costCategory, Alternative = alternative, Cost = cost, GuidID = budgetItemID });
			}
		}

		/// <summary>
		/// Name, Description and Assumptions are required; GuidID is optional and falls back to a
		/// random GUID.
		/// </summary>
		private Models.Cost LoadCost(XElement costElement, Project project)
		{
			String name = costElement.Element("Name").Value;
			String description = costElement.Element("Description").Value;
			String assumptions = costElement.Element("Assumptions").Value;

			Guid guidID = Guid.NewGuid();
			XElement xCostGuidID = costElement.Element("GuidID");
			if (xCostGuidID != null)
			{
				guidID = new Guid(xCostGuidID.Value);
			}

			// The streamer type depends on which streamer element the Cost contains.
			ICostStreamer streamer = GoldDigger(costElement, project);

			return new Models.Cost { Name = name, Description = description, Assumptions = assumptions, CostStreamer = streamer, GuidID = guidID };
		}

		/// <summary>
		/// Picks a cost streamer by element name, checked in the fixed order once-off, constant
		/// annuity, linear annuity, compounded annuity. Only the first one present is read, so a
		/// Cost holding both a once-off and a constant annuity element yields only the once-off
		/// streamer.
		/// </summary>
		private ICostStreamer GoldDigger(XElement costElement, Project project)
		{
			if (costElement.Element("OnceOffCostStreamer") != null)
			{
				XElement OnceOffCoststreamerStreamer = costElement.Element("OnceOffCostStreamer");
				if (OnceOffCoststreamerStreamer != null)
				{
					// Numbers are parsed with the invariant culture, so "1250.50" reads as 1250.5
					// on every machine, whatever its regional settings.
					Int32 startYear = Int32.Parse(OnceOffCoststreamerStreamer.Element("StartYear").Value, CultureInfo.InvariantCulture);
					Decimal installmentValue = Decimal.Parse(OnceOffCoststreamerStreamer.Element("InstallmentValue").Value, NumberFormatInfo.InvariantInfo);

					var onceOffCostStreamer = new OnceOffCostStreamer { StartYear = startYear, InstallmentValue = installmentValue };
					return onceOffCostStreamer;
				}
			}
			else if (costElement.Element("ConstantAnnuityCostStreamer") != null)
			{
				XElement annuityStreamer = costElement.Element("ConstantAnnuityCostStreamer");
				if (annuityStreamer != null)
				{
					Int32 startYear = Int32.Parse(annuityStreamer.Element("StartYear").Value, CultureInfo.InvariantCulture);
					Decimal installmentValue = Decimal.Parse(annuityStreamer.Element("InstallmentValue").Value, NumberFormatInfo.InvariantInfo);
					Int32 installmentCount = Int32.Parse(annuityStreamer.Element("InstallmentCount").Value, CultureInfo.InvariantCulture);
					// Boolean.Parse accepts "True" or "false" in any letter case; any other text
					// throws a FormatException.
					Boolean continuous = Boolean.Parse(annuityStreamer.Element("Continuous").Value);
					Int32 interval = Int32.Parse(annuityStreamer.Element("Interval").Value, CultureInfo.InvariantCulture);

					StudyPeriod studyPeriod = project.StudyPeriod;

					var constantAnnuityCostStreamer = new ConstantAnnuityCostStreamer
					{
						StartYear = startYear,
						InstallmentValue = installmentValue,
						InstallmentCount = installmentCount,
						Continuous = continuous,
						Interval = interval
					};
					return constantAnnuityCostStreamer;
				}
			}
			else if (costElement.Element("LinearAnnuityCostStream") != null)
			{
				XElement cStreamer = costElement.Element("LinearAnnuityCostStream");
				if (cStreamer != null)
				{
					Int32 startYear = Int32.Parse(cStreamer.Element("StartYear").Value, CultureInfo.InvariantCulture);
					Decimal installmentValue = Decimal.Parse(cStreamer.Element("InstallmentValue").Value, NumberFormatInfo.InvariantInfo);
					Int32 installmentCount = Int32.Parse(cStreamer.Element("InstallmentCount").Value, CultureInfo.InvariantCulture);
					Boolean continuous = Boolean.Parse(cStreamer.Element("Continuous").Value);
					Int32 interval = Int32.Parse(cStreamer.Element("Interval").Value, CultureInfo.InvariantCulture);

					StudyPeriod studyPeriod = project.StudyPeriod;

					// The linear and compounded streamers also need a Rate, parsed as a double
					// with invariant formatting.
					Double rate = Double.Parse(cStreamer.Element("Rate").Value, NumberFormatInfo.InvariantInfo);

					var linearAnnuityCostStream = new LinearAnnuityCostStream
					{
						StartYear = startYear,
						InstallmentValue = installmentValue,
						InstallmentCount = installmentCount,
						Continuous = continuous,
						Interval = interval,
						Rate = rate
					};
					return linearAnnuityCostStream;
				}
			}
			else if (costElement.Element("CompoundedAnnuityCostStream") != null)
			{
				XElement cStreamer = costElement.Element("CompoundedAnnuityCostStream");
				if (cStreamer != null)
				{
					Int32 startYear = Int32.Parse(cStreamer.Element("StartYear").Value, CultureInfo.InvariantCulture);
					Decimal installmentValue = Decimal.Parse(cStreamer.Element("InstallmentValue").Value, NumberFormatInfo.InvariantInfo);
					Int32 installmentCount = Int32.Parse(cStreamer.Element("InstallmentCount").Value, CultureInfo.InvariantCulture);
					Boolean continuous = Boolean.Parse(cStreamer.Element("Continuous").Value);
					Int32 interval = Int32.Parse(cStreamer.Element("Interval").Value, CultureInfo.InvariantCulture);

					StudyPeriod studyPeriod = project.StudyPeriod;

					Double rate = Double.Parse(cStreamer.Element("Rate").Value, NumberFormatInfo.InvariantInfo);

					var compoundedAnnuityCostStream = new CompoundedAnnuityCostStream
					{
						StartYear = startYear,
						InstallmentValue = installmentValue,
						InstallmentCount = installmentCount,
						Continuous = continuous,
						Interval = interval,
						Rate = rate
					};
					return compoundedAnnuityCostStream;
				}
			}
			// Reached when the Cost has none of the four streamer elements.
			throw new Exception("Could not load all cost streamers.");
		}

		/// <summary>
		/// The element itself must exist. Both Rate and GuidID are optional inside it.
		/// </summary>
		private DiscountRate LoadDiscountRate(XElement discountElement)
		{
			XElement xRate = discountElement.Element("Rate");
			// A missing Rate gives a rate of 0.0 rather than an error.
			Double rate = 0.0;
			if (xRate != null)
			{
				rate = Double.Parse(xRate.Value, CultureInfo.InvariantCulture);
			}

			Guid guidID = Guid.NewGuid();
			XElement xDRID = discountElement.Element("GuidID");
			if (xDRID != null)
			{
				guidID = new Guid(xDRID.Value);
			}

			var dr = new DiscountRate { Rate = rate, GuidID = guidID };
			return dr;
		}

		/// <summary>
		/// Each child is optional: PeriodCount defaults to 30, Period to Year, and GuidID to a
		/// random GUID.
		/// </summary>
		private StudyPeriod LoadStudyPeriod(XElement studyPeriodElement)
		{
			Int32 periodCount = 30;
			XElement xSPC = studyPeriodElement.Element("PeriodCount");
			if (xSPC != null)
			{
				periodCount = Int32.Parse(xSPC.Value, CultureInfo.InvariantCulture);
			}

			TimePeriod timePeriod = Models.TimePeriod.Year;
			XElement xTP = studyPeriodElement.Element("Period");
			if (xTP != null)
			{
				// Enum.Parse matches the member name case-sensitively and also accepts a numeric
				// string. An unknown name throws an ArgumentException.
				timePeriod = (Models.TimePeriod)Enum.Parse(typeof(Models.TimePeriod), xTP.Value);
			}

			Guid guidID = Guid.NewGuid();
			XElement xSPID = studyPeriodElement.Element("GuidID");
			if (xSPID != null)
			{
				guidID = new Guid(xSPID.Value);
			}

			var sp = new StudyPeriod { Period = timePeriod, PeriodCount = periodCount, GuidID = guidID };
			return sp;
		}

		/// <summary>
		/// Adds the category-to-classification mappings stored in the service section of the file,
		/// on top of those already mapped while loading the categories.
		/// </summary>
		private void LoadCostCategoryClassification(String fileName, CostBreakdownStructure cbs, ICostCategoryClassificationService service)
		{
			var document = LoadDocument(fileName);
			XElement xCCS = document.Descendants("CostCategoryClassificationService").First();
			// Only Classification elements directly under CostCategoryClassificationService are
			// taken. Classification elements nested inside categories were handled by
			// LoadCostCategoriesRecursively.
			IEnumerable<XElement> xClassifications = from c in document.Descendants("Classification") where c.Parent.Name == "CostCategoryClassificationService" select c;
			foreach (XElement xC in xClassifications)
			{
				XElement xCCGuid = xC.Element("CostCategoryGuidID");
				XElement xCFID = xC.Element("ClassificationID");
				XElement xDescr = xC.Element("Description");
				XElement xSource = xC.Element("Source");

				// Entries whose category GUID matches no loaded category are skipped. For matched
				// ones, ClassificationID, Description and Source must all be present.
				CostCategory cc = FindCostCategoryByGuidID(new Guid(xCCGuid.Value), cbs);
				if (cc != null)
				{
					CostCategoryClassification cf = new CostCategoryClassification(new Guid(xCFID.Value));
					cf.Description = xDescr.Value;
					cf.Source = xSource.Value;

					service.MapCostCategoryToCostCategoryClassification(cc, cf);
				}
			}
		}

		/// <summary>
		/// Copies the saved currency settings onto the service's current format info. The order,
		/// digits, separators and both patterns are required elements.
		/// </summary>
		private void LoadCurrencyFormatterService(String fileName, ICurrencyFormatterService service)
		{
			XDocument document = LoadDocument(fileName);
			XElement xCurrencyFormatterService = document.Descendants("CurrencyFormatterService").First();
			XElement xCurrencyFormatInfo = xCurrencyFormatterService.Element("CurrencyFormatInfo");
			XElement xCurrencyDecimalDigits = xCurrencyFormatInfo.Element("CurrencyDecimalDigits");
			XElement xCurrencyDecimalSeparator = xCurrencyFormatInfo.Element("CurrencyDecimalSeperator");
			XElement xCurrencyGroupSeparator = xCurrencyFormatInfo.Element("CurrencyGroupSeperator");
			XElement xCurrencyNegativePattern = xCurrencyFormatInfo.Element("CurrencyNegativePattern");
			XElement xCurrencyPositivePattern = xCurrencyFormatInfo.Element("CurrencyPositivePatter");
			// The positive pattern is read from CurrencyPositivePatter, or from
			// CurrencyPositivePattern when the first name is absent.
			if (xCurrencyPositivePattern == null) xCurrencyPositivePattern = xCurrencyFormatInfo.Element("CurrencyPositivePattern");
			XElement xCurrencySymbol = xCurrencyFormatInfo.Element("CurrencySymbol");
			XElement xCurrencyOrder = xCurrencyFormatInfo.Element("CurrencyOrder");
			XElement xCurrencyGroupSizes = xCurrencyFormatInfo.Element("CurrencyGroupSizes");

			// The order comes first, since setting it resets the decimal digits.
			service.CurrentCurrencyFormatInfo.CurrencyOrder = (CurrencyOrder)Enum.Parse(typeof(CurrencyOrder), xCurrencyOrder.Value);
			service.CurrentCurrencyFormatInfo.CurrencyDecimalDigits = Int32.Parse(xCurrencyDecimalDigits.Value);
			// DecodeName reverses XmlConvert.EncodeName escaping, so a stored value of "_x0020_"
			// becomes a single space separator.
			service.CurrentCurrencyFormatInfo.CurrencyDecimalSeparator = System.Xml.XmlConvert.DecodeName(xCurrencyDecimalSeparator.Value);
			service.CurrentCurrencyFormatInfo.CurrencyGroupSeparator = System.Xml.XmlConvert.DecodeName(xCurrencyGroupSeparator.Value);
			service.CurrentCurrencyFormatInfo.CurrencyNegativePattern = Int32.Parse(xCurrencyNegativePattern.Value);
			service.CurrentCurrencyFormatInfo.CurrencyPositivePattern = Int32.Parse(xCurrencyPositivePattern.Value);

			// Group sizes are applied only when at least one GroupSize is present under
			// CurrencyGroupSizes. For example, a single 3 gives {3}, and with none the existing
			// sizes are kept.
			IEnumerable<XElement> xGroupSizes = from groupSize in document.Descendants("GroupSize") where groupSize.Parent.Name == "CurrencyGroupSizes" select groupSize;
			if (xGroupSizes.Count() > 0)
			{
				Int32[] groupSizes = new Int32[xGroupSizes.Count()];
				Int32 index = 0;
				foreach (XElement xGroupSize in xGroupSizes)
				{
					groupSizes[index] = Int32.Parse(xGroupSize.Value);
					index++;
				}
				service.CurrentCurrencyFormatInfo.CurrencyGroupSizes = groupSizes;
			}
		}

		/// <summary>
		/// Linear search by GUID text. Throws a FormatException for malformed text and an
		/// ArgumentException when no category in cbs.CostCategories matches.
		/// </summary>
		private static CostCategory FindCostCategoryByGuidID(String guid, CostBreakdownStructure cbs)
		{
			foreach (CostCategory cc in cbs.CostCategories)
			{
				if (cc.GuidID.Equals(new Guid(guid))) return cc;
			}
			throw new ArgumentException("Specified CostCategory does not exist.");
		}

		/// <summary>
		/// Same search over project.Alternatives; a missing alternative throws an
		/// ArgumentException.
		/// </summary>
		private static Alternative FindAlternativeByGuidID(String guid, Project project)
		{
			foreach (Alternative alt in project.Alternatives)
			{
				if (alt.GuidID.Equals(new Guid(guid))) return alt;
			}
			throw new ArgumentException("Specified Alternative does not exist.");
		}

		/// <summary>
		/// Lenient counterpart that returns null on no match, so callers can skip or check the
		/// result.
		/// </summary>
		private static CostCategory FindCostCategoryByGuidID(Guid guidID, CostBreakdownStructure cbs)
		{
			foreach (CostCategory cc in cbs.CostCategories)
			{
				if (cc.GuidID.Equals(guidID)) return cc;
			}
			return null;
		}

		/// <summary>
		/// Searches the costs of every budget item and returns the first with the GUID, or null
		/// when none matches.
		/// </summary>
		private static Models.Cost FindCostByGuidID(Guid guidID, Budget budget)
		{
			foreach (Models.BudgetItem item in budget.BudgetItems)
			{
				if (item.Cost.GuidID.Equals(guidID)) return item.Cost;
			}
			return null;
		}

		/// <summary>
		/// SparklineService and its SparklineType are required; the type name must match a
		/// SparklineType member.
		/// </summary>
		private void LoadSparklineService(String fileName, ISparklineService sparklineService)
		{
			XDocument document = LoadDocument(fileName);
			XElement xSparklineService = document.Descendants("SparklineService").First();
			XElement xSparklineType = xSparklineService.Element("SparklineType");
			SparklineType sparklineType = (SparklineType)Enum.Parse(typeof(SparklineType), xSparklineType.Value);
			sparklineService.CurrentSparklineType = sparklineType;
		}

		/// <summary>
		/// Rebuilds each cost caboodle from an optional plugin snapshot and a list of entries, then
		/// adds it to the service that Load cleared earlier.
		/// </summary>
		private void LoadCostCaboodleService(String fileName, VersusRepository repository, ICostCaboodleService costCaboodleService, IPluginService pluginService)
		{
			XDocument document = LoadDocument(fileName);
			XElement xCCS = document.Descendants("CostCaboodleService").First();
			// Only CostCaboodle elements directly under CostCaboodles within the first
			// CostCaboodleService are read.
			IEnumerable<XElement> xCostCaboodles = from element in xCCS.Descendants("CostCaboodle") where element.Parent.Name == "CostCaboodles" select element;
			foreach (XElement xCostCaboodle in xCostCaboodles)
			{
				PluginSnapshot snapshot = null;
				XElement xSnapshot = xCostCaboodle.Element("PluginSnapshot");
				// Without a PluginSnapshot element, the caboodle is created with a null snapshot.
				if (xSnapshot != null)
				{
					XElement xPD = xSnapshot.Element("PluginDescriptor");
					// The descriptor is resolved from the plugin service by the saved plugin GUID.
					Guid pluginGuidID = new Guid(xPD.Element("Guid").Value);
					Versus.Extensibility.IVersusCostPluginDescriptor pluginDescriptor = pluginService.GetDescriptorFromGuid(pluginGuidID);

					// The first child element of State is taken as the state. Comments and text
					// nodes before it are skipped.
					XElement stateElement = xSnapshot.Element("CommonSaveState").Element("State").Elements().FirstOrDefault();
					List<KeyValuePair<Alternative, XElement>> coreSaveStates = new List<KeyValuePair<Alternative, XElement>>();
					// Each core save state pairs an alternative with that alternative's own state
					// element. The alternative lookup throws if the GUID is unknown.
					IEnumerable<XElement> xCoreSaveStates = from csse in xSnapshot.Element("CoreSaveStates").Descendants("CoreSaveState") where csse.Parent.Name == "CoreSaveStates" select csse;
					foreach (XElement xCSS in xCoreSaveStates)
					{
						String alternativeGuidID = xCSS.Element("AlternativeGuidID").Value;
						Alternative alternative = FindAlternativeByGuidID(alternativeGuidID, repository.Project);
						// A State with no child elements yields null for this alternative's state.
						XElement coreStateElement = xCSS.Element("State").Elements().FirstOrDefault();
						coreSaveStates.Add(new KeyValuePair<Alternative, XElement>(alternative, coreStateElement));
					}

					snapshot = new PluginSnapshot(pluginDescriptor, stateElement, coreSaveStates);
				}

				List<CostCaboodleEntry> list = new List<CostCaboodleEntry>();
				IEnumerable<XElement> xEntries = from entry in xCostCaboodle.Descendants("CostCaboodleEntry") where entry.Parent.Name == "CostCaboodleEntries" select entry;
				foreach (XElement xEntry in xEntries)
				{
					Guid costGuidID = new Guid(xEntry.Element("CostGuidID").Value);
					// The cost must already be in repository.Budget; a GUID that matches no budget
					// cost gives null here.
					Models.Cost cost = FindCostByGuidID(costGuidID, repository.Budget);
					bool isCostDirty = false;
					XElement xIsCostDirty = xEntry.Element("IsCostDirty");
					// IsCostDirty is optional and defaults to false when absent.
					if (xIsCostDirty != null)
					{
						isCostDirty = Boolean.Parse(xIsCostDirty.Value);
					}
					String pluginMoniker = xEntry.Element("PluginMoniker").Value;

					CostCaboodleEntry entry = new CostCaboodleEntry(cost, pluginMoniker, isCostDirty);
					list.Add(entry);
				}
				// Entries keep document order in the list handed to the caboodle.
				CostCaboodle caboodle = new CostCaboodle(snapshot, list);
				costCaboodleService.Add(caboodle);
			}
		}

		/// <summary>
		/// Applies the saved alternative colours and rankings. The whole section is optional.
		/// </summary>
		private void LoadGuiService(String fileName, IGraphicalUserInterfaceService guiService, VersusRepository repository)
		{
			XDocument document = LoadDocument(fileName);
			XElement xGuiService = document.Descendants("GuiService").FirstOrDefault();

			if (xGuiService != null)
			{
				//LoadAlternativeColoringsFromDocument
				XElement aCElement = xGuiService.Element("AlternativeColorings");
				// Inside GuiService, the AlternativeColorings and AlternativeRankings elements are
				// both required; a missing one throws a NullReferenceException.
				foreach (XElement aC in aCElement.Descendants("AlternativeColor"))
				{
					XElement alternativeGuidIDElement = aC.Element("AlternativeGuidID");
					XElement color = aC.Element("Color");
					// Matching compares Guid.ToString(), which gives lowercase hyphenated text,
					// with the stored text exactly. An uppercase or braced GUID finds no
					// alternative, and First then throws an InvalidOperationException.
					Alternative alternative = repository.Project.Alternatives.First(delegate(Alternative alt)
					{
						if (alt.GuidID.ToString() == alternativeGuidIDElement.Value) { return true; }
						return false;
					});
					// Each channel must be an integer from 0 to 255; 256 throws an
					// OverflowException.
					Byte alpha = Byte.Parse(color.Element("Alpha").Value);
					Byte red = Byte.Parse(color.Element("Red").Value);
					Byte green = Byte.Parse(color.Element("Green").Value);
					Byte blue = Byte.Parse(color.Element("Blue").Value);
					System.Windows.Media.Color c = System.Windows.Media.Color.FromArgb(alpha, red, green, blue);
					guiService.SetAlternativeColor(alternative, c);
				}

				//LoadAlternativeRankingsFromDocument
				XElement aREelement = xGuiService.Element("AlternativeRankings");
				// Rankings use the same exact GUID text match as the colours.
				foreach (XElement aR in aREelement.Descendants("AlternativeRank"))
				{
					XElement alternativeGuidIDElement = aR.Element("AlternativeGuidID");
					XElement rank = aR.Element("Rank");

					Alternative alternative = repository.Project.Alternatives.First(delegate(Alternative alt)
					{
						if (alt.GuidID.ToString() == alternativeGuidIDElement.Value) { return true; }
						return false;
					});

					// The rank is parsed with the current culture's number format and passed to
					// the GUI service unchanged.
					int r = Int32.Parse(rank.Value);
					guiService.RankAlternative(alternative, r);
				}
			}
		}
	}
}
