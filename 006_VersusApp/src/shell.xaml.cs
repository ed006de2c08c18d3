/*
 * Defines a WPF window whose constructor builds the layout declared in its paired XAML markup.
 */
using System.Windows;
using System.Windows.Input;

namespace VersusApp
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : Window
    {
        public Shell()
        {
            // Creates the XAML-declared elements; code touching named elements must run after this
            // call.
            InitializeComponent();
        }

        private void Image_AccessKeyPressed(object sender, AccessKeyPressedEventArgs e)
        {

        }
    }
}
