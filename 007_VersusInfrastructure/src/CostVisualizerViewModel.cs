/*
 * Holds the three inputs CostVisualizer needs to draw, and raises PropertyChanged with the
 * property name whenever one of them is set.
 */
using System.ComponentModel;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure
{
  public class CostVisualizerViewModel : INotifyPropertyChanged
  {
    private ICostStreamer _costStreamer;
    private StudyPeriod _studyPeriod;
    private DiscountRate _discountRate;

    public ICostStreamer CostStreamer
    {
      get { return _costStreamer; }
      set
      {
        _costStreamer = value;
        // The event fires on every assignment, even when the value is the same.
        PropertyChanged(this, new PropertyChangedEventArgs("CostStreamer"));
      }
    }
    
    public StudyPeriod StudyPeriod
    {
      get { return _studyPeriod; }
      set
      {
        _studyPeriod = value;
        PropertyChanged(this, new PropertyChangedEventArgs("StudyPeriod"));
      }
    }

    public DiscountRate DiscountRate
    {
      get { return _discountRate; }
      set
      {
        _discountRate = value;
        PropertyChanged(this, new PropertyChangedEventArgs("DiscountRate"));
      }
    }

    public CostVisualizerViewModel() { }
    /// <summary>
    /// This constructor writes the fields directly, so it raises no change notifications.
    /// </summary>
    public CostVisualizerViewModel(ICostStreamer costStreamer, StudyPeriod studyPeriod, DiscountRate discountRate)
    {
      _costStreamer = costStreamer;
      _studyPeriod = studyPeriod;
      _discountRate = discountRate;
    }
    #region INotifyPropertyChanged Members

    /// <summary>
    /// Starting with an empty delegate lets the setters invoke PropertyChanged without a null
    /// check.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = delegate { };

    #endregion
  }
}
