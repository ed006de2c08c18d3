/*
 * Exposes a start and end time, a progress bar style and three data templates as dependency
 * properties, and derives two numbers for a timeline display. EndStatus is the span from StartTime
 * to EndTime in seconds. CurrentStatus is the number of seconds from StartTime to now. Both are 0
 * while their inputs are missing. Because they are plain computed properties, the
 * OnPropertyChanged override raises INotifyPropertyChanged for both whenever StartTime or EndTime
 * changes, so that bindings read them again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace WPF
{
  public partial class TimeLineStatusUserControl : UserControl, INotifyPropertyChanged
  {

    public static readonly DependencyProperty ProgressbarStyleProperty = DependencyProperty.Register("ProgressbarStyle", typeof(Style), typeof(TimeLineStatusUserControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty  StartTimeTemplateProperty = DependencyProperty.Register("StartTimeTemplate", typeof(DataTemplate), typeof(TimeLineStatusUserControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty  CurrentTimeTemplateProperty = DependencyProperty.Register("CurrentTimeTemplate", typeof(DataTemplate), typeof(TimeLineStatusUserControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty  EndTimeTemplateProperty = DependencyProperty.Register("EndTimeTemplate", typeof(DataTemplate), typeof(TimeLineStatusUserControl), new UIPropertyMetadata(null));


    public static readonly DependencyProperty StartTimeProperty = DependencyProperty.Register("StartTime", typeof(DateTime?), typeof(TimeLineStatusUserControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty EndTimeProperty = DependencyProperty.Register("EndTime", typeof(DateTime?), typeof(TimeLineStatusUserControl), new UIPropertyMetadata(null));

    public TimeLineStatusUserControl()
    {
      InitializeComponent();
    }

    public Style ProgressbarStyle
    {
      get { return (Style)GetValue(ProgressbarStyleProperty); }
      set { SetValue(ProgressbarStyleProperty, value); }
    }
    public DataTemplate StartTimeTemplate 
    {
      get { return (DataTemplate)GetValue(StartTimeTemplateProperty); }
      set { SetValue(StartTimeTemplateProperty, value); }
    }
    public DataTemplate CurrentTimeTemplate
    {
      get { return (DataTemplate)GetValue(CurrentTimeTemplateProperty); }
      set { SetValue(CurrentTimeTemplateProperty, value); }
    }
    public DataTemplate EndTimeTemplate
    {
      get { return (DataTemplate)GetValue(EndTimeTemplateProperty); }
      set { SetValue(EndTimeTemplateProperty, value); }
    }
    public DateTime? StartTime 
    {
      get { return (DateTime?)GetValue(StartTimeProperty); }
      set { SetValue(StartTimeProperty, value); }
    }
    public DateTime? EndTime 
    {
      get { return (DateTime?)GetValue(EndTimeProperty); }
      set { SetValue(EndTimeProperty, value); }
    }
    /// <summary>
    /// Example: StartTime 10:00:00 and EndTime 10:30:00 give 1800. No order is enforced, so an
    /// EndTime before StartTime yields a negative value.
    /// </summary>
    public double EndStatus
    {
      get 
      {
        if (StartTime != null && EndTime != null)
        {
          return (EndTime.Value - StartTime.Value).TotalSeconds;
        }
        else
        {
          return 0d;
        }
      }
    }

    /// <summary>
    /// Read from the clock on every get but announced only when StartTime or EndTime changes, so a
    /// binding keeps the value from its last refresh; once the end time has passed it can exceed
    /// EndStatus.
    /// </summary>
    public double CurrentStatus 
    {
      get 
      {
        if (StartTime != null)
        {
          return (DateTime.Now - StartTime.Value).TotalSeconds;
        }
        else
        {
          return 0d;
        }
      }
    }

    /// <summary>
    /// Runs for every dependency property change on the control, including the style and templates;
    /// only the two time properties affect the derived values.
    /// </summary>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);
      if (e.Property == TimeLineStatusUserControl.StartTimeProperty ||
          e.Property == TimeLineStatusUserControl.EndTimeProperty)
      {
        this.SendProperyChanged("EndStatus");
        this.SendProperyChanged("CurrentStatus");
      }
    }

    /// <summary>
    /// Starting with an empty delegate lets SendProperyChanged invoke the event without a null
    /// check, even when nothing has subscribed.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = delegate {} ;

    private void SendProperyChanged(string propertyName)
    {
      this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
   }
}
