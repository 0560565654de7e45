/*
 * Builds the sales chart from per-file statistics and handles the main window's period, filter,
 * settings and startup events. UpdateSalesStatsWorker sizes every bucket array in a ChartResults
 * for the chosen period. It then fills them by walking the selected files and their revision
 * chains through AccumulateStats or AccumulateMultipleFilesetStats, and checks workerGraphUpdate
 * for cancellation along the way. UpdateSalesStats must run afterwards with the same ChartParams:
 * it clips the bucket range to the span between the oldest upload and the latest update and turns
 * the buckets into series on PrimaryChart. The remaining handlers refill the period combo box,
 * call UpdateStats on selection changes, copy settings between the database and a preferences
 * dialog, save the database, and check runtime libraries and a registry value when the window is
 * first shown.
 */
using CefSharp.WinForms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace CyteVia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Fills results by reference in two phases. First it chooses SaleBucketsCount and
        /// TrailSize from the period and allocates every array to that length. Then it accumulates
        /// the selected files into those arrays, either for one series or for each file set.
        /// </summary>
        void UpdateSalesStatsWorker(ChartParams chartParams, bool Downloads, bool RPD, ref ChartResults results)
        {
            // With counts at zero, a period that matches none of the four branches leaves every
            // bucket array at length zero.
            results.SaleBucketsCount = 0;
            results.TrailSize = 0;

            int Year = chartParams.Year;
            int Month = chartParams.Month;

            results.SaleBucketsCount = 0;
            results.TrailSize = 0;

            if (chartParams.period == ChartPeriod.Yearly)
            {
                // One bucket per year from the oldest upload's year through the current year, plus
                // five more. If the oldest upload is three years back, that is 3 + 1 + 5 = 9
                // buckets. There is no trailing window.
                results.SaleBucketsCount = System.DateTime.Now.Year - logic.DB.OldestFileUploadDate.Year + 1 + 5;// 5 is to make it asymetrical as it looks better
                results.TrailSize = 0;
            }
            else if (chartParams.period == ChartPeriod.Monthly)
            {
                // Twelve buckets for each year from Year through YearRange inclusive: one year
                // gives 12 and a three-year range gives 36. The 12-bucket trailing window exists
                // only when the range is a single year.
                results.SaleBucketsCount = 12 * (chartParams.YearRange - chartParams.Year + 1);
                results.TrailSize = (chartParams.YearRange == chartParams.Year) ? 12 : 0;
            }
            else if (chartParams.period == ChartPeriod.Weekly)
            {
                // 54 buckets cover every zero-based week index that GetWeekOfYear minus one can
                // produce under the FirstDay rule, which can reach 53.
                results.SaleBucketsCount = 54;
                results.TrailSize = 54;
            }
            else if (chartParams.period == ChartPeriod.Daily)
            {
                // One bucket per day of the selected month, so 28 to 31 buckets, with a 30-bucket
                // trailing window.
                results.SaleBucketsCount = System.DateTime.DaysInMonth(Year, Month);
                results.TrailSize = 30;
            }

            // All bucket arrays share the length SaleBucketsCount and are indexed by bucket. The
            // arrays ending in 2 hold the second measure that the RPD view uses as its divisor.
            results.SalesBuckets = new double[results.SaleBucketsCount];
            results.SalesBuckets2 = new double[results.SaleBucketsCount];
            results.PredictionBuckets = new double[results.SaleBucketsCount];
            // Jagged arrays with one row per agency value below AgencyCount, so an agency's enum
            // value is its row index.
            results.SalesBucketsPerAgency = new double[(int)Database.AgencyType.AgencyCount][];
            results.SalesBucketsPerAgency2 = new double[(int)Database.AgencyType.AgencyCount][];
            for (int i = 0; i < (int)Database.AgencyType.AgencyCount; i++)
            {
                results.SalesBucketsPerAgency[i] = new double[results.SaleBucketsCount];
                results.SalesBucketsPerAgency2[i] = new double[results.SaleBucketsCount];
            }
            // Sized Editorial + 1, so it holds a row for every LicenseType value from zero up to
            // and including Editorial.
            results.SalesBucketsPerSaleType = new double[(int)Database.LicenseType.Editorial + 1][];
            for (int stype = 0; stype < (int)Database.LicenseType.Editorial + 1; stype++)
            {
                results.SalesBucketsPerSaleType[stype] = new double[results.SaleBucketsCount];
            }
            // Rows run parallel to FileSetNames, so set index i is also the row index and, later,
            // the series for that set.
            results.SalesBucketsPerSet = new double[chartParams.FileSetNames.Length][];
            results.SalesBucketsPerSet2 = new double[chartParams.FileSetNames.Length][];
            for (int i = 0; i < chartParams.FileSetNames.Length; i++)
            {
                results.SalesBucketsPerSet[i] = new double[results.SaleBucketsCount];
                results.SalesBucketsPerSet2[i] = new double[results.SaleBucketsCount];
            }
            // When TrailSize is zero (yearly, or a monthly range longer than one year), PrevSales
            // is not reallocated.
            if (results.TrailSize > 0)
            {
                results.PrevSales = new double[results.TrailSize];
            }
            // Per-bucket file counts are the divisor for the RPI view. They are kept overall, per
            // agency and per set.
            results.FileCount = new int[results.SaleBucketsCount];
            results.FileCountPerAgency = new int[(int)Database.AgencyType.AgencyCount][];
            for (int i = 0; i < (int)Database.AgencyType.AgencyCount; i++)
            {
                results.FileCountPerAgency[i] = new int[results.SaleBucketsCount];
            }
            results.FileCountPerSet = new int[chartParams.FileSetNames.Length][];
            for (int i = 0; i < chartParams.FileSetNames.Length; i++)
            {
                results.FileCountPerSet[i] = new int[results.SaleBucketsCount];
            }

            // Seeded with the current time so that the minimum search below can only move it
            // earlier.
            results.OldestFileDate = System.DateTime.Now;

            if (!chartParams.bMultipleFilesets)
            {
                // Revenue-estimate history only scans for the oldest upload date here. Its buckets
                // are filled only for the weekly period, by the analytics call below, so other
                // periods keep zero buckets from this branch.
                if (chartParams.type == ChartType.ChartRevenueEstimateHistory)
                {

                    foreach (int FileUniqueListIndex in chartParams.FileList)
                    {
                        // Cancellation returns at once, leaving results only partly filled.
                        if (workerGraphUpdate.CancellationPending)
                        {
                            return;
                        }

                        // Each unique entry lists the indices of its revisions in FileInfoArray,
                        // and each revision is checked on its own.
                        for (int FileIndex = 0; FileIndex < logic.DB.FileUniqueList[FileUniqueListIndex].FilesIds.Length; FileIndex++)
                        {
                            int FilesIndex = logic.DB.FileUniqueList[FileUniqueListIndex].FilesIds[FileIndex];
                            Database.FileInfo FileInfo = logic.DB.FileInfoArray[FilesIndex];

                            // AgencyFilter is indexed by agency value. A filtered-out revision
                            // cannot lower OldestFileDate.
                            if (chartParams.AgencyFilter[(int)FileInfo.Agency] == false)
                                continue;
                        
                            // CompareTo greater than zero means the current oldest date is later
                            // than this upload, so this upload is a new candidate.
                            if (results.OldestFileDate.CompareTo(logic.DB.FileInfoArray[FilesIndex].UploadDate) > 0)
                            {
                                if (logic.DB.FileInfoArray[FilesIndex].UploadDate.Year > 1999) // trying to reject any invalid earier dates that somehow made it into database
                                    results.OldestFileDate = logic.DB.FileInfoArray[FilesIndex].UploadDate;
                            }
                        }
                    }

                    if (chartParams.period == ChartPeriod.Weekly)
                    {
                        // Writes weekly totals for the selected fileset and year directly into
                        // SalesBuckets.
                        analytics.AccumulateWeeklyREH(chartParams.SelectedFileset, chartParams.Year, ref results.SalesBuckets);
                    }
                }
                else
                {
                    // Every index in FileList is the head of a revision chain in FileUniqueList.
                    foreach (int FileUniqueListIndex in chartParams.FileList)
                    {
                        if (workerGraphUpdate.CancellationPending)
                        {
                            return;
                        }

                        // go through all file revision in file unique group
                        int FilesIndex = FileUniqueListIndex;
                        {
                                // The head revision is accumulated first, then each follower in
                                // chain order.
                                AccumulateStats(FilesIndex, chartParams, Downloads, RPD, ref results);
                                // A NextFileInGroup of 0 ends the chain, so entry 0 can be reached
                                // only as a chain head, never as a follower.
                                while (logic.DB.FileUniqueList[FilesIndex].NextFileInGroup != 0)
                                {
                                FilesIndex = logic.DB.FileUniqueList[FilesIndex].NextFileInGroup;
                                    AccumulateStats(FilesIndex, chartParams, Downloads, RPD, ref results);
                                }
                        }
                    }
                }
            }
            else
            {
                // The selected files go into a set so that each set member can be checked in
                // constant time. A set's file counts only if it is also in FileList.
                HashSet<int> FileMap = new HashSet<int>();
                foreach (int FileListItem in chartParams.FileList)
                {
                    FileMap.Add(FileListItem);
                }
                for (int FileSetIndex = 0; FileSetIndex < chartParams.FileSetFileList.Length; FileSetIndex++)
                {
                    // A null file list for a set is skipped: its series keeps its name but all its
                    // buckets stay at zero.
                    if (chartParams.FileSetFileList[FileSetIndex] == null)
                        continue;
                    // Counts the set's files that are also selected, used below to mark sets shown
                    // only in part.
                    int ncount = 0;
                    foreach (int FileUniqueListIndex in chartParams.FileSetFileList[FileSetIndex])
                    {
                        int FilesIndex = FileUniqueListIndex;
                        if (FileMap.Contains(FilesIndex))
                        {
                            ncount++;
                            AccumulateMultipleFilesetStats(FileSetIndex, FilesIndex, chartParams, Downloads, RPD, ref results);
                            while (logic.DB.FileUniqueList[FilesIndex].NextFileInGroup != 0)
                            {
                                FilesIndex = logic.DB.FileUniqueList[FilesIndex].NextFileInGroup;
                                AccumulateMultipleFilesetStats(FileSetIndex, FilesIndex, chartParams, Downloads, RPD, ref results);
                            }
                        }
                    }

                    // A partly selected set gets its name extended, so a set of 10 files with 7
                    // selected gains " (7 files)". FileSetNames is an array, so UpdateSalesStats
                    // sees the new name when it labels that set's series.
                    if (ncount != chartParams.FileSetFileList[FileSetIndex].Length)
                    {
                        chartParams.FileSetNames[FileSetIndex] += " (" + ncount.ToString() + " files)";
                    }
                }
            }
        }

        /// <summary>
        /// Turns the buckets from UpdateSalesStatsWorker into chart series. RPI divides sales by
        /// file count and RPD divides sales by the second measure. FileCount adds a file-count line
        /// instead of the trailing average, and SaleType draws one series per license type instead
        /// of the normal views.
        /// </summary>
        void UpdateSalesStats(ChartParams chartParams, ChartResults results, bool Downloads, bool RPI, bool RPD, bool FileCount = false, bool SaleType = false)
        {
            // Series are added after this call. The single-series path addresses them as Series[0]
            // and Series[1], so it relies on the chart holding no other series at that point.
            InitPrimaryChart(chartParams, Downloads);

            System.DateTime LatestUpdate = logic.DB.GetLatestUpdateDate();
            // The main series is drawn from StartPosExclusive through LastReadPos. EndPosInclusive
            // marks the bucket of the latest update, where the trailing average and file count
            // stop and the projection starts.
            int StartPosExclusive = 0;
            int EndPosInclusive = results.SaleBucketsCount - 1;
            int LastReadPos = results.SaleBucketsCount - 1;

            if (chartParams.period == ChartPeriod.Yearly)
            {
                // Drops the five padding buckets, so 9 yearly buckets give an end index of 3.
                EndPosInclusive -= 5; // we added this extra for yearly API graphs
            }
            else if (chartParams.period == ChartPeriod.Monthly)
            {
                // If the oldest upload falls in the first year of the range, the start is its
                // zero-based month, so March gives 2. If it falls after the whole range, the start
                // is the last bucket.
                if (results.OldestFileDate.Year == chartParams.Year)
                {
                    StartPosExclusive = results.OldestFileDate.Month - 1;
                }
                else if (results.OldestFileDate.Year > chartParams.YearRange)
                {
                    StartPosExclusive = results.SaleBucketsCount - 1;
                }
                // If the latest update falls inside the range, its month is counted from the range
                // start. For a two-year range with the latest update in April of the second year:
                // 3 + 1 × 12 = 15. An update before the range gives 0, and one after it keeps the
                // last bucket.
                if (LatestUpdate.Year >= chartParams.Year && LatestUpdate.Year <= chartParams.YearRange)
                {
                    EndPosInclusive = LatestUpdate.Month - 1 + (LatestUpdate.Year - chartParams.Year) * 12;
                }
                else if (LatestUpdate.Year < chartParams.Year)
                {
                    EndPosInclusive = 0;
                }
            }
            else if (chartParams.period == ChartPeriod.Weekly)
            {
                if (results.OldestFileDate.Year == chartParams.Year)
                {
                    // Both week numbers start on Monday and are made zero-based. Under
                    // FirstFullWeek, a date in early January before the first full week belongs to
                    // the previous year's last week (51 or 52 after subtracting one). That is far
                    // above the FirstDay value of 0, so a gap above 2 falls back to the FirstDay
                    // week.
                    int WeeknumFirstDay1 = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(results.OldestFileDate, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday) - 1;
                    int WeeknumFirstFullWeek1 = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(results.OldestFileDate, System.Globalization.CalendarWeekRule.FirstFullWeek, System.DayOfWeek.Monday) - 1;
                    if (WeeknumFirstFullWeek1 - WeeknumFirstDay1 > 2)
                    {
                        WeeknumFirstFullWeek1 = WeeknumFirstDay1;
                    }
                    StartPosExclusive = WeeknumFirstFullWeek1;
                    // Clamped so that the start always indexes an existing bucket.
                    if (StartPosExclusive >= results.SaleBucketsCount)
                    {
                        StartPosExclusive = results.SaleBucketsCount - 1;
                    }
                }
                else if (results.OldestFileDate.Year > chartParams.Year)
                {
                    // Oldest upload after the selected year: the start moves to the last bucket,
                    // so almost nothing is drawn.
                    StartPosExclusive = results.SaleBucketsCount - 1;
                }
                if (LatestUpdate.Year == chartParams.Year)
                {
                    // Like the start week, the FirstDay week number less 1 is the bucket. It is
                    // then clamped to the last bucket.
                    EndPosInclusive = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(LatestUpdate, System.Globalization.CalendarWeekRule.FirstDay, System.DayOfWeek.Monday) - 1;
                    if (EndPosInclusive >= results.SaleBucketsCount)
                    {
                        EndPosInclusive = results.SaleBucketsCount - 1;
                    }
                }
                else if (LatestUpdate.Year < chartParams.Year)
                {
                    // Latest update before the selected year ends at bucket 0. An update in a
                    // later year keeps the end at the last bucket.
                    EndPosInclusive = 0;
                }
            }
            else if (chartParams.period == ChartPeriod.Daily)
            {
                // Same clipping by day: an oldest upload on the 15th of the selected month starts
                // at bucket 14, and one in a later month or year starts at the last bucket.
                if (results.OldestFileDate.Year == chartParams.Year)
                {
                    if (results.OldestFileDate.Month == chartParams.Month)
                    {
                        StartPosExclusive = results.OldestFileDate.Day - 1;
                    }
                    else if (results.OldestFileDate.Month > chartParams.Month)
                    {
                        StartPosExclusive = results.SaleBucketsCount - 1;
                    }
                }
                else if (results.OldestFileDate.Year > chartParams.Year)
                {
                    StartPosExclusive = results.SaleBucketsCount - 1;
                }
                // The latest update's day gives the end within the selected month, so the 20th
                // ends at bucket 19. An earlier month or year ends at 0, and a later one keeps the
                // last day.
                if (LatestUpdate.Year == chartParams.Year)
                {
                    if (LatestUpdate.Month == chartParams.Month)
                    {
                        EndPosInclusive = LatestUpdate.Day - 1;
                    }
                    else if (LatestUpdate.Month < chartParams.Month)
                    {
                        EndPosInclusive = 0;
                    }
                }
                else if (LatestUpdate.Year < chartParams.Year)
                {
                    EndPosInclusive = 0;
                }
            }

            // Non-line visuals plot bucket b at x = b + 1, while line charts plot it at x = b.
            double offset = 0;
            if (chartParams.visualType != CharVisualType.Line)
            {
                offset = 1;
            }

            // One series per license type, skipping four types. Each series plots buckets from 0
            // through EndPosInclusive, ignoring the start clip, and then gets labels through
            // AddChartSeriesPointLabels.
            if (SaleType)
            {
                for (int i = 0; i < (int)Database.LicenseType.Editorial + 1; i++)
                {
                    if (i == (int)Database.LicenseType.MediaStore || i == (int)Database.LicenseType.Fotolia || i == (int)Database.LicenseType.Shutterstock || i == (int)Database.LicenseType.Editorial)
                    {
                        continue;
                    }
                    // AddChartSeries returns the index of the series it added, which the points
                    // below go into.
                    int TypeIndex = AddChartSeries(chartParams, ref PrimaryChart, Database.LicenseNames[i], Downloads, bOnSeconadryAxis: false);
                    for (int bucket = 0; bucket <= EndPosInclusive; bucket++)
                    {
                        PrimaryChart.Series[TypeIndex].Points.AddXY(bucket + offset, results.SalesBucketsPerSaleType[i][bucket]);
                    }
                    AddChartSeriesPointLabels(chartParams, ref PrimaryChart, TypeIndex, StartPosExclusive, results.SaleBucketsCount, chartParams.Month, chartParams.Year, chartParams.YearRange);
                }
            }
            else
            {
                if (!chartParams.bMultipleFilesets)
                {
                    if (!chartParams.bPerAgency)
                    {
                        AddChartSeries(chartParams, ref PrimaryChart, GetChartTitle(chartParams.type), Downloads, bOnSeconadryAxis: false);
                        // The main series runs past EndPosInclusive to the last bucket, so buckets
                        // after the latest update are drawn too.
                        for (int bucket = StartPosExclusive; bucket <= LastReadPos; bucket++)
                        {
                            if (RPI)
                            {
                                // Revenue per file, for example 30 in sales over 4 files gives
                                // 7.5. A bucket with no files plots 0 instead of dividing by zero.
                                double value = results.FileCount[bucket] > 0 ? (results.SalesBuckets[bucket] / results.FileCount[bucket]) : 0;
                                PrimaryChart.Series[0].Points.AddXY(bucket + offset, value);
                            }
                            else if (RPD)
                            {
                                // Sales divided by the second measure, with 0 plotted when that
                                // measure is not positive.
                                double value = results.SalesBuckets2[bucket] > 0 ? (results.SalesBuckets[bucket] / results.SalesBuckets2[bucket]) : 0;
                                PrimaryChart.Series[0].Points.AddXY(bucket + offset, value);
                            }
                            else
                            {
                                PrimaryChart.Series[0].Points.AddXY(bucket + offset, results.SalesBuckets[bucket]);
                            }
                        }
                        AddChartSeriesPointLabels(chartParams, ref PrimaryChart, 0, StartPosExclusive, results.SaleBucketsCount, chartParams.Month, chartParams.Year, chartParams.YearRange);
                        // The trailing average and file-count lines appear only on plain line
                        // charts, not in RPI or RPD views.
                        if (!RPI && !RPD && chartParams.visualType == CharVisualType.Line)
                        {
                            if (!FileCount && results.TrailSize > 0)
                            {
                                AddChartSeries(chartParams, ref PrimaryChart, "Trailing Average", Downloads, bOnSeconadryAxis: false);
                                // For bucket b, the average sums this period's buckets 0 to b−1
                                // and PrevSales[b] through PrevSales[TrailSize−1], then divides by
                                // TrailSize. For a 12-month trail at bucket 3, that is three
                                // current months plus nine earlier entries, over 12. Bucket b
                                // itself is not included.
                                for (int bucket = StartPosExclusive; bucket <= EndPosInclusive; bucket++)
                                {
                                    double sum = 0;
                                    for (int i = 0; i < bucket; i++)
                                    {
                                        sum += results.SalesBuckets[i];
                                    }
                                    for (int i = bucket; i < results.TrailSize; i++)
                                    {
                                        sum += results.PrevSales[i];
                                    }
                                    double avg = sum / results.TrailSize;
                                    PrimaryChart.Series[1].Points.AddXY(bucket + offset, avg);
                                }
                            }
                            else if (FileCount)
                            {
                                // Passes true in the Downloads position whatever the caller's flag
                                // is.
                                AddChartSeries(chartParams, ref PrimaryChart, "File Count", true, bOnSeconadryAxis: false);
                                for (int bucket = StartPosExclusive; bucket <= EndPosInclusive; bucket++)
                                {
                                    PrimaryChart.Series[1].Points.AddXY(bucket + offset, results.FileCount[bucket]);
                                }
                            }
                        }
                        if (!RPI && !RPD)
                        {
                            // The count is taken before adding, so SeriesIndex is the new
                            // projection series whether it lands at index 1 or 2.
                            int SeriesIndex = PrimaryChart.Series.Count;
                            AddChartSeries(chartParams, ref PrimaryChart, "Revenue Projection", Downloads, bOnSeconadryAxis: false);
                            // On bar charts the projection series gets a zero at every bar slot
                            // from the start up to the latest update.
                            if (chartParams.visualType == CharVisualType.Bar)
                            {
                                for (int bucket = StartPosExclusive; bucket < EndPosInclusive; bucket++)
                                {
                                    // for each bucket individually
                                    PrimaryChart.Series[SeriesIndex].Points.AddXY(bucket + offset, 0);
                                }
                            }
                            // The projection is the predicted total minus actual sales, floored at
                            // zero, from the latest-update bucket to the last bucket. Predicted
                            // 120 with 80 sold gives 40.
                            for (int bucket = EndPosInclusive; bucket <= LastReadPos; bucket++)
                            {
                                double data = results.PredictionBuckets[bucket] - results.SalesBuckets[bucket];
                                if (data < 0)
                                    data = 0;
                                PrimaryChart.Series[SeriesIndex].Points.AddXY(bucket + offset, data);
                            }
                        }
                    }
                    else
                    {
                        // One series per agency, named from AgencyNames. Each plots buckets 0
                        // through EndPosInclusive with the same RPI and RPD rules as the single
                        // series.
                        for (int agency = 0; agency < (int)Database.AgencyType.AgencyCount; agency++)
                        {
                            int TypeIndex = AddChartSeries(chartParams, ref PrimaryChart, Database.AgencyNames[agency], Downloads, bOnSeconadryAxis: false);
                            for (int bucket = 0; bucket <= EndPosInclusive; bucket++)
                            {
                                if (RPI)
                                {
                                    double value = results.FileCountPerAgency[agency][bucket] > 0 ? (results.SalesBucketsPerAgency[agency][bucket] / results.FileCountPerAgency[agency][bucket]) : 0;
                                    PrimaryChart.Series[TypeIndex].Points.AddXY(bucket + offset, value);
                                }
                                else if (RPD)
                                {
                                    double value = results.SalesBucketsPerAgency2[agency][bucket] > 0 ? (results.SalesBucketsPerAgency[agency][bucket] / results.SalesBucketsPerAgency2[agency][bucket]) : 0;
                                    PrimaryChart.Series[TypeIndex].Points.AddXY(bucket + offset, value);
                                }
                                else
                                {
                                    PrimaryChart.Series[TypeIndex].Points.AddXY(bucket + offset, results.SalesBucketsPerAgency[agency][bucket]);
                                }
                            }
                            AddChartSeriesPointLabels(chartParams, ref PrimaryChart, TypeIndex, StartPosExclusive, results.SaleBucketsCount, chartParams.Month, chartParams.Year, chartParams.YearRange);
                        }
                    }
                }
                else
                {
                    // One series per file set, named from FileSetNames, which may already carry
                    // the partial-selection suffix added by the worker.
                    for (int i = 0; i < chartParams.FileSetNames.Length; i++)
                    {
                        int TypeIndex = AddChartSeries(chartParams, ref PrimaryChart, chartParams.FileSetNames[i], Downloads, bOnSeconadryAxis: false);
                        for (int bucket = 0; bucket <= EndPosInclusive; bucket++)
                        {
                            if (RPI)
                            {
                                double value = results.FileCountPerSet[i][bucket] > 0 ? (results.SalesBucketsPerSet[i][bucket] / results.FileCountPerSet[i][bucket]) : 0;
                                PrimaryChart.Series[TypeIndex].Points.AddXY(bucket + offset, value);
                            }
                            else if (RPD)
                            {
                                double value = results.SalesBucketsPerSet2[i][bucket] > 0 ? (results.SalesBucketsPerSet[i][bucket] / results.SalesBucketsPerSet2[i][bucket]) : 0;
                                PrimaryChart.Series[TypeIndex].Points.AddXY(bucket + offset, value);
                            }
                            else
                            {
                                PrimaryChart.Series[TypeIndex].Points.AddXY(bucket + offset, results.SalesBucketsPerSet[i][bucket]);
                            }
                        }
                        AddChartSeriesPointLabels(chartParams, ref PrimaryChart, TypeIndex, StartPosExclusive, results.SaleBucketsCount, chartParams.Month, chartParams.Year, chartParams.YearRange);
                    }
                }
            }
        }

        #region selections
        /// <summary>
        /// Any change to the period text redraws the chart through UpdateStats.
        /// </summary>
        private void cbSalesYear_TextChanged(object sender, EventArgs e)
        {
            UpdateStats();
        }

        private void lstSalesDynamics_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region filter events
        /// <summary>
        /// Filter checkboxes only trigger a full redraw through UpdateStats.
        /// </summary>
        private void cbIS_CheckedChanged(object sender, EventArgs e)
        {
            UpdateStats();
        }

        private void cbShutterstock_CheckedChanged(object sender, EventArgs e)
        {
            UpdateStats();
        }

        #endregion

        #region Settings
        /// <summary>
        /// The autosave timer is off while the dialog is open and is turned back on after every
        /// dialog result.
        /// </summary>
        void btnPreferences_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;
            PreferencesForm Form = new PreferencesForm();
            string login;
            string password;
            // For each agency, the stored credentials go to the dialog along with whether
            // SiteBoundInfo has an entry for that agency. The same login and password variables
            // are reused for every call.
            logic.DB.GetLoginPassword(Database.AgencyType.Shutterstock, out login, out password);
            Form.SetShutterstockLoginPassword(login, password, Database.SiteBoundInfo.ContainsKey(Database.AgencyType.Shutterstock));
            logic.DB.GetLoginPassword(Database.AgencyType.Dreamstime, out login, out password);
            Form.SetDreamstimeLoginPassword(login, password, Database.SiteBoundInfo.ContainsKey(Database.AgencyType.Dreamstime));
            logic.DB.GetLoginPassword(Database.AgencyType.A123RF, out login, out password);
            Form.Set123RFLoginPassword(login, password, Database.SiteBoundInfo.ContainsKey(Database.AgencyType.A123RF));
            logic.DB.GetLoginPassword(Database.AgencyType.Depositphotos, out login, out password);
            Form.SetDepositphotosLoginPassword(login, password, Database.SiteBoundInfo.ContainsKey(Database.AgencyType.Depositphotos));
            logic.DB.GetLoginPassword(Database.AgencyType.Bigstock, out login, out password);
            Form.SetBigstockLoginPassword(login, password, Database.SiteBoundInfo.ContainsKey(Database.AgencyType.Bigstock));

            Form.CreditType = logic.DB.AdobeStockCredit;
            Form.CreditRate = logic.DB.AdobeStockCreditRate;
            Form.SetIStockUpdateKeywords(logic.DB.bIStockUpdateKeywords);
            Form.SetShutterstockUpdateKeywordDownloads(logic.DB.bShutterstockUpdateKeywordDownloads);
            // Of the backend credentials, only the login name is passed to the dialog.
            logic.DB.GetBackendLoginPassword(out login, out password);
            Form.SetLoginName(login);
            Form.SetThreadCount(logic.DB.ThreadCount);

            Form.SetDatabase(logic.DB);

            string FolderName = Logic.GetFolderPath();
            Form.SetDatabaseFolder(FolderName);

            // Modal, so the code below runs only after the dialog closes.
            Form.ShowDialog();

            // Only OK writes the dialog's values back. Retry and Ignore open other windows, and
            // any other result changes nothing.
            if (Form.DialogResult == DialogResult.OK)
            {
                Form.GetShutterstockLoginPassword(out login, out password);
                logic.DB.SetLoginPassword(Database.AgencyType.Shutterstock, login, password);
                Form.GetDreamstimeLoginPassword(out login, out password);
                logic.DB.SetLoginPassword(Database.AgencyType.Dreamstime, login, password);
                Form.Get123RFLoginPassword(out login, out password);
                logic.DB.SetLoginPassword(Database.AgencyType.A123RF, login, password);
                Form.GetDepositphotosLoginPassword(out login, out password);
                logic.DB.SetLoginPassword(Database.AgencyType.Depositphotos, login, password);
                Form.GetBigstockLoginPassword(out login, out password);
                logic.DB.SetLoginPassword(Database.AgencyType.Bigstock, login, password);

                logic.DB.AdobeStockCredit = Form.CreditType;
                logic.DB.AdobeStockCreditRate = Form.CreditRate;
                logic.DB.bIStockUpdateKeywords = Form.GetIStockUpdateKeywords();
                logic.DB.bShutterstockUpdateKeywordDownloads = Form.GetShutterstockUpdateKeywordDownloads();
                logic.DB.ThreadCount = Form.GetThreadCount();

                // For each agency, a forced update clears that agency's files-processed or
                // sales-processed flag and marks the database as changed.
                for (int i = 0; i < (int)Database.AgencyType.AgencyCount; i++)
                {
                    if (Form.bForceUpdateFiles[i])
                    {
                        logic.DB.GetAgencyUpdateStatus((Database.AgencyType)i).bFilesProcessed = false;
                        logic.DB.SetChangedFlag();
                    }
                    if (Form.bForceUpdateSales[i])
                    {
                        logic.DB.GetAgencyUpdateStatus((Database.AgencyType)i).bSalesProcessed = false;
                        logic.DB.SetChangedFlag();
                    }
                }

                // The registry is written only when the folder actually changed. This handler does
                // not move the open database.
                if (FolderName != Form.GetDatabaseFolder())
                {
                    // updated database folder
                    Microsoft.Win32.Registry.SetValue(Logic.GetRegistryKeyName(), "DatabaseFolder", Form.GetDatabaseFolder(), Microsoft.Win32.RegistryValueKind.String);
                }

                if (Form.bLoginChanged)
                {
                    // Calls the fetch handler directly with null sender and arguments.
                    if (MessageBox.Show("Do you want to fetch new statistics?", "Login preferences changed", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        btnFetchStats_Click(null, null);
                    }
                }
            }
            else if (Form.DialogResult == DialogResult.Retry)
            {
                ShowLoginForm(AutoLoginResult.LoggedIn, false);
            }
            else if (Form.DialogResult == DialogResult.Ignore)
            {
                // selected account
                btnAccount_Click(null, null);
            }
            // Disposed only after all values have been read from it.
            Form.Dispose();

            timerDatabaseAutosave.Enabled = true;
        }

        #endregion

        private void btnSaveDB_Click(object sender, EventArgs e)
        {
            // DoSave reports failure through bDatabaseSaveError and DatabaseSaveErrorMsg on the
            // database, which are checked after it returns.
            SavingDBForm SaveDBForm = new SavingDBForm();
            SaveDBForm.SetLogic(logic);
            SaveDBForm.DoSave();
            if (logic.DB.bDatabaseSaveError)
            {
                MessageBox.Show("Error occured while saving the Database. Please check amount of free disk space on system drive.\n\n" +
                    logic.DB.DatabaseSaveErrorMsg, "Database Save Error", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Lists each year from the oldest upload through five years past the current one,
        /// optionally followed by ranges ending this year, and selects the current year. With the
        /// oldest upload five years back and ranges on: 5 + 1 + 5 = 11 years plus min(5, 3) = 3
        /// ranges gives 14 items.
        /// </summary>
        void TimePeriodFillYears(bool bAddYearRanges)
        {
            // With the oldest upload one year back, only the range from last year to this year is
            // added.
            int ExtraYearRanges = Math.Min(System.DateTime.Now.Year - logic.DB.OldestFileUploadDate.Year, 3); // how many extra year ranges we have (3+)

            // The list is rebuilt when its size differs from the expected years + 5 future years +
            // ranges (when listed), or when it still holds "Year" labels from the dynamics charts.
            if (cbSalesYear.Items.Count != System.DateTime.Now.Year - logic.DB.OldestFileUploadDate.Year + 1 + 5 + (bAddYearRanges ? ExtraYearRanges : 0) ||
                (cbSalesYear.Items.Count > 0 && cbSalesYear.Items[0].ToString().IndexOf("Year") != -1))
            {
                int SelectIndex = 0;
                cbSalesYear.Items.Clear();
                
                // SelectIndex records the item for the current year, so it is always found when
                // the list is rebuilt.
                for (int y = logic.DB.OldestFileUploadDate.Year; y <= System.DateTime.Now.Year + 5; y++)
                {
                    cbSalesYear.Items.Add(y.ToString());
                    if (System.DateTime.Now.Year == y)
                    {
                        SelectIndex = cbSalesYear.Items.Count - 1;
                    }
                }
                if (bAddYearRanges)
                {
                    if (ExtraYearRanges >= 1)
                    {
                        cbSalesYear.Items.Add((System.DateTime.Now.Year - 1).ToString() + "-" + System.DateTime.Now.Year.ToString());
                    }
                    if (ExtraYearRanges >= 2)
                    {
                        cbSalesYear.Items.Add((System.DateTime.Now.Year - 2).ToString() + "-" + System.DateTime.Now.Year.ToString());
                    }
                    if (ExtraYearRanges >= 3)
                    {
                        cbSalesYear.Items.Add(logic.DB.OldestFileUploadDate.Year.ToString() + "-" + System.DateTime.Now.Year.ToString());
                    }
                }
                cbSalesYear.Text = (string)cbSalesYear.Items[SelectIndex];
            }
        }

        /// <summary>
        /// Lists "month year" labels from the oldest upload's month through the current month and
        /// selects the last one. With the oldest upload in March two years back and the current
        /// month May, the expected count is 2 × 12 − 3 + 1 + 5 = 27: ten months, then twelve, then
        /// five.
        /// </summary>
        public static void TimePeriodFillYearMonth(Database DB, ComboBox cmbControl)
        {
            if (cmbControl.Items.Count != (System.DateTime.Now.Year - DB.OldestFileUploadDate.Year) * MonthNames.Length - DB.OldestFileUploadDate.Month + 1 + System.DateTime.Now.Month ||
                (cmbControl.Items.Count > 0 && cmbControl.Items[0].ToString().IndexOf("Month") != -1))
            {
                int SelectIndex = 0;
                cmbControl.Items.Clear();
                // First year: from the oldest upload's month to December, or only to the current
                // month when that year is the current year.
                for (int i = DB.OldestFileUploadDate.Month - 1; i < (DB.OldestFileUploadDate.Year == System.DateTime.Now.Year ? System.DateTime.Now.Month : 12); i++)
                {
                    cmbControl.Items.Add(MonthNames[i] + " " + DB.OldestFileUploadDate.Year.ToString());
                    if (System.DateTime.Now.Year == DB.OldestFileUploadDate.Year)
                    {
                        if (System.DateTime.Now.Month == i + 1)
                        {
                            SelectIndex = cmbControl.Items.Count - 1;
                        }
                    }
                }
                // Every full year strictly between the first year and the current year gets all of
                // MonthNames.
                for (int y = DB.OldestFileUploadDate.Year + 1; y < System.DateTime.Now.Year; y++)
                {
                    for (int i = 0; i < MonthNames.Length; i++)
                    {
                        cmbControl.Items.Add(MonthNames[i] + " " + y.ToString());
                        if (System.DateTime.Now.Year == y)
                        {
                            if (System.DateTime.Now.Month == i + 1)
                            {
                                SelectIndex = cmbControl.Items.Count - 1;
                            }
                        }
                    }
                }
                // The current year's January through current month are added only when the oldest
                // upload is from an earlier year. The condition sits inside the loop test.
                for (int i = 0; DB.OldestFileUploadDate.Year < System.DateTime.Now.Year && i < System.DateTime.Now.Month; i++)
                {
                    cmbControl.Items.Add(MonthNames[i] + " " + System.DateTime.Now.Year.ToString());
                    if (System.DateTime.Now.Month == i + 1)
                    {
                        SelectIndex = cmbControl.Items.Count - 1;
                    }
                }
                // SelectIndex points at the current month, which is the last item added.
                cmbControl.Text = (string)cmbControl.Items[SelectIndex];
            }
        }

        /// <summary>
        /// For the dynamics charts, the combo box gets relative labels counted from the oldest
        /// upload instead of dates. The underline state of lblGraphDaily and lblGraphMonthly
        /// chooses the period for every chart.
        /// </summary>
        void FillTimePeriodCombobox()
        {
            if (GetChartType() == ChartType.ChartDownloadsDynamics || GetChartType() == ChartType.ChartEarningsDynamics)
            {
                cbSalesYear.Items.Clear();

                int Days = (System.DateTime.Now - logic.DB.OldestFileUploadDate).Days;
                if (lblGraphDaily.LinkBehavior == LinkBehavior.AlwaysUnderline)
                {
                    // Months are 30-day blocks, so 75 days since the oldest upload give 75 / 30 +
                    // 1 = 3 items.
                    int nMonths = Days / 30 + 1;
                    if (cbSalesYear.Items.Count != nMonths)
                    {
                        cbSalesYear.Items.Add("1st Month");
                        if (nMonths > 1) cbSalesYear.Items.Add("2nd Month");
                        if (nMonths > 2) cbSalesYear.Items.Add("3rd Month");
                        for (int i = 3; i < nMonths; i++)
                        {
                            cbSalesYear.Items.Add((i + 1).ToString() + "th Month");
                        }
                    }
                    cbSalesYear.Text = (string)cbSalesYear.Items[0];
                }
                else
                {
                    // Years are 360-day blocks, so 800 days give 800 / 360 + 1 = 3 items.
                    int nYears = Days / 360 + 1;
                    if (cbSalesYear.Items.Count != nYears)
                    {
                        cbSalesYear.Items.Add("1st Year");
                        if (nYears > 1) cbSalesYear.Items.Add("2nd Year");
                        if (nYears > 2) cbSalesYear.Items.Add("3rd Year");
                        for (int i = 3; i < nYears; i++)
                        {
                            cbSalesYear.Items.Add((i + 1).ToString() + "th Year");
                        }
                    }
                    cbSalesYear.Text = (string)cbSalesYear.Items[0];
                }
            }
            else if (lblGraphDaily.LinkBehavior == LinkBehavior.AlwaysUnderline)
            {
                // The daily view picks a month, so the box gets month-year labels.
                TimePeriodFillYearMonth(logic.DB, cbSalesYear);
            }
            else if (lblGraphMonthly.LinkBehavior == LinkBehavior.AlwaysUnderline)
            {
                // The monthly view picks a year or a multi-year range.
                TimePeriodFillYears(true);
            }
            else
            {
                // The remaining periods pick a single year with no ranges.
                TimePeriodFillYears(false);
            }
        }

        private void btnPrevPeriod_Click(object sender, EventArgs e)
        {
            // Steps the selection back one item, stopping at the first.
            if (cbSalesYear.SelectedIndex > 0)
            {
                cbSalesYear.SelectedIndex--;
            }
        }

        private void btnNextPeriod_Click(object sender, EventArgs e)
        {
            // Steps the selection forward one item, stopping at the last.
            if (cbSalesYear.SelectedIndex < cbSalesYear.Items.Count - 1)
            {
                cbSalesYear.SelectedIndex++;
            }
        }

        private void cmbSortBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection is cleared before refreshing, because the portfolio list order changes
            // with the new sort.
            lstPortfolio.SelectedIndices.Clear();
            RefreshPortfolioList();
            UpdateStats();
        }

        int GetThumbnailSize()
        {
            return ThumbnailSize;
        }

        #region MISC
        /// <summary>
        /// Reads a size from the combo text. If the text is not a number, it falls back to item 1.
        /// The value is clamped to 32–200, so "500" becomes 200, and the portfolio is refreshed
        /// only when the size actually changes.
        /// </summary>
        private void cbThumbnailSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            int NewSize = ThumbnailSize;
            try
            {
                NewSize = Convert.ToInt32(cbThumbnailSize.Text);
            }
            catch (Exception) { 
                cbThumbnailSize.SelectedIndex = 1;
                NewSize = Convert.ToInt32(cbThumbnailSize.Items[cbThumbnailSize.SelectedIndex]);
            }

            if (NewSize < 32)
            {
                NewSize = 32;
            }
            else if (NewSize > 200)
            {
                NewSize = 200;
            }
            cbThumbnailSize.Text = NewSize.ToString();
            if (ThumbnailSize != NewSize)
            {
                ThumbnailSize = NewSize;
                RefreshPortfolioList();
            }

        }


        private void lblSalesNumbersOn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The underline state is the on/off flag: exactly one of the two labels is underlined
            // after each click.
            lblSalesNumbersOn.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblSalesNumbersOff.LinkBehavior = LinkBehavior.NeverUnderline;
            UpdateStats();
        }

        private void lblSalesNumbersOff_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lblSalesNumbersOn.LinkBehavior = LinkBehavior.NeverUnderline;
            lblSalesNumbersOff.LinkBehavior = LinkBehavior.AlwaysUnderline;
            UpdateStats();
        }

        /// <summary>
        /// Unless the command line contains "nobrowsercheck", it requires two embedded-browser
        /// libraries in the working directory and a matching version; on failure it opens the
        /// download page and stops. It then opens preferences when the login data is not valid.
        /// Last, it checks a browser-emulation registry value for the executable and closes the
        /// window whenever it has to write that value.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            if (!Environment.GetCommandLineArgs().Contains("nobrowsercheck"))
            {
                if (!System.IO.File.Exists("CefSharp.dll") || !System.IO.File.Exists("chrome_elf.dll"))
                {
                    System.Windows.Forms.MessageBox.Show("Required CyteVia component is missing. Please download and install latest version from website");
                    Process.Start("http://www.stats-app.example");
                    return;
                }
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo("CefSharp.dll");
                // Treated as outdated when the major part is below 113 or the build part is not
                // 10.
                if (versionInfo.FileMajorPart < 113 || versionInfo.FileBuildPart != 10)
                {
                    // old version
                    System.Windows.Forms.MessageBox.Show("Some program components are outdated. Please download and install latest version from website");
                    Process.Start("http://www.stats-app.example");
                    return;
                }
            }

            // logic may be null here, in which case the login check is skipped.
            if (logic != null)
            {
                if (!logic.DB.HasValidLoginInfo())
                {
                    btnPreferences_Click(null, null);
                }
            }

            // Check browser settings
            string key = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";
            // Registry.GetValue returns the default 0 when the value is missing and null when the
            // key is missing. The is-int test covers both cases.
            object valueOb = Microsoft.Win32.Registry.GetValue(key, "CyteVia.exe", 0);
            if (!(valueOb is int) || (int)valueOb != 11001)
            {
                // Set browser engine to IE 11 mode
                Microsoft.Win32.Registry.SetValue(key, "CyteVia.exe", 11001);
                // Read back to confirm the write took effect before choosing which message to
                // show.
                valueOb = Microsoft.Win32.Registry.GetValue(key, "CyteVia.exe", 0);
                if (valueOb is int && (int)valueOb == 11001)
                {
                    MessageBox.Show("Settings update completed. Please restart CyteVia. Program will now close.", "Settings Update", MessageBoxButtons.OK);
                }
                else
                {
                    MessageBox.Show("Please download and install latest version of CyteVia from Website. Program will now close.", "Settings Update", MessageBoxButtons.OK);
                    Process.Start("www.stats-app.example");
                }
                // The form closes after either message, so this run does not go on under the new
                // setting.
                this.Close();
            }
        }

        #endregion
    }
}
