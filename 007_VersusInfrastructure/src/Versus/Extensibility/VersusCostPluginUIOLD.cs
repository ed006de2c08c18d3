using System.Windows.Controls;
using Versus.Infrastructure.Models;

namespace Versus.Extensibility
{
    /// <summary>
    /// Base class for plugin UI.
    /// </summary>
    public class VersusCostPluginUIOLD : UserControl
    {
        // This constructor is used by the XAML code. Do not remove.
        public VersusCostPluginUIOLD() {
        }

        /// <summary>
        /// The parameterless constructor leaves Computer null. Only this overload sets it, and the
        /// private setter blocks assignment from outside.
        /// </summary>
        public VersusCostPluginUIOLD(IVersusCostPluginComputerOLD computer)
        {
            this.Computer = computer;
        }

        // Just a test method to verify that it is possible to call into the plugin.
        public string Talravio() {
            return "Talravio";
        }

        public IVersusCostPluginComputerOLD Computer {
            get; 
            private set;
        }
    }
}
