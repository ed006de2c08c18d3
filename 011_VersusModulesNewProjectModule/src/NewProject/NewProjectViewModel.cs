/*
 * Holds the editable fields of a new project for a WPF view, and raises PropertyChanged whenever a
 * scalar field takes a different value so that bindings refresh. Alternatives is an observable
 * list that the view binds to. The add command appends a placeholder alternative. The remove
 * command finds the alternative to drop through the DataContext of the element passed as its
 * parameter. OkCmd and CancelCmd are left for outside code to assign.
 */
using BaseCommand = WPF.BaseCommand;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;

namespace Versus.Modules.NewProjectModule.NewProject
{
    public class NewProjectViewModel : INotifyPropertyChanged
    {
        private string _name;
        private string _description;
        private int _studyPeriodCount;
        private TimePeriod _studyPeriodType;
        private double _discountRate;

        public string Name
        {
            get { return _name;} 
            set
            {
                // The inequality check means assigning the current value raises no event. The
                // other setters follow the same pattern.
                if (_name!=value)
                {
                    _name = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("Name"));
                }
            }
        }

        public string Description
        {
            get { return _description;} 
            set
            {
                if (_description != value)
                {
                    _description = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                }
            }
        }

        public int StudyPeriodCount
        {
            get { return _studyPeriodCount; }
            set
            {
                if (_studyPeriodCount != value)
                {
                    _studyPeriodCount = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("StudyPeriodCount"));
                }
            }
        }

        public TimePeriod StudyPeriodType
        {
            get { return _studyPeriodType; }
            set
            {
                if (_studyPeriodType != value)
                {
                    _studyPeriodType = value; 
                    PropertyChanged(this, new PropertyChangedEventArgs("StudyPeriodType"));
                }
            }
        }

        public double DiscountRate
        {
            get { return _discountRate; }
            set
            {
                if (_discountRate != value)
                {
                    _discountRate = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("DiscountRate"));
                }
            }
        }

        /// <summary>
        /// ObservableCollection raises its own notifications on Add and Remove, so bound lists
        /// update without PropertyChanged.
        /// </summary>
        public ObservableCollection<Alternative> Alternatives { get; set; }

        public BaseCommand AddAlternativeCommand { get; private set; }

        public BaseCommand RemoveAlternativeCommand { get; private set; }

        /// <summary>
        /// The empty delegate means the event is never null, so the setters can raise it without a
        /// null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The constructor does not set OkCmd or CancelCmd, so both stay null until they are
        /// assigned from outside.
        /// </summary>
        public BaseCommand OkCmd { get; set; }

        public BaseCommand CancelCmd { get; set; }

        public NewProjectViewModel()
        {
            Alternatives = new ObservableCollection<Alternative> {

               
            };

            // CanExecute returns true, so the command is always enabled. Each run adds a new
            // Alternative with placeholder text and a DiscountRate built from 0.5.
            AddAlternativeCommand = new BaseCommand()
            {
                CanExecuteDelegate = x => true,
                ExecuteDelegate = x => Alternatives.Add(new Alternative()
                {
                    Name = "no name", Description = "no description.",
                    DiscountRate = new DiscountRate(0.5)
                })
            };

            RemoveAlternativeCommand = new BaseCommand()
            {
                CanExecuteDelegate = x => true,
                ExecuteDelegate = x =>
                {
                    // The parameter must be the clicked element itself, whose DataContext holds
                    // the row's Alternative. Any other parameter, a null DataContext, or a context
                    // that is not an Alternative leaves the list unchanged.
                    DependencyObject d = x as DependencyObject;
                    if (d != null)
                    {
                        var selected = d.GetValue(FrameworkElement.DataContextProperty);
                        if (selected != null)
                        {
                            Alternative alternative = selected as Alternative;
                            if (alternative != null)
                            {
                                Alternatives.Remove(alternative);
                            }
                        }
                    }
                }
           
            };
        }


    }
}
