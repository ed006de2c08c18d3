/*
 * Wraps an envelope built with models only and no UIs for the given alternatives. Each
 * GetPluginSnapshot call makes a new PluginSnapshot from that same envelope.
 */
using System.Collections.Generic;
using Versus.Extensibility;

namespace Versus.Infrastructure.Models
{
    public class PluginWrapper
    {
        private PluginEnvelope _envelope;

        public PluginEnvelope Envelope
        {
            get { return _envelope; }
        }

        public PluginWrapper(IVersusCostPluginDescriptor descriptor, IEnumerable<Alternative> alternatives)
        {
            _envelope = PluginHelper.Create(descriptor, alternatives, PluginHelper.CreateOptions.CreateModelsOnly);
        }

        public PluginSnapshot GetPluginSnapshot()
        {
            return new PluginSnapshot(_envelope);
        }
    }
}
