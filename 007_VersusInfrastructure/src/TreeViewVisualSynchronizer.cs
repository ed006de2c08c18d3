using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;

namespace Versus.Infrastructure
{
    /// <summary>
    /// Where a row of a tree view is shown: its item, its top relative to the tree view and its
    /// height.
    /// </summary>
    public class TreeViewVisualSyncInfo<T>
    {
        public TreeViewVisualSyncInfo(T item, double top, double height)
        {
            Item = item;
            Top = top;
            Height = height;
        }

        public T Item { get; private set; }

        public double Top { get; private set; }

        public double Height { get; private set; }
    }

    public class TreeVisualSyncEventArgs<T> : EventArgs
    {
        public TreeVisualSyncEventArgs(IEnumerable<TreeViewVisualSyncInfo<T>> items)
        {
            Items = items;
        }

        public IEnumerable<TreeViewVisualSyncInfo<T>> Items { get; private set; }
    }

    /// <summary>
    /// Tells where the shown rows of a tree view are, so that other views can line up with them.
    /// Each row's view model is turned into the item it shows with the selector. SyncInfoAvailable
    /// is raised, while the tree is shown, when the rows move (expand, collapse, scroll, resize),
    /// when the tree is shown again and on ForceRefresh.
    /// </summary>
    public class TreeViewVisualSynchronizer<TViewModel, TItem>
    {
        private readonly TreeView _tree;
        private readonly IEventAggregator _eventAggregator;
        private readonly Func<TViewModel, TItem> _selector;
        private List<TreeViewVisualSyncInfo<TItem>> _last = new List<TreeViewVisualSyncInfo<TItem>>();

        public event EventHandler<TreeVisualSyncEventArgs<TItem>> SyncInfoAvailable;

        public TreeViewVisualSynchronizer(TreeView tree, IEventAggregator eventAggregator, Func<TViewModel, TItem> selector)
        {
            _tree = tree;
            _eventAggregator = eventAggregator;
            _selector = selector;
            _tree.LayoutUpdated += (sender, e) => Refresh(false);
        }

        public void ForceRefresh()
        {
            _tree.UpdateLayout();
            Refresh(true);
        }

        private void Refresh(bool force)
        {
            // A tree that is not in the window (another page shown) has nothing to line up with.
            // It forgets its layout, so it publishes again once it is shown.
            if (!_tree.IsVisible)
            {
                _last.Clear();
                return;
            }
            var infos = new List<TreeViewVisualSyncInfo<TItem>>();
            Collect(_tree, infos);
            bool changed = infos.Count != _last.Count || infos.Where((info, i) =>
                !Equals(info.Item, _last[i].Item) || info.Top != _last[i].Top || info.Height != _last[i].Height).Any();
            if (!changed && !force)
                return;

            _last = infos;
            EventHandler<TreeVisualSyncEventArgs<TItem>> handler = SyncInfoAvailable;
            if (handler != null)
                handler(this, new TreeVisualSyncEventArgs<TItem>(infos));
        }

        private void Collect(ItemsControl parent, List<TreeViewVisualSyncInfo<TItem>> infos)
        {
            foreach (object item in parent.Items)
            {
                var container = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (container == null || !container.IsVisible || !(container.DataContext is TViewModel))
                    continue;

                var header = container.Template != null ? container.Template.FindName("PART_Header", container) as FrameworkElement : null;
                FrameworkElement row = header ?? container;
                double top = row.TranslatePoint(new Point(0, 0), _tree).Y;
                double height = header != null ? header.ActualHeight : container.ActualHeight;
                infos.Add(new TreeViewVisualSyncInfo<TItem>(_selector((TViewModel)container.DataContext), top, height));

                if (container.IsExpanded)
                    Collect(container, infos);
            }
        }
    }
}
