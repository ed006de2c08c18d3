/*
 * Pairs a Cost with a classification Guid and a moniker string; the setters are internal, so code
 * outside this assembly sets them only through the constructor.
 */
using System;
using Versus.Infrastructure.Models;

namespace Versus.Extensibility
{
    public class PluginCost
    {
        public Guid Classification { get; internal set; }
        public Cost Cost { get; internal set; }
        public string Moniker { get; internal set; }
        public PluginCost(Guid classification, Cost cost, string moniker)
        {
            this.Classification = classification;
            this.Cost = cost;
            this.Moniker = moniker;
        }
    }
}
