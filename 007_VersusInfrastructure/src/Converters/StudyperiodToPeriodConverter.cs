/*
 * Maps a StudyPeriod to the singular or plural word for its time unit, for WPF bindings that label
 * a period count. Any other value is returned unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Versus.Infrastructure.Models;
using System.Windows;
using StudyPeriod = Versus.Infrastructure.Models.StudyPeriod;

namespace Versus.Infrastructure.Converters
{
  [ValueConversion(typeof(StudyPeriod), typeof(string))]
  public class StudyperiodToPeriodConverter : IValueConverter
  {

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var period = value as StudyPeriod;
      if (period != null)
      {
        switch (period.Period)
        {
          case TimePeriod.Day:
            // The singular form is used only when PeriodCount is exactly 1, so a count of 0 or 5
            // gives "Days".
            return period.PeriodCount == 1 ? "Day" : "Days";
          case TimePeriod.Week:
            return period.PeriodCount == 1 ? "Week" : "Weeks";
          case TimePeriod.Month:
            return period.PeriodCount == 1 ? "Month" : "Months";
          case TimePeriod.Year:
            return period.PeriodCount == 1 ? "Year" : "Years";
          case TimePeriod.Decade:
            return period.PeriodCount == 1 ? "Decade" : "Decades";
          default:
            // Any TimePeriod value not listed above falls back to the generic word.
            return period.PeriodCount == 1 ? "Period" : "Periods";
        }
      }
      // Null and any value that is not a StudyPeriod pass through as they are.
      return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
