using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace WPF
{
    /// <summary>
    /// Converts both ways. The direction is decided by the type of the incoming value, not by which
    /// method is called.
    /// </summary>
    [ValueConversion(typeof(Visibility), typeof(bool))]   
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class VisibilityBoolConverter : IValueConverter  
      {
          public VisibilityBoolConverter()
          {
              IsInvert = false;
              ReturnOnFalse = Visibility.Collapsed;
          }
  
          /// <summary>
          /// Setting this to true will invert the boolean values.
          /// </summary> 
          public bool IsInvert { get; set; }
  
          /// <summary>
          /// Gets/sets the value that will be returned if the bool is false.
          /// Default setting is Collapsed which allows for using this in a Silverlight
          /// project, but for WPF projects the preferred default would be to use
          /// Hidden. To set WPF's default, modify the ResourceDictionary that use use
          /// this converter in.
          /// </summary>
          public Visibility ReturnOnFalse { get; set; }
  
          public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
          {
              return ConvertObject(value);
          }
  
          public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
          {
              // Same logic as Convert. With IsInvert true and ReturnOnFalse Hidden, true gives
              // Hidden and Hidden gives back true.
              return ConvertObject(value);
          }
  
          private object ConvertObject(object value)
          {
              if (value is Visibility)
              {
                  return ConvertVisibilityToBool((Visibility)value);
              }
              // Otherwise, if it is not a visibility, then this will attempt to convert to a visibility, just
              // to be careful and work in more situations.
              else
              {
                  // Values that are neither bool nor Visibility, including null, are passed
                  // through unchanged.
                  Visibility? result = ConvertBoolToVisibility(value);
                  if (result == null)
                      return value;
                  else
                      return result.Value;
              }
          }
  
          private Visibility? ConvertBoolToVisibility(object value)
          {
              if (value is bool)
              {
                  if (NegateIfRequired((bool)value)) return Visibility.Visible;
                  else return ReturnOnFalse;
              }
              else return null;
          }
  
          private bool ConvertVisibilityToBool(Visibility visibility)
          {
              switch (visibility)
              {
                  // Hidden and Collapsed both mean false, whatever ReturnOnFalse is set to. Only
                  // Visible means true.
                  case Visibility.Hidden:
                  case Visibility.Collapsed:
                      return NegateIfRequired(false);

                  default:
                      return NegateIfRequired(true);
              }
          }
  
          private bool NegateIfRequired(bool value)
          {
              // Inversion applies in both directions, to bool input and to Visibility input alike.
              if (IsInvert) return !value;
              else return value;
          }
      }
}
