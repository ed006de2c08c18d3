/*
 * Renders a printed table that lists cost categories and, under each one, every given alternative
 * with its net present value, optionally followed by the individual costs behind that value.
 * MakeReport builds a report object with a versioned title and prints the first-page header. It
 * then fills one six-column table row by row, in the order of the category and alternative
 * sequences it receives, and finally renders the tables and completes the report. Column layout
 * comes from GetTableDefinition, and every row written here relies on those six columns existing.
 * Which rows appear depends on the boolean options and on whether the cost breakdown structure
 * marks a category as frontier.
 */
using Zenvoria.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using Versus.Modules.ReportModule;
using Versus.Infrastructure.Models;
using System.Windows.Forms.DataVisualization.Charting;
using System.Reflection;

namespace Reports
{
    public class CostCategoryReport : ReportBase
    {

        /// <summary>
        /// The flags select rows. withEmptyAccounts keeps categories without costs, and
        /// withSubAccounts is required for frontier categories to print at all.
        /// withAlternativeDescr fills the description column, and withDetails and withDetailsDescr
        /// add per-cost rows, which appear under frontier categories only.
        /// </summary>
        public void MakeReport(ReportViewModel reportViewModel
            , IEnumerable<Alternative> alternatives
            , IEnumerable<CostCategory> costCategories
            , Boolean withSubAccounts
            , Boolean withEmptyAccounts
            , Boolean withAlternativeDescr
            , Boolean withDetails
            , Boolean withDetailsDescr)
        {

            //Rapportens conten
            string ReportName = "Kostnadskategori - alternativer";



                //Labels
                Row r;
                Table table;


                
                // The title suffix is the version of the assembly containing this code, built as
                // Major.Minor.Build.Revision joined by dots.
                Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                var ReportVersion = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);

                // The report returned by the inherited CreateReportWithDefaults receives every
                // later table and row call, up to Complete.
                var report = CreateReportWithDefaults("Versus    " + ReportVersion);

                // The page header is printed before the table is added, so it comes ahead of all
                // category rows on the first page.
                Common common = new Common(report);


                // ************************ Utskrift av side 1 ************************
                common.PrintPageHeader(ReportName, reportViewModel, Common.PageType.isFirstPage);

                #region"Area utskriftsdata"




                // All rows go into this single table. The ListColumns definition must supply six
                // columns, because the rows below write to cell indices 0 through 5.
                table = report.AddTable(GetTableDefinition("ListColumns"));

                // Categories print in the order the caller supplies them; nothing here sorts or
                // groups them by the breakdown hierarchy.
                foreach (CostCategory cc in costCategories)
                {
                    //Skal kostnadskategorien skrives ut?
                    var flSkrivKostnadsKategori = false;

                    //Er det en hovedGruppe i Kostnadsoppbyggingen
                    Boolean IsMainCostCateoriy = reportViewModel.CostBreakdownStructure.IsFrontierCostCategory(cc);

                    // With withEmptyAccounts every category is printed. Otherwise the budget
                    // decides, from this category, the given alternatives and the breakdown
                    // structure, whether it has costs. A category that fails the check is dropped
                    // together with all of its alternative rows.
                    if (withEmptyAccounts)
                    {
                        flSkrivKostnadsKategori = true;
                    }
                    else
                    {
                        if (reportViewModel.Budget.HasCostsForAlternatives(cc, alternatives, reportViewModel.CostBreakdownStructure))
                            flSkrivKostnadsKategori = true;
                    }

                    if (flSkrivKostnadsKategori)
                    {
                        // Først mainConstCategory
                        #region "MainCostCategory"
                        if (!IsMainCostCateoriy)
                        {
                            // A category that is not frontier becomes a 10-point bold dark blue
                            // heading starting in column 0. Spanning three columns gives it a
                            // width of 4 + 4 + 22 = 30.
                            r = table.AddRow();

                            r.Style = new Style(10, FontWeight.Bold);

                            r.Cells[0].ForeColor = Color.DarkBlue;

                            r.Cells[0].Text = cc.Name;

                            r.Cells[0].SpanCols = 3;
                        }
                        else
                        {
                            // A frontier category prints only when withSubAccounts is set,
                            // indented to column 1 in 9-point bold. Spanning three columns covers
                            // 4 + 22 + 20 = 46.
                            if (withSubAccounts)
                            {
                                r = table.AddRow();
                                r.Style = new Style(9, FontWeight.Bold);
                                r.Cells[1].Text = cc.Name;

                                r.Cells[1].SpanCols = 3;
                            }
                        }
                        #endregion

                        // Each alternative gets one row per printed category. For example, 3
                        // categories and 4 alternatives give up to 12 alternative rows, plus
                        // headings and any cost details.
                        foreach (Alternative alternative in alternatives)
                        {
                            #region"Utskrift av alternativ"
                            // Under a non-frontier heading, the alternative name starts at column
                            // 1. Its value for this category goes in bold in the right-aligned
                            // column 5. No cost details are printed at this level.
                            if (!IsMainCostCateoriy)
                            {
                                r = table.AddRow();
                                r.Cells[1].Text = alternative.Name;
                                r.Cells[1].SpanCols = 3;

                                if (withAlternativeDescr)
                                {
                                    r.Cells[4].Text = alternative.Description;
                                }
                                // The value arrives already formatted as a currency string,
                                // computed with the alternative's own discount rate.
                                string resultat2 = reportViewModel.GetNetPresentValue(alternative, cc);
                                r.Cells[5].Text = resultat2;
                                r.Cells[5].Style.FontWeight = FontWeight.Bold;
                            }
                            else
                            {
                                // Under a frontier category the alternative is indented one column
                                // further, to column 2, spanning 22 + 20 = 42, and its value
                                // prints in regular weight. With withSubAccounts off, a frontier
                                // category prints nothing: no heading and no alternatives.
                                if (withSubAccounts)
                                {
                                    r = table.AddRow();
                                    r.Cells[2].Text = alternative.Name;
                                    r.Cells[2].SpanCols = 2;

                                    if (withAlternativeDescr)
                                    {
                                        r.Cells[4].Text = alternative.Description;
                                    }
                                    string resultat1 = reportViewModel.GetNetPresentValue(alternative, cc);
                                    r.Cells[5].Text = resultat1;

                                    #region"Kostnader"
                                    // Cost details are listed only here, for frontier categories,
                                    // and only when withDetails is set.
                                    if (withDetails)
                                    {

                                        Budget costStructure = reportViewModel.Budget;

                                        // Each cost the budget holds for this category and
                                        // alternative becomes a block of label and value rows.
                                        // Labels go in column 3 and values in the wide column 4.
                                        var costsFortheAlternative =
                                            costStructure.GetCosts(cc, alternative);

                                        foreach (Cost cost in costsFortheAlternative)
                                        {
                                            // A gap is added before each cost block, the first one
                                            // included, to separate it from the row above.
                                            table.AddSpace(2);

                                            // Name, description and assumption rows are emitted
                                            // only for non-empty text. A cost with none of these
                                            // shows only its streamer rows.
                                            if (!string.IsNullOrEmpty(cost.Name))
                                            {
                                                r = table.AddRow();
                                                r.Cells[3].Text = "Navn:";
                                                r.Cells[3].Style.FontWeight = FontWeight.Bold;
                                                r.Cells[4].Text = cost.Name;
                                            }

                                            // The description label goes into column 3, as the
                                            // other labels do.
                                            if (withDetailsDescr && !string.IsNullOrEmpty(cost.Description))
                                            {
                                                r = table.AddRow();
                                                r.Cells[3].Text = "Beskrivelse:";
                                                r.Cells[4].Text = cost.Description;
                                            }

                                            if (!string.IsNullOrEmpty(cost.Assumptions))
                                            {
                                                r = table.AddRow();
                                                r.Cells[3].Text = "Antagelser:";
                                                r.Cells[4].Text = cost.Assumptions;
                                            }

                                            // Only once-off and constant annuity streamers produce
                                            // timing rows. A cost with any other streamer type, or
                                            // with a null streamer, gets nothing after its text
                                            // rows.
                                            if (cost.CostStreamer is OnceOffCostStreamer)
                                            {
                                                var oneOfCostStreamer = cost.CostStreamer as OnceOffCostStreamer;

                                                if (oneOfCostStreamer != null)
                                                {
                                                    // A start year of 0 and an installment value of 0
                                                    // are both treated as absent. A once-off cost in
                                                    // year 0 with value 0 therefore prints no timing
                                                    // rows at all.
                                                    if (oneOfCostStreamer.StartYear != 0)
                                                    {
                                                        r = table.AddRow();
                                                        r.Cells[3].Text = "Første kostnad etter:";
                                                        r.Cells[4].Text = oneOfCostStreamer.StartYear.ToString() + " år";
                                                    }

                                                    if (oneOfCostStreamer.InstallmentValue != 0)
                                                    {
                                                        r = table.AddRow();
                                                        r.Cells[3].Text = "Kostnad:";
                                                        r.Cells[4].Text = oneOfCostStreamer.InstallmentValue.ToString();
                                                    }
                                                }
                                            }

                                            if (cost.CostStreamer is ConstantAnnuityCostStreamer)
                                            {
                                                var oneOfCostStreamer = cost.CostStreamer as ConstantAnnuityCostStreamer;

                                                if (oneOfCostStreamer != null)
                                                {
                                                    if (oneOfCostStreamer.StartYear != 0)
                                                    {
                                                        r = table.AddRow();
                                                        r.Cells[3].Text = "Første kostnad etter:";
                                                        r.Cells[4].Text = oneOfCostStreamer.StartYear.ToString() + " år";
                                                    }

                                                    if (oneOfCostStreamer.InstallmentValue != 0)
                                                    {
                                                        r = table.AddRow();
                                                        r.Cells[3].Text = "Gjentagende kostnad:";
                                                        r.Cells[4].Text = oneOfCostStreamer.InstallmentValue.ToString();
                                                    }

                                                    if (oneOfCostStreamer.InstallmentValue != 0)
                                                    {
                                                        r = table.AddRow();
                                                        r.Cells[3].Text = "Intervall:";
                                                        r.Cells[4].Text = oneOfCostStreamer.Interval.ToString();
                                                    }

                                                    // Exactly one of these two rows is always added for
                                                    // an annuity. A continuous stream is described as
                                                    // lasting the whole study period; otherwise
                                                    // InstallmentCount is printed as the number of
                                                    // repetitions.
                                                    if (oneOfCostStreamer.Continuous)
                                                    {
                                                        r = table.AddRow();
                                                        r.Cells[3].Text = "Kostnad:";
                                                        r.Cells[4].Text = "Fortsetter gjennom hele studieperioden";
                                                    }
                                                    else
                                                    {
                                                        r = table.AddRow();
                                                        r.Cells[3].Text = "Antall gjentagelser:";
                                                        r.Cells[4].Text = oneOfCostStreamer.InstallmentCount.ToString();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                }
                            }
                            #endregion
                        }
                    }
                }

                #endregion

                // Rendering must come after the last row is added and before Complete, which sends
                // the finished report to its output.
                report.RenderTables();

                //Render the report to its output
                report.Complete();
            
        }

        /// <summary>
        /// Gir utskriftsformatene for tabeller i rapporten
        /// </summary>
        /// <param name="NameTableDefinition">Navn på kolonnene som skal skrives ut</param>
        private TableDefinition GetTableDefinition(string NameTableDefinition)
        {
            // Any name other than ListColumns falls to the default case and gets a definition with
            // no columns.
            TableDefinition table = new TableDefinition();

                switch (NameTableDefinition)
                {
                    case "ListColumns":
                        // Columns 0 and 1 are narrow indent columns of width 4, so headings,
                        // alternatives and cost labels can start at three different depths.
                        ColumnDefinition columnMainCostCategory = new ColumnDefinition(ColumnType.Manual
                            , 4
                            , FontWeight.Regular
                            , Align.Default);
                        table.Columns.Add(columnMainCostCategory);

                        columnMainCostCategory = new ColumnDefinition(ColumnType.Manual
                            , 4
                            , FontWeight.Regular
                            , Align.Default);
                        table.Columns.Add(columnMainCostCategory);


                        // Columns 2 and 3 hold names and detail labels at widths 22 and 20. Column
                        // 4, width 35, holds descriptions and detail values.
                        ColumnDefinition columnNameCostCategory = new ColumnDefinition(ColumnType.Manual
                            , 22
                            , FontWeight.Regular
                            , Align.Default);
                        table.Columns.Add(columnNameCostCategory);

                        columnNameCostCategory = new ColumnDefinition(ColumnType.Manual
                            , 20
                            , FontWeight.Regular
                            , Align.Default);
                        table.Columns.Add(columnNameCostCategory);

                        ColumnDefinition columnDescrCostCategory = new ColumnDefinition(ColumnType.Manual
                            , 35
                            , FontWeight.Regular
                            , Align.Default);
                        table.Columns.Add(columnDescrCostCategory);


                        // Column 5 is right-aligned so the formatted currency values line up at
                        // their right edge.
                        ColumnDefinition columnCostCategory = new ColumnDefinition(ColumnType.Manual
                            , 15
                            , FontWeight.Regular
                            , Align.Right);
                        table.Columns.Add(columnCostCategory);

                        return table;


                    default:
                        return table;
                }
        }
    }
}
