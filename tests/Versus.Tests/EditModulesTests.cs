/*
 * Checks the edit page's view models and presenter against a VersusRepository that the constructor
 * fills the same way for each test, since xUnit builds a new instance per test. That repository
 * holds a project, a ten-year study period, an NS3454 breakdown structure, an empty budget, and
 * two main categories, the first with two sub-categories. The tests build the module objects
 * directly. Where needed they add an EventAggregator and a Unity container with a region manager
 * and two services registered. Then they check what is left in the repository, the services and
 * the region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Wpf.Regions;
using Unity;
using Versus.Infrastructure;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using Versus.Modules.CbsTreeModule.Tree;
using Versus.Modules.CostMatrix;
using Versus.Modules.NewProjectModule.NewProject;
using Xunit;

namespace Versus.Tests
{
	/// <summary>
	/// The modules of the edit page: the cost breakdown tree (008), the cost matrix's cost rows
	/// (009) and the new-project panel (011).
	/// </summary>
	public class EditModulesTests
	{
		private readonly VersusRepository _repository = new VersusRepository();
		private readonly CostCategory _building = new CostCategory { Name = "Bygning" };
		private readonly CostCategory _walls = new CostCategory { Name = "Vegger" };
		private readonly CostCategory _roof = new CostCategory { Name = "Tak" };
		private readonly CostCategory _technical = new CostCategory { Name = "VVS" };

		public EditModulesTests()
		{
			_repository.SetProject(new Project());
			_repository.SetStudyPeriod(new StudyPeriod(10, TimePeriod.Year));
			_repository.SetCostBreakdownStructure(new CostBreakdownStructure("NS3454"));
			_repository.SetBudget(new Budget());
			// The order of these adds is the order the tree test expects: main categories as
			// added, each followed by its sub-categories.
			_repository.AddMainCostCategory(_building);
			_repository.AddSubCostCategory(_walls, _building);
			_repository.AddSubCostCategory(_roof, _building);
			_repository.AddMainCostCategory(_technical);
		}

		[Fact]
		public void TheTreeIsBuiltFromTheCostBreakdownStructure()
		{
			var tree = new CostCategoryHierarchyViewModel(_repository.CostBreakdownStructure);

			// The flat list runs depth-first: Bygning, then its children Vegger and Tak, then VVS;
			// VVS has no children, so the last node is a leaf.
			Assert.Equal(new[] { _building, _technical }, tree.MainCostCategories.Select(n => n.CostCategory));
			Assert.Equal(new[] { _building, _walls, _roof, _technical }, tree.CostCategoryViewModels.Select(n => n.CostCategory));
			var building = tree.MainCostCategories.First();
			Assert.True(building.IsMainCostCategory);
			Assert.False(building.IsLeaf);
			Assert.All(building.SuccessorCostCategories, child => Assert.Same(building, child.Parent));
			Assert.True(tree.CostCategoryViewModels.Last().IsLeaf);
		}

		[Fact]
		public void OnLoadTheTreeIsRebuiltAtOnceAndRefreshedOnTheUIThreadAfterTheEditPageIsShown()
		{
			// As the tree presenter subscribes and the new command publishes (Bootstrapper).
			var events = new EventAggregator();
			var calls = new List<string>();
			var loaded = events.GetEvent<LoadedEvent>();
			// The third argument true keeps a strong reference to each handler, so these lambdas
			// stay subscribed. The UI-thread handlers are expected to run only after the
			// publishing operation ends. The filtered one never runs, because its filter rejects
			// the null file published below.
			loaded.Subscribe(file => calls.Add("refresh"), ThreadOption.UIThread, true);
			loaded.Subscribe(file => calls.Add("filtered out"), ThreadOption.UIThread, true, file => file != null);
			// With no thread option this handler runs inside Publish, so its entry comes before
			// the one added right after publishing.
			loaded.Subscribe(file => calls.Add("rebuild"), true);

			var frame = new DispatcherFrame();
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
			{
				loaded.Publish(null);
				calls.Add("edit page shown");
			}));
			// Background is below Normal, so this stop request runs after the Normal operation
			// above; clearing Continue makes PushFrame return, and the assert then sees what the
			// pumped queue did.
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
			Dispatcher.PushFrame(frame);

			Assert.Equal(new[] { "rebuild", "edit page shown", "refresh" }, calls);
		}

		[Fact]
		public void ACostRowShowsItsNetPresentValueAtTheAlternativesRate()
		{
			var alternative = new Alternative { DiscountRate = new DiscountRate(0.05) };
			var cost = new Cost { CostStreamer = new OnceOffCostStreamer(2, 1000) };
			var row = new CostViewModel(new NetPresentValueService(_repository), null, alternative, cost, null, null,
				_repository.Project.StudyPeriod, SparklineType.Bar);

			// The once-off 1000 falls in year 2 and is discounted at the alternative's 5 %: 1000 /
			// 1.05² = 1000 / 1.1025 = 907.0295 to four places.
			Assert.Equal(907.0295m, decimal.Round(row.NetPresentValue, 4));
		}

		private class NewProjectView : INewProjectView
		{
			public ValidationManager ValidationManager { get { return null; } }
			/// <summary>
			/// The test never sets ViewModel; it reads it through presenter.View after AddView.
			/// </summary>
			public NewProjectViewModel ViewModel { get; set; }
		}

		[Fact]
		public void ANewProjectFromThePanelKeepsWhatTheUserEnteredStartsEmptyAndIsShown()
		{
			var container = new UnityContainer();
			var regionManager = new RegionManager(new RegionAdapterMappings());
			var leftRegion = new SingleActiveRegion();
			regionManager.Regions.Add("LeftRegion", leftRegion);
			container.RegisterInstance<IRegionManager>(regionManager);
			var caboodles = new CostCaboodleService();
			caboodles.Add(new CostCaboodle(null, new CostCaboodleEntry[0]));
			container.RegisterInstance<ICostCaboodleService>(caboodles);
			var session = new CurrentSessionService { CurrentFileName = "gammel.xml" };
			container.RegisterInstance<ICurrentSessionService>(session);
			// A budget item and a caboodle entry are in place beforehand, so the asserts can show
			// that OK clears both.
			_repository.AddBudgetItem(new BudgetItem(new Alternative(), _walls, new Cost()));
			var events = new EventAggregator();
			bool loaded = false;
			events.GetEvent<LoadedEvent>().Subscribe(file => loaded = true);
			// A placeholder view stands in the left region; after OK it must be the only view
			// there and the active one.
			var tree = new object();
			leftRegion.Add(tree);
			var presenter = new NewProjectPresenter(new NewProjectView(), _repository, events, container);
			presenter.AddView();

			var model = presenter.View.ViewModel;
			model.Name = "Skole";
			model.Description = "Ny skole";
			model.StudyPeriodCount = 40;
			model.StudyPeriodType = TimePeriod.Year;
			model.DiscountRate = 0.04;
			// One alternative is added before OK; the asserts expect it to take the project's rate
			// of 0.04.
			model.AddAlternativeCommand.Execute(null);
			model.OkCmd.Execute(null);

			Project project = _repository.Project;
			Assert.Equal("Skole", project.Name);
			Assert.Equal("Ny skole", project.Description);
			Assert.Equal(40, project.StudyPeriod.PeriodCount);
			Assert.Equal(0.04, project.DiscountRate.Rate);
			Assert.Equal(model.Alternatives, project.Alternatives);
			Assert.Equal(0.04, project.Alternatives.Single().DiscountRate.Rate);
			Assert.Empty(_repository.Budget.BudgetItems);
			Assert.Empty(caboodles.CostCaboodles);
			Assert.True(loaded);
			// OK clears the session's file name, so the new project has no file name yet.
			Assert.Null(session.CurrentFileName);
			Assert.Equal(new[] { tree }, leftRegion.Views);
			Assert.Equal(new[] { tree }, leftRegion.ActiveViews);
		}
	}
}
