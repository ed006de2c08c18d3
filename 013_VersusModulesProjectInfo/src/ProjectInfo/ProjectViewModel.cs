/*
 * Holds a project's name, description, discount rate, study period and an edit command as bindable
 * properties, filling them once from a Project in the constructor. Each property setter stores its
 * value and then raises PropertyChanged with the property's own name, so bound views refresh. The
 * event starts with an empty delegate, which lets the setters call it directly.
 */
using System.ComponentModel;
using Versus.Infrastructure.Models;
using System.Windows.Input;
using Unity;
using Versus.Infrastructure;

namespace Versus.Modules.ProjectInfo.ProjectInfo
{
    /// <summary>
    /// Represents the project management data as data bindable properties.
    /// </summary>
    public class ProjectViewModel : INotifyPropertyChanged
    {
        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // The event fires on every assignment, even when the value is unchanged. The
                // string passed must match the property name exactly, or bindings will not
                // refresh. No null check is needed because PropertyChanged always holds at least
                // the empty delegate.
                PropertyChanged(this, new PropertyChangedEventArgs("Name"));
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Description"));
            }
        }

        private double _discountRate;
        public double DiscountRate
        {
            get { return _discountRate; }
            set
            {
                _discountRate = value;
                PropertyChanged(this, new PropertyChangedEventArgs("DiscountRate"));
            }
        }

        private int _periodCount;
        public int PeriodCount
        {
            get { return _periodCount; }
            set
            {
                _periodCount = value;
                PropertyChanged(this, new PropertyChangedEventArgs("PeriodCount"));
            }
        }

        private TimePeriod _period;
        public TimePeriod Period
        {
            get { return _period; }
            set
            {
                _period = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Period"));
            }
        }

        private ICommand _editProjectCommand;
        public ICommand EditProjectCommand
        {
            get { return _editProjectCommand; }
            set
            {
                _editProjectCommand = value;
                PropertyChanged(this, new PropertyChangedEventArgs("EditProjectCommand"));
            }
        }

        /// <summary>
        /// Populate the view model's properties based on an existing Project object.
        /// </summary>
        /// <param name="project">An existing Project object to base this view model on.</param>
        public ProjectViewModel(Project project, ICommand editProjectCommand)
        {
            // project must not be null. Values are assigned through the setters, so each one
            // raises PropertyChanged, though nothing has subscribed yet at construction.
            Name = project.Name;
            Description = project.Description;
            // When the project has no DiscountRate, the rate becomes 0 instead of throwing on the
            // null.
            DiscountRate =  project.DiscountRate == null? 0 : project.DiscountRate.Rate;
            PeriodCount = project.StudyPeriod == null? 0 : project.StudyPeriod.PeriodCount;
            // With no StudyPeriod, PeriodCount is 0 and Period falls back to TimePeriod.Year. When
            // StudyPeriod exists, both values come from it.
            Period = project.StudyPeriod == null? TimePeriod.Year : project.StudyPeriod.Period;
            EditProjectCommand = editProjectCommand;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raises the PropertyChanged event to notify implementers of changes to the class properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion
    }
}
