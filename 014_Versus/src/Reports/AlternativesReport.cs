/*
 * Builds the report of alternatives by cost category. After the shared page header, one
 * four-column table lists every alternative with its net present value, then the cost categories
 * chosen by the flags with each category's value for that alternative. It can also list the
 * individual costs behind each category. Rows are only added to the table while looping; nothing
 * is output until RenderTables, and Complete finishes the report after that. The flags decide
 * which categories appear, whether frontier categories show as indented sub-rows, and how much
 * cost detail is written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenvoria.Report;
using Versus.Infrastructure.Models;
using Versus.Modules.ReportModule;

namespace Reports
{
    public class AlternativesReport : ReportBase
    {
        /// <summary>
        /// MakeReport
        /// </summary>
        public void MakeReport(ReportViewModel reportViewModel, IEnumerable<Alternative> alternatives, 
                                IEnumerable<CostCategory> costCategories, 
                                bool withSubAccounts, bool withEmptyAccounts,
                                bool withAlternativeDescr, bool withDetails, bool withDetailsDescr)
        {
            Table table;
            Row r;


            // The title goes to the page header. The assembly version, formatted as
            // Major.Minor.Build.Revision, ends up in the footer text set by
            // CreateReportWithDefaults.
            const String reportName = "Alternativer - kostnadskategorier";
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            var versionSub = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);

            ReportEngine report = CreateReportWithDefaults("Versus    " + versionSub);

            var common = new Common(report);
            // The header is printed and rendered before the list table is created, so it stands
            // above the list on the first page.
            common.PrintPageHeader(reportName, reportViewModel, Common.PageType.isFirstPage);

            table = report.AddTable(GetTableDefinition("ListColumns"));

            // Each alternative starts with a gap and an orange bold heading spanning the first
            // three columns, with its total net present value in the right-aligned fourth column.
            foreach (Alternative a in alternatives)
            {
                table.AddSpace(3);
                r = table.AddRow();
                r.Cells[0].Text = a.Name;
                r.Cells[0].SpanCols = 3;
                r.Cells[0].Style = new Style(12, FontWeight.Bold);
                r.Cells[0].ForeColor = ColorTranslator.FromHtml("#CD6600");

                var npv = reportViewModel.GetNetPresentValue(a);
                
                r.Cells[3].Text = npv;
                r.Cells[3].Style = new Style(10, FontWeight.Bold);
                r.Cells[3].ForeColor = ColorTranslator.FromHtml("#CD6600");

                if (withAlternativeDescr)
                {
                    r = table.AddRow();
                    r.Cells[0].Text = a.Description;
                    r.Cells[0].SpanCols = 3;
                    r.Cells[0].ForeColor = ColorTranslator.FromHtml("#CD6600");
                }

                foreach (CostCategory kc in costCategories)
                {
                    // Frontier categories are written as indented sub-rows; the others are written
                    // as bold dark-blue group rows.
                    bool isFrontierCostCategory = reportViewModel.CostBreakdownStructure.IsFrontierCostCategory(kc);

                    bool emptyAccountsAreMarked = false;

                    // A category is listed when empty accounts are wanted. Otherwise it is listed
                    // only when the budget reports costs for it across all the alternatives passed
                    // in, not just the current one, so every alternative lists the same
                    // categories.
                    if (withEmptyAccounts)
                    {
                        emptyAccountsAreMarked = true;
                    }
                    else if (reportViewModel.Budget.HasCostsForAlternatives(kc, alternatives, reportViewModel.CostBreakdownStructure))
                    {
                        emptyAccountsAreMarked = true;
                    }

                    if (emptyAccountsAreMarked)
                    {
                        var kcTotal = reportViewModel.GetNetPresentValue(a, kc);

                        // A frontier category gets no row of its own when withSubAccounts is off,
                        // but its cost details below are still written when withDetails is on.
                        if (!isFrontierCostCategory)
                        {
                            r = table.AddRow();
                            r.Style = new Style(10, FontWeight.Bold);
                            r.Cells[0].ForeColor = Color.DarkBlue;
                            r.Cells[0].Text = " " + kc.Name;
                            r.Cells[0].SpanCols = 3;
                            r.Cells[3].Text = kcTotal;
                            r.Cells[3].Style.FontWeight = FontWeight.Bold;
                            r.Cells[3].ForeColor = Color.DarkBlue;
                        }
                        else if (withSubAccounts)
                        {
                            r = table.AddRow();
                            r.Style = new Style(8, FontWeight.Bold);
                            r.Cells[0].Text = "       " + kc.Name;
                            r.Cells[0].SpanCols = 3;
                            r.Cells[3].Text = kcTotal;
                        }
                        // Detail rows use only columns 1 and 2 as label and value, leaving column
                        // 0 as an indent. Each field is written only when it has content, so a
                        // cost with nothing set leaves just its spacing.
                        if (withDetails)
                        {
                            Budget budget = reportViewModel.Budget;
                            IEnumerable<Cost> costs = budget.GetCosts(kc, a);
                            foreach (Cost cost in costs)
                            {
                                table.AddSpace(2);
                                if (string.IsNullOrEmpty(cost.Name) == false)
                                {
                                    r = table.AddRow();
                                    r.Cells[1].Text = "Navn:";
                                    r.Cells[1].Style.FontWeight = FontWeight.Bold;
                                    r.Cells[2].Text = cost.Name;
                                }
                                if (withDetailsDescr
                                    && string.IsNullOrEmpty(cost.Description) == false)
                                {
                                    r = table.AddRow();
                                    r.Cells[1].Text = r.Cells[2].Text = "Beskrivelse:";
                                    r.Cells[2].Text = cost.Description;
                                }
                                if (string.IsNullOrEmpty(cost.Assumptions) == false)
                                {
                                    r = table.AddRow();
                                    r.Cells[1].Text = "Antagelser:";
                                    r.Cells[2].Text = cost.Assumptions;
                                }

                                // A once-off cost shows its start year and its amount, each only
                                // when non-zero.
                                if (cost.CostStreamer is OnceOffCostStreamer)
                                {
                                    var c = (cost.CostStreamer as OnceOffCostStreamer);
                                    if (c != null)
                                    {
                                        if (c.StartYear != 0)
                                        {
                                            r = table.AddRow();
                                            r.Cells[1].Text = "Første kostnad etter:";
                                            r.Cells[2].Text = c.StartYear + " år";
                                        }
                                        if (c.InstallmentValue != 0)
                                        {
                                            r = table.AddRow();
                                            r.Cells[1].Text = "Kostnad:";
                                            r.Cells[2].Text = c.InstallmentValue.ToString();
                                        }
                                    }
                                }
                                
                                // A recurring cost shows its start year, amount and interval when
                                // they are set. It then shows either the note that it runs through
                                // the whole study period or, if not continuous, its number of
                                // repetitions, so one of these two rows is always written for this
                                // type.
                                if (cost.CostStreamer is ConstantAnnuityCostStreamer)
                                {
                                    var c = (cost.CostStreamer as ConstantAnnuityCostStreamer);
                                    if (c != null)
                                    {
                                        if (c.StartYear != 0)
                                        {
                                            r = table.AddRow();
                                            r.Cells[1].Text = "Første kostnad etter:";
                                            r.Cells[2].Text = c.StartYear + " år";
                                        }
                                        if (c.InstallmentValue != 0)
                                        {
                                            r = table.AddRow();
                                            r.Cells[1].Text = "Gjentagende kostnad:";
                                            r.Cells[2].Text = c.InstallmentValue.ToString();
                                        }
                                        if (c.InstallmentValue != 0)
                                        {
                                            r = table.AddRow();
                                            r.Cells[1].Text = "Intervall:";
                                            r.Cells[2].Text = c.Interval.ToString();
                                        }
                                        if (c.Continuous)
                                        {
                                            r = table.AddRow();
                                            r.Cells[1].Text = "Kostnad:";
                                            r.Cells[2].Text = "Fortsetter gjennom hele studieperioden";
                                        }
                                        else
                                        {
                                            r = table.AddRow();
                                            r.Cells[1].Text = "Antall gjentagelser:";
                                            r.Cells[2].Text = c.InstallmentCount.ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Rendering happens once, after every row of every alternative has been added.
            report.RenderTables();

            report.Complete();
        }
        #region GetTableDefinitionPrivate
        /// <summary>
        /// Only "ListColumns" is known: widths of 30, 20, 35 and 15 percent, summing to 100, with
        /// the last right-aligned for amounts. Any other name gives a definition with no columns.
        /// </summary>
        private TableDefinition GetTableDefinition(String NameTableDefinition)
        {
            TableDefinition table = new TableDefinition();
            switch (NameTableDefinition)
            {
                case "ListColumns":
                    ColumnDefinition col1 = new ColumnDefinition(ColumnType.Percentage, 30, FontWeight.Normal, Align.Left);
                    table.Columns.Add(col1);
                    ColumnDefinition col2 = new ColumnDefinition(ColumnType.Percentage, 20, FontWeight.Normal, Align.Left);
                    table.Columns.Add(col2);
                    ColumnDefinition col3 = new ColumnDefinition(ColumnType.Percentage, 35, FontWeight.Normal, Align.Left);
                    table.Columns.Add(col3);
                    ColumnDefinition col4 = new ColumnDefinition(ColumnType.Percentage, 15, FontWeight.Normal, Align.Right);
                    table.Columns.Add(col4);
                    return table;
            }
            return table;
        }
        #endregion
    }
}
