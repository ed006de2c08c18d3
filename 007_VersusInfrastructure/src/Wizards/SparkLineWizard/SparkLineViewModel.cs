/*
 * Holds the one bindable value of the sparkline wizard.
 */
using System.ComponentModel;

namespace Versus.Infrastructure.Wizards.SparkLineWizard
{
    /// <summary>
    /// The sparkline type chosen in the wizard.
    /// </summary>
    public class SparkLineViewModel : INotifyPropertyChanged
    {
        private SparklineType _sparkLineType;
        public SparklineType SparkLineType
        {
            get { return _sparkLineType; }
            set
            {
                _sparkLineType = value;
                // Raised on every set, even with an unchanged value; the empty delegate the event
                // starts with lets it be raised with no subscribers.
                PropertyChanged(this, new PropertyChangedEventArgs("SparkLineType"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }
}
