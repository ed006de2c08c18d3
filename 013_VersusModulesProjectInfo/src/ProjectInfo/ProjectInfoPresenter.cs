/*
 * Keeps the project header view in step with the repository's current project. The constructor
 * builds a first view model from the repository's project and the proxy's edit command, then
 * subscribes to aggregator events. Events about a whole project being loaded, set or edited
 * rebuild the view model from the repository. Events about a single field write the new value onto
 * the existing view model.
 */
using BaseCommand = WPF.BaseCommand;
using Microsoft.Practices.Composite.Events;
using Unity;
using Versus.Infrastructure;
using Versus.Infrastructure.Commands;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Events.Project;
using Versus.Infrastructure.Models;

namespace Versus.Modules.ProjectInfo.ProjectInfo
{
    public class ProjectInfoPresenter : IProjectInfoPresenter
    {
        private VersusRepository _repository;
        private IEventAggregator _eventAggregator;
        private IUnityContainer _container;
        private VersusCommandsProxy _commandProxy;

        

        public IProjectInfoView View { get; set; }

        public BaseCommand EditProjectCommand { get; private set; }

        public ProjectInfoPresenter(IProjectInfoView view, VersusRepository repository, 
            IEventAggregator eventAggregator, IUnityContainer container)
        {
            View = view;
            _repository = repository;
            _eventAggregator = eventAggregator;
            _container = container;

            // The proxy supplies the edit command handed to every view model built here, so each
            // rebuild uses the same command source.
            _commandProxy = new VersusCommandsProxy();

            View.ViewModel = new ProjectViewModel(repository.Project, _commandProxy.EditProjectCommand);
            SubscribeToEvents();
        }


        private void SubscribeToEvents()
        {
            // The true argument keeps a strong reference to each anonymous handler; with a weak
            // reference these closures could be collected and stop receiving events.
            _eventAggregator.GetEvent<LoadedEvent>().Subscribe(delegate(string nullString)
            {
                // The payload is ignored; the project always comes from the repository, read at
                // the moment the event arrives.
                View.ViewModel = new ProjectViewModel(_repository.Project,
                                        _commandProxy.EditProjectCommand);
            }, true);


            _eventAggregator.GetEvent<PostProjectSetEvent>().Subscribe(delegate(Project nullString)
                                                                           {
                                                                               View.ViewModel = new ProjectViewModel(_repository.Project,
                                                        _commandProxy.EditProjectCommand);
                                                                           }, true);

            _eventAggregator.GetEvent<PostProjectEditedEvent>().Subscribe(delegate(Project nullString)
            {
                View.ViewModel = new ProjectViewModel(_repository.Project,
                                        _commandProxy.EditProjectCommand);
            }, true);

            _eventAggregator.GetEvent<PostProjectNameChangedEvent>().Subscribe(delegate(string name)
            {
                // Field events patch the current view model in place rather than rebuilding it, so
                // they rely on View.ViewModel already holding a ProjectViewModel.
                View.ViewModel.Name = name;
            }, true);

            _eventAggregator.GetEvent<PostProjectDescriptionChangedEvent>().Subscribe(delegate(string description)
            {
                View.ViewModel.Description = description;
            }, true);

            _eventAggregator.GetEvent<PostProjectDiscountRateChangedEvent>().Subscribe(delegate(DiscountRate discountRate)
            {
                View.ViewModel.DiscountRate = discountRate.Rate;
            }, true);

            _eventAggregator.GetEvent<PostProjectStudyPeriodChangedEvent>().Subscribe(delegate(StudyPeriod studyPeriod)
            {
                // A study period change updates both the period and its count together.
                View.ViewModel.Period = studyPeriod.Period;
                View.ViewModel.PeriodCount = studyPeriod.PeriodCount;
            }, true);
        }
    }
}
