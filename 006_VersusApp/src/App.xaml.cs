using System.Globalization;
using System.Windows;
using System.Windows.Markup;

namespace VersusApp
{
    /// <summary>
    /// The program: it starts the bootstrapper, which builds the shell and loads the modules.
    /// </summary>
    public partial class App : Application
    {
        internal VersusApp.Properties.Settings Settings
        {
            get { return VersusApp.Properties.Settings.Default; }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Bindings convert numbers in the user's culture, as the validation rules and the
            // currency format read them (WPF's own default is en-US).
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
            new Bootstrapper().Run();
        }
    }
}
