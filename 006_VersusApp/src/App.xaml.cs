using System.Windows;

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
            new Bootstrapper().Run();
        }
    }
}
