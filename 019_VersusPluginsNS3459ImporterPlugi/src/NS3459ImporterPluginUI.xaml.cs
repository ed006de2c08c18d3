/*
 * Lets the user pick an NS 3459 XML file and import it into the plugin model. Browse fills the
 * filename box from an open-file dialog. Import checks that the name is non-empty and names an
 * existing file, then calls the model's Import. It shows a status text on success and a Norwegian
 * error box on any failure.
 */
using System;
using System.Windows.Controls;
using Versus.Extensibility;
using Microsoft.Win32;
using System.Windows;
using System.IO;

namespace Versus.Plugins.NS3459ImporterPlugin
{
    /// <summary>
    /// Interaction logic for NS3459ImporterPluginUI.xaml
    /// </summary>
    public partial class NS3459ImporterPluginUI : VersusCostPluginUI
    {
        public NS3459ImporterPluginUI(IVersusCostPluginModel model) : base(model)
        {
            InitializeComponent();
        }

        public NS3459ImporterPluginModel DataModel
        {
            get
            {
                // The as cast gives null for a model of another type; the Import call then throws
                // inside the try and shows the load error.
                return Model as NS3459ImporterPluginModel;
            }
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            string filename = _filenameTextBox.Text;

            // Empty names and missing files are rejected before parsing, so the user gets a
            // specific message instead of the generic load error.
            if (filename == null || filename.Length == 0)
            {
                MessageBox.Show(String.Format("Du må angi et filnavn."), "Feil under åpning av fil");
                return;
            }

            if (!File.Exists(filename))
            {
                MessageBox.Show(String.Format("Finner ikke filen {0}.", filename), "Feil under åpning av fil");
                return;
            }

            // Any exception from reading, a missing element or a bad number ends in the catch
            // below, and the model keeps its earlier costs.
            try
            {
                // Load summary
                DataModel.Import(_filenameTextBox.Text);
                _statusTextBlock.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception)
            {
                MessageBox.Show(String.Format("Feil under lasting av fil {0}.\n\nForsikre deg om at du har en gyldig NS3459-fil.", filename), "Feil under lesing av fil");
            }
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            // Display an Open dialog box to get the name of an existing XML file
            OpenFileDialog dlg = new OpenFileDialog();
            // Reset clears earlier dialog settings before the XML filter and default extension are
            // applied.
            dlg.Reset();
            dlg.DefaultExt = ".xml";
            dlg.Filter = "XML filer (.xml)|*.xml";
            // ShowDialog returns false or null on cancel; only true fills the box, and importing
            // still waits for the Import button.
            bool? result = dlg.ShowDialog();

            // Get the selected file name and display in a TextBox
            if (result == true)
            {
                // Open document 
                _filenameTextBox.Text = dlg.FileName;
            }
        }
    }
}
