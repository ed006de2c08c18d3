using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Wpf.Regions;

namespace VersusApp
{
    /// <summary>
    /// Makes a window a region: each view activated in it is shown in a window of its own, owned
    /// by that window and styled with WindowStyle, and closed when the view is deactivated.
    /// </summary>
    public class WindowRegionAdapter : RegionAdapterBase<Window>
    {
        public Style WindowStyle { get; set; }

        protected override void Adapt(IRegion region, Window regionTarget)
        {
            ((AllActiveRegion)region).ActiveViewCollection.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (object view in e.NewItems)
                        new Window { Content = view, Owner = regionTarget, Style = WindowStyle }.Show();
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (Window window in regionTarget.OwnedWindows.Cast<Window>().Where(w => e.OldItems.Contains(w.Content)).ToList())
                        window.Close();
                }
            };
        }

        protected override IRegion CreateRegion()
        {
            return new SingleActiveRegion();
        }
    }
}
