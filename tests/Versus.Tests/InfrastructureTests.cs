/*
 * Tests the model layer through VersusRepositoryEventified, which the constructor builds over a
 * plain VersusRepository and an EventAggregator. Changes go through the eventified wrapper,
 * results are read back from the repository, and events are caught by subscribing on the
 * aggregator. Each test starts from the same state: a project with a ten-year study period, a 5 %
 * rate, an NS3454 breakdown structure, an empty budget, alternative A, and Bygning with
 * sub-categories Vegger and Tak. Net present values come from a NetPresentValueService over that
 * repository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using Xunit;

namespace Versus.Tests
{
	/// <summary>
	/// The core of Versus (007): the repository with its events, the cost breakdown structure, the
	/// cost streams and their net present values, the recently used files.
	/// </summary>
	public class InfrastructureTests
	{
		private readonly VersusRepository _repository = new VersusRepository();
		private readonly EventAggregator _events = new EventAggregator();
		private readonly VersusRepositoryEventified _eventified;
		private readonly Alternative _alternative = new Alternative { Name = "A" };
		private readonly CostCategory _building = new CostCategory { Name = "Bygning" };
		private readonly CostCategory _walls = new CostCategory { Name = "Vegger" };
		private readonly CostCategory _roof = new CostCategory { Name = "Tak" };

		public InfrastructureTests()
		{
			_eventified = new VersusRepositoryEventified(_repository, _events);
			_eventified.SetProject(new Project());
			_eventified.SetStudyPeriod(new StudyPeriod(10, TimePeriod.Year));
			_eventified.SetDiscountRate(new DiscountRate(0.05));
			_eventified.SetCostBreakdownStructure(new CostBreakdownStructure("NS3454"));
			_eventified.SetBudget(new Budget());
			_eventified.AddAlternative(_alternative);
			_eventified.AddMainCostCategory(_building);
			_eventified.AddSubCostCategory(_walls, _building);
			_eventified.AddSubCostCategory(_roof, _building);
		}

		private decimal Npv(ICostStreamer streamer)
		{
			// Discounts at the project's rate, the 5 % set in the constructor.
			return new NetPresentValueService(_repository).GetNPV(streamer, _repository.Project.DiscountRate);
		}

		[Fact]
		public void NetPresentValueOfEachKindOfCostStream()
		{
			Assert.Equal(907.0295m, Math.Round(Npv(new OnceOffCostStreamer(2, 1000)), 4));
			// With no start or interval set and Continuous on, the stream pays 100 in each of
			// years 0 to 10, eleven instalments: 100 + 100 × (1 − 1.05⁻¹⁰) / 0.05 = 100 + 772.1735
			// = 872.1735.
			Assert.Equal(872.1735m, Math.Round(Npv(new ConstantAnnuityCostStreamer { InstallmentValue = 100, Continuous = true }), 4));
			// The compounded instalment grows at its own 5 % from year 0 to its start year 2,
			// reaching 110.25. The project's 5 % takes it back to exactly 100, so no rounding is
			// needed.
			Assert.Equal(100m, Npv(new CompoundedAnnuityCostStream { StartYear = 2, InstallmentValue = 100, Rate = 0.05, InstallmentCount = 1, Interval = 1 }));
			// The linear one grows by 10 % of its value per year, 100 × (1 + 0.1 × 2) = 120 at
			// year 2, then is discounted by 1.05² = 1.1025.
			Assert.Equal(100m * 1.2m / 1.1025m, Npv(new LinearAnnuityCostStream { StartYear = 2, InstallmentValue = 100, Rate = 0.1, InstallmentCount = 1, Interval = 1 }));
		}

		[Fact]
		public void InstalmentsFollowTheIntervalAndStopAtTheCountOrTheStudyPeriod()
		{
			var period = new StudyPeriod(10, TimePeriod.Year);
			var counted = new ConstantAnnuityCostStreamer { StartYear = 2, Interval = 3, InstallmentCount = 2, InstallmentValue = 1 };
			var continuous = new ConstantAnnuityCostStreamer { StartYear = 2, Interval = 3, Continuous = true, InstallmentValue = 1 };

			// Counted instalments every 3 years from year 2 stop after two. Continuous ones go on
			// while inside the ten-year period, so year 11 is left out, as is the once-off cost
			// set in year 11.
			Assert.Equal(new[] { 2, 5 }, counted.GetStream(period).Select(e => e.Year).ToArray());
			Assert.Equal(new[] { 2, 5, 8 }, continuous.GetStream(period).Select(e => e.Year).ToArray());
			Assert.Empty(new OnceOffCostStreamer(11, 1).GetStream(period));
		}

		[Fact]
		public void NetPresentValueIsSummedOverTheFrontierOfACategoryAndOverAnAlternative()
		{
			var otherAlternative = new Alternative();
			_eventified.AddAlternative(otherAlternative);
			var service = new NetPresentValueService(_repository);
			// A zero rate leaves each once-off cost at face value. Bygning for A is then Vegger's
			// 100 plus Tak's 50, and the other alternative's 7 counts only for that alternative.
			var rate = new DiscountRate(0);
			_eventified.AddBudgetItem(new BudgetItem(_alternative, _walls, new Cost { CostStreamer = new OnceOffCostStreamer(0, 100) }));
			_eventified.AddBudgetItem(new BudgetItem(_alternative, _roof, new Cost { CostStreamer = new OnceOffCostStreamer(0, 50) }));
			_eventified.AddBudgetItem(new BudgetItem(otherAlternative, _roof, new Cost { CostStreamer = new OnceOffCostStreamer(0, 7) }));

			Assert.Equal(150m, service.GetNPV(_building, _alternative, rate));
			Assert.Equal(50m, service.GetNPV(_roof, _alternative, rate));
			Assert.Equal(150m, service.GetNPV(_alternative, rate));
			Assert.Equal(7m, service.GetNPV(otherAlternative, rate));
		}

		[Fact]
		public void EditingTheProjectsRateMovesEachAlternativesRateAndNetPresentValue()
		{
			// As the project form's OK does with a rate edited from 5 % to 10 %.
			var offRate = new Alternative { DiscountRate = new DiscountRate(0.07) };
			_eventified.AddAlternative(offRate);
			_eventified.SetDiscountRateOnAlternative(new DiscountRate(0.05), _alternative);
			_eventified.AddBudgetItem(new BudgetItem(_alternative, _walls, new Cost { CostStreamer = new OnceOffCostStreamer(2, 1210) }));

			// The project goes from 5 % to 10 %, and each alternative moves by the same 5 points:
			// 7 % becomes 12 %. A, set to 5 % above, becomes 10 %, so 1210 in year 2 is worth 1210
			// / 1.21 = 1000.
			_eventified.SetDiscountRateAndTransalteAlternativeDiscountRates(new DiscountRate(0.10));

			Assert.Equal(0.10, _repository.Project.DiscountRate.Rate);
			// Compared to ten places, since the derived rate is a double that need not equal 0.12
			// exactly.
			Assert.Equal(0.12, offRate.DiscountRate.Rate, 10);
			Assert.Equal(1000m, Math.Round(new NetPresentValueService(_repository).GetNPV(_alternative, _alternative.DiscountRate), 4));
		}

		[Fact]
		public void AlternativesAreAddedAndRemovedWithTheirEvents()
		{
			var published = new List<string>();
			_events.GetEvent<PreAlternativeAddedEvent>().Subscribe(a => published.Add("pre add " + a.Name));
			_events.GetEvent<PostAlternativeAddedEvent>().Subscribe(a => published.Add("post add " + a.Name));
			_events.GetEvent<PostAlternativeRemovedEvent>().Subscribe(a => published.Add("post remove " + a.Name));

			var alternative = new Alternative { Name = "B" };
			Assert.True(_eventified.AddAlternative(alternative));
			Assert.False(_eventified.AddAlternative(alternative));
			Assert.True(_eventified.RemoveAlternative(alternative));

			// Adding B a second time returns false and gives no post-add event, but the pre-add
			// event is still published; of removal, only the post event is subscribed here.
			Assert.Equal(new[] { "pre add B", "post add B", "pre add B", "post remove B" }, published);
			Assert.Equal(new[] { _alternative }, _repository.Project.Alternatives);
		}

		[Fact]
		public void BudgetItemsAreAddedAndRemovedWithTheirEvents()
		{
			var cost = new Cost { CostStreamer = new OnceOffCostStreamer(0, 1) };
			var item = new BudgetItem(_alternative, _roof, cost);
			BudgetItem added = null, removed = null;
			_events.GetEvent<PostBudgetItemAddedEvent>().Subscribe(i => added = i);
			_events.GetEvent<PostBudgetItemRemovedEvent>().Subscribe(i => removed = i);

			_eventified.AddBudgetItem(item);
			Assert.Same(item, added);
			Assert.Equal(new[] { cost }, _repository.Budget.GetCosts(_roof, _alternative));

			// RemoveBudgetItem is given the cost and hands back the budget item that held it, the
			// same instance the removed event carries.
			Assert.Same(item, _eventified.RemoveBudgetItem(cost));
			Assert.Same(item, removed);
			Assert.Empty(_repository.Budget.BudgetItems);
		}

		[Fact]
		public void CategoryQueriesAndRemovalOfASubtree()
		{
			var cbs = _repository.CostBreakdownStructure;
			var tiles = new CostCategory { Name = "Takstein" };
			_eventified.AddSubCostCategory(tiles, _roof);

			Assert.Equal(new[] { _building }, cbs.MainCostCategories);
			// The frontier of Bygning is its leaves, Vegger and the new Takstein, and not Tak,
			// which now has a child; OrderBy only fixes the order for the comparison.
			Assert.Equal(new[] { _walls, tiles }, cbs.GetFrontier(_building).OrderBy(c => c.Name == "Takstein"));
			// Parents come nearest first.
			Assert.Equal(new[] { _roof, _building }, cbs.GetParentCostCategories(tiles));
			Assert.True(cbs.IsFrontierCostCategory(tiles));
			Assert.False(cbs.IsFrontierCostCategory(_roof));

			IEnumerable<CostCategory> published = null;
			_events.GetEvent<PostCostCategoriesRemovedEvent>().Subscribe(c => published = c);
			// Removing Tak takes its subtree with it; the child comes back before the category
			// itself, and the event carries that same collection.
			var removed = _eventified.RemoveCostCategory(_roof);

			Assert.Equal(new[] { tiles, _roof }, removed);
			Assert.Same(removed, published);
			Assert.Equal(new[] { _building, _walls }, cbs.CostCategories);
		}

		[Fact]
		public void RecentlyUsedFilesGoToXmlAndBackNewestFirst()
		{
			string older = Path.GetTempFileName(), newer = Path.GetTempFileName();
			try
			{
				var service = new MostRecentlyUsedService();
				service.Add(new MostRecentlyUsedEntry(older, new DateTime(2020, 1, 1)));
				service.Add(new MostRecentlyUsedEntry(newer, new DateTime(2021, 1, 1)));
				// This entry names a file that does not exist and does not come back after the
				// round trip; the two temp files do exist, since GetTempFileName creates them.
				service.Add(new MostRecentlyUsedEntry(Path.Combine(Path.GetTempPath(), "missing.xml"), DateTime.Now));

				var loaded = new MostRecentlyUsedService();
				loaded.ImportFromXML(service.ExportToXML());

				// Entries come back newest date first, 2021 before 2020.
				Assert.Equal(new[] { newer, older }, loaded.Entries.Select(e => e.FileName));
			}
			finally
			{
				File.Delete(older);
				File.Delete(newer);
			}
		}
	}
}
