/*
 * Holds two converters that produce TextBlocks or comparisons. RtfToTextBlockConverter takes text,
 * a width and an optional Guid key, and builds a TextBlock through the string extension
 * GetStringAsXamlParagraphs followed by GetParagraphsAsTextBlock. It keeps the result as XAML in a
 * static Guid-keyed cache shared by all instances. LongerThanConverter and LargerThanConverter
 * compare a value against an integer parameter and report false whenever the comparison cannot be
 * made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows;
using System.IO;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Globalization;
using Utilities;

namespace WPF
{
    public class RtfToTextBlockConverter : IMultiValueConverter
    {

        public static IDictionary<Guid, string> Cache { get; set; }
        static RtfToTextBlockConverter()
        {
            Cache = new Dictionary<Guid, string>();
        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Count() < 2)
            {
                throw new ArgumentException("Incorrect values provided to RtfToFlowConverter");
            }

            // Null or empty text gives an empty TextBlock and bypasses the cache.
            if (values[0] == null || values[0].ToString() == string.Empty)
            {
                return new TextBlock();
            }

            // The rtf data
            string rtfdata = null;

            double flowWidth = System.Convert.ToDouble(values[1]);

            TextBlock blk = null;

            if (values.Length == 3 && values[2] is Guid)
            {
                Guid dataKey = (Guid)values[2];

                try 
                {
                    // A cache hit is reloaded from its XAML, giving a fresh TextBlock on each
                    // call. If loading fails, the entry is removed and the block is rebuilt below,
                    // which fills the cache again.
                    if (Cache.ContainsKey(dataKey)) 
                    {
                        rtfdata = Cache[dataKey];
                        using (var stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(rtfdata)))
                        {
                            blk = System.Windows.Markup.XamlReader.Load(stream) as System.Windows.Controls.TextBlock;
                            return blk;
                        }
                    }
                } 
                catch {
                    Console.WriteLine("DEBUG: Error during Cache operation, must regenerate Xaml");
                    Cache.Remove(dataKey);
                }
            }
            // Get the rtf data.
            rtfdata = values[0].ToString();

            var paras = rtfdata.GetStringAsXamlParagraphs();
            
            // The paragraphs are turned into a TextBlock using the dispatcher of the calling
            // thread, and the block's width is then capped at 800.
            blk = paras.GetParagraphsAsTextBlock(Dispatcher.CurrentDispatcher);
            blk.MaxWidth = 800;
            if (values.Length == 3 && values[2] is Guid)
            {
                Guid dataKey = (Guid)values[2];
                // Only absent keys are written, so an existing entry is kept.
                if (!Cache.ContainsKey(dataKey))
                {
                    string saved = System.Windows.Markup.XamlWriter.Save(blk);
                    Cache[dataKey] = saved;
                }
            }
            return blk;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Determines if an objects string value is longer than a certain length
    /// </summary>
    public class LongerThanConverter : OneWayValueConverter
    {
        #region IValueConverter Members

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                try
                {
                    // For example, "hello" with parameter "3" gives 5 > 3, so true. A null
                    // parameter, or one that is not an integer, throws inside the try and ends as
                    // false.
                    var valueLength = value.ToString().Length;
                    var paramValue = System.Convert.ToInt32(parameter.ToString());
                    return valueLength > paramValue;
                }
                catch
                { }
            }

            return false;
        }

        #endregion
    }

    /// <summary>
    /// Determines if an objects string value is larger than a certain value
    /// </summary>
    public class LargerThanConverter : OneWayValueConverter
    {
        #region IValueConverter Members

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try 
            {
                // Both sides must convert to Int32: "12" against "10" gives true. "12.5", a null
                // value or a null parameter throws, and the exception is caught, so false is
                // returned.
                var valueInt = System.Convert.ToInt32(value.ToString());
                var paramValue = System.Convert.ToInt32(parameter.ToString());
                return valueInt > paramValue;
            }
            catch{ }
            
            return false;
        }

        #endregion
    }
}
