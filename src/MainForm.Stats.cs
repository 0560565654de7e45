/*
 * Computes the statistics for the current file selection on a background worker, then shows them
 * on the form. UpdateStatsWorker resets a ChartResults and builds time buckets. It then sends
 * every selected unique file, and each file chained to it in its group, through UpdateFileStats.
 * It can repeat that walk per fileset into per-set buckets before running the chart and keyword
 * workers. UpdateStatsDone then takes the same ChartParams and results and fills the stats grid,
 * pie chart, dynamics chart and keyword table. BuildSalesByCountry and BuildSalesByRegion turn
 * per-country sales into pie values and set the TopSalesCountries labels, which match those values
 * by index.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static CyteVia.Logic;
using static CyteVia.Database;
using System.Text;

namespace CyteVia
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Adds one unique file into results. A unique file is the group of per-agency records
        /// listed in its FilesIds. Budget, hours and estimated future revenue are added once per
        /// unique file, before any agency filtering. Sales figures come only from records whose
        /// agency is enabled. A FileSetIndex of -1 sends record totals to the per-agency arrays;
        /// any other value sends them to the per-set arrays at that index, which must be in range.
        /// ItemSales and ItemRevenue are scratch arrays the caller allocates once and passes to
        /// every call.
        /// </summary>
        void UpdateFileStats(int UniqueFileId, ChartParams chartParams,
                             ref ChartResults results,
                             ref int[] ItemSales, ref double[] ItemRevenue, int FileSetIndex)
        {
            results.TotalBudget += logic.DB.FileUniqueList[UniqueFileId].Budget;
            results.HoursSpent += logic.DB.FileUniqueList[UniqueFileId].HoursSpent;

            // This is assigned, not summed, so after a whole pass it holds the value of the last
            // unique file visited.
            results.SubsetHourlyRate = logic.DB.FileUniqueList[UniqueFileId].SubsetHourlyRate;

            // The future-revenue estimate is added per unique file, even when the agency filter
            // excludes all of its records.
            results.TotalFutureRevenue += analytics.EstimateFutureRevenue(UniqueFileId);
                    
            // These flags count resolution and shot length once per unique file. The first enabled
            // record with positive dimensions (or positive seconds) supplies the value, and later
            // records of the same file are skipped for it.
            bool bMegapixelsFound = false;
            bool bShotSecondsFound = false;

            for (int i = 0; i < logic.DB.FileUniqueList[UniqueFileId].FilesIds.Length; i++)
            {
                int FileId = logic.DB.FileUniqueList[UniqueFileId].FilesIds[i];

                // The agency enum value indexes AgencyFilter. Records of disabled agencies add
                // nothing below.
                if (chartParams.AgencyFilter[(int)logic.DB.FileInfoArray[FileId].Agency])
                {
                    int FileSales = 0;
                    double FileRevenue = 0;
                    double FileLastMonthRevenue = 0;

                    // The file's total sales, revenue and last-month revenue come back through the
                    // out parameters. results.SalesPerCountry and results.buckets are passed in so
                    // this record's sales also reach the country totals and the timeline. The
                    // per-slot figures left in ItemSales and ItemRevenue are summed further down.
                    analytics.GetSalesStats(FileId, ref ItemSales, ref ItemRevenue, ref results.SalesPerCountry, ref SalesFilter, 
                        out FileSales, out FileRevenue, out FileLastMonthRevenue, results.buckets);

                    int Age = logic.DB.FileInfoArray[FileId].Age;

                    // MaxAge keeps the largest Age among enabled records and is later handed to
                    // the chart code.
                    if (Age > results.MaxAge)
                        results.MaxAge = Age;

                    // Downloads and views are tallied only for the one agency tested here, so
                    // DownloadCount and ViewCount describe that agency, not the whole selection.
                    if (logic.DB.FileInfoArray[FileId].Agency == AgencyType.AdobeStock)
                    {
                        results.DownloadCount += FileSales;
                        results.ViewCount += logic.DB.FileInfoArray[FileId].ViewCount;
                    }

                    if (!bMegapixelsFound && logic.DB.FileInfoArray[FileId].FileWidth > 0 && logic.DB.FileInfoArray[FileId].FileHeight > 0)
                    {
                        // The product is taken as doubles, so large dimensions cannot overflow
                        // int. Example: 6000 x 4000 adds 24.0 megapixels.
                        results.TotalMegapixels += ((double)logic.DB.FileInfoArray[FileId].FileWidth * (double)logic.DB.FileInfoArray[FileId].FileHeight) / 1000000.0;
                        bMegapixelsFound = true;
                    }

                    if (!bShotSecondsFound && logic.DB.FileInfoArray[FileId].ShotSeconds > 0)
                    {
                        results.TotalShotSeconds += logic.DB.FileInfoArray[FileId].ShotSeconds;
                        bShotSecondsFound = true;
                    }


                    // These per-agency tallies are made only in the main pass. FilesPerAgency
                    // counts Online records only, while revenue, downloads and sold counts include
                    // any enabled record that has sales.
                    if (FileSetIndex == -1)
                    {
                        if (logic.DB.FileInfoArray[FileId].Status == FileInfo.FileStatus.Online)
                            results.FilesPerAgency[(int)logic.DB.FileInfoArray[FileId].Agency]++;

                        if (FileSales > 0)
                        {
                            results.RevenuePerAgency[(int)logic.DB.FileInfoArray[FileId].Agency] += FileRevenue;
                            results.LastMonthRevenuePerAgency[(int)logic.DB.FileInfoArray[FileId].Agency] += FileLastMonthRevenue;
                            results.DownloadsPerAgency[(int)logic.DB.FileInfoArray[FileId].Agency] += FileSales;
                            if (FileSales > 0)
                                results.FilesSoldPerAgency[(int)logic.DB.FileInfoArray[FileId].Agency] += 1;
                        }

                        // The per-agency maximum starts at the MaxAge value set at allocation and
                        // only grows.
                        if (Age > results.MaxAgePerAgency[(int)logic.DB.FileInfoArray[FileId].Agency])
                            results.MaxAgePerAgency[(int)logic.DB.FileInfoArray[FileId].Agency] = Age;
                    }

                    // In a set pass, every enabled record counts toward FilesPerSet whatever its
                    // status. Only records with sales raise FilesSoldPerSet.
                    if (FileSetIndex != -1)
                    {
                        results.RevenuePerSet[FileSetIndex] += FileRevenue;
                        results.LastMonthRevenuePerSet[FileSetIndex] += FileLastMonthRevenue;
                        results.DownloadsPerSet[FileSetIndex] += FileSales;
                        results.FilesPerSet[FileSetIndex]++;
                        if (FileSales > 0)
                            results.FilesSoldPerSet[FileSetIndex]++;

                        if (Age > results.MaxAgePerSet[FileSetIndex])
                            results.MaxAgePerSet[FileSetIndex] = Age;
                    }

                    // Type and SubType are used as array indexes. The arrays are sized 7 and
                    // General+1 in UpdateStatsWorker, so Type must stay below 7 and SubType must
                    // not exceed General.
                    if (FileSales > 0)
                    {
                        results.RevenueByFileType[(int)logic.DB.FileInfoArray[FileId].Type] += FileRevenue;
                        results.RevenueByCollection[(int)logic.DB.FileInfoArray[FileId].SubType] += FileRevenue;

                        // results.Sales and results.Revenue have the same 11 slots as ItemSales
                        // and ItemRevenue.
                        for (int j = 0; j < ItemSales.Length; j++)
                        {
                            results.Sales[j] += ItemSales[j];
                            results.Revenue[j] += ItemRevenue[j];
                        }

                        // Only enabled records with sales reach these totals. Example: two records
                        // with 3 and 0 sales add 3.
                        results.TotalSales += FileSales;
                        results.TotalRevenue += FileRevenue;
                    }
                }


            }
        }

        /// <summary>
        /// Runs on the background worker and fills results for chartParams; UpdateStatsDone draws
        /// from the same results afterwards. Order matters. Buckets and arrays must exist before
        /// UpdateFileStats writes into them. UpdateTotals runs only after every file is added. The
        /// chart and keyword workers run last, on the finished figures. Cancellation returns early
        /// and skips those last steps. Any exception is caught and ends the method, leaving results
        /// filled only as far as it got.
        /// </summary>
        private void UpdateStatsWorker(ChartParams chartParams, ref ChartResults results)
        {
            // Sales and Revenue hold the same 11 slots as ItemSales and ItemRevenue. All totals
            // are reset here because UpdateFileStats only adds to them; a reused results would
            // otherwise carry over the previous run.
            results.Sales = new int[11];
            results.Revenue = new double[11];
            results.TotalSales = 0;
            results.TotalRevenue = 0;
            results.TotalFutureRevenue = 0;
            results.MaxAge = 0;
            results.TotalBudget = 0;
            results.HoursSpent = 0;
            results.SubsetHourlyRate = 0;

            results.TotalMegapixels = 0;
            results.TotalShotSeconds = 0;

            try
            {
                // Set timeline and buckets
                if (!chartParams.bMultipleFilesets)
                {
                    results.buckets = new BucketList();

                    switch (chartParams.period)
                    {
                        case ChartPeriod.Yearly:
                            results.buckets.CreateYearlyBuckets(chartParams.SalesDynamicsPeriod);
                            break;

                        case ChartPeriod.Monthly:
                            results.buckets.CreateMonthlyBuckets(chartParams.SalesDynamicsPeriod);
                            break;
                        case ChartPeriod.Weekly:
                            results.buckets.CreateWeeklyBuckets(chartParams.SalesDynamicsPeriod);
                            break;

                        case ChartPeriod.Daily:
                            results.buckets.CreateDailyBuckets(chartParams.SalesDynamicsPeriod);
                            break;
                    }
                }
                else
                {
                    // Each fileset gets its own bucket list, indexed like FileSetFileList.
                    results.bucketsPerSet = new BucketList[chartParams.FileSetFileList.Length];

                    for (int iSet = 0; iSet < chartParams.FileSetFileList.Length; iSet++)
                    {
                        results.bucketsPerSet[iSet] = new BucketList();

                        switch (chartParams.period)
                        {
                            case ChartPeriod.Yearly:
                                results.bucketsPerSet[iSet].CreateYearlyBuckets(chartParams.SalesDynamicsPeriod);
                                break;

                            case ChartPeriod.Monthly:
                                results.bucketsPerSet[iSet].CreateMonthlyBuckets(chartParams.SalesDynamicsPeriod);
                                break;
                            case ChartPeriod.Weekly:
                                results.bucketsPerSet[iSet].CreateWeeklyBuckets(chartParams.SalesDynamicsPeriod);
                                break;

                            case ChartPeriod.Daily:
                                results.bucketsPerSet[iSet].CreateDailyBuckets(chartParams.SalesDynamicsPeriod);
                                break;
                        }
                    }
                }

                results.RevenuePerAgency = new double[Database.AgencyCount];
                // The per-country array is sized to the database string table, because each
                // country index is a string-table index (BuildSalesByRegion resolves it with
                // GetString).
                results.SalesPerCountry = new double[logic.DB.GetStringCount()];
                results.LastMonthRevenuePerAgency = new double[Database.AgencyCount];
                results.FilesPerAgency = new double[Database.AgencyCount];
                results.FilesSoldPerAgency = new double[Database.AgencyCount];
                results.DownloadsPerAgency = new double[Database.AgencyCount];
                results.MaxAgePerAgency = new int[Database.AgencyCount];
                // MaxAge was reset to 0 above, so every per-agency maximum starts at 0.
                for (int i = 0; i < results.MaxAgePerAgency.Length; i++)
                    results.MaxAgePerAgency[i] = results.MaxAge;

                results.RevenueByFileType = new double[7];
                results.RevenueByCollection = new double[(int)Database.FileInfo.FileSubType.General + 1];

                // Per-set arrays are indexed by fileset position i, the same index used for
                // FileSetFileList, FileSetIndexes and bucketsPerSet.
                results.RevenuePerSet = new double[chartParams.FileSetNames.Length];
                results.LastMonthRevenuePerSet = new double[chartParams.FileSetNames.Length];
                results.FilesPerSet = new double[chartParams.FileSetNames.Length];
                results.FilesSoldPerSet = new double[chartParams.FileSetNames.Length];
                results.DownloadsPerSet = new double[chartParams.FileSetNames.Length];
                results.MaxAgePerSet = new int[chartParams.FileSetFileList.Length];
                results.MaxAgePerSetPerAgency = new int[chartParams.FileSetFileList.Length][];
                // Each set's overall and per-agency maximum ages start at MaxAge, which is 0, and
                // only grow.
                for (int i = 0; i < results.MaxAgePerSet.Length; i++)
                {
                    results.MaxAgePerSet[i] = results.MaxAge;

                    results.MaxAgePerSetPerAgency[i] = new int[Database.AgencyCount];
                    for (int j = 0; j < results.MaxAgePerSetPerAgency[i].Length; j++)
                        results.MaxAgePerSetPerAgency[i][j] = results.MaxAge;
                }


                // These scratch arrays are allocated once and reused for every UpdateFileStats and
                // GetSalesStats call in this run.
                int[] ItemSales = new int[11];
                double[] ItemRevenue = new double[11];

                // The age cache is refreshed before any UpdateFileStats call reads FileInfo Age.
                logic.DB.UpdateFileAgeCache();

                // Update main stats
                foreach (int FileList_i in chartParams.FileList)
                {
                    // Returning here leaves results partial and skips UpdateChartWorker and the
                    // keyword worker.
                    if (workerGraphUpdate.CancellationPending)
                        return;

                    UpdateFileStats(FileList_i, chartParams, 
                                    ref results, ref ItemSales, ref ItemRevenue, -1);

                    int GroupFileId = FileList_i;

                    // This follows the NextFileInGroup chain until it reaches 0, so id 0 can never
                    // be a follower. Example: if file 5 links to 8 and 8 links to 0, selecting 5
                    // adds 5 and then 8.
                    while (logic.DB.FileUniqueList[GroupFileId].NextFileInGroup != 0)
                    {
                        GroupFileId = logic.DB.FileUniqueList[GroupFileId].NextFileInGroup;
                        UpdateFileStats(GroupFileId, chartParams, 
                                        ref results, ref ItemSales, ref ItemRevenue, -1);
                    }
                }

                // Bucket totals are computed only after every file has been added. The call is
                // skipped when there is no single bucket list.
                if (results.buckets != null)
                    results.buckets.UpdateTotals();

                // When one fileset is shown in full, its own budget and hours replace the per-file
                // sums, but only when positive. A zero set value keeps the sum built from the
                // files.
                if (chartParams.SelectedFileset != -1 && chartParams.bAllFiles)
                {
                    if (logic.DB.FileSets[chartParams.SelectedFileset].Budget > 0)
                        results.TotalBudget = logic.DB.FileSets[chartParams.SelectedFileset].Budget;

                    if (logic.DB.FileSets[chartParams.SelectedFileset].HoursSpent > 0)
                        results.HoursSpent = logic.DB.FileSets[chartParams.SelectedFileset].HoursSpent;
                }

                // With several filesets, each set is walked again. Only files also in FileList are
                // counted, filling that set's buckets and age maxima and, when bAllFiles is set,
                // rebuilding budget and hours from the sets.
                if (chartParams.bMultipleFilesets)
                {
                    // A hash set gives constant-time membership checks for each set file against
                    // the selection.
                    System.Collections.Generic.HashSet<int> FileListSet = new System.Collections.Generic.HashSet<int>();
                    foreach (int FileId in chartParams.FileList)
                        FileListSet.Add(FileId);
                    // The main pass has added these files' country sales; the set pass passes an
                    // empty array, which takes none, so they are not added again.
                    double[] NoSalesPerCountry = new double[0];

                    // The totals from the main pass are cleared so the loop below rebuilds them
                    // from the sets.
                    if (chartParams.bAllFiles)
                    {
                        results.TotalBudget = 0;
                        results.HoursSpent = 0;
                    }

                    for (int i = 0; i < chartParams.FileSetFileList.Length; i++)
                    {
                        // Example: set A has budget 100; set B has budget 0 and two selected files
                        // budgeted 20 and 30. The total becomes 100 here plus 20 and 30 from the
                        // per-file check below, giving 150. A file in two sets is added once per
                        // set.
                        if (chartParams.bAllFiles)
                        {
                            if (logic.DB.FileSets[chartParams.FileSetIndexes[i]].Budget > 0)
                                results.TotalBudget += logic.DB.FileSets[chartParams.FileSetIndexes[i]].Budget;

                            if (logic.DB.FileSets[chartParams.FileSetIndexes[i]].HoursSpent > 0)
                                results.HoursSpent += logic.DB.FileSets[chartParams.FileSetIndexes[i]].HoursSpent;
                        }

                        if (chartParams.FileSetFileList[i] != null)
                        {
                            for (int j = 0; j < chartParams.FileSetFileList[i].Length; j++)
                            {
                                if (workerGraphUpdate.CancellationPending)
                                    return;

                                int FileId = chartParams.FileSetFileList[i][j];

                                if (FileListSet.Contains(FileId))
                                {
                                    if (chartParams.bAllFiles)
                                    {
                                        if (logic.DB.FileSets[chartParams.FileSetIndexes[i]].Budget == 0 &&
                                            logic.DB.FileUniqueList[FileId].Budget > 0)
                                            results.TotalBudget += logic.DB.FileUniqueList[FileId].Budget;

                                        if (logic.DB.FileSets[chartParams.FileSetIndexes[i]].HoursSpent == 0 &&
                                            logic.DB.FileUniqueList[FileId].HoursSpent > 0)
                                            results.HoursSpent += logic.DB.FileUniqueList[FileId].HoursSpent;
                                    }

                                    // Unique files without FilesIds contribute nothing to the set
                                    // pass.
                                    if (logic.DB.FileUniqueList[FileId].FilesIds != null)
                                    for (int k = 0; k < logic.DB.FileUniqueList[FileId].FilesIds.Length; k++)
                                    {
                                        int FileId2 = logic.DB.FileUniqueList[FileId].FilesIds[k];

                                        // This pass fills only the set's buckets and ages. The
                                        // per-set revenue arrays are not touched here.
                                        if (chartParams.AgencyFilter[(int)logic.DB.FileInfoArray[FileId2].Agency])
                                        {
                                            int FileSales = 0;
                                            double FileRevenue = 0;
                                            double FileLastMonthRevenue = 0;

                                            analytics.GetSalesStats(FileId2, ref ItemSales, ref ItemRevenue, ref NoSalesPerCountry, 
                                                                    ref SalesFilter, out FileSales, 
                                                                    out FileRevenue, out FileLastMonthRevenue, 
                                                                    results.bucketsPerSet[i]);
                                                        
                                            // Age is taken here in whole days from UploadDate to
                                            // now, not from the cache. Example: an upload 10.5
                                            // days ago gives 10.
                                            int FileAge = System.DateTime.Now.Subtract(logic.DB.FileInfoArray[FileId2].UploadDate).Days;

                                            if (FileAge > results.MaxAgePerSet[i])
                                                results.MaxAgePerSet[i] = FileAge;

                                            if (FileAge > results.MaxAgePerSetPerAgency[i][(int)logic.DB.FileInfoArray[FileId2].Agency])
                                                results.MaxAgePerSetPerAgency[i][(int)logic.DB.FileInfoArray[FileId2].Agency] = FileAge;
                                        }
                                    }
                                }
                            }

                            // Each set's totals are finalized after all its files are added. Sets
                            // whose file list is null are skipped entirely.
                            if (results.bucketsPerSet[i] != null)
                                results.bucketsPerSet[i].UpdateTotals();
                        }
                    }
                }

                // The chart worker prepares type-specific data from the finished results. Keyword
                // sales are computed only when requested.
                UpdateChartWorker(chartParams, chartParams.FileList, results.buckets, results.MaxAge, results.MaxAgePerAgency, ref results);

                if (chartParams.bUpdateKeywordSales)
                    UpdateKeywordSalesWorker(chartParams, ref results);
                
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Sums per-keyword downloads and revenue over the online records of the selected files
        /// whose agency is enabled, storing them in results.AllKeywordSales. It then builds
        /// SelectionKeywordList, the words attached to at least one online selected record. Returns
        /// at once when the database has no keywords; on cancellation it returns before building
        /// the word list.
        /// </summary>
        public void UpdateKeywordSalesWorker(ChartParams chartParams, ref ChartResults results)
        {
            if (logic.DB.FileKeywords == null || logic.DB.FileKeywords.Length == 0)
                return;

            // There is one entry per keyword, indexed by keyword index. A new array is created on
            // every call, so all sums start at zero.
            results.AllKeywordSales = new KeywordSales[logic.DB.FileKeywords.Length];

            foreach (int FileListId in chartParams.FileList)
            {
                if (workerGraphUpdate.CancellationPending)
                    return;

                for (int i = 0; i < logic.DB.FileUniqueList[FileListId].FilesIds.Length; i++)
                {
                    int FileId = logic.DB.FileUniqueList[FileListId].FilesIds[i];

                    // Filter by agency
                    if (chartParams.AgencyFilter[(int)logic.DB.FileInfoArray[FileId].Agency])
                    {
                        if (logic.DB.FileInfoArray[FileId].Status == FileInfo.FileStatus.Online)
                            if (logic.DB.FileInfoArray[FileId].KeywordSales != null)
                            {

                                foreach (FileKeywordSaleInfo KeywordSale in logic.DB.FileInfoArray[FileId].KeywordSales)
                                {
                                    // A KeywordIndex of -1 marks a sale entry with no keyword, and
                                    // it is skipped.
                                    if (KeywordSale.KeywordIndex != -1)
                                    {
                                        // Counts stored per keyword for one agency are added
                                        // directly.
                                        results.AllKeywordSales[KeywordSale.KeywordIndex].DownloadCount += KeywordSale.DreamstimeSalesCount;
                                        results.AllKeywordSales[KeywordSale.KeywordIndex].Revenue += KeywordSale.DreamstimeRevenue;

                                        // For the other agency the stored value scales the file's
                                        // total sales and revenue. Example: a value of 0.25 with 8
                                        // total sales adds 2 downloads. Fractional download counts
                                        // can therefore appear.
                                        if (KeywordSale.ShutterstockPercent > 0)
                                        {
                                            results.AllKeywordSales[KeywordSale.KeywordIndex].DownloadCount += KeywordSale.ShutterstockPercent * logic.DB.FileInfoArray[FileId].TotalShutterstockSales;
                                            results.AllKeywordSales[KeywordSale.KeywordIndex].Revenue += KeywordSale.ShutterstockPercent * logic.DB.FileInfoArray[FileId].TotalShutterstockRevenue;
                                        }

                                    }
                                }
                            }
                    }
                }
            }

            // The word list is found through the Temp flag on each FileInfo, which is shared state
            // on the database records.
            SelectionKeywordList = new List<string>();
            if (logic.DB.FileInfoArray != null)
            {
                // Temp is cleared on every record first, so marks left by an earlier run or other
                // code cannot include extra keywords.
                for (int i = 0; i < logic.DB.FileInfoArray.Length; i++)
                    logic.DB.FileInfoArray[i].Temp = false;

                // Unlike the sums above, marking ignores the agency filter: every online record of
                // a selected unique file is marked.
                foreach (int FileListId in chartParams.FileList)
                {
                    for (int i = 0; i < logic.DB.FileUniqueList[FileListId].FilesIds.Length; i++){ 

                        int FileId = logic.DB.FileUniqueList[FileListId].FilesIds[i];

                        if (logic.DB.FileInfoArray[FileId].Status == FileInfo.FileStatus.Online)
                            logic.DB.FileInfoArray[FileId].Temp = true;
                    }
                }
            }


            if (logic.DB.FileKeywords != null)
            {
                // The break adds each keyword at most once, at its first marked file, and the list
                // follows FileKeywords order.
                foreach (Database.Keyword kw in logic.DB.FileKeywords)
                {
                    if (kw.FileIds != null)
                        foreach (int i in kw.FileIds)
                        {
                            if (logic.DB.FileInfoArray[i].Temp)
                            {
                                SelectionKeywordList.Add(kw.Word);
                                break;
                            }
                        }
                }
            }

        }

        /// <summary>
        /// Returns the pie values for country sales and sets TopSalesCountries to labels matching
        /// them by index. Countries with zero or negative sales are dropped. The rest are ordered
        /// by sales, largest first.
        /// </summary>
        double[] BuildSalesByCountry(double[] SalesByCountry)
        {
            List<int> Countries = new List<int>(SalesByCountry.Length);
            double total = 0;

            for (int i = 0; i < SalesByCountry.Length; i++)
            {
                if (SalesByCountry[i] > 0)
                {
                    Countries.Add(i);
                    total += SalesByCountry[i];
                }
            }

            // With more than nine countries, the eight largest are listed and the rest are merged.
            // Example: 12 countries give size 9, slots 0 to 7 take the top eight, and slot 8 sums
            // the remaining four under the label Other.
            if (Countries.Count > 9)
            {
                Countries.Sort((int c1, int c2) => SalesByCountry[c2].CompareTo(SalesByCountry[c1]));

                int size = Math.Min(9, Countries.Count);

                double[] result = new double[size];
                TopSalesCountries = new List<string>();
                for (int i = 0; i < size - 1; i++)
                {
                    result[i] = SalesByCountry[Countries[i]];
                    TopSalesCountries.Add(logic.DB.GetString(Countries[i])); 
                }

                double others = 0;
                for (int i = size - 1; i < Countries.Count; i++)
                    others += SalesByCountry[Countries[i]];

                result[size - 1] = others;

                TopSalesCountries.Add("Other");

                return result;
            }
            else
            {
                // Nine or fewer countries are all listed, largest first, with names resolved from
                // the string table.
                if (Countries.Count > 0)
                {
                    Countries.Sort((int c1, int c2) => SalesByCountry[c2].CompareTo(SalesByCountry[c1]));

                    double[] result = new double[Countries.Count];
                    TopSalesCountries = new List<string>();

                    for (int i = 0; i < Countries.Count; i++)
                    {
                        result[i] = SalesByCountry[Countries[i]];
                        TopSalesCountries.Add(logic.DB.GetString(Countries[i]));
                    }


                    return result;
                }
                else
                {
                    // With no sales at all, a single zero slice labelled None is returned so the
                    // chart still has a point and a label.
                    double[] result = new double[1];
                    result[0] = 0;

                    TopSalesCountries = new List<string>();
                    TopSalesCountries.Add("None");

                    return result;
                }
            }
        }

        /// <summary>
        /// Returns pie values summed by region and sets TopSalesCountries to the region names,
        /// matched by index. Countries with sales that are missing from the region map add nothing.
        /// </summary>
        double[] BuildSalesByRegion(double[] SalesByCountry)
        {
            // The map is built once and reused. RegionsInfo.CountryToRegion is a flat array of
            // pairs: a country at each even index and its region at the next. A repeated country
            // keeps its last region.
            if (CountryToRegion == null)
            {
                CountryToRegion = new Dictionary<string, string>();

                for (int i = 0; i < RegionsInfo.CountryToRegion.Length; i += 2)
                    CountryToRegion[RegionsInfo.CountryToRegion[i]] = RegionsInfo.CountryToRegion[i + 1];
            }

            Dictionary<String, double> SalesByRegion = new Dictionary<string, double>();

            for (int i = 0; i < SalesByCountry.Length; i++)
            {
                if (SalesByCountry[i] > 0)
                {
                    // The index i into SalesPerCountry is a string-table index, so the country
                    // name comes from GetString.
                    String country = logic.DB.GetString(i);
                    if (CountryToRegion.ContainsKey(country))
                    {
                        String region = CountryToRegion[country];
                        if (!SalesByRegion.ContainsKey(region))
                            SalesByRegion[region] = 0;

                        SalesByRegion[region] += SalesByCountry[i];
                    }
                }
            }

            // With no region sales, six zero-valued regions are added so the chart still shows
            // labels.
            if (SalesByRegion.Count == 0)
            {
                SalesByRegion.Add("Europe", 0);
                SalesByRegion.Add("North America", 0);
                SalesByRegion.Add("South America", 0);
                SalesByRegion.Add("Australia & Oceania", 0);
                SalesByRegion.Add("Asia", 0);
                SalesByRegion.Add("Africa", 0);
            }

            // Labels and values are filled in the same loop, so slot k of the result matches label
            // k.
            TopSalesCountries = new List<string>();

            double[] result = new double[SalesByRegion.Count];
            int Index = 0;
            foreach (var pair in SalesByRegion)
            {
                TopSalesCountries.Add(pair.Key);
                result[Index++] = pair.Value;
            }
            return result;
        }


        /// <summary>
        /// Runs after the worker with the same chartParams and results. It rebuilds the stats grid
        /// through AddStat, draws the pie chart chosen by agencyChartType and the main chart chosen
        /// by type, then fills the keyword table. Reads results only.
        /// </summary>
        public void UpdateStatsDone(ChartParams chartParams, ChartResults results)
        {
            dataGridStats.Rows.Clear();

            String login;
            String password;
            logic.DB.GetBackendLoginPassword(out login, out password);

            String numSelected = chartParams.FileList.Length.ToString();
            // For one particular backend login, with exactly one unique file selected, the count
            // is replaced by the file name of the first record whose name is non-empty and not the
            // ZNOTFOUND marker. If no record qualifies, "1" stays.
            if (login == "owner@mail.example" && chartParams.FileList.Length == 1)
            {
                int FileId = chartParams.FileList[0];

                if (logic.DB.FileUniqueList[FileId].FilesIds != null)
                for (int i = 0; i < logic.DB.FileUniqueList[FileId].FilesIds.Length; i++)
                {
                    int fileId = logic.DB.FileUniqueList[FileId].FilesIds[i];
                    if (logic.DB.FileInfoArray[fileId].Filename != null &&
                        logic.DB.FileInfoArray[fileId].Filename.Length > 0 &&
                        logic.DB.FileInfoArray[fileId].Filename != "ZNOTFOUND")
                    {
                        numSelected = System.IO.Path.GetFileName(logic.DB.FileInfoArray[fileId].Filename);
                        break;
                    }
                }
            }


            AddStat("Files Selected", "Number of files selected", numSelected);
            AddStat("Revenue", "Total revenue for selected files", string.Format("{0:0.##} USD", results.TotalRevenue));
            AddStat("Downloads", "Total number of downloads for selected files", results.TotalSales.ToString());

            AddStat("Budget", "Total budget of selected files. Can be set during fileset creation", string.Format("{0:0.##} USD", results.TotalBudget));

            // Estimated revenue is earned revenue plus the future estimate. Example: 150 earned
            // and 50 estimated give 200.
            double PotentialTotalRevenue = results.TotalRevenue + results.TotalFutureRevenue;

            AddStat("Estimated Revenue", "Total estimated revennue for selected files", string.Format("{0:0.##} USD", PotentialTotalRevenue));

            double estrevperfile = 0;

            // The average is taken per selected unique file. An empty selection keeps 0 rather
            // than dividing by zero.
            if (chartParams.FileList.Length > 0)
                estrevperfile = PotentialTotalRevenue / chartParams.FileList.Length;

            AddStat("Estimated Revenue/File", "Average estimated revennue per file", string.Format("{0:0.##} USD", estrevperfile));

            String HelpROI = "Ratio of money gained or lost on an investment relative to the amount of money invested. \n" +
                             "100% means break even. 200% means revenue is twice more than money invested. \n" +
                             "Keep in mind that this value is updated every time new sale occurs.";


            // Example: 200 estimated over a budget of 100 gives 200 %. Without a positive budget
            // the value is left blank.
            if (results.TotalBudget > 0)
            {
                double ROI = PotentialTotalRevenue / results.TotalBudget * 100;
                AddStat("Estimated ROI", HelpROI, string.Format("{0:0.#} %", ROI));
            }
            else
            {
                AddStat("Estimated ROI", HelpROI, "");
            }

            String HelpETHR = "Estimates how much you earn per hour by producting selected files. \n" +
                              "Based on \"Estimated Revenue\" and amount of hours spend in fileset settings";

            // Example: (200 - 100) / 20 hours gives 5 USD per hour. The value is shown only when
            // hours and estimated revenue are both positive, and it is negative when the budget
            // exceeds the estimate.
            double revenue_before_tax = PotentialTotalRevenue - results.TotalBudget;

            if (results.HoursSpent > 0 && PotentialTotalRevenue > 0)
            {
                double ETHR = revenue_before_tax / results.HoursSpent;
                AddStat("Estimated Hourly Rate", HelpETHR, string.Format("{0:0.##} USD", ETHR));
            }
            else
            {
                AddStat("Estimated Hourly Rate", HelpETHR, "");
            }

            // Some extra rows are shown only for the same backend login checked above.
            if (login == "owner@mail.example")
            {
                AddStat("Subset Hourly Rate", "Subset Hourly Rate", string.Format("{0:0.#}", results.SubsetHourlyRate));
            }

            AddStat("Hours Spent", "Total Hours Spent", string.Format("{0:0.#}", results.HoursSpent));

            if (login == "owner@mail.example")
            {
                // Example: 48 megapixels over 2 selected files gives 24 MP.
                double avgres = 0;

                if (chartParams.FileList.Length > 0)
                    avgres = results.TotalMegapixels / chartParams.FileList.Length;

                AddStat("Average Resolution", "Average file resolution in megapixels", string.Format("{0:0.##} MP", avgres));

                // Integer division drops fractions. Under a minute shows as "45 S"; 135 seconds
                // shows as "2:15".
                int avgsec = 0;
                if (chartParams.FileList.Length > 0)
                    avgsec = results.TotalShotSeconds / chartParams.FileList.Length;

                if (avgsec < 60)
                    AddStat("Average Seconds", "Average time shot took", string.Format("{0} S", avgsec));
                else
                    AddStat("Average Seconds", "Average time shot took", string.Format("{0}:{1:D2}", avgsec / 60, avgsec % 60));


            }


            // Agency pie chart
            switch (chartParams.agencyChartType)
            {
                // Each case passes one indexed array to UpdateAgencyPieChart. Agency arrays are
                // indexed by agency; the type and collection arrays by Type and SubType; country
                // and region values by TopSalesCountries label order.
                case AgencyChartType.AgencyChartDownloads:
                    UpdateAgencyPieChart(chartParams, results.DownloadsPerAgency);
                    break;
                case AgencyChartType.AgencyChartEarnings:
                    UpdateAgencyPieChart(chartParams, results.RevenuePerAgency);
                    break;
                case AgencyChartType.AgencyChartEarningsSplit:
                    {
                        // The split is the revenue per FileSubType, so point i is subtype i.
                        double[] earningsSplit = results.RevenueByCollection;

                        UpdateAgencyPieChart(chartParams, earningsSplit);
                    }
                    break;
                case AgencyChartType.AgencyChartFileCount:
                    UpdateAgencyPieChart(chartParams, results.FilesPerAgency);
                    break;
                case AgencyChartType.AgencyChartEarningsByFileType:
                    UpdateAgencyPieChart(chartParams, results.RevenueByFileType);
                    break;
                case AgencyChartType.AgencyChartIStockCountry:
                    UpdateAgencyPieChart(chartParams, BuildSalesByCountry(results.SalesPerCountry));
                    break;
                case AgencyChartType.AgencyChartIStockRegion:
                    UpdateAgencyPieChart(chartParams, BuildSalesByRegion(results.SalesPerCountry));
                    break;
                case AgencyChartType.AgencyChartRPD:
                    // Revenue per download per agency, or 0 when there are no downloads. Example:
                    // 30 USD over 12 downloads gives 2.5.
                    double[] RPD = new double[results.DownloadsPerAgency.Length];
                    for (int i = 0; i < RPD.Length; i++)
                        RPD[i] = results.DownloadsPerAgency[i] > 0 ? results.RevenuePerAgency[i] / results.DownloadsPerAgency[i] : 0;
                    UpdateAgencyPieChart(chartParams, RPD);
                    break;
                case AgencyChartType.AgencyChartRPI:
                    // Last-month revenue per online file. Example: 10 USD over 40 files gives
                    // 0.25.
                    double[] RPI = new double[results.FilesPerAgency.Length];
                    for (int i = 0; i < RPI.Length; i++)
                        RPI[i] = results.FilesPerAgency[i] > 0 ? results.LastMonthRevenuePerAgency[i] / results.FilesPerAgency[i] : 0;
                    UpdateAgencyPieChart(chartParams, RPI);
                    break;
                case AgencyChartType.AgencyChartSTR:
                    // The share of files with at least one sale, as a percent. Example: 5 sold of
                    // 20 gives 25.
                    double[] STR = new double[results.FilesPerAgency.Length];
                    for (int i = 0; i < STR.Length; i++)
                        STR[i] = results.FilesPerAgency[i] > 0 ? results.FilesSoldPerAgency[i] / results.FilesPerAgency[i] * 100 : 0;
                    UpdateAgencyPieChart(chartParams, STR);
                    break;
                default:
                    // Chart types not listed leave the pie chart as it was.
                    break;
            }

            // Dynamics chart
            UpdateChart(chartParams, results, results.buckets, results.bucketsPerSet, 
                        results.MaxAge, results.MaxAgePerAgency, results.MaxAgePerSet, results.MaxAgePerSetPerAgency);
            
            // Table of graph 
            UpdateKeywordSalesTable(results);
            UpdateTagsTable(chartParams, results);
        }


        /// <summary>
        /// Lists keywords with positive revenue, largest revenue first, showing word, revenue and
        /// downloads. The grid is always cleared, and stays empty when the keyword worker did not
        /// run or found no keywords.
        /// </summary>
        private void UpdateKeywordSalesTable(ChartResults results)
        {
            dataGridKeywordSales.Rows.Clear();

            if (results.AllKeywordSales != null)
            {
                // This count only sets the list's initial capacity.
                int i = 0;
                foreach (KeywordSales kw in results.AllKeywordSales)
                    if (kw.Revenue > 0)
                        i++;

                TopKeywords = new List<KeywordSales>(i);

                for (int j = 0; j < results.AllKeywordSales.Length; j++)
                {
                    // Entries whose KeywordIndex is -1 are excluded even when they have revenue.
                    // The stored index is the array position j, which also indexes FileKeywords
                    // for the word.
                    if (results.AllKeywordSales[j].Revenue > 0 &&
                        results.AllKeywordSales[j].KeywordIndex != -1)
                    {
                        KeywordSales ks; 

                        ks.KeywordIndex = j;
                        ks.Revenue = results.AllKeywordSales[j].Revenue;
                        ks.DownloadCount = results.AllKeywordSales[j].DownloadCount;
                        TopKeywords.Add(ks);
                    }
                }

                // Sorted by descending revenue; List.Sort is unstable, so equal revenues may
                // appear in any order.
                TopKeywords.Sort((KeywordSales k1, KeywordSales k2) => k2.Revenue.CompareTo(k1.Revenue));

                
                foreach (KeywordSales kw in TopKeywords)
                {
                    var row = new DataGridViewRow();
                    // Downloads use one decimal because some keyword download counts come from
                    // fractional shares.
                    row.CreateCells(dataGridKeywordSales, logic.DB.FileKeywords[kw.KeywordIndex].Word,
                                        string.Format("{0:0.##}", kw.Revenue),
                                        string.Format("{0:0.#}", kw.DownloadCount));
                    dataGridKeywordSales.Rows.Add(row);
                }
            }
        }
        void UpdateTagsTable(ChartParams chartParams, ChartResults results)
        {
        }

        /// <summary>
        /// The background side of a chart update, run by UpdateStatsWorker after all stats are
        /// gathered. Dynamics types need nothing here because their buckets were filled during the
        /// stats pass. Most other types call UpdateSalesStatsWorker with both flags false;
        /// ChartDownloads sets the first flag and ChartRPD the second. Unknown types do nothing.
        /// </summary>
        private void UpdateChartWorker(ChartParams chartParams, int[] FileList, 
                                       BucketList buckets, int MaxAge, int[] MaxAgePerAgency,
                                       ref ChartResults results)
        {
            switch (chartParams.type)
            {                
                case ChartType.ChartEarnings:
                    UpdateSalesStatsWorker(chartParams, false, false, ref results);
                    break;
                case ChartType.ChartEarningsFileCount:
                    UpdateSalesStatsWorker(chartParams, false, false, ref results);
                    break;
                case ChartType.ChartEarningsSplit:
                    UpdateSalesStatsWorker(chartParams, false, false, ref results);
                    break;
                case ChartType.ChartDownloads:
                    UpdateSalesStatsWorker(chartParams, true, false, ref results);
                    break;
                case ChartType.ChartEarningsDynamics:
                    break;
                case ChartType.ChartDownloadsDynamics:
                    break;
                case ChartType.ChartRPI:
                    UpdateSalesStatsWorker(chartParams, false, false, ref results);
                    break;
                case ChartType.ChartRPD:
                    UpdateSalesStatsWorker(chartParams, false, true, ref results);
                    break;
                case ChartType.ChartRevenueEstimateHistory:
                    UpdateSalesStatsWorker(chartParams, false, false, ref results);
                    break;
            }            
        }

        /// <summary>
        /// The form-side counterpart of UpdateChartWorker, chosen by the same chart type. Dynamics
        /// types draw from the bucket lists and age maxima. The others go through UpdateSalesStats
        /// with at most one flag set, choosing downloads, RPI, RPD, file count or split. Earnings
        /// and estimate history pass all flags false.
        /// </summary>
        private void UpdateChart(ChartParams chartParams, ChartResults results,
                                 BucketList buckets, BucketList[] bucketsPerSet,
                                 int MaxAge, int[] MaxAgePerAgency,
                                 int[] MaxAgePerSet, int[][] MaxAgePerSetPerAgency)
        {
            switch (chartParams.type)
            {
                case ChartType.ChartEarnings:
                    UpdateSalesStats(chartParams, results, false, false, false, false, false);
                    break;
                case ChartType.ChartEarningsFileCount:
                    UpdateSalesStats(chartParams, results, false, false, false, true, false);
                    break;
                case ChartType.ChartEarningsSplit:
                    UpdateSalesStats(chartParams, results, false, false, false, false, true);
                    break;
                case ChartType.ChartDownloads:
                    UpdateSalesStats(chartParams, results, true, false, false, false, false);
                    break;
                case ChartType.ChartEarningsDynamics:
                    UpdateSalesDynamics(chartParams, buckets, bucketsPerSet, MaxAge, MaxAgePerAgency, MaxAgePerSet, MaxAgePerSetPerAgency, false);
                    break;
                case ChartType.ChartDownloadsDynamics:
                    UpdateSalesDynamics(chartParams, buckets, bucketsPerSet, MaxAge, MaxAgePerAgency, MaxAgePerSet, MaxAgePerSetPerAgency, true);
                    break;
                case ChartType.ChartRPI:
                    UpdateSalesStats(chartParams, results, false, true, false, false, false);
                    break;
                case ChartType.ChartRPD:
                    UpdateSalesStats(chartParams, results, false, false, true, false, false);
                    break;
                case ChartType.ChartRevenueEstimateHistory:
                    UpdateSalesStats(chartParams, results, false, false, false, false, false);
                    break;
            }

            // Axes are recalculated after any drawing, so the scale fits the new series.
            PrimaryChart.ChartAreas[0].RecalculateAxesScale();
        }
    }
}
