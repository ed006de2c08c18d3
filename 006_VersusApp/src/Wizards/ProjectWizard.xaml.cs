/*
 * Fills a ProjectViewModel from the current project when editing and hides the alternatives part.
 * On OK it either lets the view model create the new project or writes the edited values back
 * through a repository wrapper, then publishes the change events. OkClicked and CancelClicked tell
 * the host the form is finished.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;
using Unity;
using Versus.Infrastructure.Events.Project;
using Versus.Infrastructure.Models;
using VersusApp;

namespace Versus.Infrastructure.Wizards.ProjectWizard
{
    /// <summary>
    /// The project form: a new project with its alternatives, or the name, description, study
    /// period and discount rate of the current project.
    /// </summary>
    public partial class ProjectWizard : UserControl
    {
        private readonly IUnityContainer _container;
        private readonly bool _isNew;
        private readonly ProjectViewModel _viewModel;

        public event EventHandler OkClicked = delegate { };
        public event EventHandler CancelClicked = delegate { };

        public ProjectWizard(IUnityContainer container, bool isNew)
        {
            _container = container;
            _isNew = isNew;
            // A fresh view model each time the form is built; its Commited and Canceled are
            // forwarded as OkClicked and CancelClicked.
            _viewModel = new ProjectViewModel(container.Resolve<VersusRepository>());
            _viewModel.Commited += (sender, e) => OkClicked(this, EventArgs.Empty);
            _viewModel.Canceled += (sender, e) => CancelClicked(this, EventArgs.Empty);
            InitializeComponent();

            if (!isNew)
            {
                Project project = container.Resolve<VersusRepository>().Project;
                _viewModel.Name = project.Name;
                _viewModel.Description = project.Description;
                // The view model keeps the numbers as text, as the user types them.
                _viewModel.PeriodCount = project.StudyPeriod.PeriodCount.ToString();
                _viewModel.PeriodType = project.StudyPeriod.Period;
                // Stored as a fraction, shown as a percentage in invariant format: a rate of 0.035
                // becomes "3.5", and OkButton_Click parses it back and divides by 100.
                _viewModel.DiscountRate = (project.DiscountRate.Rate * 100).ToString(NumberFormatInfo.InvariantInfo);
                _alternatives.Visibility = Visibility.Collapsed;
            }
            DataContext = _viewModel;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // A non-null indexer value for Name, PeriodCount or DiscountRate stops OK here,
            // leaving the form open with nothing changed.
            if (_viewModel["Name"] != null || _viewModel["PeriodCount"] != null || _viewModel["DiscountRate"] != null)
                return;
            if (_isNew)
            {
                // This path raises no OkClicked itself; the form ends through the view model's
                // Commited event wired in the constructor.
                _viewModel.OkCommand.Execute(null);
                return;
            }

            // The edited project keeps its alternatives and costs; every change is announced.
            var eventAggregator = _container.Resolve<IEventAggregator>();
            var repository = new VersusRepositoryEventified(_container.Resolve<VersusRepository>(), eventAggregator);
            Project project = repository.Project;
            project.Name = _viewModel.Name;
            project.Description = _viewModel.Description;
            // Each alternative's rate moves with the project's, since every net present value uses it.
            repository.SetDiscountRateAndTransalteAlternativeDiscountRates(new DiscountRate(double.Parse(_viewModel.DiscountRate, NumberFormatInfo.InvariantInfo) / 100));
            // The parse relies on the PeriodCount check above having passed; Trim drops
            // surrounding spaces first.
            repository.SetStudyPeriod(new StudyPeriod(int.Parse(_viewModel.PeriodCount.Trim()), _viewModel.PeriodType));
            // Published only after the repository changes, so subscribers read the updated
            // project.
            eventAggregator.GetEvent<PostProjectNameChangedEvent>().Publish(project.Name);
            eventAggregator.GetEvent<PostProjectDescriptionChangedEvent>().Publish(project.Description);
            eventAggregator.GetEvent<PostProjectEditedEvent>().Publish(project);
            // Raised directly, since the edit path does not run the view model's command.
            OkClicked(this, EventArgs.Empty);
        }
    }
}
