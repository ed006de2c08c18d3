/*
 * Shows a modal list dialog where the user picks one or several items, and can narrow the list
 * with a case-insensitive text filter. Callers never build the window themselves. Each static
 * Select method creates it with a selection mode and captions, attaches an owner, loads the items
 * through SetItemSource and shows it modally. The selection is read back only when the dialog
 * result is true; otherwise the method returns an empty sequence or default(T). The item kind
 * recorded by SetItemSource decides whether the filter matches the Name of INameAndID items, a
 * display member property, or ToString.
 */
namespace WPF {
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Input;
  using Utilities;



  public partial class SelectWindow : Window {

    /// <summary>
    /// Bit flags combined in filterVisibility; each set bit makes the constructor show the matching
    /// filter radio button.
    /// </summary>
    public enum FilterTypeVisibility { Contains = 0x01, StartsWith = 0x02, EndsWith = 0x04 }
    enum ItemSourceDataType {Object, INameAndID }

    /// <summary>
    /// Only the Contains bit is set, so 0x01 &amp; 0x04 and 0x01 &amp; 0x02 are both zero: the
    /// ends-with and starts-with buttons are collapsed, and Contains is shown and checked.
    /// </summary>
    int filterVisibility = 0x01;
    /// <summary>
    /// Set by SetItemSource; _FilterTextBox_Search branches on it to choose how the text of an item
    /// is obtained.
    /// </summary>
    ItemSourceDataType ItemsDataType { get; set; }

    /// <summary>
    /// The shorter constructors pass nulls, which the full constructor treats like empty strings
    /// and replaces with defaults.
    /// </summary>
    private SelectWindow(SelectionMode selectionMode) : this(selectionMode, null, null, null, null) { }

    private SelectWindow(SelectionMode selectionMode, string displayMemberPath) : this(selectionMode, displayMemberPath, null, null, null) { }

    private SelectWindow(SelectionMode selectionMode, string displayMemberPath, string header) : this(selectionMode, displayMemberPath, header, null, null) {}

    private SelectWindow(SelectionMode selectionMode, string displayMemberPath, string header, string selectButton, string cancelButton) {
      InitializeComponent();
      UIHelper.SetStandardIcon(this);

      // Flags are tested in the order ends, starts, contains, so when several bits are set the
      // Contains button is the last one whose IsChecked is set.
      if ((this.filterVisibility & (int)FilterTypeVisibility.EndsWith) > 0) {
        _EndsRadioButton.Visibility = Visibility.Visible;
        _EndsRadioButton.IsChecked = true;
      } else _EndsRadioButton.Visibility = Visibility.Collapsed;

      if ((this.filterVisibility & (int)FilterTypeVisibility.StartsWith) > 0) {
        _StartsRadioButton.Visibility = Visibility.Visible;
        _StartsRadioButton.IsChecked = true;
      } else _StartsRadioButton.Visibility = Visibility.Collapsed;

      if ((this.filterVisibility & (int)FilterTypeVisibility.Contains) > 0) {
        _ContainsRadioButton.Visibility = Visibility.Visible;
        _ContainsRadioButton.IsChecked = true;
      } else _ContainsRadioButton.Visibility = Visibility.Collapsed;

      _ListBox.SelectionMode = selectionMode;
      // Cleared first so that a null or empty displayMemberPath leaves items shown, and filtered,
      // by their ToString.
      _ListBox.DisplayMemberPath = string.Empty;

      if (!string.IsNullOrEmpty(displayMemberPath)) _ListBox.DisplayMemberPath = displayMemberPath;
      if (!string.IsNullOrEmpty(selectButton)) _selectButtonTextBlock.Text = selectButton;
      if (!string.IsNullOrEmpty(cancelButton)) _cancelButtonTextBlock.Text = cancelButton;
      // Without a header argument, the default text depends on the mode: one wording for Single
      // and another for the multi-select modes.
      _HeaderTextBlock.Text = string.IsNullOrEmpty(header) ? selectionMode == SelectionMode.Single ? "Velg en oppføring" : "Velg en eller flere oppføringer" : header;

      // Extended mode needs the Ctrl key to add items to the selection, which is what the tooltip
      // explains.
      if (selectionMode == SelectionMode.Extended) _ListBox.ToolTip = "For å velge flere oppføringer må du holde \"CTRL\"-tasten\nnede mens du velger oppføringene";

      // Any cursor override active when the dialog opens is saved and cleared so the dialog shows
      // the normal cursor; the Closed handler below puts it back.
      _orgCursor = Mouse.OverrideCursor;
      Mouse.OverrideCursor = null;

      this.Closed += (s,e) => { Mouse.OverrideCursor = _orgCursor; };

    }

    /// <summary>
    /// Cursor override that was in effect before this window opened; restored when it closes.
    /// </summary>
    Cursor _orgCursor;



    public static IEnumerable<T> SelectMultiINameAndID<T>(Window owner, IEnumerable<T> items) where T : Utilities.INameAndID  => SelectMultiINameAndID(owner, items, null, null, null);

    public static IEnumerable<T> SelectMultiINameAndID<T>(Window owner, IEnumerable<T> items, string headerLabelCaption) where T : Utilities.INameAndID => SelectMultiINameAndID(owner, items, headerLabelCaption, null, null);

    /// <summary>
    /// Uses Extended mode and displays the Name member; a null owner falls back to the
    /// application's main window.
    /// </summary>
    public static IEnumerable<T> SelectMultiINameAndID<T>(Window owner, IEnumerable<T> items, string headerLabelCaption, string selectButtonCaption, string cancelButtonCaption) where T : Utilities.INameAndID {

      var selectWindow = new SelectWindow(SelectionMode.Extended, "Name", headerLabelCaption, selectButtonCaption, cancelButtonCaption);
      selectWindow.Owner = owner == null ? Application.Current.MainWindow : owner;
      selectWindow.SetItemSource(items, ItemSourceDataType.INameAndID);

      var res = selectWindow.ShowDialog();
      // ShowDialog returns a nullable bool, and only an explicit true from the select button or a
      // double click yields the selection; cancelling or closing the window returns an empty
      // array.
      return (res.HasValue && res.Value) ? selectWindow.GetSelectedItems<T>() : new T[] { };
    }


    public static T SelectSingleINameAndID<T>(Window owner, IEnumerable<T> items) where T : Utilities.INameAndID => SelectSingleINameAndID(owner, items, null, null, null);

    public static T SelectSingleINameAndID<T>(Window owner, IEnumerable<T> items, string headerLabelCaption) where T : Utilities.INameAndID => SelectSingleINameAndID(owner, items, headerLabelCaption, null, null);

    public static T SelectSingleINameAndID<T>(Window owner, IEnumerable<T> items, string headerLabelCaption, string selectButtonCaption, string cancelButtonCaption) where T : Utilities.INameAndID {
      var selectWindow = new SelectWindow(SelectionMode.Single, "Name", headerLabelCaption, selectButtonCaption, cancelButtonCaption);
      selectWindow.Owner = owner == null ? Application.Current.MainWindow : owner;
      selectWindow.SetItemSource(items, ItemSourceDataType.INameAndID);
      var res = selectWindow.ShowDialog();
      // In Single mode at most one item is selected, so FirstOrDefault returns that item, or
      // default(T) when nothing was chosen.
      return (res.HasValue && res.Value) ? selectWindow.GetSelectedItems<T>().FirstOrDefault() : default(T);
    }


    public static T SelectSingle<T>(Window owner, IEnumerable<T> items) => SelectSingle(owner, items, null, null, null,null,null);

    public static T SelectSingle<T>(Window owner, IEnumerable<T> items, string displayMemberPath) => SelectSingle(owner, items, displayMemberPath, null, null, null, null);

    public static T SelectSingle<T>(Window owner, IEnumerable<T> items, string displayMemberPath, string headerLabelCaption, string selectButtonCaption, string cancelButtonCaption, string searchText = null) {
      var selectWindow = new SelectWindow(SelectionMode.Single, displayMemberPath, headerLabelCaption, selectButtonCaption, cancelButtonCaption);
      selectWindow.Owner = owner == null ? Application.Current.MainWindow : owner;

      // Items are registered as the Object kind, so filtering uses displayMemberPath or ToString
      // rather than Name.
      selectWindow.SetItemSource(items);
      // The text is placed in the filter box before the window is shown, so the dialog opens with
      // the search term already entered.
      if (searchText != null) selectWindow._FilterTextBox.Text = searchText;
      var res = selectWindow.ShowDialog();
      return (res.HasValue && res.Value) ? selectWindow.GetSelectedItems<T>().FirstOrDefault() : default(T);
    }



    public static IEnumerable<T> SelectMulti<T>(Window owner, IEnumerable<T> items) => SelectMulti(owner, items, null, null, null,null,null, 400, 600);

    public static IEnumerable<T> SelectMulti<T>(Window owner, IEnumerable<T> items, string displayMemberPath, int width = 400, int height = 600) => SelectMulti(owner, items, displayMemberPath, null,null,null,null,  width, height);

    public static IEnumerable<T> SelectMulti<T>(Window owner, IEnumerable<T> items, string displayMemberPath, string headerLabelCaption, string selectButtonCaption, string cancelButtonCaption, string searchText = null, int width = 400, int height = 600) {
      var selectWindow = new SelectWindow(SelectionMode.Extended, displayMemberPath, headerLabelCaption, selectButtonCaption, cancelButtonCaption);
      selectWindow.Owner = owner == null ? Application.Current.MainWindow : owner;
      selectWindow.SetItemSource(items);
      // Only the multi-select overloads set the window size, which defaults to 400 by 600.
      selectWindow.Width = width;
      selectWindow.Height = height;
      if (searchText != null) selectWindow._FilterTextBox.Text = searchText;
      var res = selectWindow.ShowDialog();
      return (res.HasValue && res.Value) ? selectWindow.GetSelectedItems<T>() : new T[] { };
    }

    /// <summary>
    /// The items are copied into a list and wrapped in a ListCollectionView so that the ListBox
    /// Items view can be filtered. ToList throws for a null sequence, and the busy cursor stays up
    /// while large sequences are copied.
    /// </summary>
    void SetItemSource<T>(IEnumerable<T> selectableItems, ItemSourceDataType dataType = ItemSourceDataType.Object) {
      using (new BusyCursor()) {
        this.ItemsDataType = dataType;
        this._ListBox.ItemsSource = new ListCollectionView(selectableItems.ToList());
      }
    }

    /// <summary>
    /// Cast is deferred, so items are converted only when the caller enumerates the result, and the
    /// cast fails at that point for any item that is not a T.
    /// </summary>
    IEnumerable<T> GetSelectedItems<T>()  => _ListBox.SelectedItems.Cast<T>();

    private void _SelectButton_Click(object sender, RoutedEventArgs e) {
      // A true DialogResult is what the Select methods check before they read the selection.
      this.DialogResult = true;
      this.Close();
    }
    private void _CancelButton_Click(object sender, RoutedEventArgs e) {
      this.DialogResult = false;
      this.Close();
    }

    /// <summary>
    /// Switching the match type reapplies the current filter text without waiting for new input.
    /// </summary>
    private void _FilterTypeChanged(object sender, RoutedEventArgs e) => _FilterTextBox_Search(_FilterTextBox, new RoutedEventArgs());

    private void _ListBox_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e) {
      // A double click accepts the selected item as if Select were pressed, except in the
      // rightmost 45 pixels of the window. With Width 400, clicks at X 355 or more are ignored.
      if (_ListBox.SelectedItem != null)
        if (e.MouseDevice.GetPosition(this).X < this.Width - 45)
          _SelectButton_Click(_ListBox, new RoutedEventArgs());
    }


    private void _FilterTextBox_Search(object sender, RoutedEventArgs e) {

      // Lowercased once here and captured by the filter lambdas below, so matching ignores case
      // and a later edit of the text needs another call to take effect.
      var filterText = _FilterTextBox.Text.ToLower();

      // Resetting to a filter that only drops null items clears the previous search before IsEmpty
      // is checked, so items hidden by the last filter count again.
      _ListBox.Items.Filter = a => a != null;

      if (!_ListBox.Items.IsEmpty) {
        // An item passes when it is among the view's INameAndID items whose lowercased Name
        // matches the text. With the text "ab", "Abc" passes starts-with and contains but not
        // ends-with, and an empty text passes every name. If no radio button is checked, contains
        // is used.
        if (ItemsDataType == ItemSourceDataType.INameAndID) {
          if (_StartsRadioButton.IsChecked == true)
            _ListBox.Items.Filter = a => _ListBox.Items.Cast<Utilities.INameAndID>().Where(p => p.Name.ToLower().StartsWith(filterText)).Contains(a as Utilities.INameAndID);
          else if (_ContainsRadioButton.IsChecked == true)
            _ListBox.Items.Filter = a => _ListBox.Items.Cast<Utilities.INameAndID>().Where(p => p.Name.ToLower().Contains(filterText)).Contains(a as Utilities.INameAndID);
          else if (_EndsRadioButton.IsChecked == true)
            _ListBox.Items.Filter = a => _ListBox.Items.Cast<Utilities.INameAndID>().Where(p => p.Name.ToLower().EndsWith(filterText)).Contains(a as Utilities.INameAndID);
          else _ListBox.Items.Filter = a => _ListBox.Items.Cast<Utilities.INameAndID>().Where(p => p.Name.ToLower().Contains(filterText)).Contains(a as Utilities.INameAndID);
        } else if (this.ItemsDataType == ItemSourceDataType.Object) {

          // Copied into a local so the lambdas capture the path that was in effect when the filter
          // was built.
          string member = _ListBox.DisplayMemberPath;

          // Without a display member, the item's own ToString is matched, which is the same text
          // the ListBox shows.
          if (string.IsNullOrEmpty(member)) {
            if (_StartsRadioButton.IsChecked == true)
              _ListBox.Items.Filter = a => a.ToString().ToLower().StartsWith(filterText);
            else if (_ContainsRadioButton.IsChecked == true)
              _ListBox.Items.Filter = a => a.ToString().ToLower().Contains(filterText);
            else if (_EndsRadioButton.IsChecked == true)
              _ListBox.Items.Filter = a => a.ToString().ToLower().EndsWith(filterText);
            else _ListBox.Items.Filter = a =>  a.ToString().ToLower().Contains(filterText);
          } else {
            // With a display member, Getter.GetPropertyOfObject reads that member from each item,
            // and its ToString is what gets matched.
            if (_StartsRadioButton.IsChecked == true)
              _ListBox.Items.Filter = (a) => Utilities.Getter.GetPropertyOfObject(a, member).ToString().ToLower().StartsWith(filterText);
            else if (_ContainsRadioButton.IsChecked == true)
              _ListBox.Items.Filter = a => Utilities.Getter.GetPropertyOfObject(a, member).ToString().ToLower().Contains(filterText);
            else if (_EndsRadioButton.IsChecked == true)
              _ListBox.Items.Filter = a => Utilities.Getter.GetPropertyOfObject(a, member).ToString().ToLower().EndsWith(filterText);
            else _ListBox.Items.Filter = a => Utilities.Getter.GetPropertyOfObject(a, member).ToString().ToLower().Contains(filterText);
          }
        }
      }
    }



  }
}
