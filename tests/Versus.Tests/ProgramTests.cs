using System.Linq;
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using Xunit;

namespace Versus.Tests
{
	/// <summary>
	/// What the program (006) does with costs: added, edited and deleted as the cost wizard hands
	/// them on.
	/// </summary>
	public class ProgramTests
	{
		[Fact]
		public void ACostIsAddedEditedAndDeletedWithItsCaboodle()
		{
			var repository = new VersusRepository();
			repository.SetProject(new Project());
			repository.SetStudyPeriod(new StudyPeriod(10, TimePeriod.Year));
			repository.SetBudget(new Budget());
			var alternative = new Alternative { DiscountRate = new DiscountRate(0.05) };
			var category = new CostCategory();
			var caboodles = new CostCaboodleService();
			var manager = new CostUpdateManager(new VersusRepositoryEventified(repository, new EventAggregator()), caboodles);

			var newCost = new CostTypeEditCostViewModel(repository.Project.StudyPeriod, alternative.DiscountRate, alternative, category, CostType.OnceOff);
			newCost.EditCostViewModelDual.Current.Name = "Tak";
			newCost.EditCostViewModelDual.Current.StartYear = 2;
			newCost.EditCostViewModelDual.Current.InstallmentValue = 1000;
			manager.Add(new[] { newCost });

			Cost cost = repository.Budget.GetCosts(category, alternative).Single();
			Assert.Equal("Tak", cost.Name);
			Assert.Equal(1000m, ((OnceOffCostStreamer)cost.CostStreamer).InstallmentValue);
			CostCaboodle caboodle = caboodles.GetCaboodle(cost);
			Assert.NotNull(caboodle);

			var edit = new ExistingCostEditCostViewModel(repository.Project.StudyPeriod, alternative.DiscountRate, alternative, category, cost);
			edit.EditCostViewModelDual.Current.InstallmentValue = 1500;
			manager.Update(caboodle, new[] { edit });
			Assert.Equal(1500m, ((OnceOffCostStreamer)repository.Budget.GetCosts(category, alternative).Single().CostStreamer).InstallmentValue);

			manager.Delete(repository.Budget.GetBudgetItem(cost));
			Assert.Empty(repository.Budget.BudgetItems);
			Assert.Empty(caboodle.CostCaboodleEntries);
		}
	}
}
