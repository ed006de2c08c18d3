/*
 * Registers the NS 3459 import plugin with the host through MEF and supplies its fixed identity,
 * display texts and its one supported classification. It also acts as the factory: CreateComputer
 * returns a fresh computer, which creates models, and CreateUI wraps a given model in the import
 * view.
 */
using System;
using System.Collections.Generic;
using Versus.Extensibility;
using System.ComponentModel.Composition;

namespace Versus.Plugins.NS3459ImporterPlugin
{
    /// <summary>
    /// Lets a MEF container find this class under the IVersusCostPluginDescriptor contract.
    /// </summary>
    [Export(typeof(IVersusCostPluginDescriptor))]
    public class NS3459ImporterPluginDescriptor : IVersusCostPluginDescriptor
    {
        public Guid Guid
        {
            get
            {
                // A new Guid object is built on each call, always with the same value.
                return new Guid("3459C8C5-3594-411b-B39B-B0E95B85E210");
            }
        }

        public string Name
        {
            get 
            {
                return "Import av kalkyle";
            }
        }

        public string Description
        {
            get
            {
                return "Import av kostnadskalkyle (prisfil) basert på NS 3459.";
            }
        }

        public string Vendor
        {
            get
            {
                return "Example Vendor";
            }
        }

        public IEnumerable<AutomatableParameter> AutomatableParameters
        {
            get
            {
                return null;
            }
        }
        
        public IEnumerable<Guid> SupportedClassifications
        {
            get 
            {
                // N12_Nybygg is the same classification the model attaches to each imported cost.
                return new List<Guid> { 
                    ClassificationHelper.N12_Nybygg
                };
            }
        }

        public IVersusCostPluginComputer CreateComputer()
        {
            return new NS3459ImporterPluginComputer();
        }

        public VersusCostPluginUI CreateUI(IVersusCostPluginModel model)
        {
            // The view expects an NS3459ImporterPluginModel; with any other model type its
            // DataModel is null.
            return new NS3459ImporterPluginUI(model);
        }
    }
}
