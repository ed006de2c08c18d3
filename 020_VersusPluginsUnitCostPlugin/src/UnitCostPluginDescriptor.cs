/*
 * Presents the unit-cost plugin to a host that finds it through MEF, which uses the Export
 * attribute to register it as an IVersusCostPluginDescriptor. The host reads the identity
 * properties and calls the factory methods, which build a new computer, or a new UI for a given
 * model, on each call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Versus.Extensibility;
using System.ComponentModel.Composition;
namespace Versus.Plugins.UnitCostPlugin
{
    [Export(typeof(IVersusCostPluginDescriptor))]

    public class UnitCostPluginDescriptor : IVersusCostPluginDescriptor
    {
        #region IVersusCostPluginDescriptor Members

        public System.Guid Guid
        {
            // The Guid is built from fixed numbers, so every call returns an equal value even
            // though each call makes a new instance.
            get { return new Guid(3992255764u, 44459, 20008, 155, 155, 88, 11, 47, 160, 111, 72); }
        }

        public string Name
        {
            get { return "Enhetskostnad"; }
        }

        public string Description
        {
            get { return "Engangskostnad vil kalkuleres på grunnlag av oppgitt enhet, mengde og pris per enhet."; }
        }

        public string Vendor
        {
            get { return "Versus Team"; }
        }

        public IEnumerable<AutomatableParameter> AutomatableParameters
        {
            get { return null; }
        }

        public IEnumerable<Guid> SupportedClassifications
        {
            get { return null; }
        }

        public IVersusCostPluginComputer CreateComputer()
        {
            return new UnitCostPluginComputer();
        }

        public VersusCostPluginUI CreateUI(IVersusCostPluginModel model)
        {
            // The UI is tied to the model passed in. The descriptor keeps no reference to it or to
            // the computers it creates.
            return new UnitCostPluginUI(model);
        }

        #endregion
    }
}
