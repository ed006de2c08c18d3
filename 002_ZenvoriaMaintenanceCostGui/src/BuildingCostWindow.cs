/*
 * A modal dialog that lets the user either build or edit a BuildingCost (Costs mode, hosted by
 * _costControl) or pick individual MroCost rows (Details mode, hosted by _detailsControl). The
 * static Select methods build the window through chained private constructors, show it modally and
 * return the chosen result, or null when the dialog is not confirmed. The constructors only store
 * settings. Window_Loaded then supplies a CostLookup if none was given and initializes whichever
 * child control Mode names, applying any preselected account and building part in Details mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using WPF;

namespace Zenvoria.MaintenanceCost.Gui
{
  /// <summary>
  /// Interaction logic for BuildingCostWindow.xaml
  /// </summary>
  public partial class BuildingCostWindow : Window, System.ComponentModel.INotifyPropertyChanged
  {
    private string FileName { get; set; }
    private string Password { get; set; }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Preselection for Details mode, set only by the Details constructor and read in
    /// Window_Loaded; null means no preselection.
    /// </summary>
    private int? _accountNumber;
    private int? _buildingPartNumber;
    
    /// <summary>
    /// Forwarded to every lookup call and child-control initializer so the window and its controls
    /// query with the same setting.
    /// </summary>
    private bool _useNewNS3454;
    public bool UseNewNS3454
    {
      get { return _useNewNS3454; }
      set
      {
        _useNewNS3454 = value;
        SendPropertyChanged("UseNewNS3454");
      }
    }

    private Mode _mode;
    public Mode Mode
    {
      get { return _mode; }
      set
      {
        _mode = value;
        SendPropertyChanged("Mode");
      }
    }

    private CostLookup _Lookup;
    public CostLookup Lookup
    {
      get { return _Lookup; }
      set
      {
        _Lookup = value;
        SendPropertyChanged("Lookup");
      }
    }

    private CheckMode _checkMode;
    public CheckMode CheckMode
    {
      get { return _checkMode; }
      set
      {
        _checkMode = value;
        SendPropertyChanged("CheckMode");
      }
    }

    /// <summary>
    /// Reads straight through to the cost control, so it reflects that control's current check
    /// state.
    /// </summary>
    public IEnumerable<CostTriple> CheckedCosts
    {
      get { return _costControl.CheckedCosts; }
    }

    public IEnumerable<MroCost> SelectedCosts
    {
      get { return _detailsControl.SelectedCosts; }
    }

    /// <summary>
    /// Backed by _costControl rather than a field, so the window must be initialized before this is
    /// set.
    /// </summary>
    public BuildingCost BuildingCost
    {
      get { return _costControl.BuildingCost; }
      set
      {
        _costControl.BuildingCost = value;
        SendPropertyChanged("BuildingCost");
      }
    }

    public bool ShowPricePrSqm
    {
      get { return _costControl.ShowPricePrSqm; }
      set
      {
        _costControl.ShowPricePrSqm = value;
        SendPropertyChanged("ShowPricePrSqm");
      }
    }
    
    /// <summary>
    /// Every other constructor chains here so the XAML-created child controls exist before
    /// properties touch them.
    /// </summary>
    private BuildingCostWindow()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Child controls are not initialized here; that waits for Window_Loaded, when the window has
    /// been shown.
    /// </summary>
    private BuildingCostWindow(CostLookup lookup, Mode mode, CheckMode checkMode, bool useNewNS3454) : this()
    {
      this.Mode = mode;
      this.CheckMode = checkMode;
      this.Lookup = lookup;
      UseNewNS3454 = useNewNS3454;
    }

    /// <summary>
    /// Used when editing an existing cost, which is pushed into the cost control before the window
    /// loads.
    /// </summary>
    private BuildingCostWindow(CostLookup lookup, Mode mode, CheckMode checkMode, BuildingCost existingCost, bool showBuildingSelector, bool showPricePrSqm, bool useNewNS3454) : this(lookup, mode, checkMode, useNewNS3454)
    {
      this.BuildingCost = existingCost;
      _costControl.ShowCombo = showBuildingSelector;
      this.ShowPricePrSqm = showPricePrSqm;
    }

    /// <summary>
    /// Details mode is always non-checkable; the two numbers are applied as filters once the window
    /// loads.
    /// </summary>
    private BuildingCostWindow(CostLookup lookup, int? accountNumber, int? buildingPartNumber, bool useNewNS3454) : this(lookup, Mode.Details, CheckMode.NotCheckable, useNewNS3454)
    {
      _accountNumber = accountNumber;
      _buildingPartNumber = buildingPartNumber;
    }
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Wait cursor for the lookup work below; the finally block restores it even if a lookup call
      // throws.
      Cursor = System.Windows.Input.Cursors.Wait;
      try
      {
        UIHelper.SetStandardIcon(this);

        // A lookup passed by the caller is reused; otherwise one is built from Password.
        if (Lookup == null)
          Lookup = new CostLookup(Password);

        if (Mode == Mode.Costs)
          _costControl.Initialize(Lookup, CheckMode, UseNewNS3454);
        else if (Mode == Mode.Details)
        {
          _detailsControl.Initialize(Lookup, UseNewNS3454);

          ICodeAndName costType = null;

          if (_accountNumber != null)
          {
            costType = Lookup.GetAccount(_accountNumber.Value, UseNewNS3454);
            _detailsControl.CostType = costType;
          }

          BuildingPart bp = null;
          if (_buildingPartNumber != null)
          {
            bp = Lookup.GetBuildingPart(_buildingPartNumber.Value);
            _detailsControl.BuildingPart = bp;
          }
        }
      }
      finally
      {
        Cursor = null;
      }
    }

    public static IEnumerable<MroCost> SelectMaintenaceCosts(CostLookup lookup, bool useNewNS3454)
    {
      return SelectMaintenaceCosts(lookup, null, null, useNewNS3454);
    }

    public static IEnumerable<MroCost> SelectMaintenaceCosts(CostLookup lookup, int? accountNumber, int? buildingPartNumber, bool useNewNS3454)
    {
      var win = new BuildingCostWindow(lookup, accountNumber, buildingPartNumber, useNewNS3454);
      // ShowDialog returns bool?, so null is treated as cancel. The returned sequence is lazy and
      // reads the detail grid's selection when enumerated.
      if (win.ShowDialog() ?? false)
        return win.SelectedCosts;
      return null;
    }

    public static BuildingCost SelectBuildingCost(CostLookup lookup, CheckMode checkMode, bool useNewNs3454)
    {
      // Starts a new cost with the building selector and the price per square metre shown.
      return SelectBuildingCost(lookup, checkMode, null, true, true, useNewNs3454);
    }

    public static BuildingCost SelectBuildingCost(CostLookup lookup, CheckMode checkMode, BuildingCost buildingCost, bool showBuildingSelector, bool showPricePrSqm, bool useNewNS3454)
    {
      BuildingCostWindow win;
      // Without an existing cost the short constructor is used and only ShowPricePrSqm is applied;
      // showBuildingSelector is not passed to the control in this branch.
      if (buildingCost == null)
      {
        win = new BuildingCostWindow(lookup, Mode.Costs, checkMode, useNewNS3454);
        win.ShowPricePrSqm = showPricePrSqm;
      }
      else
        win = new BuildingCostWindow(lookup, Mode.Costs, checkMode, buildingCost, showBuildingSelector, showPricePrSqm, useNewNS3454);

      if (win.ShowDialog() ?? false)
        return win.BuildingCost;
      return null;
    }

    /// <summary>
    /// Converts the XML structure into a BuildingCost through the lookup, then opens it for editing
    /// in checkable mode.
    /// </summary>
    public static BuildingCost SelectBuildingCost(CostLookup lookup, XElement buildingCostStructure, bool showBuildingSelector, bool showPricePrSqm, bool useNewNS3454)
    {
      var buildingCost = lookup.GetBuildingCost(buildingCostStructure, useNewNS3454);

      return SelectBuildingCost(lookup, CheckMode.Checkable, buildingCost, showBuildingSelector, showPricePrSqm, useNewNS3454);
    }

    private void SendPropertyChanged(string name)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
    }

    /// <summary>
    /// Confirms only when something was chosen: a non-null BuildingCost in Costs mode, or at least
    /// one selected row otherwise.
    /// </summary>
    private void Button_Click(object sender, RoutedEventArgs e)
    {
      if (Mode == Mode.Costs)
        this.DialogResult = BuildingCost != null;
      else
        this.DialogResult = _detailsControl.SelectedCosts.Count() > 0;

      this.Close();
    }
  }
}
