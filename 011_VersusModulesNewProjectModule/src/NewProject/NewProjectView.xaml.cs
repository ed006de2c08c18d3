/*
 * Hosts the new-project form, keeping its own ValidationManager and exposing its DataContext as
 * the view model the presenter assigns.
 */
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure;

namespace Versus.Modules.NewProjectModule.NewProject
{
    public partial class NewProjectView : UserControl, INewProjectView
    {
        public NewProjectView()
        {
            // Created before InitializeComponent so it already exists while the XAML content is
            // built.
            ValidationManager = new ValidationManager();

            InitializeComponent();
        }

        public ValidationManager ValidationManager { get; private set; }

        public NewProjectViewModel ViewModel
        {
            // Returns null when the DataContext holds no NewProjectViewModel.
            get{ return this.DataContext as NewProjectViewModel; }
            set{ this.DataContext = value; }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }
    }
}
