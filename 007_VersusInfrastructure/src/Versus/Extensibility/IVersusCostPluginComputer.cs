/*
 * Defines the plugin computer, which sets and reads automatable parameters as doubles, and an
 * older form that also saves and loads its state as XML and makes a Cost.
 */
using System.Xml.Linq;

namespace Versus.Extensibility
{
    public interface IVersusCostPluginComputer
    {
        void SetParameter(AutomatableParameter parameter, double val);

        double GetParameter(AutomatableParameter parameter);
    }

    public interface IVersusCostPluginComputerOLD
    {
        XElement SaveState();
        void LoadState(XElement state);

        void SetParameter(AutomatableParameter parameter, double val);

        double GetParameter(AutomatableParameter parameter);

        Versus.Infrastructure.Models.Cost MakeCost();
    }
}
