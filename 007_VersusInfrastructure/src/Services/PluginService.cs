/*
 * Loads cost plugin descriptors through MEF from a "Plugins" folder beside the executing assembly,
 * scanning that folder and each of its immediate subfolders. It then looks up a loaded descriptor
 * by Guid. The constructor throws when the folder is absent, and composition fills Plugins before
 * the constructor returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using Versus.Extensibility;

namespace Versus.Infrastructure.Services
{
    public class PluginService : IPluginService
    {
        [ImportMany]
        public IEnumerable<IVersusCostPluginDescriptor> Plugins { get; set; }

        public PluginService()
        {
            string assemblyLocation = Assembly.GetExecutingAssembly().Location;
            string folder = Path.GetDirectoryName(assemblyLocation);
            string pluginsPath = Path.Combine(folder, "Plugins");

            if (!Directory.Exists(pluginsPath))
                throw new Exception(string.Format("Plugins folder doesn't exist!\n(Expecting to find {0})", pluginsPath));

            var aggregatingCatalog = new AggregateCatalog();
            aggregatingCatalog.Catalogs.Add(new DirectoryCatalog(pluginsPath));

            //add each directory separately
            DirectoryInfo mainDirectory = new DirectoryInfo(pluginsPath);
            // Only one level of subfolders is added, and a DirectoryCatalog does not search below
            // its own directory, so plugins nested deeper are not loaded.
            foreach (var dir in mainDirectory.GetDirectories())
            {
                string dirName = dir.Name;
                string path = Path.Combine(pluginsPath, dirName);
                aggregatingCatalog.Catalogs.Add(new DirectoryCatalog(path));
            }

            //create container composition
            var container = new CompositionContainer(aggregatingCatalog);
            // Composing this instance as a part fills the Plugins import.
            container.ComposeParts(this);
        }

        public IVersusCostPluginDescriptor GetDescriptorFromGuid(Guid guid)
        {
            // SingleOrDefault returns null when no plugin has the Guid and throws when more than
            // one does.
            var descriptor = Plugins.Where(plugin => plugin.Guid == guid).SingleOrDefault();
            return descriptor;
        }
    }
}
