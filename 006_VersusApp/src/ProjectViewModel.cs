/*
 * Backs a new-project form. ProjectViewModel exposes text fields that are checked through
 * IDataErrorInfo. Its Ok command builds a Project and writes it into the VersusRepository with a
 * budget, discount rate, study period and alternatives, and its Cancel command does nothing but
 * report back. Numbers are held as strings, with discount rates in percent, and are converted only
 * when committed. AlternativeViewModel copies an Alternative's values in on construction and
 * writes them back in Commit, which ProjectViewModel calls for each alternative before adding it.
 * The caller learns the outcome only through the Commited and Canceled events.
 */
using BaseCommand = WPF.BaseCommand;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;

namespace VersusApp
{
    /// <summary>
    /// All five fields keep the text the user typed; PeriodCount and DiscountRate are parsed only
    /// in Ok.
    /// </summary>
    public class ProjectViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        public ObservableCollection<AlternativeViewModel> AlternativeViewModels { get; private set; }
        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        #region Bindable properties
        private string _name;
        /*
         * Bindable property, the name of the project.
        */
        public string Name
        {
            set
            {
                if (this._name != value)
                {
                    _name = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Name"));
                }
            }
            get
            {
                return this._name;
            }
        }

        private string _description;
        /*
         * Bindable property, the description of the project.
        */
        public string Description
        {
            set
            {
                if (this._description != value)
                {
                    _description = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                }
            }
            get
            {
                return this._description;
            }
        }

        private string _periodCount;
        /* 
         * Bindable property, the period count of the project with an undefined period.
        */
        public string PeriodCount
        {
            set
            {
                if (this._periodCount != value)
                {
                    _periodCount = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs("PeriodCount"));
                }
            }
            get
            {
                return this._periodCount;
            }
        }

        private TimePeriod _periodType;
        public TimePeriod PeriodType
        {
            set
            {
                if (this._periodType != value)
                {
                    _periodType = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs("PeriodType"));
                }
            }
            get
            {
                return this._periodType;
            }
        }

        /// <summary>
        /// Entered in percent: the default "5" becomes a rate of 0.05 in Ok.
        /// </summary>
        private string _discountRate;
        /*
         * Bindable property, the default discount rate of the project
         * and all its newly added alternatives.
        */
        public string DiscountRate
        {
            set
            {
                if (this._discountRate != value)
                {
                    _discountRate = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs("DiscountRate"));
                }
            }
            get
            {
                return this._discountRate;
            }
        }
        #endregion

        /// <summary>
        /// Commited is raised by Ok with the new Project after every repository call has been made,
        /// and Canceled is raised by Cancel with no data. Both start with empty delegates, so
        /// raising them needs no null check.
        /// </summary>
        public event EventHandler<VersusEventArgs<Project>> Commited = delegate { };
        public event EventHandler Canceled = delegate { };

        private VersusRepository _repository;

        public ProjectViewModel(VersusRepository repository)
        {
            _repository = repository;
            OkCommand = new BaseCommand
            {
                ExecuteDelegate = parameter =>
                {
                    Ok();
                },
            };

            CancelCommand = new BaseCommand
            {
                ExecuteDelegate = parameter =>
                {
                    Cancel();
                },
                CanExecuteDelegate = parameter =>
                {
                    return true;
                },
            };

            AlternativeViewModels = new ObservableCollection<AlternativeViewModel>();

            // These defaults pass every check in the indexer below, so the form opens without
            // errors.
            Name = "Default name";
            Description = "Default description";
            PeriodCount = "30";
            PeriodType = TimePeriod.Month;
            DiscountRate = "5";

            // Seeds exactly three placeholder alternatives at a rate of 0.05, which
            // AlternativeViewModel shows as the percent text "5".
            for (var i = 0; i < 3; ++i)
            {
                var alternative = new Alternative
                {
                    Name = "Name not set.",
                    Description = "Description not set.",
                    DiscountRate = new DiscountRate(0.05),
                };

                AlternativeViewModels.Add(new AlternativeViewModel(alternative));
            }
        }

        /// <summary>
        /// Builds the project from the form. Each alternative is committed before it is added, so
        /// the repository receives the same Alternative object carrying its edited name,
        /// description and rate. double.Parse and int.Parse throw FormatException on text they
        /// cannot read, so Ok depends on the form holding valid numbers when it runs.
        /// </summary>
        private void Ok()
        {
            var project = new Project(Guid.NewGuid());

            _repository.SetProject(project);
            // A new project starts with an empty budget, as an opened file starts with its own.
            _repository.SetBudget(new Budget(Guid.NewGuid()));
            project.Name = Name;
            project.Description = Description;

            // Parsed as it is validated, with the invariant culture.
            _repository.SetDiscountRate(new DiscountRate(double.Parse(DiscountRate, NumberFormatInfo.InvariantInfo) / 100));
            // With the defaults this is a StudyPeriod of 30 with TimePeriod.Month.
            _repository.SetStudyPeriod(new StudyPeriod(int.Parse(PeriodCount), PeriodType));
            foreach(var alternativeViewModel in AlternativeViewModels)
            {
                alternativeViewModel.Commit();
                _repository.AddAlternative(alternativeViewModel.Alternative);
                // project.DiscountRate is read only after SetDiscountRate. This call follows
                // Commit, so it comes after the alternative's own rate has been written.
                _repository.SetDiscountRateOnAlternative(project.DiscountRate, alternativeViewModel.Alternative);
            }

            // Listeners receive the same Project instance that was passed to SetProject.
            Commited(this, new VersusEventArgs<Project>(project));
        }

        private void Cancel()
        {
            Canceled(this, new EventArgs());
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// There is no object-level error; every check is per property, in the indexer below.
        /// </summary>
        public string Error { get { return null; } }

        /// <summary>
        /// WPF asks this indexer by property name. Null means valid, and any text is shown as the
        /// error. Names not listed, such as Description and PeriodType, are always valid.
        /// </summary>
        public string this[string property]
        {
            get
            {
                string result = null;
                switch(property)
                {
                    case "Name":
                        // Both checks run. An empty or all-space name gets the first message, and
                        // a name of 101 or more characters gets the second; exactly 100 characters
                        // passes.
                        if(Name.Trim().Length < 1)
                        {
                            result = "Project must have a name.";
                        }
                        if(Name.Length > 100)
                        {
                            result = "Project name must be less than 100 characters.";
                        }
                        break;
                    case "PeriodCount":
                        int periodCount;
                        // Default integer parsing accepts a sign, so "-3" parses and is then
                        // rejected by the < 1 test, as is "0"; "2.5" fails to parse.
                        if(PeriodCount.Trim().Length < 1 ||
                           !int.TryParse(PeriodCount.Trim(), out periodCount) ||
                           periodCount < 1)
                        {
                            result = "Project must have a valid positive period.";
                        }
                        break;
                    case "DiscountRate":
                        double discountRate;
                        // Only a decimal point is allowed, read with the invariant culture. "7.5"
                        // passes, while "-1", "1,000" and "7,5" fail to parse and get this
                        // message.
                        if (DiscountRate.Trim().Length < 1 ||
                           !double.TryParse(DiscountRate.Trim(), NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out discountRate) || 
                          discountRate < 0)
                        {
                            result = "Project must have a valid positive discount rate.";
                        }
                        break;
                    default:
                        break;
                }
                return result;
            }
        }
    }

    /// <summary>
    /// Edits one Alternative through text fields. The constructor copies the alternative's values
    /// in, and Commit writes them back into the same object. With a null alternative the fields
    /// stay null and Commit does nothing.
    /// </summary>
    public class AlternativeViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Bindable properties
        public string Name
        {
            set
            {
                if (this._name != value)
                {
                    _name = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Name"));
                }
            }
            get
            {
                return this._name;
            }
        }

        public string Description
        {
            set
            {
                if (this._description != value)
                {
                    // Stored trimmed, so "  a b " becomes "a b"; Name and DiscountRate are kept
                    // exactly as typed.
                    _description = value.Trim();
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                }
            }
            get
            {
                return this._description;
            }
        }

        public string DiscountRate
        {
            set
            {
                if (this._discountRate != value)
                {
                    _discountRate = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs("DiscountRate"));
                }
            }
            get
            {
                return this._discountRate;
            }
        }
        #endregion

        public event EventHandler<VersusEventArgs<Alternative>> Commited = delegate { };

        private string _name;
        private string _description;
        private string _discountRate;

        private Alternative _alternative;
        public Alternative Alternative
        {
            get
            {
                return _alternative;
            }
        }

        public AlternativeViewModel(Alternative alternative)
        {
            _alternative = alternative;
            if(_alternative != null)
            {
                Name = _alternative.Name;
                Description = _alternative.Description;
                // Shown as percent text formatted with the current culture: a Rate of 0.05 gives
                // "5".
                DiscountRate = (_alternative.DiscountRate.Rate * 100).ToString();
            }
        }

        public void Commit()
        {
            if (_alternative != null)
            {
                _alternative.Name = Name;
                _alternative.Description = Description;
                // Converts the percent text back, so "5" gives 0.05. It updates the Rate on the
                // alternative's existing DiscountRate object and parses with the current culture,
                // as the indexer's check does.
                _alternative.DiscountRate.Rate = double.Parse(DiscountRate) / 100;

                // Raised only when there was an alternative to write to.
                Commited(this, new VersusEventArgs<Alternative>(_alternative));
            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        #region IDataErrorInfo Members
        public string Error { get { return null; } }
        public string this[string property]
        {
            get
            {
                string result = null;

                switch (property)
                {
                    case "Name":
                        if (Name.Trim().Length < 1)
                        {
                            result = "Alternative must have a name.";
                        } break;
                    case "DiscountRate":
                        double discountRate;
                        // Parsed with the current culture and the default number style, unlike the
                        // project's invariant check. Negative text parses here and gets its own
                        // message.
                        if (double.TryParse(DiscountRate.Trim(), out discountRate))
                        {
                            if (discountRate < 0)
                            {
                                result = "Discount rate must be a positive number.";
                            }
                        }
                        else
                        {
                            result = "Discount rate must be a valid double.";
                        }
                        break;
                    default:
                        break;
                }
                return result;
            }
        }
        #endregion
    }
}
