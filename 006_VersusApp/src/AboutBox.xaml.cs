using System.Reflection;
using System.Windows;

namespace VersusApp
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public partial class AboutBox : Window
    {
        public AboutBox()
        {
            InitializeComponent();
            _versionTextBlock.Text = "Versjon " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
