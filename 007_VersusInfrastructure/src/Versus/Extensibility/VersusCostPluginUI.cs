/*
 * A UserControl carrying a plugin model; the parameterless constructor leaves Model null, and
 * outside the class only the other constructor sets it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Versus.Extensibility
{
    public class VersusCostPluginUI : UserControl
    {
        public VersusCostPluginUI()
        {
        }

        public VersusCostPluginUI(IVersusCostPluginModel model)
        {
            this.Model = model;
        }
        public IVersusCostPluginModel Model
        {
            get;
            private set;
        }
    }
}
