/*
 * Builds a small maintenance cost tree in memory, a building cost holding a main account, one
 * sub-account and its costs, and checks how totals, corrections and energy prices flow through it.
 * MakeBuildingCost and AddCost are helpers shared with the plug-in tests, called in that order
 * because AddCost hangs each cost under the account the first returns. Totals follow the checked
 * costs at their selected standard times the building's area, and checking a cost checks its
 * account and that account's parent. A last test turns single maintenance and running cost rows
 * into corrected items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenvoria.MaintenanceCost;
using Xunit;

namespace Versus.Tests
{
	/// <summary>
	/// The FDV cost key (001) built from entity rows as CostLookup builds it: there is no cost
	/// database here.
	/// </summary>
	public class MaintenanceCostTests
	{
		/// <summary>
		/// Registers the cost both in the building's cost list and under the account. BaseNumber
		/// drops the last digit by integer division, so 32 gives 3, the main account's number.
		/// SelectedIndex 1 picks the normal rate, as the totals in the first test show.
		/// </summary>
		internal static Cost AddCost(BuildingCost buildingCost, CostTriple account, int id, int number, decimal low, decimal normal, decimal high)
		{
			var cost = new Cost { ID = id, BaseNumber = number / 10, Number = number, BuildingCost = buildingCost, SelectedIndex = 1 };
			foreach (var rate in new Dictionary<string, decimal> { { "OrgLow", low }, { "OrgNormal", normal }, { "OrgHigh", high } })
				typeof(Cost).GetProperty(rate.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cost, rate.Value, null);
			cost.EnergyPrice = buildingCost.EnergyPrice;
			buildingCost.Costs.Add(cost);
			account.AddChild(cost);
			return cost;
		}

		internal static BuildingCost MakeBuildingCost(out Account account)
		{
			// Area 100 and energy price 0.5 are the figures the expected totals and energy rates
			// below rest on.
			var buildingCost = new BuildingCost { OrgEnergyPrice = 0.5M, Area = 100, EnergyPrice = 0.5M };
			var main = new Account(3) { BuildingCost = buildingCost, SelectedIndex = 1 };
			buildingCost.AddAccount(main);
			// The sub-account 32 sits under main account 3, so checking its costs also checks the
			// main account.
			account = new Account(3, 32) { BuildingCost = buildingCost, SelectedIndex = 1 };
			main.AddChild(account);
			return buildingCost;
		}

		[Fact]
		public void TheTotalIsTheCheckedCostsAtTheirStandardTimesTheArea()
		{
			Account account;
			var buildingCost = MakeBuildingCost(out account);
			var first = AddCost(buildingCost, account, 1, 32, 1, 2, 3);
			var second = AddCost(buildingCost, account, 2, 32, 2, 4, 6);
			var raised = new List<string>();
			buildingCost.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

			// Nothing is checked yet, so the total starts at zero.
			Assert.Equal(0m, buildingCost.TotalCost);
			first.IsChecked = true;
			second.IsChecked = true;
			Assert.Contains("TotalCost", raised);
			Assert.True(account.IsChecked && account.Parent.IsChecked);
			// Both costs at their normal rate: (2 + 4) × area 100 = 600.
			Assert.Equal(600m, buildingCost.TotalCost);

			first.SelectedIndex = 2;
			// The first cost moves to its high rate: (3 + 4) × 100 = 700.
			Assert.Equal(700m, account.TotalCost);
			second.IsChecked = false;
			// Only the first cost remains checked: 3 × 100 = 300.
			Assert.Equal(300m, buildingCost.TotalCost);
			Assert.Equal(new[] { first }, buildingCost.CheckedCosts.OfType<Cost>());

			buildingCost.Area = 200;
			// Doubling the area doubles the total: 3 × 200 = 600.
			Assert.Equal(600m, buildingCost.TotalCost);

			account.Parent.IsChecked = false;
			// Unchecking the main account unchecks every cost below it.
			Assert.Empty(buildingCost.CheckedCosts);
		}

		[Fact]
		public void ACorrectionReplacesTheDefaultOfItsGroup()
		{
			Account account;
			var buildingCost = MakeBuildingCost(out account);
			// A default correction of factor 2 for group 5 is in the store before the cost is
			// made.
			buildingCost.CostCorrectionsStore.Add(new Correction { ID = 1, Group = 5, Factor = 2, IsDefault = true });
			var cost = AddCost(buildingCost, account, 1, 32, 10, 20, 30);

			cost.AddCostCorrection(new Correction { ID = 2, Group = 5, Factor = 3 }, true);
			// The normal rate 20 comes out as 30, which equals 20 / 2 × 3: the default's factor 2
			// gives way to the new factor 3 of the same group.
			Assert.Equal(30m, cost.Normal);
			cost.AddCostCorrection(new Correction { ID = 3, Group = 5, Factor = 1 }, true);
			// A second correction in group 5 again replaces the previous one: 20 / 2 × 1 = 10.
			Assert.Equal(10m, cost.Normal);
			cost.AddCostCorrection(new Correction { ID = 4, Group = 6, Factor = 1.5 }, true);
			// A correction of another group stacks on top: 10 / 2 × 1 × 1.5 = 7.5 for the low
			// rate.
			Assert.Equal(7.5m, cost.Low);
			// Only the latest correction of each group is kept, and the store's default is not
			// listed.
			Assert.Equal(new[] { 3, 4 }, cost.Corrections.Select(c => c.ID));
		}

		[Fact]
		public void EnergyRatesFollowTheEnergyPrice()
		{
			Account account;
			var buildingCost = MakeBuildingCost(out account);
			// The static account number marks which costs count as energy costs; being static, it
			// stays set for any later test in the same process.
			Cost.EnergyCostsAccountNumber = 51;
			var energy = AddCost(buildingCost, account, 1, 51, 5, 10, 15);
			var other = AddCost(buildingCost, account, 2, 32, 5, 10, 15);

			buildingCost.EnergyPrice = 1.0M;

			// The energy cost's normal rate scales with the price, 10 × 1.0 / 0.5 = 20, while the
			// other cost keeps 10.
			Assert.Equal(20m, energy.Normal);
			Assert.Equal(10m, other.Normal);
		}

		[Fact]
		public void AMaintenanceItemIsCopiedAndCorrected()
		{
			var row = new MaintenanceCost { ID = 7, CostType = 31, NS3454_No = 32, Text = "Maling", BuildingPart5Number = 23145, TotalCost = 1000 };
			var item = new MroCost(row.BuildingPart5, row.Unit, row, true);
			// With the flag set the cost type comes from the NS3454 number (32), without it from
			// CostType (31).
			Assert.Equal(32, item.CostType);
			// The four-digit building part is the five-digit number without its last digit: 23145
			// gives 2314.
			Assert.Equal(2314, item.BuildingPart4Number);
			Assert.Equal(31, new MroCost(null, null, row, false).CostType);

			item.AddCostCorrection(new Correction { ID = 1, Group = 1, Factor = 2 }, true);
			item.AddCostCorrection(new Correction { ID = 2, Group = 1, Factor = 1.5 }, true);
			// Both corrections share group 1, so the second replaces the first: 1000 × 1.5 = 1500,
			// not 1000 × 2 × 1.5.
			Assert.Equal(1500m, item.CorrectedCost);

			var running = new RunningCost { Dt_Fg_id = 4, Text = "Renhold" };
			// A running cost row carries its Dt_Fg_id over as Fg_id.
			Assert.Equal(4, new MroCost(null, running.Unit, running, false).Fg_id);
		}
	}
}
