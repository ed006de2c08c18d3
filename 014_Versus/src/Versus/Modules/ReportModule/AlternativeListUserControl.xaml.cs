/*
 * Wraps a sequence of alternative view models held as the data context. It reports which
 * alternatives are checked and offers select-all and select-none actions, which the two hyperlink
 * handlers call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure.Models;

namespace Versus.Modules.ReportModule
{
    public partial class AlternativeListUserControl : UserControl
    {
        public AlternativeListUserControl()
        {
            InitializeComponent();
        }

        public IEnumerable<AlternativeViewModel> ViewModel
        {
            // The as cast yields null if the data context is anything other than a sequence of
            // AlternativeViewModel.
            get { return this.DataContext as IEnumerable<AlternativeViewModel>; }
            set { this.DataContext = value; }
        }

        public IEnumerable<Alternative> SelectedItems
        {
            get
            {
                // Deferred LINQ query: IsSelected is read when the caller enumerates, so the
                // result reflects the selection at that moment rather than when the property was
                // read.
                return (ViewModel.Where(vm => vm.IsSelected)
                            .Select(vm => vm.Alternative));
            }
        }

        public void SelectAll()
        {
            foreach (var avm in ViewModel)
            {
                avm.IsSelected = true;
            }
        }

        public void SelectNone()
        {
            // Clears the selection through the list box, whereas SelectAll sets IsSelected on each
            // view model directly.
            _alternativesListBox.UnselectAll();            
        }

        private void SelectAllHyperlink_Click(object sender, RoutedEventArgs e)
        {
            this.SelectAll();
        }

        private void SelectNoneHyperlink_Click(object sender, RoutedEventArgs e)
        {
            this.SelectNone();
        }
    }
}
