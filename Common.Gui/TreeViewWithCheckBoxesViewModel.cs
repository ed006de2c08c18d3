using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Common.Gui
{
    /// <summary>
    /// A node of a tree with tri-state check boxes. Checking a node checks its whole subtree; a
    /// parent whose children differ shows null (partly checked).
    /// </summary>
    public class TreeViewWithCheckBoxesViewModel<T> : INotifyPropertyChanged
    {
        private readonly List<TreeViewWithCheckBoxesViewModel<T>> _children = new List<TreeViewWithCheckBoxesViewModel<T>>();
        private TreeViewWithCheckBoxesViewModel<T> _parent;
        private bool? _isChecked = false;

        public TreeViewWithCheckBoxesViewModel(T item)
        {
            Item = item;
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public T Item { get; private set; }

        public IEnumerable<TreeViewWithCheckBoxesViewModel<T>> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Adds a child with the given item, checked as this node is, and returns it.
        /// </summary>
        public TreeViewWithCheckBoxesViewModel<T> AddChild(T item)
        {
            var child = new TreeViewWithCheckBoxesViewModel<T>(item) { _parent = this, _isChecked = _isChecked == true };
            _children.Add(child);
            return child;
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set { SetIsChecked(value, true, true); }
        }

        private void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            if (value == _isChecked)
                return;
            _isChecked = value;
            if (updateChildren && value.HasValue)
                _children.ForEach(child => child.SetIsChecked(value, true, false));
            if (updateParent && _parent != null)
                _parent.VerifyCheckState();
            PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
        }

        private void VerifyCheckState()
        {
            bool? state = _children.Select(child => child.IsChecked).Distinct().Count() == 1 ? _children[0].IsChecked : null;
            SetIsChecked(state, false, true);
        }
    }
}
