// Stand-in for Prism v1 (Composite Application Library): the Unity bootstrapper. Written from the
// calls in Versus, on Unity 5.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Wpf.Regions;
using Unity;
using Unity.Lifetime;

namespace Microsoft.Practices.Composite.UnityExtensions
{
	/// <summary>
	/// Starts a program: Run creates the container, configures it and the region adapters, creates
	/// the shell, makes its regions and initializes the modules, in that order.
	/// </summary>
	public abstract class UnityBootstrapper
	{
		public IUnityContainer Container { get; private set; }

		public void Run()
		{
			Container = CreateContainer();
			ConfigureContainer();
			ConfigureRegionAdapterMappings();
			DependencyObject shell = CreateShell();
			if (shell != null)
				RegionManager.SetRegionManager(shell, Container.Resolve<IRegionManager>());
			InitializeModules();
		}

		protected virtual IUnityContainer CreateContainer()
		{
			return new UnityContainer();
		}

		/// <summary>
		/// Registers the event aggregator, the region adapter mappings and the region manager.
		/// </summary>
		protected virtual void ConfigureContainer()
		{
			Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
			Container.RegisterInstance(new RegionAdapterMappings(), new ContainerControlledLifetimeManager());
			Container.RegisterType<IRegionManager, RegionManager>(new ContainerControlledLifetimeManager());
		}

		/// <summary>
		/// Adds the adapters for ContentControl and ItemsControl to the registered mappings.
		/// </summary>
		protected virtual RegionAdapterMappings ConfigureRegionAdapterMappings()
		{
			RegionAdapterMappings mappings = Container.Resolve<RegionAdapterMappings>();
			mappings.RegisterMapping(typeof(ContentControl), new ContentControlRegionAdapter());
			mappings.RegisterMapping(typeof(ItemsControl), new ItemsControlRegionAdapter());
			return mappings;
		}

		protected abstract DependencyObject CreateShell();

		protected abstract IModuleEnumerator GetModuleEnumerator();

		/// <summary>
		/// Creates each module through the container and initializes it after the modules it
		/// depends on.
		/// </summary>
		protected virtual void InitializeModules()
		{
			foreach (ModuleInfo module in ModuleLoader.SortByDependencies(GetModuleEnumerator().GetStartupLoadedModules()))
				((IModule)Container.Resolve(module.ModuleType)).Initialize();
		}
	}

	public static class ModuleLoader
	{
		/// <summary>
		/// The modules in an order where each comes after those it depends on; otherwise in the
		/// order given. Throws on an unknown or circular dependency.
		/// </summary>
		public static IList<ModuleInfo> SortByDependencies(IEnumerable<ModuleInfo> modules)
		{
			var given = modules.ToList();
			var byName = given.ToDictionary(m => m.ModuleName);
			var sorted = new List<ModuleInfo>();
			var visiting = new HashSet<string>();
			Action<ModuleInfo> visit = null;
			visit = module =>
			{
				if (sorted.Contains(module))
					return;
				if (!visiting.Add(module.ModuleName))
					throw new InvalidOperationException("Circular module dependency at " + module.ModuleName + ".");
				foreach (string dependency in module.DependsOn ?? new string[0])
				{
					ModuleInfo required;
					if (!byName.TryGetValue(dependency, out required))
						throw new InvalidOperationException(module.ModuleName + " depends on the unknown module " + dependency + ".");
					visit(required);
				}
				sorted.Add(module);
			};
			foreach (ModuleInfo module in given)
				visit(module);
			return sorted;
		}
	}

	public static class UnityContainerHelper
	{
		/// <summary>
		/// The registered instance of T, or null when T is not registered.
		/// </summary>
		public static T TryResolve<T>(IUnityContainer container) where T : class
		{
			return container.IsRegistered<T>() ? container.Resolve<T>() : null;
		}
	}
}
