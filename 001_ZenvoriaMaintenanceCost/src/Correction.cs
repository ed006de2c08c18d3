/*
 * Holds one correction factor with its group, description and owning cost.
 * MroCost.AddCostCorrection sets its selection after dropping any correction of the same group,
 * and every set raises IsSelected, even when the value is unchanged.
 */
using System.ComponentModel;

namespace Zenvoria.MaintenanceCost
{
    /// <summary>
    /// A correction factor of FDK_FDVKORREKSJON as a cost holds it, with the user's selection.
    /// </summary>
    public class Correction : INotifyPropertyChanged
    {
        private bool? _isSelected;

        public int ID { get; set; }
        public int Group { get; set; }
        public double? Factor { get; set; }
        public string Description { get; set; }
        public bool IsDefault { get; set; }
        public ICorrectionOwner Owner { get; set; }

        public bool? IsSelected
        {
            get { return _isSelected; }
            // A null selection is stored as false, so after any set the value is never null.
            set { SetSelection(value ?? false); }
        }

        public void SetSelection(bool isSelected)
        {
            _isSelected = isSelected;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
