/*
 * Builds a FlowDocument from a multi-binding whose first value is document text and whose second
 * is a width; an optional Guid third value serves as a cache key. The text is read as RTF, as
 * FlowDocument XAML or as plain text, depending on how it starts. Each built document is saved as
 * XAML into a static cache shared by all instances. A later call with the same key reloads that
 * XAML instead of parsing the source again, and build times are written to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using System.Windows.Data;
using System.Windows;
using System.IO;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Diagnostics;
using System.Collections;

namespace WPF
{
    public class RtfToFlowConverter : IMultiValueConverter
    {

        public static IDictionary<Guid, string> Cache { get; set; }
        static RtfToFlowConverter()
        {
            Cache = new Dictionary<Guid, string>();
        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Count() < 2)
            {
                throw new ArgumentException("Incorrect values provided to RtfToFlowConverter");
            }

            // Null or empty text gives an empty FlowDocument without touching the cache.
            if (values[0] == null || values[0].ToString() == string.Empty)
            {
                return new FlowDocument();
            }

            // The rtf data
            string rtfdata = null;

            FlowDocument flow = null;

            double flowWidth = System.Convert.ToDouble(values[1]);

            // Add timing to document generation
            Stopwatch sw = new Stopwatch();

            if (values.Length == 3 && values[2] is Guid)
            {
                Guid dataKey = (Guid)values[2];
                // On a cache hit the stored string is XAML, not the source text. It is loaded with
                // XamlReader, which gives a new document object on each call, and only the widths
                // are applied again.
                if (Cache.ContainsKey(dataKey))
                {
                    sw.Start();
                    rtfdata = Cache[dataKey];
                    using (var stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(rtfdata)))
                    {
                        flow = System.Windows.Markup.XamlReader.Load(stream) as System.Windows.Documents.FlowDocument;
                        flow.PageWidth = flowWidth;
                        flow.ColumnWidth = flowWidth;
                        sw.Stop();
                        Console.WriteLine("Fetch cached document: " + sw.ElapsedMilliseconds);
                        return flow;
                    }

                }

            }
            sw.Reset();
            sw.Start();

            // Get the rtf data.
            rtfdata = values[0].ToString();

            flow = new FlowDocument();

            // The column is fixed at the bound width and set equal to the page width, so it does
            // not stretch.
            flow.IsColumnWidthFlexible = false;
            flow.IsOptimalParagraphEnabled = true;
            flow.LineStackingStrategy = LineStackingStrategy.MaxHeight;
            flow.ColumnWidth = flowWidth;
            flow.PageWidth = flowWidth;

            TextRange tr = new TextRange(flow.ContentStart, flow.ContentEnd);
            MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(rtfdata));

            try
            {
                var trimmed = rtfdata.Trim();
                // Detection uses the trimmed text: a leading "{\rtf" means RTF, a leading "<Flow"
                // means FlowDocument XAML, and anything else is loaded as plain text.
                if (trimmed.StartsWith("{\\rtf"))
                {
                    tr.Load(ms, DataFormats.Rtf);
                }
                else if (trimmed.StartsWith("<Flow"))
                {
                    var loaded = (FlowDocument)XamlReader.Load(ms);
                    // The blocks are copied to a list and cleared from the loaded document first.
                    // A block can belong to only one document, and the live collection would
                    // otherwise change while being moved.
                    var blocks = loaded.Blocks.ToList();
                    loaded.Blocks.Clear();
                    flow.Blocks.AddRange(blocks);
                }
                else
                {
                    tr.Load(ms, DataFormats.Text);
                }
            }
            finally
            {
                if (ms != null) ms.Dispose();
            }

            sw.Stop();

            Console.WriteLine("Create FlowDocument: " + sw.ElapsedMilliseconds);
            if (values.Length == 3 && values[2] is Guid)
            {
                Guid dataKey = (Guid)values[2];
                // The cache is only written when the key is absent, so the first document built
                // for a Guid is the one kept.
                if (!Cache.ContainsKey(dataKey))
                {
                    string saved = System.Windows.Markup.XamlWriter.Save(flow);
                    Cache[dataKey] = saved;
                }
            }
            return flow;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }

}
