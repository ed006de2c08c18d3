using System;
using System.Linq;
using Versus.Infrastructure.Models;
using System.ComponentModel;

namespace Versus.Infrastructure
{
    /// <summary>
    /// This class servers as the ViewModel in the many MVVM setups. It gets
    /// used in quite a few wizard dialogs as well as in the ManualCostViewModel.
    /// </summary>
    public class EditCostViewModel: INotifyPropertyChanged
    {
        /// <summary>
        /// The type of this cost.
        /// </summary>
        public CostType CostType { get; internal set; }
        /// <summary>
        /// The name of the cost.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// A description of the cost.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// The assumptions that should be stated when using this cost. For example:
        /// The interest rate on the loan could change in the furure.
        /// </summary>
        public string Assumptions { get; set; }
        private int? _startYear;
        /// <summary>
        /// The starting year of the cost in which the first payment happens.
        /// When choosing the starting year, set it to years from the start
        /// of the study period, so for example if the study period is 5 years,
        /// this value should be between 0 and 5. If the universal rate has been
        /// set, then this year will be translated to which year the payment corresponds
        /// to on the real data.
        /// </summary>
        public int? StartYear
        {
            get
            {
                return _startYear;
            }
            set
            {
                _startYear = value;
                // Changing the start year changes the maximum, so bindings on the maximum and on
                // InstallmentCount are told to re-read and re-check against the new limit.
                PropertyChanged(this, new PropertyChangedEventArgs("StartYear"));
                PropertyChanged(this, new PropertyChangedEventArgs("MaximumNumberOfPayments"));
                PropertyChanged(this, new PropertyChangedEventArgs("InstallmentCount"));

            }
        }

        /// <summary>
        /// This value holds the size of a single installment. So for example, in once-off
        /// expenses this will hold the whole cost, in constant annuity expenses this will
        /// hold the size of the single payment. In linear annuity this will hold the value
        /// of the first payment. In compounded annuity the same is true.
        /// </summary>
        public decimal? InstallmentValue { get; set; }
        private int? _interval;
        /// <summary>
        /// This value holds the interval between the payments. So if the payment intervals
        /// are for example monthly, leave this value at 1, while for quarterly, change it to 3.
        /// This value will be ignored for one-time expenses. For constant annuity this value
        /// is the interval between two payments. For linear annuities it is the interval between
        /// two increses. For compounded annuity it is the interval between two compoundings.
        /// </summary>
        public int? Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Interval"));
                // Interval feeds the maximum, so the dependent properties are raised as well.
                PropertyChanged(this, new PropertyChangedEventArgs("MaximumNumberOfPayments"));
                PropertyChanged(this, new PropertyChangedEventArgs("InstallmentCount"));
            }
        }
        
        private bool? _continuous; 
        /// <summary>
        /// Tells whether or not this cost has a continuous interpretation. This value
        /// will be ignored for one-time expense. For constant annuity this value is used
        /// to divide the installment value when translating to real data. For linear annuities
        /// this value is used to divide the amount of the increases when translating to real
        /// data. For compounded annuities this value is used to divide the interest rate
        /// when translating to real data. See paper for exact formulas.
        /// </summary>
        public bool? Continuous
        {
            get
            {
                return _continuous;
            }
            set
            {
                _continuous = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Continuous"));
                // Continuous does not enter the maximum. Raising these events only makes bindings
                // re-read them.
                PropertyChanged(this, new PropertyChangedEventArgs("MaximumNumberOfPayments"));
                PropertyChanged(this, new PropertyChangedEventArgs("InstallmentCount"));
            }
        }
        private int? _installmentCount;
        /// <summary>
        /// Set this value to the number of payments. For example if you start paying at
        /// study start year 0 and pay every year for 50 years the installment count will
        /// be 50. The payment round from 0-50 is one cycle of payments. So if you pay twice
        /// every week for 10 years, the count will be 20 (2*52*10=1040 cycles). This value
        /// will be ignored for one-time expense. For constant annuity this will be the count
        /// of the payments you expect. For linear and compounded annuities the same is true.
        /// </summary>
        public int? InstallmentCount {
            get {
                return _installmentCount;
            }
            set {
                _installmentCount = value;
                PropertyChanged(this, new PropertyChangedEventArgs("InstallmentCount"));
                // The maximum is raised here too, so anything bound to it re-evaluates when the
                // count changes.
                PropertyChanged(this, new PropertyChangedEventArgs("MaximumNumberOfPayments"));
            }
        }
        private StudyPeriod _studyPeriod;
        /// <summary>
        /// Holds the study period. This is where all the costs end.
        /// </summary>
        public StudyPeriod StudyPeriod {
            get
            {
                return _studyPeriod;
            }
            set
            {
                _studyPeriod = value;
                PropertyChanged(this, new PropertyChangedEventArgs("StudyPeriod"));
                // StudyPeriod.PeriodCount feeds the maximum. InstallmentCount is not raised here.
                PropertyChanged(this, new PropertyChangedEventArgs("MaximumNumberOfPayments"));
            }
        }
        /// <summary>
        /// This holds the rate over inflation. The value 0 is no over rate. This value will be
        /// ignored for one-time expenses and constant annuities. For linear annuities this value
        /// is the amount that the payment [InstallmentValue] increases. For compounded annuities
        /// this value is the amount that the interest rate in the payment changes.
        /// </summary>
        public double? RateOverInflation { get; set; }
        /// <summary>
        /// The discount rate to use when translating to real data.
        /// </summary>
        public double DiscountRate { get; set; }
        /// <summary>
        /// A utility value that holds the maximum number of payments based on StartYear and Interval
        /// and StudyPeriod
        /// </summary>
        public int MaximumNumberOfPayments {
            get
            {
                // Without both StartYear and a nonzero Interval there is no bound, so int.MaxValue
                // stands for "unlimited". Integer division drops partial intervals: PeriodCount
                // 10, StartYear 2, Interval 3 gives 8 / 3 + 1 = 3 payments, in years 2, 5 and 8.
                // The +1 counts the payment in the start year itself.
                if (StartYear.HasValue && Interval.HasValue && Interval.Value != 0)
                    return (StudyPeriod.PeriodCount - StartYear.Value) / Interval.Value + 1;
                else
                    return int.MaxValue;
            }
        }
        /// <summary>
        /// The empty delegate lets every setter raise events without a null check, even before any
        /// view subscribes. Both constructors rely on this, because their setters run before
        /// anything is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Constructs an ECVM for a new Cost
        /// </summary>
        public EditCostViewModel(CostType costType, StudyPeriod studyPeriod, DiscountRate discountRate)
        {
            // Every other field stays null until the user sets it. MakeCost needs the fields that
            // match this cost type.
            this.CostType = costType;
            this.StudyPeriod = studyPeriod;
            // Only the rate value is stored. Later changes to the DiscountRate object are not seen
            // here, and MakeCost does not pass the rate on to the Cost.
            this.DiscountRate = discountRate.Rate;
        }
        /// <summary>
        /// Constructs an ECVM from an existing Cost
        /// </summary>
        public EditCostViewModel(Cost cost, StudyPeriod studyPeriod, DiscountRate discountRate)
        {
            this.StudyPeriod = studyPeriod;
            this.DiscountRate = discountRate.Rate;
            this.Name = cost.Name;
            this.Description = cost.Description;
            this.Assumptions = cost.Assumptions;
            // The streamer's runtime type decides the CostType. The checks use "as", so a subclass
            // is caught by the first type it derives from. Any other type, or a null CostStreamer,
            // ends in the exception below.
            if (cost.CostStreamer as OnceOffCostStreamer != null)
            {
                this.CostType = CostType.OnceOff;
                OnceOffCostStreamer ooc = cost.CostStreamer as OnceOffCostStreamer;
                // A once-off cost leaves Interval, Continuous, InstallmentCount and
                // RateOverInflation null.
                this.StartYear = ooc.StartYear;
                this.InstallmentValue = ooc.InstallmentValue;
            }
            else if(cost.CostStreamer as ConstantAnnuityCostStreamer != null)
            {
                this.CostType = CostType.ConstantAnnuity;
                ConstantAnnuityCostStreamer ooa = cost.CostStreamer as ConstantAnnuityCostStreamer;
                this.StartYear = ooa.StartYear;
                this.InstallmentValue = ooa.InstallmentValue;
                this.Interval = ooa.Interval;
                this.Continuous = ooa.Continuous;
                this.InstallmentCount = ooa.InstallmentCount;
            }
            else if (cost.CostStreamer as LinearAnnuityCostStream != null)
            {
                this.CostType = CostType.LinearAnnuity;
                LinearAnnuityCostStream ooa = cost.CostStreamer as LinearAnnuityCostStream;
                this.StartYear = ooa.StartYear;
                this.InstallmentValue = ooa.InstallmentValue;
                this.Interval = ooa.Interval;
                this.Continuous = ooa.Continuous;
                this.InstallmentCount = ooa.InstallmentCount;
                // The streamer's Rate is stored as RateOverInflation, and MakeCost maps it back
                // the other way.
                this.RateOverInflation = ooa.Rate;
            }
            else if (cost.CostStreamer as CompoundedAnnuityCostStream != null)
            {
                this.CostType = CostType.CompoundedAnnuity;
                CompoundedAnnuityCostStream ooa = cost.CostStreamer as CompoundedAnnuityCostStream;
                this.StartYear = ooa.StartYear;
                this.InstallmentValue = ooa.InstallmentValue;
                this.Interval = ooa.Interval;
                this.Continuous = ooa.Continuous;
                this.InstallmentCount = ooa.InstallmentCount;
                this.RateOverInflation = ooa.Rate;
            }
            else
            {
                throw new VersusException("Something went wrong in the EditCostViewModel!");
            }
        }
        /// <summary>
        /// Uses the information in this ViewModel to construct a Cost
        /// </summary>
        public Cost MakeCost()
        {
            // Each .Value below throws InvalidOperationException if the field is still null. A
            // once-off cost needs only InstallmentValue and StartYear. Constant annuities also
            // need Interval and Continuous, and InstallmentCount unless continuous (an empty count
            // is 0, which a continuous stream ignores); linear and compounded ones need
            // RateOverInflation too.
            Cost cost = new Cost();
            cost.Name = this.Name;
            cost.Description = this.Description;
            cost.Assumptions = this.Assumptions;
            // A CostType outside these four throws NotImplementedException, and no Cost is
            // returned.
            if (CostType == CostType.OnceOff)
            {
                OnceOffCostStreamer ooc = new OnceOffCostStreamer(); 
                ooc.InstallmentValue = this.InstallmentValue.Value;
                ooc.StartYear = this.StartYear.Value;
                cost.CostStreamer = ooc;
            }
            else if (CostType == CostType.ConstantAnnuity)
            {
                ConstantAnnuityCostStreamer ooa = new ConstantAnnuityCostStreamer();
                ooa.InstallmentValue = this.InstallmentValue.Value;
                ooa.Interval = this.Interval.Value;
                ooa.Continuous = this.Continuous.Value;
                ooa.StartYear = this.StartYear.Value;
                ooa.InstallmentCount = this.InstallmentCount.GetValueOrDefault();
                cost.CostStreamer = ooa;
            }
            else if (CostType == CostType.LinearAnnuity)
            {
                LinearAnnuityCostStream ooa = new LinearAnnuityCostStream();
                ooa.Continuous = this.Continuous.Value;
                ooa.InstallmentCount = this.InstallmentCount.GetValueOrDefault();
                ooa.InstallmentValue = this.InstallmentValue.Value;
                ooa.Interval = this.Interval.Value;
                ooa.Rate = this.RateOverInflation.Value;
                ooa.StartYear = this.StartYear.Value;
                cost.CostStreamer = ooa;
            }
            else if (CostType == CostType.CompoundedAnnuity)
            {
                CompoundedAnnuityCostStream ooa = new CompoundedAnnuityCostStream();
                ooa.Continuous = this.Continuous.Value;
                ooa.InstallmentCount = this.InstallmentCount.GetValueOrDefault();
                ooa.InstallmentValue = this.InstallmentValue.Value;
                ooa.Interval = this.Interval.Value;
                ooa.Rate = this.RateOverInflation.Value;
                ooa.StartYear = this.StartYear.Value;
                cost.CostStreamer = ooa;
            }
            else throw new NotImplementedException("Something went wrong in the EditCostViewModel!");
            return cost;
        }
    }
}
