using System.ComponentModel;
using System.Windows.Media;
using Versus.Infrastructure.Models;

namespace Versus.Modules.ReportModule
{
    /// <summary>
    /// An alternative in the report's list, with its colour and whether it is chosen for the report.
    /// </summary>
    public class AlternativeViewModel : INotifyPropertyChanged
    {
        private bool _isSelected;

        public AlternativeViewModel(Alternative alternative, Color color)
        {
            Alternative = alternative;
            Color = color;
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public Alternative Alternative { get; private set; }

        public Color Color { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
            }
        }
    }
}
