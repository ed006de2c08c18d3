/*
 * Prints the parts shared by every report onto a ReportEngine given at construction: the logo row,
 * the report title, and on the first page the print date and project data. PrintPageHeader calls
 * these steps in that order. The title and project-data steps call RenderTables, so their tables
 * are output before the caller adds its own. Table layouts come from a private lookup by name, and
 * ImageFromBuffer turns chart bytes into an image for image cells.
 */
using System.IO;
using System.Windows.Media.Imaging;
using Zenvoria.Report;
using Versus.Infrastructure.Converters;
using Versus.Infrastructure.Models;

namespace Reports
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Reflection;
    using System.Windows.Forms;
    using Gen;
    using Versus.Modules.ReportModule;

    public class Common
    {


        public enum PageType
        {
            isFirstPage,
            isEachPage
        }

        /// <summary>
        /// Every print method writes into this one engine, while the report class creates and
        /// completes it.
        /// </summary>
        private ReportEngine _report;

        public Common(ReportEngine r)
        {
            _report = r;
        }

        /// <summary>
        /// Wraps the byte array in a MemoryStream and sets it as the image's source between
        /// BeginInit and EndInit. The bytes must hold a format that BitmapImage can decode.
        /// </summary>
        public BitmapImage ImageFromBuffer(Byte[] bytes)
        {
            MemoryStream stream = new MemoryStream(bytes);
          
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = stream;
            bitmapImage.EndInit();
            return bitmapImage;
        }
        #region  Enum - PageType (isFirstPage, isEachPage)
        /// <summary>
        /// The logo and title are printed for either page type; the date and project data are
        /// printed only for the first page.
        /// </summary>
        public void PrintPageHeader(string reportName, ReportViewModel reportViewModel, PageType pageType)
        {
            PrintLogoApplicationOnHeader(pageType);
            PrintReportNameEachPage(pageType, reportName);
            if (pageType == PageType.isFirstPage)
            {
                PrintReportDate();
                StudyperiodToPeriodConverter studyperiod = new StudyperiodToPeriodConverter();
                // The study-period text is the period count, a space, and the converter's text for
                // the study period in the current culture.
                string studyPeriod = reportViewModel.StudyPeriod.PeriodCount.ToString() + " " +
                                     studyperiod.Convert(reportViewModel.StudyPeriod, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);
                PrintProjectData(reportViewModel.ProjectName, reportViewModel.ProjectDescription, reportViewModel.DiscountRate.Rate, studyPeriod);    
            }
        }

        #endregion
        
        #region PrintReportNameEachPage
        public void PrintReportNameEachPage(PageType pageType, String reportName)
        {
            Table t;
            // The title sits in a single full-width column, bold at size 18 and steel-blue, after
            // a gap of 5.
            t = _report.AddTable(this.GetTableDefinition("ColumnsReportName"));
            t.AddSpace(5);
            Row r;
            r = t.AddRow();
            r.Cells[0].Text = reportName;
            r.Cells[0].ForeColor = ColorTranslator.FromHtml("#4A708B");

            // Rendering here outputs the logo and title tables before the date line and project
            // data that follow.
            _report.RenderTables();
        }


        #endregion

        #region PrintReportDate
        public void PrintReportDate()
        {
            // The date is the date of printing, right-aligned at size 9.
            _report.AddLineText("Dato: " + DateTime.Now.ToString("dd.MM.yyyy"), 9, FontWeight.Normal, Align.Right, 0);
        }
        #endregion

        #region GetProgramVersion
        public static string GetProgramVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        #endregion

        #region PrintLogoApplicationOnHeader
        public void PrintLogoApplicationOnHeader(PageType pageType)
        {
            Table t;
            t = _report.AddTable(GetTableDefinition("ColumnsLogoApplicationHeader"));
            Row r;
            r = t.AddRow();

            //image left
            Bitmap bmpApp = null;
            Assembly asm1 = Assembly.GetExecutingAssembly();
            // Both logos are embedded resources looked up by their full manifest name. A renamed
            // resource makes GetManifestResourceStream return null, and the Bitmap constructor
            // then throws.
            Stream stm1 = asm1.GetManifestResourceStream("Versus.Modules.ReportModule.Images.LogoVersus.bmp");
            bmpApp = new Bitmap(stm1);
            r.Cells[0].Bitmap = bmpApp;

            //image right
            Bitmap bmpApp1 = null;
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stm = asm.GetManifestResourceStream("Versus.Modules.ReportModule.Images.LogoQualeriaBlack.png");
            bmpApp1 = new Bitmap(stm);
            r.Cells[2].Bitmap = bmpApp1;

            // An empty full-width cell with a 0.5 gray bottom border draws the rule under the
            // logos.
            t = _report.AddTable(GetTableDefinition("ColumnsReportFullWidth"));
            r = t.AddRow();
            r.Cells[0].Text = "";
            r.Cells[0].Style = new Style(Border.Bottom, 0.5f);
            r.Cells[0].Style.BorderColor = Color.Gray;
        }
        #endregion

        #region PrintProjectData
        public void PrintProjectData(string projectName, string projectDescription, double discountRate, String studyPeriod)
        {
            Table t;
            t = _report.AddTable(GetTableDefinition("ColumnsProjectData"));
            Row r;
            r = t.AddRow();
            r.Cells[0].Text = "Prosjekt:";
            r.Cells[1].Text = projectName;
            r = t.AddRow();
            r.Cells[0].Text = "Nåverdirente:";
            // The rate is held as a fraction, so 0.04 becomes 4 and is formatted as "4,00 %" with
            // two decimals forced.
            r.Cells[1].Text = Str.FormatNumber(discountRate * 100, 2, true) + " %";
            r = t.AddRow();
            r.Cells[0].Text = "Studieperiode:";
            r.Cells[1].Text = studyPeriod;

            // A thinner 0.2 gray rule and a blank spacer row close the project block.
            t = _report.AddTable(GetTableDefinition("ColumnsReportFullWidth"));
            r = t.AddRow();
            r.Cells[0].Text = "";
            r.Cells[0].Style = new Style(Border.Bottom, 0.2f);
            r.Cells[0].Style.BorderColor = Color.Gray;

            WriteLineSpace(t);

            _report.RenderTables();
        }
        #endregion

        #region PrintSelectionCriteria
        public void PrintSelectionCriteria(string selectionCriteriaString)
        {
            // Surrounding whitespace is removed first, and nothing is printed when only whitespace
            // remains.
            selectionCriteriaString = selectionCriteriaString.Trim();
            if (selectionCriteriaString.Length == 0)
            {
                return;
            }
            Table t;
            t = _report.AddTable(GetTableDefinition("ColumnSelectionCriteria"));
            Row r;
            r = t.AddRow();
            r.Cells[0].Text = selectionCriteriaString;
            r.Cells[0].ForeColor = Color.Gray;
            r.Cells[0].Style.FontWeight = FontWeight.Bold;
            _report.RenderTables();
        }

        /// <summary>
        /// Skips null or empty content, so no label ever appears without a value. The label goes in
        /// column 1 and the value in column 2.
        /// </summary>
        private void WriteLine(Table table, String leadText, Object content)
        {
            if (content == null)
            {
                return; 
            }
            if (content.ToString().Length == 0)
            {
                return;
            }
            Row r;
            r = table.AddRow();
            r.Cells[1].Text = leadText;
            r.Cells[2].Text = content.ToString();
        }

        private void WriteLineSpace(Table table)
        {
            Row r;
            r = table.AddRow();
            // A white full stop gives the row some text, so it shows as blank space.
            r.Cells[0].Text = ".";
            r.Cells[0].ForeColor = Color.White;
        }
        #endregion

        #region GetTableDefinitionPrivate
        /// <summary>
        /// Unknown names give a definition with no columns. In the logo layout, the two fixed
        /// columns hold the logos and the 69 percent column keeps them apart.
        /// </summary>
        private TableDefinition GetTableDefinition(String NameTableDefinition)
        {
            TableDefinition table = new TableDefinition();

            switch (NameTableDefinition)
            {
                case "ColumnsReportFullWidth":
                    ColumnDefinition col1 = new ColumnDefinition(ColumnType.Percentage, 100);
                    table.Columns.Add(col1);
                    return table;
                case "ColumnsReportName":
                    ColumnDefinition col22 = new ColumnDefinition(ColumnType.Percentage, 100, FontWeight.Bold, 18);
                    table.Columns.Add(col22);
                    return table;
                case "ColumnsLogoApplicationHeader":
                    ColumnDefinition col3L = new ColumnDefinition(ColumnType.Fixed, 25);
                    col3L.Align = Align.Right;
                    table.Columns.Add(col3L);
                    ColumnDefinition col4 = new ColumnDefinition(ColumnType.Percentage, 69);
                    table.Columns.Add(col4);
                    ColumnDefinition col3 = new ColumnDefinition(ColumnType.Fixed, 6);
                    col3.Align = Align.Right;
                    table.Columns.Add(col3);
                    return table;
                case "ColumnSelectionCriteria":
                    ColumnDefinition col1s = new ColumnDefinition(ColumnType.Percentage, 100, FontWeight.Bold);
                    table.Columns.Add(col1s);  
                    return table;
                case "ColumnsProjectData":
                    ColumnDefinition colp1 = new ColumnDefinition(ColumnType.Percentage, 16, FontWeight.Bold);
                    table.Columns.Add(colp1);
                    ColumnDefinition colp2 = new ColumnDefinition(ColumnType.Percentage, 84, FontWeight.Bold);
                    table.Columns.Add(colp2);
                    return table;
            }
            return table;
        }
        #endregion
    }
}
