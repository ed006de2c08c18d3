using System;

namespace WPF
{
    /// <summary>
    /// Convert a date to boolean value indicating if it is smaller than mindate (01/01/1753)
    /// </summary>
    class IsDateLargerThanMinDateConverter : OneWayValueConverter
    {
        public bool Invert { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public IsDateLargerThanMinDateConverter()
        {
            Invert = false;
        }

        /// <summary>
        /// Converts date to bool, indicating if value is smaller than min date
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is DateTime)
            {
                DateTime date = DateTime.Parse(value.ToString());

                // Returns true for dates before 1 Jan 1753 in the culture's calendar, e.g.
                // DateTime.MinValue gives true. Null and non-dates give Invert.
                if (date < new DateTime(1753, 1, 1, culture.Calendar))
                {
                    return !Invert;
                }
            }

            return Invert;
        }
    }
}
