/*
 * Checks three pieces of the report module: the accumulated discounted cost per year of an
 * alternative, the checkable category tree from which reports choose categories, and the shared
 * number formatting. The first two build a small repository by hand and read the series or tree
 * view model over it; the third pins the thread culture to show that the format does not follow
 * it.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using Gen;
using Versus.Infrastructure.Models;
using Versus.Modules.ReportModule;
using Xunit;

namespace Versus.Tests
{
	/// <summary>
	/// The report module (014): the sensitivity report's accumulated series, the category tree
	/// the reports print from, and number formatting.
	/// </summary>
	public class ReportTests
	{
		[Fact]
		public void TheAccumulatedSeriesAddsEachDiscountedCostToItsYearAndAllLaterYears()
		{
			var alternative = new Alternative();
			var repository = new VersusRepository();
			repository.SetBudget(new Budget());
			repository.AddBudgetItem(new BudgetItem(alternative, new CostCategory(), new Cost { CostStreamer = new OnceOffCostStreamer(0, 100) }));
			// Two costs for the same alternative: 100 in year 0 and 121 in year 2, each under its
			// own category.
			repository.AddBudgetItem(new BudgetItem(alternative, new CostCategory(), new Cost { CostStreamer = new OnceOffCostStreamer(2, 121) }));

			var series = new AlternativeAccumulatedNetPresentValueSeries(alternative, repository.Budget,
				new StudyPeriod(3, TimePeriod.Year), new DiscountRate(0.1));

			Assert.Equal(new[] { 0, 1, 2, 3 }, series.GetAccumulatedNetPresentValues().Select(p => p.Year));
			// At 10%, 121 in year 2 is worth 121 / 1.21 = 100 today, so the running sums are 100,
			// 100, 200, 200; rounding to six places absorbs decimal remainders from the division.
			Assert.Equal(new[] { 100m, 100m, 200m, 200m }, series.GetAccumulatedNetPresentValues().Select(p => decimal.Round(p.NetPresentValue, 6)));
		}

		[Fact]
		public void TheCategoryTreeHoldsEachCategoryOnceUnderItsParent()
		{
			var repository = new VersusRepository();
			repository.SetCostBreakdownStructure(new CostBreakdownStructure());
			CostCategory building = new CostCategory(), walls = new CostCategory(), bricks = new CostCategory(), wood = new CostCategory();
			repository.AddMainCostCategory(building);
			repository.AddSubCostCategory(walls, building);
			repository.AddSubCostCategory(bricks, walls);
			repository.AddSubCostCategory(wood, walls);
			var tree = new CostCategoryTreeViewModel(repository.CostBreakdownStructure);

			// Only building is a root, and walls is its only child.
			Assert.Equal(new[] { walls }, tree.Roots.Single().Children.Select(c => c.Item));
			tree.SelectAll();
			// SelectAll lists each parent before its children, in the order they were added.
			Assert.Equal(new[] { building, walls, bricks, wood }, tree.SelectedItems);

			tree.SelectNone();
			tree.Roots.Single().Children.Single().Children.First().IsChecked = true;
			// With one of walls' two children checked, the root is neither fully checked nor
			// unchecked, so IsChecked is null.
			Assert.Null(tree.Roots.Single().IsChecked);
			// Checking bricks also selects its parents walls and building.
			Assert.Equal(new[] { building, walls, bricks }, tree.SelectedItems);
		}

		[Fact]
		public void NumbersAreFormattedWithSpaceGroupsAndADecimalComma()
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			// The invariant culture is set so the space groups and decimal comma cannot come from
			// the machine's culture; the finally block restores the old one.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				Assert.Equal("1 234 567,50", Str.FormatNumber(1234567.5m, 2, true));
				Assert.Equal("5", Str.FormatNumber(5m, 2, false));
				// With the flag false a whole number drops its decimals, and null gives an empty
				// string.
				Assert.Equal("", Str.FormatNumber(null, 2, true));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
