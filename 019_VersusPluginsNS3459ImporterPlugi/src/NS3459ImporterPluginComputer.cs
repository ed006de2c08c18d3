using System;
using System.Collections.Generic;
using Versus.Extensibility;

namespace Versus.Plugins.NS3459ImporterPlugin
{
    /// <summary>
    /// Creates plugin models for the host, keeping each one in a list; it supports no parameter
    /// automation.
    /// </summary>
    public class NS3459ImporterPluginComputer : IVersusStandardCostPluginComputer
    {
        /// <summary>
        /// Holds every model returned by CreateModel; entries are only added.
        /// </summary>
        List<NS3459ImporterPluginModel> _models = null;

        public NS3459ImporterPluginComputer()
        {
            _models = new List<NS3459ImporterPluginModel>();
        }

        public IVersusCostPluginCoreModel CreateModel()
        {
            NS3459ImporterPluginModel model = new NS3459ImporterPluginModel();
            _models.Add(model);
            return model;
        }

        public void SetParameter(AutomatableParameter parameter, double val)
        {
            // Both parameter methods throw NotSupportedException, matching the descriptor's null
            // AutomatableParameters.
            throw new NotSupportedException();
        }

        public double GetParameter(AutomatableParameter parameter)
        {
            throw new NotSupportedException();
        }
    }
}
