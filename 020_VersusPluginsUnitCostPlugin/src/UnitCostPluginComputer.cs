/*
 * Hands out unit-cost models to the caller and keeps a reference to each one it creates. The
 * computer does its work only through CreateModel, so its state is the list of models made through
 * it.
 */
using System.Collections.Generic;

using Versus.Extensibility;

namespace Versus.Plugins.UnitCostPlugin
{
    public class UnitCostPluginComputer : IVersusStandardCostPluginComputer
    {

        /// <summary>
        /// Each model returned by CreateModel is added here. Nothing in this class removes entries,
        /// so the list grows by one on every call.
        /// </summary>
        List<UnitCostPluginModel> _models;
        public UnitCostPluginComputer()
        {

            _models = new List<UnitCostPluginModel>();
        }
        #region IVersusCostPluginComputer Members

        public IVersusCostPluginCoreModel CreateModel()
        {
            UnitCostPluginModel model = new UnitCostPluginModel();
            _models.Add(model);
            return model;
        }

        public void SetParameter(AutomatableParameter parameter, double val)
        {
            throw new System.NotImplementedException();
        }

        public double GetParameter(AutomatableParameter parameter)
        {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
