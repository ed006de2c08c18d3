/*
 * Runs a multi-page WPF wizard that either adds a new cost or edits an existing one, showing one
 * page at a time in _transitionBox. All pages share one CostWizardViewModel. Each page is created
 * on first use and wired to refresh the previous, next and commit buttons. GoNext and GoPrevious
 * pick the following page from Mode, from the route or edit mode chosen on a start page, and from
 * which page is current. Committing on the edit page packs the edit page's result and the view
 * model's plugin snapshot into Result and closes the dialog with a true DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;

namespace VersusApp
{
    public partial class CostWizardWindow : Window
    {
        /// <summary>
        /// The page now shown. GoNext, GoPrevious and CommitButton_Click compare it with the
        /// backing fields below, which stay null until a page is first created, so a page never
        /// built can never match.
        /// </summary>
        private ICostWizardPage _currentPage;
        private CostWizardStartPage _startPageNew;
        private CostWizardStartPageEdit _startPageEdit;
        private CostWizardCostCategoryPage _costCategoryPage;
        private CostWizardAlternativePage _alternativePage;
        private CostWizardCostTypePage _costTypePage;
        private CostWizardEditPage _editPage;
        private CostWizardSelectPluginPage _selectPluginPage;
        private CostWizardPluginUIPage _pluginUIPage;
        /// <summary>
        /// Set by the new-cost start page, or to Plugin when editing a plugin caboodle; navigation
        /// reads it only in New mode.
        /// </summary>
        private CostWizardRoute _route;

        /// <summary>
        /// Builds the page on first use with the shared view model and subscribes its events once,
        /// so later visits reuse the same instance. Its Done event advances the wizard through
        /// GoNext.
        /// </summary>
        private CostWizardCostCategoryPage CostCategoryPage
        {
            get
            {
                if (_costCategoryPage == null)
                {
                    _costCategoryPage = new CostWizardCostCategoryPage(ViewModel);
                    _costCategoryPage.NavigationalPossibilitiesChanged += Page_NavigationalPossibilitiesChanged;
                    _costCategoryPage.Done += CostCategoryPage_Done;
                }
                return _costCategoryPage;
            }
        }

        private CostWizardAlternativePage AlternativePage
        {
            get
            {
                if (_alternativePage == null)
                {
                    _alternativePage = new CostWizardAlternativePage(ViewModel);
                    _alternativePage.NavigationalPossibilitiesChanged += Page_NavigationalPossibilitiesChanged;
                }
                return _alternativePage;
            }
        }

        private CostWizardCostTypePage CostTypePage
        {
            get
            {
                if (_costTypePage == null)
                {
                    _costTypePage = new CostWizardCostTypePage(ViewModel);
                    _costTypePage.NavigationalPossibilitiesChanged += Page_NavigationalPossibilitiesChanged;
                    _costTypePage.Done += CostTypePage_Done;
                }
                return _costTypePage;
            }
        }

        private CostWizardEditPage EditPage
        {
            get
            {
                if (_editPage == null)
                {
                    _editPage = new CostWizardEditPage(ViewModel);
                    _editPage.NavigationalPossibilitiesChanged += Page_NavigationalPossibilitiesChanged;
                }
                return _editPage;
            }
        }

        private CostWizardSelectPluginPage SelectPluginPage
        {
            get
            {
                if (_selectPluginPage == null)
                {
                    _selectPluginPage = new CostWizardSelectPluginPage(ViewModel);
                    _selectPluginPage.NavigationalPossibilitiesChanged += Page_NavigationalPossibilitiesChanged;
                }
                return _selectPluginPage;
            }
        }

        private CostWizardPluginUIPage PluginUIPage
        {
            get
            {
                if (_pluginUIPage == null)
                {
                    _pluginUIPage = new CostWizardPluginUIPage(ViewModel);
                    _pluginUIPage.NavigationalPossibilitiesChanged += Page_NavigationalPossibilitiesChanged;
                }
                return _pluginUIPage;
            }
        }

        /// <summary>
        /// The editing path in use in Edit mode, set either by the single-cost shortcut or by the
        /// edit start page; GoPrevious and the commit handler read it.
        /// </summary>
        private CostWizardEditMode EditMode { get; set; }

        private CostWizardViewModel ViewModel { get; set; }

        /// <summary>
        /// Fixed by the constructor used: New for the one-argument form, Edit for the form taking a
        /// cost and a caboodle.
        /// </summary>
        private readonly CostWizardMode Mode;

        /// <summary>
        /// Null until a commit on the edit page; callers read it after the dialog returns true.
        /// </summary>
        public CostWizardResult Result { get; private set; }

        public CostWizardWindow(CostWizardViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.Mode = CostWizardMode.New;
            InitializeComponent();
            this.Loaded += CostWizardWindow_Loaded;
        }
        /// <summary>
        /// Puts the cost and its caboodle on the shared view model, where
        /// DoTransitionToStartPageEdit and the edit paths look them up; the caboodle may be null.
        /// </summary>
        public CostWizardWindow(CostWizardViewModel viewModel, Cost cost, CostCaboodle caboodle)
        {
            this.ViewModel = viewModel;
            this.ViewModel.CostToBeEdited = cost;
            this.ViewModel.CostCaboodleToBeEdited = caboodle;
            this.Mode = CostWizardMode.Edit;
            InitializeComponent();
            this.Loaded += CostWizardWindow_Loaded;
        }

        /// <summary>
        /// Chooses the first page once the window has loaded. In New mode the start page's Done
        /// hands back a route; in Edit mode the start page may be skipped.
        /// </summary>
        void CostWizardWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Mode == CostWizardMode.New)
            {
                _startPageNew = new CostWizardStartPage();
                _startPageNew.Done += StartPage_Done;
                this.DoTransitionTo(_startPageNew);
                Title = "Legg til Kostnad";
            } else if (this.Mode == CostWizardMode.Edit)
            {
                _startPageEdit = new CostWizardStartPageEdit();
                _startPageEdit.Done += StartPageEdit_Done;
                this.DoTransitionToStartPageEdit();
                Title = "Redigere Kostnad";
            } else
            {
                // The constructors shown only ever set New or Edit.
                throw new VersusException("Mode not Edit or New");
            }
        }

        private void DoTransitionToStartPageEdit()
        {
            // Single throws unless exactly one budget item holds the cost being edited.
            var budgetItem = this.ViewModel.BudgetItems.Where(item => item.Cost == this.ViewModel.CostToBeEdited).Single();
            var caboodle = this.ViewModel.CostCaboodleToBeEdited;
            bool isPlugin = caboodle != null && caboodle.PluginSnapshot != null;
            bool hasSingleEntry = caboodle != null && caboodle.CostCaboodleEntries.Count() == 1;
            // && binds tighter than ||, so the start page is skipped when there is no caboodle, or
            // when the caboodle has one entry and no plugin snapshot. For example, one entry with
            // a snapshot, or three entries without one, still show the start page.
            if (caboodle == null || hasSingleEntry && !isPlugin)
            {
                EditMode = CostWizardEditMode.Single;
                EditSingleCost();
                return;
            }
            var input = new CostWizardStartPageEditInput()
            {
                NetPresentValueService = this.ViewModel.NetPresentValueService,
                CurrencyFormatterService = this.ViewModel.CurrencyFormatterService,
                BudgetItem = budgetItem,
                Caboodle = this.ViewModel.CostCaboodleToBeEdited
            };
            // The edit start page's Done returns the chosen CostWizardEditMode to
            // StartPageEdit_Done.
            this.DoTransitionTo<CostWizardStartPageEditInput, CostWizardEditMode>(_startPageEdit, input);
        }

        void Page_NavigationalPossibilitiesChanged(NavigationalPossibilities e)
        {
            UpdateNavigationBar(e);
        }

        void UpdateNavigationBar(NavigationalPossibilities e)
        {
            // A null set of possibilities leaves every button as it was.
            if (e != null)
            {
                SetButtonState(_previousButton, e.Previous);
                SetButtonState(_nextButton, e.Next);
                SetButtonState(_commitButton, e.Commit);
            }
        }

        /// <summary>
        /// Visibility and enabledness are set separately. Hidden only hides the button and leaves
        /// IsEnabled unchanged, while Enabled and Disabled also make it visible.
        /// </summary>
        private void SetButtonState(Button button, NavigationalPossibilities.State navpos)
        {
            if (navpos == NavigationalPossibilities.State.Hidden)
                button.Visibility = Visibility.Hidden;
            else
                button.Visibility = Visibility.Visible;

            if (navpos == NavigationalPossibilities.State.Enabled)
                button.IsEnabled = true;
            else if (navpos == NavigationalPossibilities.State.Disabled)
                button.IsEnabled = false;
        }

        /// <summary>
        /// Records the route before moving on, because every later New-mode step in GoNext and
        /// GoPrevious branches on it.
        /// </summary>
        void StartPage_Done(object sender, CostWizardRoute route)
        {
            _route = route;
            if (route == CostWizardRoute.Normal)
            {
                this.DoTransitionTo(CostCategoryPage);
            }
            else if (route == CostWizardRoute.Plugin)
            {
                this.DoTransitionTo(SelectPluginPage);
            }
        }

        /// <summary>
        /// Wraps the one budget item holding the cost in a single edit model, using the study
        /// period and the discount rate of that item's alternative.
        /// </summary>
        private void EditSingleCost()
        {
            var budgetItems = this.ViewModel.BudgetItems.Where(item => item.Cost == this.ViewModel.CostToBeEdited);
            var budgetItem = budgetItems.Single();
            List<IEditCostViewModel> models = new List<IEditCostViewModel>();
            var model = new ExistingCostEditCostViewModel(ViewModel.StudyPeriod, budgetItem.Alternative.DiscountRate, budgetItem.Alternative, budgetItem.CostCategory, budgetItem.Cost);
            models.Add(model);
            this.DoTransitionTo<IEnumerable<IEditCostViewModel>, IEnumerable<IEditCostViewModel>>(EditPage, models);
        }

        void StartPageEdit_Done(object sender, CostWizardEditMode e)
        {
            EditMode = e;
            if (EditMode == CostWizardEditMode.Single)
            {
                EditSingleCost();
            }
            else if (EditMode == CostWizardEditMode.Caboodle)
            {
                var budgetItems = this.ViewModel.BudgetItems;
                var caboodle = this.ViewModel.CostCaboodleToBeEdited;
                // Pairs every caboodle entry with every budget item and keeps the pairs whose
                // costs match. For example, 2 entries against 5 items test 10 pairs, giving 2
                // models if each cost sits in one item.
                var xs = caboodle.CostCaboodleEntries.SelectMany(x => budgetItems, (x, b) => new { x = x, b = b })
            .Where(a => a.b.Cost == a.x.Cost);
                // This query is deferred, so each time the edit page enumerates it, fresh view
                // models are built.
                var edit = xs.Select(a => new ExistingCostEditCostViewModel(ViewModel.StudyPeriod, a.b.Alternative.DiscountRate, a.b.Alternative, a.b.CostCategory, a.b.Cost));
                this.DoTransitionTo<IEnumerable<IEditCostViewModel>, IEnumerable<IEditCostViewModel>>(EditPage, edit);
            }
            else if (EditMode == CostWizardEditMode.Plugin)
            {
                _route = CostWizardRoute.Plugin;
                // Loads the caboodle's stored snapshot into the view model before the plugin UI
                // page is shown; GoNext later replaces it with the page's own snapshot.
                ViewModel.PluginSnapshot = ViewModel.CostCaboodleToBeEdited.PluginSnapshot;
                this.DoTransitionTo(PluginUIPage);
            }
        }

        /// <summary>
        /// Choosing a category advances at once; the chosen category is not read here.
        /// </summary>
        void CostCategoryPage_Done(object sender, CostCategory e)
        {
            GoNext();
        }

        /// <summary>
        /// Stores the chosen cost type first, since GoNext builds the edit models from
        /// ViewModel.CostType.
        /// </summary>
        void CostTypePage_Done(object sender, CostType e)
        {
            this.ViewModel.CostType = e;
            GoNext();
        }

        /// <summary>
        /// Order matters: the page is activated and reports its navigation possibilities before it
        /// is shown, and _currentPage is updated last.
        /// </summary>
        private void DoTransitionTo(ICostWizardPage page)
        {
            var possibilities = page.Activate();
            UpdateNavigationBar(possibilities);
            _mainInstructionLabel.Text = page.MainInstruction;
            _transitionBox.Content = page;
            this._currentPage = page;
        }

        /// <summary>
        /// Works like the plain transition but passes input to the page through Enter. The page
        /// must also implement ICostWizardPage; otherwise the as-cast yields null and reading
        /// MainInstruction throws.
        /// </summary>
        private void DoTransitionTo<TInput, TOutput>(ICostWizardPageIO<TInput, TOutput> ioPage, TInput input)
        {
            var possibilities = ioPage.Enter(input);
            UpdateNavigationBar(possibilities);
            var page = (ioPage as ICostWizardPage);
            _mainInstructionLabel.Text = page.MainInstruction;
            _transitionBox.Content = page;
            this._currentPage = page;
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            GoNext();
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            GoPrevious();
        }

        /// <summary>
        /// Picks the next page from Mode, then from the route in New mode or from the current page
        /// alone in Edit mode. A current page with no branch, such as the edit page, leaves the
        /// wizard where it is.
        /// </summary>
        private void GoNext()
        {
            if (Mode == CostWizardMode.New)
            {
                if (_route == CostWizardRoute.Normal)
                {
                    if (_currentPage == _costCategoryPage)
                        this.DoTransitionTo(AlternativePage);
                    else if (_currentPage == _alternativePage)
                        this.DoTransitionTo(CostTypePage);
                    else if (_currentPage == _costTypePage)
                    {
                        var selectedAlternatives = ViewModel.AlternativesSelectedInWizard;
                        // Builds one edit model per alternative picked in the wizard, all sharing
                        // the selected category and cost type, so three alternatives give three
                        // models. The query is deferred.
                        var editModels = selectedAlternatives.Select(alternative => new CostTypeEditCostViewModel(ViewModel.StudyPeriod, alternative.DiscountRate, alternative, ViewModel.CostCategorySelectedInWizard, ViewModel.CostType)).Cast<IEditCostViewModel>();
                        this.DoTransitionTo(EditPage, editModels);
                    }
                }
                else if (_route == CostWizardRoute.Plugin)
                {
                    if (_currentPage == _selectPluginPage)
                    {
                        var pluginSupportedCategories = ViewModel.PluginSupportedCostCategories;
                        // Clears any snapshot left from an earlier pass. With no plugin-supported
                        // categories the user picks a category first; otherwise the category page
                        // is skipped.
                        ViewModel.PluginSnapshot = null;
                        if (pluginSupportedCategories.Count() == 0)
                            this.DoTransitionTo(CostCategoryPage);
                        else
                            this.DoTransitionTo(AlternativePage);
                    }
                    else if (_currentPage == _costCategoryPage)
                        this.DoTransitionTo(AlternativePage);
                    else if (_currentPage == _alternativePage)
                    {
                        // The plugin UI page is entered with no snapshot on the view model.
                        ViewModel.PluginSnapshot = null;
                        this.DoTransitionTo(PluginUIPage);
                    }
                    else if (_currentPage == _pluginUIPage)
                    {
                        // Keeps the snapshot produced by the plugin UI page on the view model,
                        // where the commit reads it.
                        ViewModel.PluginSnapshot = _pluginUIPage.PluginSnapshot;
                        var models = _pluginUIPage.GetEditCostViewModels();
                        this.DoTransitionTo(EditPage, models);
                    }
                }
            }
            else if (Mode == CostWizardMode.Edit)
            {
                // In Edit mode only the plugin UI page has a next step; the single and caboodle
                // paths start directly on the edit page.
                if (_currentPage == _pluginUIPage)
                {
                    ViewModel.PluginSnapshot = _pluginUIPage.PluginSnapshot;
                    var models = _pluginUIPage.GetEditCostViewModels();
                    this.DoTransitionTo(EditPage, models);
                }
            }
        }

        /// <summary>
        /// Mirrors GoNext in reverse. Going back from the alternative page on the plugin route
        /// repeats the supported-categories test, so the category page is revisited only if it was
        /// shown on the way forward.
        /// </summary>
        private void GoPrevious()
        {
            if (Mode == CostWizardMode.New)
            {
                if (_route == CostWizardRoute.Normal)
                {
                    if (_currentPage == _costCategoryPage)
                        this.DoTransitionTo(_startPageNew);
                    else if (_currentPage == _alternativePage)
                        this.DoTransitionTo(CostCategoryPage);
                    else if (_currentPage == _costTypePage)
                        this.DoTransitionTo(AlternativePage);
                    else if (_currentPage == _editPage)
                        this.DoTransitionTo(CostTypePage);
                }
                else if (_route == CostWizardRoute.Plugin)
                {
                    if (_currentPage == _selectPluginPage)
                        this.DoTransitionTo(_startPageNew);
                    else if (_currentPage == _costCategoryPage)
                        this.DoTransitionTo(SelectPluginPage);
                    else if (_currentPage == _alternativePage)
                    {
                        var pluginSupportedCategories = ViewModel.PluginSupportedCostCategories;
                        if (pluginSupportedCategories.Count() == 0)
                            this.DoTransitionTo(CostCategoryPage);
                        else
                            this.DoTransitionTo(SelectPluginPage);
                    }
                    else if (_currentPage == _pluginUIPage)
                        this.DoTransitionTo(AlternativePage);
                    else if (_currentPage == _editPage)
                        this.DoTransitionTo(PluginUIPage);
                }
            }
            else if (Mode == CostWizardMode.Edit)
            {
                if (_currentPage == _editPage)
                {
                    // When the single-cost shortcut applies, DoTransitionToStartPageEdit re-enters
                    // the edit page instead of showing the start page.
                    if (EditMode == CostWizardEditMode.Single || EditMode == CostWizardEditMode.Caboodle)
                    {
                        this.DoTransitionToStartPageEdit();
                    }
                    if (EditMode == CostWizardEditMode.Plugin)
                    {
                        this.DoTransitionTo(PluginUIPage);
                    }
                }
                else if (_currentPage == _pluginUIPage)
                {
                    this.DoTransitionToStartPageEdit();
                }
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // With the window shown as a dialog, setting DialogResult closes it, and Result stays
            // null.
            this.DialogResult = false;
        }

        private void CommitButton_Click(object sender, RoutedEventArgs e)
        {
            // Commit acts only on the edit page. Every branch pairs the edit page's Result with
            // the view model's snapshot, which is null unless a plugin path set it.
            if (this._currentPage == _editPage)
            {
                if (this.Mode == CostWizardMode.New)
                {
                    var result = _editPage.Result;
                    var snapshot = ViewModel.PluginSnapshot;
                    this.Result = new CostWizardResult(snapshot, result);
                    this.DialogResult = true;
                }
                else if (this.Mode == CostWizardMode.Edit)
                {
                    if (EditMode == CostWizardEditMode.Single || EditMode == CostWizardEditMode.Caboodle)
                    {
                        var result = _editPage.Result;
                        var snapshot = ViewModel.PluginSnapshot;
                        this.Result = new CostWizardResult(snapshot, result);
                        this.DialogResult = true;
                    }
                    else if (EditMode == CostWizardEditMode.Plugin)
                    {
                        var result = _editPage.Result;
                        var snapshot = ViewModel.PluginSnapshot;
                        this.Result = new CostWizardResult(snapshot, result);
                        this.DialogResult = true;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Output of a committed wizard: the plugin snapshot, possibly null, and the edit models taken
    /// from the edit page.
    /// </summary>
    public class CostWizardResult
    {
        public PluginSnapshot PluginSnapshot { get; private set; }
        public IEnumerable<IEditCostViewModel> EditCostViewModels { get; private set; }
        public CostWizardResult(PluginSnapshot snapshot, IEnumerable<IEditCostViewModel> editCostViewModels)
        {
            this.PluginSnapshot = snapshot;
            this.EditCostViewModels = editCostViewModels;
        }
    }
}
