/*
 * Builds a PluginEnvelope for a descriptor and a set of alternatives. The model layout follows the
 * kind of computer the descriptor creates, and the descriptor can optionally be asked for a UI for
 * each model.
 */
using System.Collections.Generic;
using Versus.Extensibility;

namespace Versus.Infrastructure.Models
{
    public static class PluginHelper
    {
        public enum CreateOptions
        {
            CreateModelsOnly = 0,
            CreateModelsAndUIs = 1,
            /// <summary>
            /// This is an alias of CreateModelsAndUIs with the same value 1, so passing it also
            /// creates UIs.
            /// </summary>
            RequestInitialValuesFromPlugin = CreateModelsAndUIs,
        }

        public static PluginEnvelope Create(IVersusCostPluginDescriptor descriptor, IEnumerable<Alternative> alternatives, CreateOptions createOptions)
        {
            var env = new PluginEnvelope(descriptor);
            var computer = descriptor.CreateComputer();

            // A computer of neither kind leaves the envelope with no models.
            if (computer is IVersusStandardCostPluginComputer)
            {
                //standard plugins: one model per alternative.
                var scomputer = computer as IVersusStandardCostPluginComputer;
                foreach (var alt in alternatives)
                {
                    var coreModel = scomputer.CreateModel();
                    VersusCostPluginUI ui = null;
                    if (createOptions == CreateOptions.CreateModelsAndUIs)
                        ui = descriptor.CreateUI(coreModel);
                    env.Add(alt, coreModel, ui);
                }
            }
            else if (computer is IVersusAdvancedCostPluginComputer)
            {
                var acomputer = computer as IVersusAdvancedCostPluginComputer;
                //do the common one.
                var commonModel = acomputer.CreateCommonModel();
                VersusCostPluginUI cui = null;
                if (createOptions == CreateOptions.CreateModelsAndUIs)
                    cui = descriptor.CreateUI(commonModel);
                env.Common = new PluginLump<IVersusCostPluginCommonModel>(commonModel, cui);

                foreach (var alt in alternatives)
                {
                    // Each alternative still gets its own alternative-specific core model, keyed
                    // by that alternative in Cores.
                    var coreModel = acomputer.CreateAlternativeSpecificModel();
                    VersusCostPluginUI ui = null;
                    if (createOptions == CreateOptions.CreateModelsAndUIs)
                        ui = descriptor.CreateUI(coreModel);
                    env.Add(alt, coreModel, ui);
                }
            }
            return env;
        }
    }
}
