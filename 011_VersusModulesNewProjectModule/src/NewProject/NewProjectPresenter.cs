/*
 * Builds the form for creating a project and shows it in, or removes it from, the "LeftRegion"
 * region. The constructor creates a NewProjectViewModel and gives it two commands. OK writes the
 * entered project, study period, discount rate and alternatives to the repository. Cancel only
 * removes the view. The constructor then hands the model to the view. After OK stores everything,
 * it removes the view, publishes LoadedEvent, clears the current file name and switches to the
 * edit page.
 */
using BaseCommand = WPF.BaseCommand;
using System;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Wpf.Commands;
using Unity;
using Versus.Infrastructure;
using Versus.Infrastructure.Commands;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using System.Linq;

namespace Versus.Modules.NewProjectModule.NewProject
{
    public class NewProjectPresenter : INewProjectPresenter
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IUnityContainer _container;

        /// <summary>
        /// The container supplies the view, repository and event aggregator; the repository is kept
        /// only by the OK command's delegate, not in a field.
        /// </summary>
        public NewProjectPresenter(INewProjectView view, VersusRepository repository, IEventAggregator eventAggregator,
            IUnityContainer container)
        {
            View = view;
            _container = container;

            var model = new NewProjectViewModel();

            // OK is enabled only while the view's ValidationManager reports no errors, so the
            // steps below run on input that passed validation.
            model.OkCmd = new BaseCommand
            {
                CanExecuteDelegate = parameter => !View.ValidationManager.HasError,
                ExecuteDelegate = parameter =>
                                      {
                                          // A new project with a fresh Guid and the entered name
                                          // and description is stored first; the study period,
                                          // discount rate and alternatives set next belong to it.
                                          repository.SetProject(new Project(Guid.NewGuid()) { Name = model.Name, Description = model.Description });
                                          repository.SetStudyPeriod(new StudyPeriod {Period = model.StudyPeriodType, PeriodCount = model.StudyPeriodCount});
                                          repository.SetDiscountRate(new DiscountRate {Rate = model.DiscountRate});
                                          // Each alternative is discounted at the project's rate.
                                          foreach (Alternative alternative in model.Alternatives)
                                          {
                                              // Alternatives are added in the order the model
                                              // lists them; with an empty list the project gets
                                              // none.
                                              repository.AddAlternative(alternative);
                                              repository.SetDiscountRateOnAlternative(repository.Project.DiscountRate, alternative);
                                          }
                                          // It starts with an empty budget and no cost groups.
                                          repository.SetBudget(new Budget(Guid.NewGuid()));
                                          // Resolved from the container when OK runs rather than
                                          // injected, then cleared.
                                          _container.Resolve<ICostCaboodleService>().Clear();

                                          // The view is removed only after all the settings are
                                          // stored.
                                          RemoveView();

                                          // Shown as the new command shows a new project: loaded,
                                          // without a file yet, on the edit page.
                                          _eventAggregator.GetEvent<LoadedEvent>().Publish(null);
                                          _container.Resolve<ICurrentSessionService>().CurrentFileName = null;
                                          new VersusCommandsProxy().ActivateEditPageCommand.Execute(null);
                                      }
            };

            // Cancel is always enabled and stores nothing, so the values entered are dropped with
            // the view.
            model.CancelCmd = new BaseCommand
                                  {
                                      CanExecuteDelegate = parameter => true,
                                      ExecuteDelegate = parameter => RemoveView()
                                  };

            // The view stores the model as its DataContext, so its bindings work against this
            // model.
            View.ViewModel = model;

            // Set after the commands are built, but the OK delegate reads this field only when
            // run, after the constructor has finished.
            _eventAggregator = eventAggregator;
        }

        public void AddView()
        {
            // The region manager is resolved from the container on each call instead of being kept
            // in a field.
            var regionManager = _container.Resolve<IRegionManager>();
            var region = regionManager.Regions["LeftRegion"];

            // Adding and then activating makes this view the active one in the region.
            region.Add(View);
            region.Activate(View);
        }

        public void RemoveView()
        {
            var regionManager = _container.Resolve<IRegionManager>();
            var region = regionManager.Regions["LeftRegion"];

            region.Remove(View);
            // The first remaining view becomes active; First throws InvalidOperationException if
            // no other view is left in the region.
            region.Activate(region.Views.First());
        }

        public INewProjectView View
        {
            get; set;
        }

        public DelegateCommand<string> OkCommand
        {
            get; set;
        }
    }
}
