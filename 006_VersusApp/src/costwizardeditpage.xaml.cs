/*
 * A wizard step for editing costs: it takes a sequence of cost edit view models and groups them by
 * alternative, then by cost category, as the page's DataContext. Once the page has loaded, it
 * finds every MasterCostView in its visual tree and gives each one the wizard's net present value
 * and currency formatting services. It reports navigation states through its
 * NavigationalPossibilitiesChanged event. Previous stays enabled and Next stays hidden. Commit is
 * enabled only while none of the collected editors reports a validation error. Enter must supply
 * the data before the editors exist, and Result returns the same list that Enter received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;

namespace VersusApp
{
    /// <summary>
    /// Interaction logic for CostWizardEditPage.xaml
    /// </summary>
    public partial class CostWizardEditPage : UserControl, ICostWizardPage, ICostWizardPageIO<IEnumerable<IEditCostViewModel>, IEnumerable<IEditCostViewModel>> {
        CostWizardViewModel CostWizardViewModel { get; set; }
        TalravioCostViewModel ViewModel { get; set; }
        /// <summary>
        /// Holds the editors found under _alternativesListBox. It is cleared and refilled on each
        /// load, and UpdateNavigation reads it.
        /// </summary>
        List<MasterCostView> _masterCostViews;
        List<IEditCostViewModel> _editCostViewModels;
        
		/// <summary>
		/// Starts as an empty delegate so that raising the event never needs a null check, even
		/// with no subscribers.
		/// </summary>
		NavigationalPossibilitiesChangedEventHandler _navHandler = delegate { };

        

        public CostWizardEditPage(CostWizardViewModel viewModel) {
            CostWizardViewModel = viewModel;
            _masterCostViews = new List<MasterCostView>();
            InitializeComponent();
            Loaded += CostWizardEditPage_Loaded;
        }

        void CostWizardEditPage_Loaded(object sender, RoutedEventArgs e) {
            // The editors of an earlier visit are dropped, so only the ones shown now are kept.
            _masterCostViews.Clear();
            // Searches the whole subtree, so editors nested inside list items are found as well.
            CollectDescendants(_alternativesListBox, _masterCostViews);
            foreach (var masterCostView in _masterCostViews) {
                masterCostView.NetPresentValueService = CostWizardViewModel.NetPresentValueService;
                masterCostView.CurrencyFormatterService = CostWizardViewModel.CurrencyFormatterService;
            }
            // Reports the starting Commit state from the editors that were just collected.
            UpdateNavigation();
        }

        

        public string MainInstruction { get {
            return "Rediger kostnadsinformasjon";
        }}
        
		public event NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChanged {
            add { _navHandler += value; }
            remove { _navHandler -= value; }
        }
        
		public NavigationalPossibilities Activate() {
			throw new Exception("Old code!");
        }
        
		public NavigationalPossibilities Enter(IEnumerable<IEditCostViewModel> input) {
            // Copies the input into a list so that it is enumerated once, and Result hands back
            // this same list.
            _editCostViewModels = input.ToList();
            ViewModel = MakeViewModel(_editCostViewModels);
            // Re-entered while shown (Previous on a lone cost): Loaded does not fire again, so the
            // new editors are made now and collected before they load.
            if (IsLoaded) {
                UpdateLayout();
                CostWizardEditPage_Loaded(this, null);
            }
			// Commit starts disabled here; UpdateNavigation enables it once the editors are
			// checked.
			return new NavigationalPossibilities { 
				Previous = NavigationalPossibilities.State.Enabled, 
				Next = NavigationalPossibilities.State.Hidden, 
				Commit = NavigationalPossibilities.State.Disabled
			};
        }
        
		public IEnumerable<IEditCostViewModel> Result {
			get { return _editCostViewModels; }
		}

        /// <summary>
        /// Builds alternative → category → dual lists, keeping each group in the order it first
        /// appears. For example, the inputs (A1,C1,x), (A1,C2,y) and (A2,C1,z) give A1 with C1[x]
        /// and C2[y], then A2 with C1[z]. Distinct and == use the types' own equality.
        /// </summary>
        TalravioCostViewModel MakeViewModel(IEnumerable<IEditCostViewModel> editCostViewModels) {
            var editCostViewModelsView = editCostViewModels;
            var tl = new TalravioCostViewModel();
            var alternativesView = editCostViewModelsView.Select(ecvm => ecvm.Alternative).Distinct();
            foreach(var alternativeView in alternativesView ) {
                var tm = new AlternativeCosts();
                tm.Alternative = alternativeView;
                tl.AlternativeCosts.Add(tm);
                var costCategoriesView = editCostViewModelsView.Where(ecvm => ecvm.Alternative == alternativeView).Select(ecvm => ecvm.CostCategory).Distinct();
                foreach (var costCategoryView in costCategoriesView) {
                    var tk = new CostCategoryCosts();
                    tk.CostCategory = costCategoryView;
                    tm.CostCategoryCosts.Add(tk);
                    var storageModelsView = editCostViewModelsView.Where(x => x.Alternative == alternativeView && x.CostCategory == costCategoryView).Select(x => x.EditCostViewModelDual);
                    tk.EditCostViewModels = storageModelsView.ToList();
                }
            }

            // Repeats the same three-level grouping as anonymous objects with Key, Items and
            // Items2. Grouping on the dual turns repeated duals in one category into a single
            // entry.
            var dataContextToken = editCostViewModels.GroupBy(a => a.Alternative).Select(aa => new {
                aa.Key, Items = aa.GroupBy(c => c.CostCategory).Select(cc => new {
                    cc.Key, Items2 = cc.GroupBy(e => e.EditCostViewModelDual).Select(ee => ee.Key)
                })
            });
            DataContext = dataContextToken;

            return null;
        }
        
		void UpdateNavigation() {
            // With no editors collected, Any returns false, so Commit is enabled.
            var hasErrors = _masterCostViews.Any(v => v.HasValidationError);
            var hasNoErrors = !hasErrors;
			_navHandler(new NavigationalPossibilities {
				Previous = NavigationalPossibilities.State.Enabled, 
				Next = NavigationalPossibilities.State.Hidden, 
				Commit = NavigationalPossibilities.EnableIf(hasNoErrors)
			});
        }

        /// <summary>
        /// Recomputes the Commit state whenever an editor's validation state changes.
        /// </summary>
        void MasterCostView_HasValidationErrorChanged(object sender, HasValidationErrorChangedEvent args) {
            UpdateNavigation();
        }

        /// <summary>
        /// Depth-first search that adds each match before visiting its children, so a match nested
        /// inside another match is also added.
        /// </summary>
        void CollectDescendants<T>(DependencyObject reference, List<T> views) where T : DependencyObject {
            int il = VisualTreeHelper.GetChildrenCount(reference);
            for (int i = 0; i < il; i++) {
                var child = VisualTreeHelper.GetChild(reference, i);
                if (child is T) {
                    views.Add(child as T);
                }
                CollectDescendants(child, views);
            }
        }
    }
    
	/// <summary>
	/// The tree that MakeViewModel fills: one AlternativeCosts entry per distinct alternative.
	/// </summary>
	public class TalravioCostViewModel {
        List<AlternativeCosts> _alternativeCosts;
        public List<AlternativeCosts> AlternativeCosts {
            get { return _alternativeCosts; }
        }

        public TalravioCostViewModel() {
            _alternativeCosts = new List<AlternativeCosts>();
        }

        /// <summary>
        /// This overload never creates the list, so AlternativeCosts returns null for such
        /// instances.
        /// </summary>
        public TalravioCostViewModel(int i) {
            
        }
    }

    public class AlternativeCosts {
        List<CostCategoryCosts> _costCategoryCosts;
        public Alternative Alternative { get; set; }
        public List<CostCategoryCosts> CostCategoryCosts {
            get { return _costCategoryCosts; }
        }
        public AlternativeCosts() {
            _costCategoryCosts = new List<CostCategoryCosts>();
        }
    }
    
	/// <summary>
	/// Pairs a category with its duals. The list starts empty, and MakeViewModel replaces it
	/// through the setter.
	/// </summary>
	public class CostCategoryCosts {
        public CostCategory CostCategory { get; set; }
        public List<EditCostViewModelDual> EditCostViewModels { get; set; }
        public CostCategoryCosts() {
            EditCostViewModels = new List<EditCostViewModelDual>();
        }
    }
}
