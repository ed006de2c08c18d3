/*
 * Builds the sensitivity-analysis report: after the shared page header, it prints the rate used
 * and then a chart of accumulated net present value per alternative. The rate arrives as a
 * percentage and is turned into a DiscountRate fraction for the series. Each alternative's series
 * is added to the chart creator, and the chart's bytes are decoded into an image placed in a
 * full-width image column. A single render and Complete then finish the report.
 */
using Zenvoria.Report;
using Gen;
using Versus.Modules.ReportModule;

namespace Reports
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Linq;
    using Versus.Infrastructure.Models;

    public class SensitivityAnalysisReport : ReportBase
    {
        public void MakeReport(ReportViewModel reportViewModel, IEnumerable<Alternative> alternatives, double interestRate, bool is3D)
        {
            Table table;
            Row r; 

            const String reportName = "Sensitivitetsanalyse";
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            var versionSub = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);

            ReportEngine report = CreateReportWithDefaults("Versus    " + versionSub);

            var common = new Common(report);
            common.PrintPageHeader(reportName, reportViewModel, Common.PageType.isFirstPage);

            report.Style.FontSize = 7;

            table = report.AddTable(GetTableDefinition("ListColumns"));
            r = table.AddRow();
            // interestRate is a percentage here, so 4 prints as "4,00 %". The caption spans three
            // columns with 3 units of space after it.
            r.Cells[0].Text = "Nåverdirente brukt for denne analysen/rapporten: " + Str.FormatNumber(interestRate, 2, true) + " %";
            r.Cells[0].Style.FontWeight = FontWeight.Bold;
            r.Cells[0].SpanCols = 3;
            r.AddSpaceAfter = 3;

            var discountRate = new DiscountRate();
            // The same 4 becomes a Rate of 0.04 for the calculation, matching the fraction form
            // that the page header multiplies by 100.
            discountRate.Rate = interestRate /100;

            SensitivityAnalysisChartCreate result = new SensitivityAnalysisChartCreate();
            // The series count is set before any series is added. The alternatives are enumerated
            // twice, once here and once in the loop below.
            result.NumberOfSeries = alternatives.Count();
            result.Is3D = is3D;

            foreach (Alternative alt in alternatives)
                    {
                // Each series is built from the alternative, the budget, the study period and this
                // analysis rate, and is labelled with the alternative's name.
                var serie = new AlternativeAccumulatedNetPresentValueSeries(alt, reportViewModel.Budget, reportViewModel.StudyPeriod, discountRate);
                result.AddAlternative(serie, alt.Name);
            }

            table = report.AddTable(GetTableDefinition("ColImageChart"));
            r = table.AddRow();
            // GetChart returns image bytes, which ImageFromBuffer decodes into a BitmapImage for
            // the cell.
            r.Cells[0].BitmapImage = common.ImageFromBuffer(result.GetChart());

            report.RenderTables();

            report.Complete();
        }
        #region GetTableDefinitionPrivate
        /// <summary>
        /// "ColImageChart" gives one image column at 100, and "ListColumns" gives a 28 percent
        /// label column plus six right-aligned 12 percent columns. Any other name gives no columns.
        /// </summary>
        private TableDefinition GetTableDefinition(String NameTableDefinition)
        {
            TableDefinition table = new TableDefinition();


            switch (NameTableDefinition)
            {
                case "ColImageChart":
                    ColumnDefinition coli1 = new ColumnDefinition(ColumnType.Image, 100);
                    table.Columns.Add(coli1);
                    return table;

                case "ListColumns":
                    ColumnDefinition col1 = new ColumnDefinition(ColumnType.Percentage, 28, FontWeight.Normal, Align.Left);
                    table.Columns.Add(col1);
                    ColumnDefinition col2 = new ColumnDefinition(ColumnType.Percentage, 12, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col2);
                    ColumnDefinition col3 = new ColumnDefinition(ColumnType.Percentage, 12, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col3);
                    ColumnDefinition col4 = new ColumnDefinition(ColumnType.Percentage, 12, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col4);
                    ColumnDefinition col5 = new ColumnDefinition(ColumnType.Percentage, 12, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col5);
                    ColumnDefinition col6 = new ColumnDefinition(ColumnType.Percentage, 12, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col6);
                    ColumnDefinition col7 = new ColumnDefinition(ColumnType.Percentage, 12, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col7);
                    return table;
            }
            return table;
        }
        #endregion
    }
}
