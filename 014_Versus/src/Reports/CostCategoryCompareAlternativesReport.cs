/*
 * Builds a comparison table, after the shared page header, with one row per cost category and one
 * column per alternative. A header row names the alternatives, a "Sum alternativ" row gives each
 * alternative's total net present value, and each selected category row gives its value per
 * alternative. At most four alternatives fit, matching the four amount columns, and any further
 * ones are left out of every row. All rows are added first and then output by a single
 * RenderTables before Complete.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenvoria.Report;
using Versus.Infrastructure.Models;
using Versus.Modules.ReportModule;

namespace Reports
{
    public class CostCategoryCompareAlternativesReport : ReportBase
    {
        /// <summary>
        /// MakeReport
        /// </summary>
        /// <param name="alternatives"></param>
        /// <param name="costCategories"></param>
        /// <param name="withSubAccounts"></param>
        /// <param name="withEmptyAccounts"></param>
        public void MakeReport(ReportViewModel reportViewModel, IEnumerable<Alternative> alternatives,
                                IEnumerable<CostCategory> costCategories,
                                bool withSubAccounts, bool withEmptyAccounts)
        {
            // Must not exceed the number of amount columns in ListColumns, since each counted
            // alternative writes into Cells[colNo].
            const int maxNumberOfAlternatives = 4;
            Table table;
            Row r;
           const string reportName = "Kostnadskategori - sammenstilling alternativer";
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            var versionSub = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);

            ReportEngine report = CreateReportWithDefaults("Versus    " + versionSub);

            var common = new Common(report);
            common.PrintPageHeader(reportName, reportViewModel, Common.PageType.isFirstPage);

            // Set after the header has been rendered, so only the comparison table uses the
            // smaller size.
            report.Style.FontSize = 7;

            table = report.AddTable(GetTableDefinition("ListColumns"));
            r = table.AddRow();
            r.Style = new Style(Border.Bottom, 0.2f);
            r.Cells[0].Text = "Kostnadskategori";

            var colNo = 0;

            //Write the alternatives as a headline
            foreach (Alternative alternative in alternatives)
            {
                // Counting before the check means the fifth alternative raises colNo to 5 and ends
                // the loop, so with six alternatives only columns 1 to 4 are filled.
                colNo += 1;

                // We are not able to display all of the above :-)
                // landscape is not a good solution
                if (colNo > maxNumberOfAlternatives)
                {
                    break;
                }

                r.Cells[colNo].Text = alternative.Name;
                // Centred on the cell alone: ColDefinition is shared by every row of this column,
                // whose amounts are right-aligned.
                r.Cells[colNo].Align = Align.Center;
            }

            colNo = 0;

            table.AddSpace(3);
            r = table.AddRow();
            r.Style = new Style(8, FontWeight.Bold);
            r.Cells[0].Text = "Sum alternativ:";
            // colNo is still 0 here, so the orange colour goes to the label cell.
            r.Cells[colNo].ForeColor = ColorTranslator.FromHtml("#CD6600");

            foreach (Alternative alternative in alternatives)
            {
                colNo += 1;

                // We are not able to display all of the above :-)
                // landscape is not a good solution
                if (colNo > maxNumberOfAlternatives)
                {
                    break;
                }

                var npv = reportViewModel.GetNetPresentValue(alternative);
                r.Cells[colNo].Text = npv;
                r.Cells[colNo].ForeColor = ColorTranslator.FromHtml("#CD6600");
            }

            foreach (CostCategory costCategory in costCategories)
            {
                bool isFrontierCostCategory = reportViewModel.CostBreakdownStructure.IsFrontierCostCategory(costCategory);

                bool emptyAccountsAreMarked = false;

                if (withEmptyAccounts)
                {
                    emptyAccountsAreMarked = true;
                }
                else if (reportViewModel.Budget.HasCostsForAlternatives(costCategory, alternatives, reportViewModel.CostBreakdownStructure))
                {
                    emptyAccountsAreMarked = true;
                }
                
                if (emptyAccountsAreMarked)
                {
                    Row row = null;

                    // Non-frontier categories get a gap and a bold dark-blue row. Frontier
                    // categories get an indented plain row only with withSubAccounts; otherwise
                    // row stays null and the category is skipped.
                    if (!isFrontierCostCategory)
                    {
                        table.AddSpace(3);
                        row = table.AddRow();
                        row.Cells[0].Style = new Style(8, FontWeight.Bold);
                        row.Cells[0].ForeColor = Color.DarkBlue;
                        row.Cells[0].Text = costCategory.Name;
                    }
                    else if (withSubAccounts)
                    {
                        row = table.AddRow();
                        row.Cells[0].Style = new Style(8);
                        row.Cells[0].Text = "   " + costCategory.Name;
                    }
                    if (row != null)
                    {
                        // Values follow the same alternative order and four-column cut-off as the
                        // header, so each amount sits under its alternative's name.
                        colNo = 0;
                        foreach (Alternative alternative in alternatives)
                        {
                            colNo += 1;

                            if (colNo > maxNumberOfAlternatives)
                            {
                                break;
                            }
                            var npv = reportViewModel.GetNetPresentValue(alternative, costCategory);
                            row.Cells[colNo].Text = npv;
                            // Right alignment for the amounts of the shared column; the header row
                            // keeps its own centring.
                            row.Cells[colNo].ColDefinition.Align = Align.Right;

                            if (!isFrontierCostCategory)
                            {
                                row.Cells[colNo].Style = new Style(8, FontWeight.Bold);
                                row.Cells[colNo].ForeColor = Color.DarkBlue;
                            }
                        }
                    }
                }
            }
            report.RenderTables();



            report.Complete();
        }
        #region GetTableDefinitionPrivate
        /// <summary>
        /// Column widths of 28 plus four times 18 give 100 percent; any other name returns an empty
        /// definition.
        /// </summary>
        private TableDefinition GetTableDefinition(String NameTableDefinition)
        {
            TableDefinition table = new TableDefinition();
            switch (NameTableDefinition)
            {
                case "ListColumns":
                    ColumnDefinition col1 = new ColumnDefinition(ColumnType.Percentage, 28, FontWeight.Normal, Align.Left);
                    table.Columns.Add(col1);
                    ColumnDefinition col2 = new ColumnDefinition(ColumnType.Percentage, 18, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col2);
                    ColumnDefinition col3 = new ColumnDefinition(ColumnType.Percentage, 18, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col3);
                    ColumnDefinition col4 = new ColumnDefinition(ColumnType.Percentage, 18, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col4);
                    ColumnDefinition col5 = new ColumnDefinition(ColumnType.Percentage, 18, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col5);
                    return table;
            }
            return table;
        }
        #endregion
    }
}
