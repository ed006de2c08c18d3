/*
 * Holds the cost plugin descriptors and finds one descriptor by its Guid.
 */
using System;
using System.Collections.Generic;
using Versus.Extensibility;

namespace Versus.Infrastructure.Services
{
    public interface IPluginService
    {
        IEnumerable<IVersusCostPluginDescriptor> Plugins { get; set; }
        IVersusCostPluginDescriptor GetDescriptorFromGuid(Guid guid);
    }
}
