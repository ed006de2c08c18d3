/*
 * Provides a modal color picker used only through a static helper. The caller passes an optional
 * starting color and gets back the chosen color, or null when the dialog ends without
 * confirmation. Setting a color moves the four channel sliders, while reading one takes the
 * background brush of a swatch button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPF
{
    /// <summary>
    /// Interaction logic for ZenvoriaColorPickerDialog.xaml
    /// </summary>
    public partial class ZenvoriaColorPickerDialog : Window
    {
        /// <summary>
        /// Passing null leaves the sliders at whatever values the window starts with.
        /// </summary>
        public static Color? ShowColorPickerDialog(Color? c)
        {
            ZenvoriaColorPickerDialog dlg = new ZenvoriaColorPickerDialog();
            if (c != null)
            {
                dlg.SelectedColor = c.Value;
            }

            bool? result = dlg.ShowDialog();
            // ShowDialog gives false or null when the dialog is cancelled or closed from the
            // window frame; only an explicit true returns a color.
            if (result != null && result.Value)
            {
                return dlg.SelectedColor;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Private, so the dialog can only be created through ShowColorPickerDialog.
        /// </summary>
        private ZenvoriaColorPickerDialog()
        {
            InitializeComponent();
        }

        public Color SelectedColor
        {
            get
            {
                // The swatch background is read as a SolidColorBrush; the setter does not write it
                // directly.
                return (_selectedColorButton.Background as SolidColorBrush).Color;
            }
            set
            {
                _alphaSlider.Value = value.A;
                _redSlider.Value = value.R;
                _greenSlider.Value = value.G;
                _blueSlider.Value = value.B;
            }
        }

        private void _okColorButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window makes ShowDialog return true.
            this.DialogResult = true;
            this.Close();
        }

        private void _canelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
