/*
 * Wizard control that creates or edits an alternative through an AlternativeViewModel set as its
 * DataContext. Its OK command writes the view model's name and description through the repository,
 * applies the project's discount rate and then raises OkClicked. Cancel only raises CancelClicked.
 * OK stays disabled unless the ValidationManager resource reports no errors.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Events;
using Microsoft.Practices.Composite.Events;
using Unity;
using Unity.Lifetime;
using BaseCommand = WPF.BaseCommand;

namespace Versus.Infrastructure.Wizards.AlternativeWizard
{
    /// <summary>
    /// Interaction logic for AlternativeWizard.xaml
    /// </summary>
    public partial class AlternativeWizard : UserControl
    {
        private IEventAggregator _eventAggregator;
        private IUnityContainer _container;
        public static readonly DependencyProperty OkCmdProperty =
                DependencyProperty.Register("OkCmd", typeof(BaseCommand), typeof(AlternativeWizard), new UIPropertyMetadata(null));

        public static readonly DependencyProperty CancelCmdProperty =
                DependencyProperty.Register("CancelCmd", typeof(BaseCommand), typeof(AlternativeWizard), new UIPropertyMetadata(null));

        public event EventHandler OkClicked = delegate { };
        public event EventHandler CancelClicked = delegate { };

        public BaseCommand OkCmd
        {
            get { return (BaseCommand)GetValue(OkCmdProperty); }
            set { SetValue(OkCmdProperty, value); }
        }

        public BaseCommand CancelCmd
        {
            get { return (BaseCommand)GetValue(CancelCmdProperty); }
            set { SetValue(CancelCmdProperty, value); }
        }

        public AlternativeWizard(Alternative alternative, IUnityContainer container, IEventAggregator eventAggregator)
        {
            InitializeComponent();

            AlternativeViewModel viewModel = new AlternativeViewModel(alternative);
            this.DataContext = viewModel;

            _container = container;
            _eventAggregator = eventAggregator;

            // The closure keeps the constructor's alternative argument. When it is null, OK
            // creates a new alternative; otherwise OK changes that same object in place.
            OkCmd = new BaseCommand();
            OkCmd.ExecuteDelegate = delegate(object obj)
            {
                // On each OK, the repository is resolved from the container and wrapped together
                // with the event aggregator. The project is read through this wrapper and a new
                // alternative is added through it, while the discount rate is set on the unwrapped
                // repository.
                VersusRepository db = _container.Resolve<VersusRepository>();
                VersusRepositoryEventified eventifiedDb = new VersusRepositoryEventified(db, eventAggregator);
                
                Project project = eventifiedDb.Project;

                if (alternative == null)
                {
                    // A new alternative gets a fresh Guid. Its discount rate is taken from the
                    // project on the next line, not from the view model.
                    Alternative newAlternative = new Alternative() { Name = viewModel.Name, Description = viewModel.Description, GuidID = Guid.NewGuid() };

                    db.SetDiscountRateOnAlternative(project.DiscountRate, newAlternative);
                    
                    eventifiedDb.AddAlternative(newAlternative);

                }
                else
                {
                    alternative.Name = viewModel.Name;
                    alternative.Description = viewModel.Description;

                    db.SetDiscountRateOnAlternative(project.DiscountRate, alternative);
                    
                    // For an existing alternative, PostAlternativeEditedEvent is published
                    // directly, carrying the changed object.
                    eventAggregator.GetEvent<PostAlternativeEditedEvent>().Publish(alternative);
                }

                // Raised only after the save steps above complete without throwing.
                OkClicked(this, new EventArgs());
            };
            OkCmd.CanExecuteDelegate = delegate(object obj)
            {
                // Looked up each time CanExecute is queried. If the resource is not a
                // ValidationManager, OK stays disabled.
                object res = FindResource("ValidationManager");

                if (res is ValidationManager)
                {
                    ValidationManager vm = res as ValidationManager;
                    return !vm.HasError;
                }
                return false;
            }; 
            
            CancelCmd = new BaseCommand();
            // Cancel is always enabled and saves nothing.
            CancelCmd.ExecuteDelegate = delegate(object obj) { CancelClicked(this, new EventArgs()); };
            CancelCmd.CanExecuteDelegate = delegate(object obj) { return true; };
        }


    }

}
