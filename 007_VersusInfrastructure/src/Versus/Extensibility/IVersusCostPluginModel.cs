/*
 * Saves the plugin model's state to an XML element and loads it back.
 */
using System.Xml.Linq;
using Versus.Infrastructure.Models;

namespace Versus.Extensibility
{
    public interface IVersusCostPluginModel
    {
        XElement SaveState();
        void LoadState(XElement state);
    }
}
