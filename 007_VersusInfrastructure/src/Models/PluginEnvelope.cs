/*
 * Groups one plugin descriptor's models and optional UIs: a core model per alternative and, where
 * used, a single common model shared across alternatives.
 */
using System.Collections.Generic;
using Versus.Extensibility;

namespace Versus.Infrastructure.Models
{
    /// <summary>
    /// Pairs a plugin model with the UI built for it; the UI stays null when models are created
    /// without UIs.
    /// </summary>
    public class PluginLump<TModel> where TModel : IVersusCostPluginModel
    {
        public TModel Model {get; private set;}
        public VersusCostPluginUI UI { get; set; }

        public PluginLump(TModel model, VersusCostPluginUI ui)
        {
            Model = model;
            UI = ui;
        }
    }

    public class PluginEnvelope
    {
        public IVersusCostPluginDescriptor PluginDescriptor { get; private set; }
        public Dictionary<Alternative, PluginLump<IVersusCostPluginCoreModel>> Cores { get; private set; }
        public PluginLump<IVersusCostPluginCommonModel> Common { get; set; }

        public PluginEnvelope(IVersusCostPluginDescriptor descriptor)
        {
            PluginDescriptor = descriptor;
            Cores = new Dictionary<Alternative, PluginLump<IVersusCostPluginCoreModel>>();
        }

        public void Add(Alternative alternative, IVersusCostPluginCoreModel coreModel)
        {
            // Adds the core model with no UI.
            this.Add(alternative, coreModel, null);
        }

        public void Add(Alternative alternative, IVersusCostPluginCoreModel coreModel, VersusCostPluginUI ui)
        {
            // Dictionary.Add throws if the alternative already has a core model, so each
            // alternative can be added only once.
            Cores.Add(alternative, new PluginLump<IVersusCostPluginCoreModel>(coreModel, ui));
        }

        public void SetCommon(IVersusCostPluginCommonModel commonModel)
        {
            SetCommon(commonModel, null);
        }

        public void SetCommon(IVersusCostPluginCommonModel commonModel, VersusCostPluginUI ui)
        {
            // Replaces any earlier common model and UI.
            Common = new PluginLump<IVersusCostPluginCommonModel>(commonModel, ui);
        }

    }
}
