/*
 * Drives the models of the NS3459 importer, unit cost and FDV plug-ins without their WPF views,
 * calling through reflection the internal methods and properties the views use. Each test builds a
 * model, feeds it input (an XML file, property values, or a checked cost tree from the maintenance
 * cost helpers) and reads the plug-in costs it offers: their name, classification and cost
 * streamer. Saving and loading of state are checked as round trips. CallInternal is shared with
 * the program tests.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Versus.Extensibility;
using Versus.Infrastructure.Models;
using Versus.Plugins.FdvPlugin;
using Versus.Plugins.NS3459ImporterPlugin;
using Versus.Plugins.UnitCostPlugin;
using Zenvoria.MaintenanceCost;
using Xunit;

namespace Versus.Tests
{
	/// <summary>
	/// The cost plug-ins' models as the cost wizard drives them: their UIs are WPF and do not run
	/// here, so the test calls what the UI calls.
	/// </summary>
	public class PluginTests
	{
		internal static object CallInternal(object target, string name, params object[] arguments)
		{
			// Looks the method up by name among non-public instance methods only, so a public or
			// overloaded method of that name cannot be reached this way; exceptions thrown inside
			// arrive wrapped in TargetInvocationException.
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, arguments);
		}

		[Fact]
		public void AnNS3459FileBecomesOneCostPerChapterOfItsChosenSection()
		{
			var file = Path.GetTempFileName();
			// The plan names chapter 02 "Bygning" and post x1 points to it through a Postnrdel of
			// type 1; posts 05.1 and 05.2 have no such part, and the plan names no chapter 05.
			File.WriteAllText(file, @"<NS3459 xmlns=""urn:ns3459"">
  <Prosjektdata>
    <Postnrplan><PostnrdelKoder><PostnrdelKode><Type>1</Type><Kode>02</Kode><Navn>Bygning</Navn></PostnrdelKode></PostnrdelKoder></Postnrplan>
    <Post><ID>x1</ID><Postnrdeler><Postnrdel><Type>1</Type><Kode>02</Kode></Postnrdel></Postnrdeler><Prisinfo><Mengde>2</Mengde><Enhetspris>100.5</Enhetspris></Prisinfo></Post>
    <Post><ID>05.1</ID><Prisinfo><Mengde>3</Mengde><Enhetspris>10</Enhetspris></Prisinfo></Post>
    <Post><ID>05.2</ID><Prisinfo><Mengde>1.5</Mengde><Enhetspris>0.01</Enhetspris></Prisinfo></Post>
  </Prosjektdata>
</NS3459>");
			var model = new NS3459ImporterPluginModel();
			// Before any import the model only reports that costs can be computed.
			Assert.Equal(VersusCostPluginCostAvailabilityInfo.CostsCanBeComputedInitially, model.CostsAvailability);

			// Import is internal, so it is called as the view calls it, with the file path.
			CallInternal(model, "Import", file);

			Assert.Equal(VersusCostPluginCostAvailabilityInfo.CostsAreAvailable, model.CostsAvailability);
			var costs = model.Costs.ToList();
			// The posts end up as one cost per chapter; chapter 05, shared by the two 05 posts,
			// has no name in the plan and is shown as "Ukjent".
			Assert.Equal(new[] { "02 Bygning", "05 Ukjent" }, costs.Select(c => c.Cost.Name));
			// Each chapter is a one-off sum of quantity times unit price: 2 × 100.5 = 201, and 3 ×
			// 10 + 1.5 × 0.01 = 30.015, which appears as 30.02 at two decimals.
			Assert.Equal(new[] { 201m, 30.02m }, costs.Select(c => ((OnceOffCostStreamer)c.Cost.CostStreamer).InstallmentValue));
			Assert.All(costs, c => Assert.Equal(ClassificationHelper.N12_Nybygg, c.Classification));

			File.WriteAllText(file, @"<NS3459 xmlns=""urn:ns3459"">
  <Pristilbud><Post><ID>07.1</ID><Prisinfo><Mengde>1</Mengde><Enhetspris>50</Enhetspris></Prisinfo></Post></Pristilbud>
  <Prosjektdata><Post><ID>07.1</ID><Prisinfo><Mengde>1</Mengde><Enhetspris>70</Enhetspris></Prisinfo></Post></Prosjektdata>
</NS3459>");
			// Importing again replaces the earlier costs, and with both a Pristilbud and a
			// Prosjektdata section present the Pristilbud price 50 wins over 70.
			CallInternal(model, "Import", file);
			File.Delete(file);
			Assert.Equal(50m, ((OnceOffCostStreamer)model.Costs.Single().Cost.CostStreamer).InstallmentValue);
		}

		[Fact]
		public void AUnitCostIsAmountTimesPriceAndKeepsItsState()
		{
			var model = new UnitCostPluginModel { Description = "Gulv", Unit = "m2", Amount = 2.5, UnitPrice = 4m };
			var cost = model.Costs.Single();
			// The one-off sum is amount times unit price: 2.5 × 4 = 10.
			Assert.Equal(10m, ((OnceOffCostStreamer)cost.Cost.CostStreamer).InstallmentValue);
			// The name starts with the description followed by the amount.
			Assert.StartsWith("Gulv 2", cost.Cost.Name);

			var loaded = new UnitCostPluginModel();
			// The handler overwrites this on every event, so it ends up holding only the last
			// property name raised.
			string changed = null;
			((INotifyPropertyChanged)loaded).PropertyChanged += (s, e) => changed = e.PropertyName;
			loaded.LoadState(model.SaveState());
			// Loading the state raises UnitPrice last.
			Assert.Equal("UnitPrice", changed);
			// All four values survive SaveState and LoadState.
			Assert.Equal(new object[] { "Gulv", "m2", 2.5, 4m }, new object[] { loaded.Description, loaded.Unit, loaded.Amount, loaded.UnitPrice });
		}

		[Fact]
		public void TheFdvModelOpensTheCostDatabaseWhichHereIsEmpty()
		{
			// What the FDV panel asks for when it loads, on the SQL Server Compact stand-in.
			var lookup = new FdvPluginModel().CostLookup;

			// A fresh FDV model's cost lookup opens the cost database, which here has no building
			// types and no default accounts for either flag value.
			Assert.Empty(lookup.GetBuildingTypes());
			Assert.Empty(lookup.GetDefaultAccounts(true));
			Assert.Empty(lookup.GetDefaultAccounts(false));
		}

		[Fact]
		public void FdvCostsAreClassifiedYearlyCostsForEachEdition()
		{
			Account account;
			var buildingCost = MaintenanceCostTests.MakeBuildingCost(out account);
			var cost = MaintenanceCostTests.AddCost(buildingCost, account, 1, 32, 1, 2, 3);
			// The display name becomes part of the moniker.
			cost.DisplayName = "Sum areal";
			cost.IsChecked = true;
			var model = new FdvPluginModel();
			// CostsChanged receives the checked costs before BuildingCost is set; both go through
			// reflection because neither is public.
			CallInternal(model, "CostsChanged", buildingCost.CheckedCosts.OfType<Zenvoria.MaintenanceCost.Cost>());
			typeof(FdvPluginModel).GetProperty("BuildingCost", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(model, buildingCost, null);

			var pluginCost = model.Costs.Single();
			// Account 32 is classified as maintenance under the 2013 NS3454 edition.
			Assert.Equal(ClassificationHelper.N32_Vedlikehold, pluginCost.Classification);
			// The moniker is the cost number joined to its display name with no separator.
			Assert.Equal("32Sum areal", pluginCost.Moniker);
			// SelectedIndex 1, the normal rate, gives the description "Middels standard".
			Assert.Equal("Middels standard", pluginCost.Cost.Description);
			var streamer = (ConstantAnnuityCostStreamer)pluginCost.Cost.CostStreamer;
			// The FDV cost is a yearly annuity from year 1 that runs on through the study period.
			Assert.True(streamer.Continuous && streamer.StartYear == 1 && streamer.Interval == 1);
			// Normal rate 2 times area 100 gives 200 a year.
			Assert.Equal(200m, streamer.InstallmentValue);
			var state = model.SaveState();
			// The saved state records the NS3454 edition as 2013 and the id of each chosen cost.
			Assert.Equal("2013", (string)state.Attribute("NS3454Version"));
			Assert.Equal("1", (string)state.Element("Costs").Element("Cost").Element("ID"));

			model.UseNewNS3454 = false;
			// Under the older scheme the same account 32 is classified as cleaning, and the saved
			// state carries no edition attribute.
			Assert.Equal(ClassificationHelper_OLD.Cleaning, model.Costs.Single().Classification);
			Assert.Null(model.SaveState().Attribute("NS3454Version"));
		}
	}
}
