/*
 * A user control that lists maintenance costs (MroCost) from a CostLookup, filtered by an account
 * combo, a building-part combo and a search text, with a detail panel and running totals for the
 * grid selection. FilteredDetails is computed on each read. Every input change (Lookup,
 * BuildingCost, either combo, search) only raises PropertyChanged for "FilteredDetails", so bound
 * views query it again. Initialize sets UseNewNS3454 before Lookup because the Lookup change
 * triggers the list refresh, which reads the flag. Selected rows get default corrections from the
 * lookup when exactly one is selected and again whenever SelectedCosts is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPF;

namespace Zenvoria.MaintenanceCost.Gui
{
  /// <summary>
  /// Interaction logic for BuildingDetailListControl.xaml
  /// </summary>
  public partial class BuildingDetailListControl : UserControl, System.ComponentModel.INotifyPropertyChanged
  {
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Iterator: nothing runs until enumeration, and each enumeration calls SetupDefaultCorrections
    /// again on every selected row.
    /// </summary>
    public IEnumerable<MroCost> SelectedCosts
    {
      get
      {
        foreach (MroCost cost in _detailGrid.SelectedItems)
        {
          Lookup.SetupDefaultCorrections(cost, cost.CostType, UseNewNS3454);
          yield return cost;
        }
      }
    }

    /// <summary>
    /// Changes to Lookup and BuildingCost are handled in the OnPropertyChanged override; CostType
    /// and BuildingPart have no change handling here.
    /// </summary>
    public static readonly DependencyProperty BuildingCostProperty = DependencyProperty.Register("BuildingCost", typeof(BuildingCost), typeof(BuildingDetailListControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty LookupProperty = DependencyProperty.Register("Lookup", typeof(CostLookup), typeof(BuildingDetailListControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty CostTypeProperty = DependencyProperty.Register("CostType", typeof(ICodeAndName), typeof(BuildingDetailListControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty BuildingPartProperty = DependencyProperty.Register("BuildingPart", typeof(BuildingPart), typeof(BuildingDetailListControl), new UIPropertyMetadata(null));

    public BuildingCost BuildingCost
    {
      get { return (BuildingCost)GetValue(BuildingCostProperty); }
      set { SetValue(BuildingCostProperty, value); }
    }

    public CostLookup Lookup
    {
      get { return (CostLookup)GetValue(LookupProperty); }
      set { SetValue(LookupProperty, value); }
    }

    public ICodeAndName CostType
    {
      get { return (ICodeAndName)GetValue(CostTypeProperty); }
      set { SetValue(CostTypeProperty, value); }
    }

    public BuildingPart BuildingPart
    {
      get { return (BuildingPart)GetValue(BuildingPartProperty); }
      set { SetValue(BuildingPartProperty, value); }
    }

    /// <summary>
    /// Lifted decimal? sum: selected rows of 100 and 50 give 150, but once an added value is null
    /// the total stays null and 0 is returned.
    /// </summary>
    public decimal SelectedTotalCost
    {
      get
      {
        decimal? total = 0;
        foreach (MroCost cost in _detailGrid.SelectedItems)
          total += cost.TotalCost;
        return total ?? 0;
      }
    }

    /// <summary>
    /// Plain sum of CorrectedCost over the selection; an empty selection gives 0.
    /// </summary>
    public decimal SelectedTotalCorrectedCost
    {
      get
      {
        decimal total = 0;
        foreach (MroCost cost in _detailGrid.SelectedItems)
          total += cost.CorrectedCost;
        return total;
      }
    }

    /// <summary>
    /// Loaded once by FilteredDetails if still null, and reloaded on every Lookup change.
    /// </summary>
    private IEnumerable<BuildingPart> _buildingParts;
    public IEnumerable<BuildingPart> BuildingParts
    {
      get { return _buildingParts; }
      set
      {
        _buildingParts = value; SendPropertyChanged("BuildingParts");
      }
    }

    private IEnumerable<ICodeAndName> _accounts;
    public IEnumerable<ICodeAndName> Accounts
    {
      get { return _accounts; }
      set { _accounts = value; SendPropertyChanged("Accounts"); }
    }

    private bool _useNewNS3454;

    public bool UseNewNS3454
    {
      get { return _useNewNS3454; }
      set
      {
        _useNewNS3454 = value;

        // Keeps the detail panel on the same setting as the list.
        _detailControl.UseNewNS3454 = UseNewNS3454;

        SendPropertyChanged("UseNewNS3454");
      }
    }

    /// <summary>
    /// Returns null until a Lookup is set. Building parts and accounts are filled lazily on the
    /// first read, then the combos' current selections drive the query.
    /// </summary>
    public IEnumerable<MroCost> FilteredDetails
    {
      get
      {
        if (Lookup == null)
          return null;

        if (BuildingParts == null)
          BuildingParts = Lookup.GetBuildingParts();

        if (Accounts == null)
          ResetAccounts();

        var buildingPart = _buildingPartComboBox.SelectedItem as BuildingPart;
        var account = _accountComboBox.SelectedItem as ICodeAndName;

        var details = Lookup.GetMaintenanceCosts(account.Code, buildingPart, UseNewNS3454);

        // The search matches case-insensitively anywhere in Text, so "roof" matches "Flat Roof
        // repair".
        if (_searchTextBox.Text.Length > 0)
          details = details.Where(c => c.Text.ToLower().Contains(_searchTextBox.Text.ToLower()));

        // Sorted by Fg_id, and by Text within equal Fg_id values.
        details = details.OrderBy(m => m.Fg_id).ThenBy(m => m.Text);

        return details;
      }
    }

    private void ResetAccounts()
    {
      Accounts = Lookup.GetDefaultAccounts(UseNewNS3454);
    }

    public BuildingDetailListControl()
    {
      InitializeComponent();

      // Outside the designer the XAML width is cleared so the control sizes to its container.
      if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
        ClearValue(WidthProperty);

      // Subscribes to the detail panel so its total changes can be re-raised from this control.
      _detailControl.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_detailControl_PropertyChanged);
    }

    void _detailControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Only the two total properties are forwarded; other detail-panel changes are ignored.
      switch (e.PropertyName)
      {
        case "SelectedTotalCost":
        case "SelectedTotalCorrectedCost":
          SendPropertyChanged(e.PropertyName);
          break;
      }
    }

    public void Initialize(CostLookup lookup, bool useNewNS3454)
    {
      UseNewNS3454 = useNewNS3454;
      Lookup = lookup;
    }

    /// <summary>
    /// base runs first so the new value is stored before BuildingParts is reloaded from the new
    /// Lookup.
    /// </summary>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);
      using (new WPF.BusyCursor())
      {
        if (e.Property == LookupProperty)
        {
          BuildingParts = Lookup.GetBuildingParts();
          SendPropertyChanged("FilteredDetails");
        }
        else if (e.Property == BuildingCostProperty)
          SendPropertyChanged("FilteredDetails");
      }
    }

    /// <summary>
    /// Each selection or search handler only signals a refresh; FilteredDetails then runs the whole
    /// query again under a busy cursor.
    /// </summary>
    private void _accountComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      using (new WPF.BusyCursor())
      {
        SendPropertyChanged("FilteredDetails");
      }
    }

    private void _buildingPartComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      using (new WPF.BusyCursor())
      {
        SendPropertyChanged("FilteredDetails");
      }
    }

    private void SendPropertyChanged(string name)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
    }

    private void OnSearch(object sender, RoutedEventArgs e)
    {
      using (new WPF.BusyCursor())
      {
        SendPropertyChanged("FilteredDetails");
      }
    }

    private void _detailGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // The detail panel is shown only for a single selection, and default corrections are applied
      // so that row shows its corrected values; with zero or several rows selected it is hidden.
      if (_detailGrid.SelectedItems.Count == 1)
      {
        var cost = _detailGrid.SelectedItem as MroCost;
        _detailControl.Visibility = Visibility.Visible;
        Lookup.SetupDefaultCorrections(cost, cost.CostType, UseNewNS3454);
      }
      else
        _detailControl.Visibility = Visibility.Hidden;

      // Totals are raised on every selection change, whatever the count.
      SendPropertyChanged("SelectedTotalCost");
      SendPropertyChanged("SelectedTotalCorrectedCost");
    }
  }
}
