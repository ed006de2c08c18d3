using System.Collections.Generic;
using System.IO;
using C1.C1Preview;
using UtilitiesReport;

namespace Zenvoria.Report
{
    /// <summary>
    /// Builds one A4 report: tables are queued and written into the document in order by
    /// RenderTables, lines of text are written at once, and Complete delivers the document to the
    /// output device.
    /// </summary>
    public class ReportEngine
    {
        private const int PageWidthMM = 210;
        private readonly C1PrintDocument _document = new C1PrintDocument();
        private readonly List<Table> _tables = new List<Table>();
        private int _marginLeft = 10, _marginTop = 10, _marginRight = 10, _marginBottom = 10;

        public ReportEngine()
        {
            Style = new Style();
        }

        public Output OutputDevice { get; set; }

        /// <summary>
        /// The report's base style, handed to every table as it is rendered.
        /// </summary>
        public Style Style { get; set; }

        /// <summary>
        /// Page margins in millimetres.
        /// </summary>
        public void MarginSet(int left, int top, int right, int bottom)
        {
            _marginLeft = left;
            _marginTop = top;
            _marginRight = right;
            _marginBottom = bottom;
        }

        /// <summary>
        /// The footer of every page: the info text and the page number as "Side 1 av 3".
        /// </summary>
        public void FooterSet(string info, string pageWord, string ofWord, bool showInfo, bool showPageNumbers)
        {
            string footer = showInfo ? info : "";
            if (showPageNumbers)
                footer += string.Format("    {0} [PageNo] {1} [PageCount]", pageWord, ofWord);
            _document.PageFooter = footer;
        }

        /// <summary>
        /// Queues a table that spans the page between the margins.
        /// </summary>
        public Table AddTable(TableDefinition tableDefinition)
        {
            var table = new Table(tableDefinition)
            {
                PageWriteWidth = PageWidthMM - _marginLeft - _marginRight,
                PageLeftMargin = _marginLeft
            };
            _tables.Add(table);
            return table;
        }

        /// <summary>
        /// Writes the queued tables into the document in the order they were added.
        /// </summary>
        public void RenderTables()
        {
            foreach (Table table in _tables)
                _document.Body.Children.Add(table.Render(Style));
            _tables.Clear();
        }

        /// <summary>
        /// Writes one line of text into the document, after the tables written so far.
        /// </summary>
        public void AddLineText(string text, float fontSize, FontWeight fontWeight, Align align, float spaceAfterMM)
        {
            var line = new RenderText(text);
            line.Style.FontSize = fontSize;
            line.Style.FontBold = fontWeight == FontWeight.Bold;
            line.Style.TextAlignHorz = align == Align.Right ? AlignHorzEnum.Right : align == Align.Center || align == Align.Middle ? AlignHorzEnum.Center : AlignHorzEnum.Left;
            line.Height = spaceAfterMM;
            _document.Body.Children.Add(line);
        }

        /// <summary>
        /// Writes what is still queued and delivers the document: to the printer, or to a file
        /// that the program registered for its kind is opened on.
        /// </summary>
        public void Complete()
        {
            RenderTables();
            _document.MarginLeft = _marginLeft;
            _document.MarginTop = _marginTop;
            _document.MarginRight = _marginRight;
            _document.MarginBottom = _marginBottom;

            string extension;
            switch (OutputDevice)
            {
                case Output.Printer:
                    _document.Print();
                    return;
                case Output.PdfFile:
                case Output.PdfPreview:
                case Output.PdfWeb:
                    extension = ".pdf";
                    break;
                case Output.ExcelFile:
                case Output.ExcelPreview:
                    extension = ".xls";
                    break;
                case Output.HtmlFile:
                case Output.HtmlPreview:
                case Output.HtmlWeb:
                    extension = ".html";
                    break;
                default:
                    extension = ".txt";
                    break;
            }
            string fileName = Path.Combine(Path.GetTempPath(), "Versus rapport" + extension);
            _document.Export(fileName);
            RegistryHelper.RunFileWithSpecifiedExtensionHandler(extension, fileName);
        }
    }
}
