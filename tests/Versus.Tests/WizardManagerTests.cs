/*
 * Checks the generic wizard manager: walking pages added in a line, history, the callbacks that
 * may veto or disable Next, and routing by page result through page mappings. A small Page class
 * implements both page interfaces, so one object serves the plain manager, which hands it a string
 * view model, and WizardManager2, which also gives it a page view model.
 */
using System.Collections.Generic;
using System.Linq;
using WPF.Wizard;
using Xunit;

namespace Versus.Tests
{
	/// <summary>
	/// The wizard framework of HBSWPF: routing between pages by result, history, and the callers'
	/// vetoes.
	/// </summary>
	public class WizardManagerTests
	{
		private class Page : IWizardPage<string>, IWizardPage2<PageModel>
		{
			public string ViewModel { get; set; }
			/// <summary>
			/// Explicit implementation keeps this second ViewModel apart from the string one.
			/// </summary>
			PageModel IWizardPage<PageModel>.ViewModel { get; set; }
			public bool IsActive { get; set; }
			/// <summary>
			/// Pages start valid, so validity never blocks navigation in these tests.
			/// </summary>
			public bool IsValid { get; set; } = true;
			public int ID { get; set; }
			public WizardResult Result { get; set; }
		}

		private class PageModel : IPageViewModel
		{
			/// <summary>
			/// Validation always passes, so only the caller's delegate can turn Next off.
			/// </summary>
			public bool Validate() { return true; }
		}

		[Fact]
		public void LinearPagesAreWalkedForwardAndBackAndOnlyTheLastCanFinish()
		{
			var manager = new WizardManager<string> { ViewModel = "model" };
			var pages = new List<IWizardPage<string>> { new Page(), new Page(), new Page() };
			manager.AddLinearPages(pages);

			// Adding linear pages makes the first one active and gives every page the manager's
			// view model.
			Assert.Same(pages[0], manager.ActivePage);
			Assert.Equal("model", pages[2].ViewModel);
			// Finish stays off until the last page.
			Assert.False(manager.FinishCommand.CanExecute(null));

			manager.NextCommand.Execute(null);
			manager.NextCommand.Execute(null);
			Assert.Same(pages[2], manager.ActivePage);
			Assert.False(manager.NextCommand.CanExecute(null));
			Assert.True(manager.FinishCommand.CanExecute(null));

			manager.PreviousCommand.Execute(null);
			Assert.Same(pages[1], manager.ActivePage);
			// Going back from the third page leaves the first two pages in history.
			Assert.Equal(new[] { pages[0], pages[1] }, manager.History.ToArray());
		}

		[Fact]
		public void NextCallbackCanVetoTheMove()
		{
			var manager = new WizardManager<string>();
			manager.AddLinearPages(new List<IWizardPage<string>> { new Page(), new Page() });
			var first = manager.ActivePage;
			// The delegate returns false, so Next stays on the current page.
			manager.NextCommand_Executed = model => false;

			manager.NextCommand.Execute(null);

			Assert.Same(first, manager.ActivePage);
		}

		[Fact]
		public void NextPageOfAPageFollowsThatPagesOwnResult()
		{
			var manager = new WizardManager<string>();
			Page start = new Page { ID = 1, Result = WizardResult.None }, other = new Page { ID = 2, Result = WizardResult.One };
			Page target = new Page { ID = 3 };
			// start (result None) maps None to page 2, and other (result One) maps One to page 3.
			manager.AddPageMappingWithMappings(start, new PageMap(WizardResult.None, 2));
			manager.AddPageMappingWithMappings(other, new PageMap(WizardResult.One, 3));
			manager.AddPageMappingWithMappings(target);
			manager.ActivePage = start;

			// The next page of other follows other's own result One to page 3, although start is
			// active and its None would lead to page 2.
			Assert.Same(target, manager.GetNextPage(other));
		}

		[Fact]
		public void WizardManager2NextAsksTheCallersConsent()
		{
			var manager = new WizardManager2<string, PageModel>();
			var page = new Page();
			((IWizardPage<PageModel>)page).ViewModel = new PageModel();
			manager.ActivePage = page;

			Assert.True(manager.NextCommand.CanExecute(null));
			// Once the caller's delegate says no, Next can no longer execute.
			manager.CanExecuteNextCommand = (model, pageModel) => false;
			Assert.False(manager.NextCommand.CanExecute(null));
		}
	}
}
