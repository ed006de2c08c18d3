// Stand-in for Prism v1 (Composite Application Library): regions. Written from the calls in Versus.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Practices.Composite.Regions
{
	/// <summary>
	/// A named place in the shell that shows views. Activating a view makes it visible and sets
	/// IsActive on an IActiveAware view.
	/// </summary>
	public interface IRegion
	{
		IEnumerable<object> Views { get; }

		IEnumerable<object> ActiveViews { get; }

		void Add(object view);

		void Remove(object view);

		void Activate(object view);

		void Deactivate(object view);
	}

	public interface IRegionManager
	{
		IDictionary<string, IRegion> Regions { get; }
	}

	public interface IRegionAdapter
	{
		IRegion Initialize(object regionTarget);
	}
}

namespace Microsoft.Practices.Composite.Wpf.Regions
{
	using Microsoft.Practices.Composite.Regions;

	/// <summary>
	/// A region whose views may all be active at once.
	/// </summary>
	public class AllActiveRegion : IRegion
	{
		private readonly ObservableCollection<object> _views = new ObservableCollection<object>();
		private readonly ObservableCollection<object> _activeViews = new ObservableCollection<object>();

		public IEnumerable<object> Views { get { return _views; } }

		public IEnumerable<object> ActiveViews { get { return _activeViews; } }

		public ObservableCollection<object> ActiveViewCollection { get { return _activeViews; } }

		public void Add(object view)
		{
			if (_views.Contains(view))
				throw new InvalidOperationException("The view is already in the region.");
			_views.Add(view);
		}

		public void Remove(object view)
		{
			Deactivate(view);
			_views.Remove(view);
		}

		public virtual void Activate(object view)
		{
			if (!_views.Contains(view))
				throw new ArgumentException("The view is not in the region.");
			if (!_activeViews.Contains(view))
				_activeViews.Add(view);
			SetIsActive(view, true);
		}

		public void Deactivate(object view)
		{
			if (_activeViews.Remove(view))
				SetIsActive(view, false);
		}

		private static void SetIsActive(object view, bool isActive)
		{
			var activeAware = view as IActiveAware;
			if (activeAware != null && activeAware.IsActive != isActive)
				activeAware.IsActive = isActive;
		}
	}

	/// <summary>
	/// A region with at most one active view: activating a view deactivates the others.
	/// </summary>
	public class SingleActiveRegion : AllActiveRegion
	{
		public override void Activate(object view)
		{
			foreach (object other in ActiveViews.Where(v => v != view).ToList())
				Deactivate(other);
			base.Activate(view);
		}
	}

	/// <summary>
	/// Base of the adapters that turn a control into a region.
	/// </summary>
	public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
	{
		public IRegion Initialize(object regionTarget)
		{
			IRegion region = CreateRegion();
			Adapt(region, (T)regionTarget);
			return region;
		}

		protected abstract void Adapt(IRegion region, T regionTarget);

		protected abstract IRegion CreateRegion();
	}

	/// <summary>
	/// A ContentControl shows the region's active view.
	/// </summary>
	public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
	{
		protected override void Adapt(IRegion region, ContentControl regionTarget)
		{
			var activeViews = ((AllActiveRegion)region).ActiveViewCollection;
			activeViews.CollectionChanged += (sender, e) => regionTarget.Content = activeViews.FirstOrDefault();
		}

		protected override IRegion CreateRegion()
		{
			return new SingleActiveRegion();
		}
	}

	/// <summary>
	/// An ItemsControl shows all the region's active views.
	/// </summary>
	public class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
	{
		protected override void Adapt(IRegion region, ItemsControl regionTarget)
		{
			regionTarget.ItemsSource = ((AllActiveRegion)region).ActiveViewCollection;
		}

		protected override IRegion CreateRegion()
		{
			return new AllActiveRegion();
		}
	}

	/// <summary>
	/// Which adapter turns a control of a given type into a region; a control takes the mapping
	/// of its nearest mapped base type.
	/// </summary>
	public class RegionAdapterMappings
	{
		private readonly Dictionary<Type, IRegionAdapter> _mappings = new Dictionary<Type, IRegionAdapter>();

		public void RegisterMapping(Type controlType, IRegionAdapter adapter)
		{
			if (_mappings.ContainsKey(controlType))
				throw new InvalidOperationException("A mapping for " + controlType + " is already registered.");
			_mappings.Add(controlType, adapter);
		}

		public IRegionAdapter GetMapping(Type controlType)
		{
			for (Type type = controlType; type != null; type = type.BaseType)
			{
				IRegionAdapter adapter;
				if (_mappings.TryGetValue(type, out adapter))
					return adapter;
			}
			throw new KeyNotFoundException("No region adapter is registered for " + controlType + ".");
		}
	}

	/// <summary>
	/// Holds the regions. A control marked with the attached RegionName becomes a region as soon
	/// as a region manager is set on the shell, or at once when it is created after that.
	/// </summary>
	public class RegionManager : IRegionManager
	{
		public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
			"RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

		private static readonly List<DependencyObject> _pendingRegionTargets = new List<DependencyObject>();
		private static RegionManager _shellRegionManager;

		private readonly RegionAdapterMappings _mappings;
		private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();

		public RegionManager(RegionAdapterMappings mappings)
		{
			_mappings = mappings;
		}

		public IDictionary<string, IRegion> Regions { get { return _regions; } }

		public static string GetRegionName(DependencyObject element)
		{
			return (string)element.GetValue(RegionNameProperty);
		}

		public static void SetRegionName(DependencyObject element, string regionName)
		{
			element.SetValue(RegionNameProperty, regionName);
		}

		/// <summary>
		/// Makes this the region manager of the shell and turns every control marked so far into
		/// its region.
		/// </summary>
		public static void SetRegionManager(DependencyObject shell, IRegionManager regionManager)
		{
			_shellRegionManager = (RegionManager)regionManager;
			foreach (DependencyObject target in _pendingRegionTargets)
				_shellRegionManager.CreateRegion(target);
			_pendingRegionTargets.Clear();
		}

		private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (_shellRegionManager != null)
				_shellRegionManager.CreateRegion(d);
			else
				_pendingRegionTargets.Add(d);
		}

		private void CreateRegion(DependencyObject target)
		{
			string name = GetRegionName(target);
			if (_regions.ContainsKey(name))
				throw new InvalidOperationException("A region named " + name + " is already registered.");
			_regions.Add(name, _mappings.GetMapping(target.GetType()).Initialize(target));
		}
	}
}

namespace Microsoft.Practices.Composite.Modularity
{
	/// <summary>
	/// A part of the program that is loaded at start.
	/// </summary>
	public interface IModule
	{
		void Initialize();
	}

	public class ModuleInfo
	{
		public ModuleInfo(Type moduleType, string[] dependsOn)
		{
			ModuleType = moduleType;
			ModuleName = moduleType.Name;
			DependsOn = dependsOn;
		}

		public Type ModuleType { get; private set; }

		public string ModuleName { get; private set; }

		public string[] DependsOn { get; private set; }
	}

	public interface IModuleEnumerator
	{
		ModuleInfo[] GetStartupLoadedModules();
	}

	/// <summary>
	/// The modules named in code, each under its type's name, with the names of the modules it
	/// depends on.
	/// </summary>
	public class StaticModuleEnumerator : IModuleEnumerator
	{
		private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();

		public StaticModuleEnumerator AddModule(Type moduleType, params string[] dependsOn)
		{
			_modules.Add(new ModuleInfo(moduleType, dependsOn));
			return this;
		}

		public ModuleInfo[] GetStartupLoadedModules()
		{
			return _modules.ToArray();
		}
	}
}
