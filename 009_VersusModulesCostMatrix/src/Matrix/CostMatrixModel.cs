/*
 * Holds the collection of alternative views for a cost matrix and forwards change notifications to
 * the matching views' view models. The net present value methods reach only views whose
 * Alternative equals the given one, while a baseline change reaches every view. Replacing the
 * collection raises PropertyChanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Versus.Infrastructure.Models;

namespace Versus.Modules.CostMatrix.Matrix
{
    public class CostMatrixModel : INotifyPropertyChanged
    {
        private ObservableCollection<AlternativeView> _alternativeViews;

        public ObservableCollection<AlternativeView> AlternativeViews
        {
            get
            {
                return _alternativeViews;
            }

            internal set
            {
                _alternativeViews = value;
                // PropertyChanged starts as an empty delegate, so this call works with no
                // subscribers, including from the constructor.
                PropertyChanged(this, new PropertyChangedEventArgs("AlternativeViews"));
            }
        }

        public CostMatrixModel()
        {
            AlternativeViews = new ObservableCollection<AlternativeView>();
        }

        public void OnAlternativeNetPresentValueChanged(Alternative alternative)
        {
            foreach (AlternativeView alternativeView in _alternativeViews)
            {
                // The loop does not stop at a match, so every view showing this alternative is
                // updated; if none match, nothing happens.
                if (alternativeView.ViewModel.Alternative == alternative)
                {
                    alternativeView.ViewModel.OnAlternativeNetPresentValueChanged();
                }
            }
        }

        internal void OnCostCategoryNetPresentValueChanged(Alternative alternative, CostCategory costCategory)
        {
            foreach (AlternativeView alternativeView in _alternativeViews)
            {
                if (alternativeView.ViewModel.Alternative == alternative)
                {
                    alternativeView.ViewModel.OnCostCategoryNetPresentValueChanged(costCategory);
                }
            }
        }

        public void OnBaselineAlternativeChanged(Alternative newBaselineAlternative)
        {
            foreach (AlternativeView alternativeView in _alternativeViews)
            {
                // The new baseline is not passed on; each view model is only told that a change
                // occurred.
                alternativeView.ViewModel.OnBaselineAlternativeChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }
}
