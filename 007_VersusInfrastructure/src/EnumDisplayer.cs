using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;

namespace Versus.Infrastructure
{
  /// <summary>
  /// Converts the values of an enum to the texts of their DisplayString attributes and back. A
  /// value without the attribute shows its own name.
  /// </summary>
  public class EnumDisplayer : IValueConverter
  {
    private readonly Dictionary<object, string> _displayValues = new Dictionary<object, string>();
    private readonly Dictionary<string, object> _reverseValues = new Dictionary<string, object>();

    public EnumDisplayer()
    {
    }

    public EnumDisplayer(Type type)
    {
      Type = type;
    }

    /// <summary>
    /// The enum whose values are shown; setting it reads their display texts.
    /// </summary>
    public Type Type
    {
      get { return _type; }
      set
      {
        if (!value.IsEnum)
          throw new ArgumentException("Type must be an enum", "value");
        _type = value;
        _displayValues.Clear();
        _reverseValues.Clear();
        ReadDisplayStrings(value);
      }
    }

    private Type _type;

    private void ReadDisplayStrings(Type type)
    {
      foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
      {
        var attribute = (DisplayStringAttribute)field.GetCustomAttributes(typeof(DisplayStringAttribute), false).FirstOrDefault();
        string displayString = attribute != null && attribute.Value != null ? attribute.Value : field.Name;
        object value = field.GetValue(null);
        if (!_displayValues.ContainsKey(value))
          _displayValues.Add(value, displayString);
        if (!_reverseValues.ContainsKey(displayString))
          _reverseValues.Add(displayString, value);
      }
    }

    /// <summary>
    /// The display texts in the order of the enum's values.
    /// </summary>
    public IEnumerable<string> DisplayNames
    {
      get { return _displayValues.Values; }
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string displayString;
      return value != null && _displayValues.TryGetValue(value, out displayString) ? displayString : null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      object enumValue;
      return value != null && _reverseValues.TryGetValue(value.ToString(), out enumValue) ? enumValue : null;
    }
  }
}
