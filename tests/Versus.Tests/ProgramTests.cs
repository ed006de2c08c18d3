/*
 * Exercises the project repository and the cost update manager as the program's view models use
 * them: a new project replacing one with costs, and costs added, edited and deleted through
 * edit-cost view models. Each test gets a fresh repository holding a project, a ten-year study
 * period and an empty budget, and a manager wired to that repository through an event-raising
 * wrapper and to a caboodle service that records which costs belong together. Results are read
 * back from the budget and from the caboodle the service hands out for a cost. SaveAndOpenAgain
 * round-trips a project through the XML saver and loader classes, reached by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using VersusApp;
using Xunit;

namespace Versus.Tests
{
	/// <summary>
	/// What the program (006) does with projects and costs: a new project, and costs added, edited
	/// and deleted as the cost wizard hands them on.
	/// </summary>
	public class ProgramTests
	{
		/// <summary>
		/// All fields are rebuilt for each test, since xUnit creates a new instance per test.
		/// </summary>
		private readonly VersusRepository _repository = new VersusRepository();
		/// <summary>
		/// The alternative's 5% discount rate is passed to every edit view model below.
		/// </summary>
		private readonly Alternative _alternative = new Alternative { DiscountRate = new DiscountRate(0.05) };
		private readonly CostCategory _category = new CostCategory();
		private readonly CostCaboodleService _caboodles = new CostCaboodleService();
		private readonly CostUpdateManager _manager;

		public ProgramTests()
		{
			_repository.SetProject(new Project());
			_repository.SetStudyPeriod(new StudyPeriod(10, TimePeriod.Year));
			_repository.SetBudget(new Budget());
			// The manager is built last, once the repository holds a project, a study period and a
			// budget.
			_manager = new CostUpdateManager(new VersusRepositoryEventified(_repository, new EventAggregator()), _caboodles);
		}

		/// <summary>
		/// Writes the project, its alternatives and budget as the file saver does and reads them back
		/// as the loader does (their GUI and format services need WPF, which Mono lacks).
		/// </summary>
		private void SaveAndOpenAgain()
		{
			Assembly infrastructure = typeof(VersusRepository).Assembly;
			// Both classes are looked up by full name and created with non-public constructors
			// allowed.
			object saver = Activator.CreateInstance(infrastructure.GetType("Versus.Infrastructure.VersusXmlFileSaver_version_1_0"), true);
			object loader = Activator.CreateInstance(infrastructure.GetType("Versus.Infrastructure.VersusXmlFileLoader_version_1_0"), true);
			string file = Path.GetTempFileName();
			// The three written parts sit side by side under one Versus root element.
			new XDocument(new XElement("Versus",
				PluginTests.CallInternal(saver, "WriteProject", _repository.Project),
				PluginTests.CallInternal(saver, "WriteAlternatives", _repository.Project.Alternatives),
				PluginTests.CallInternal(saver, "WriteBudget", _repository.Budget))).Save(file);
			// Project first, then alternatives; the budget is read last and is handed the project
			// and cost breakdown structure loaded before it.
			PluginTests.CallInternal(loader, "LoadProject", file, _repository);
			PluginTests.CallInternal(loader, "LoadAlternativesExtended", file, _repository);
			PluginTests.CallInternal(loader, "LoadBudget", file, _repository, _repository.Project, _repository.CostBreakdownStructure);
			File.Delete(file);
		}

		[Fact]
		public void ANewProjectAfterOneWithCostsStartsWithAnEmptyBudgetAndItsFileOpensAgain()
		{
			_repository.SetCostBreakdownStructure(new CostBreakdownStructure("NS3454"));
			_repository.AddMainCostCategory(_category);
			_repository.AddAlternative(_alternative);
			// The old project has one cost so the test can show that it does not carry over.
			_repository.AddBudgetItem(new BudgetItem(_alternative, _category, new Cost { CostStreamer = new OnceOffCostStreamer(0, 100) }));

			var newProject = new ProjectViewModel(_repository);
			newProject.Name = "Skole";
			// Confirming the dialog is what starts the new project in the repository.
			newProject.OkCommand.Execute(null);
			SaveAndOpenAgain();

			Assert.Equal("Skole", _repository.Project.Name);
			// After saving and opening, the new project has three alternatives and no budget
			// items.
			Assert.Equal(3, _repository.Project.Alternatives.Count());
			Assert.Empty(_repository.Budget.BudgetItems);
		}

		[Fact]
		public void ACostIsAddedEditedAndDeletedWithItsCaboodle()
		{
			// A new once-off cost for the category and alternative, as the cost type page creates
			// it.
			var newCost = new CostTypeEditCostViewModel(_repository.Project.StudyPeriod, _alternative.DiscountRate, _alternative, _category, CostType.OnceOff);
			newCost.EditCostViewModelDual.Current.Name = "Tak";
			newCost.EditCostViewModelDual.Current.StartYear = 2;
			newCost.EditCostViewModelDual.Current.InstallmentValue = 1000;
			// Adding it puts one cost in the budget and records a caboodle for it.
			_manager.Add(new[] { newCost });

			Cost cost = _repository.Budget.GetCosts(_category, _alternative).Single();
			Assert.Equal("Tak", cost.Name);
			Assert.Equal(1000m, ((OnceOffCostStreamer)cost.CostStreamer).InstallmentValue);
			CostCaboodle caboodle = _caboodles.GetCaboodle(cost);
			Assert.NotNull(caboodle);

			// Editing goes through a view model built on the existing cost, and Update is given
			// the caboodle that cost belongs to.
			var edit = new ExistingCostEditCostViewModel(_repository.Project.StudyPeriod, _alternative.DiscountRate, _alternative, _category, cost);
			edit.EditCostViewModelDual.Current.InstallmentValue = 1500;
			_manager.Update(caboodle, new[] { edit });
			// The budget still holds a single cost, now at 1500.
			Assert.Equal(1500m, ((OnceOffCostStreamer)_repository.Budget.GetCosts(_category, _alternative).Single().CostStreamer).InstallmentValue);

			// Deleting the budget item also empties the caboodle, which stays reachable through
			// the reference taken earlier.
			_manager.Delete(_repository.Budget.GetBudgetItem(cost));
			Assert.Empty(_repository.Budget.BudgetItems);
			Assert.Empty(caboodle.CostCaboodleEntries);
		}

		[Fact]
		public void AContinuousAnnuityIsSavedWithAnEmptyCountAndRunsThroughTheStudyPeriod()
		{
			// As the constant annuity view leaves it: continuous, the count field disabled and empty.
			var newCost = new CostTypeEditCostViewModel(_repository.Project.StudyPeriod, _alternative.DiscountRate, _alternative, _category, CostType.ConstantAnnuity);
			// No count is set: the stream has only a start year of 0, interval 1 and the
			// continuous flag to go on.
			EditCostViewModel fields = newCost.EditCostViewModelDual.Current;
			fields.StartYear = 0;
			fields.InstallmentValue = 100;
			fields.Interval = 1;
			fields.Continuous = true;
			_manager.Add(new[] { newCost });

			ICostStreamer stream = _repository.Budget.GetCosts(_category, _alternative).Single().CostStreamer;
			// A ten-year study period counts years 0 to 10, so the continuous stream has 11
			// payments.
			Assert.Equal(Enumerable.Range(0, 11), stream.GetStream(_repository.Project.StudyPeriod).Select(e => e.Year));
			// At a zero discount rate the net present value is the plain sum, 100 × 11 = 1100.
			Assert.Equal(100m * 11, new NetPresentValueService(_repository).GetNPV(stream, new DiscountRate(0)));
		}

		[Fact]
		public void APluginRerunIntoAnotherCategoryLeavesOneEntryForTheMovedCost()
		{
			// As the cost wizard hands on a plug-in's cost, and then the rerun's cost with its original.
			var other = new CostCategory();
			Cost made = new Cost { Name = "Gulv", CostStreamer = new OnceOffCostStreamer(0, 10) };
			// The first run adds the plug-in's cost into the original category, with no ordinary
			// edit view models.
			_manager.Add(null, new[] { new PluginEditCostViewModel(_repository.Project.StudyPeriod, _alternative.DiscountRate, _alternative, _category, made, "Gulv") });
			Cost cost = _repository.Budget.GetCosts(_category, _alternative).Single();
			CostCaboodle caboodle = _caboodles.GetCaboodle(cost);

			// The rerun targets the other category and carries the earlier budget cost and its old
			// category; the assertions below show the cost moved, not duplicated.
			_manager.Update(caboodle, null, new[] { new PluginEditCostViewModel(_repository.Project.StudyPeriod, _alternative.DiscountRate, _alternative, other, made, "Gulv", cost, _category) });

			Assert.Empty(_repository.Budget.GetCosts(_category, _alternative));
			// The caboodle keeps one entry, and it is the very cost object now in the other
			// category.
			Assert.Same(_repository.Budget.GetCosts(other, _alternative).Single(), caboodle.CostCaboodleEntries.Single().Cost);
		}
	}
}
