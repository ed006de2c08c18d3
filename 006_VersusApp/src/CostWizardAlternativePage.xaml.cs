/*
 * Wizard page where the user picks which alternatives should receive new costs. The constructor
 * wraps each alternative of the CostWizardViewModel in an AlternativePageViewModel. Each wrapper
 * carries a colour from the GuiService and a preselection taken from AlternativesSelectedInUI. The
 * sequence of wrappers is set as DataContext before InitializeComponent. Selection changes in the
 * list are mirrored into AlternativesSelectedInWizard, kept in the order of Alternatives. Each
 * change raises NavigationalPossibilitiesChanged with Next enabled only while something is
 * selected, and Activate applies the same rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure.Models;

namespace VersusApp
{
    public partial class CostWizardAlternativePage : UserControl, ICostWizardPage
    {
        private CostWizardViewModel CostWizardViewModel { get; set; }
        private IEnumerable<AlternativePageViewModel> ViewModel
        {
            get { return DataContext as IEnumerable<AlternativePageViewModel>; }
            set { DataContext = value; }
        }

        public CostWizardAlternativePage(CostWizardViewModel viewModel)
        {
            CostWizardViewModel = viewModel;
            var alternatives = viewModel.Alternatives;

            var alternativesAsUI = viewModel.AlternativesSelectedInUI;

            var guiService = viewModel.GuiService;
            // An alternative starts selected when it appears in AlternativesSelectedInUI, compared
            // with ==.
            ViewModel = alternatives.Select(a => new AlternativePageViewModel(a, guiService.GetAlternativeColor(a))
                                                  {IsSelected = alternativesAsUI.FirstOrDefault(ui => ui == a) != null});

            InitializeComponent();
        }

        private void AlternativesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedAlternatives = e.AddedItems.Cast<AlternativePageViewModel>().Select(x => x.Alternative);
            var removedItems = e.RemovedItems.Cast<AlternativePageViewModel>().Select(x => x.Alternative);
            // Removes deselected items first, then appends added ones at the end, so the list may
            // briefly be out of order.
            CostWizardViewModel.AlternativesSelectedInWizard.RemoveAll(i => removedItems.Contains(i));

            CostWizardViewModel.AlternativesSelectedInWizard.AddRange(selectedAlternatives);

            // Ensures that the order is the same at any time.
            var selected = new List<Alternative>();
            var all = CostWizardViewModel.Alternatives;
            // Rebuilds the list by walking Alternatives, which also drops repeats. With
            // Alternatives A, B, C, a list holding C plus an added A gives C, A, which is rebuilt
            // as A, C.
            foreach (var a in all)
            {
                if(CostWizardViewModel.AlternativesSelectedInWizard.Contains(a))
                    selected.Add(a);
            }
            CostWizardViewModel.AlternativesSelectedInWizard.Clear();
            CostWizardViewModel.AlternativesSelectedInWizard.AddRange(selected);

            // The event has no default handler, so it stays null until a subscriber attaches.
            if (NavigationalPossibilitiesChanged != null)
                NavigationalPossibilitiesChanged(new NavigationalPossibilities
                {
                    Previous = NavigationalPossibilities.State.Enabled,
                    Next = NavigationalPossibilities.EnableIf(CostWizardViewModel.AlternativesSelectedInWizard.Count > 0)
                });
        }

        #region ICostWizardPage Members
        public event NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChanged;
        public string MainInstruction { get { return "Velg hvilke alternativer du ønsker å legge til nye kostnader i"; } }
        public NavigationalPossibilities Activate()
        {
            // Previous is always allowed, and Next needs at least one selected alternative.
            return new NavigationalPossibilities {Previous = NavigationalPossibilities.State.Enabled, Next = NavigationalPossibilities.EnableIf(CostWizardViewModel.AlternativesSelectedInWizard.Count > 0)};
        }
        #endregion

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            _alternativesListBox.SelectAll();
        }

        private void SelectNone_Click(object sender, RoutedEventArgs e)
        {
            _alternativesListBox.UnselectAll();
        }




    }

    /// <summary>
    /// Row item for the list: the wrapped alternative, its colour for the background gradient, and
    /// a selection flag that raises no change notification.
    /// </summary>
    public class AlternativePageViewModel
    {
        private bool _isSelected;
        public Alternative Alternative { get; private set; }
        public bool IsSelected
                {
            get { return _isSelected; }
            set {
                _isSelected = value;
           }
        }

        public AlternativePageViewModel(Alternative alternative, System.Windows.Media.Color color)
        {
            Alternative = alternative;
            BackgroundGradientColor = color;
        }

        public System.Windows.Media.Color BackgroundGradientColor { get; private set; }
    }
}
