/*
 * Computes sales statistics and revenue rollups over the in-memory database, plus a chain of
 * statistics files written to CSV. Sales are stored per day in SaleDays, and each sale points into
 * FileInfoArray by FileIndex. Revenue flows from sales into file records, then into unique-file
 * groups and file sets, and separately into keywords. UpdateRevenueTotals rebuilds that whole
 * chain in order, while the single-index update methods refresh one group or set from the values
 * already stored below it. UpdateDailyDynamics and UpdateDayOfWeekStats each write a CSV file, and
 * UpdateDayOfYearStats reads both back, so those two must run before it.
 */
namespace CyteVia
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public partial class Database
    {
        /// <summary>
        /// Sums the Count of each sale on the given calendar day that belongs to a file of the
        /// given agency and has a TotalPrice other than exactly zero. It returns 0 when SaleDays is
        /// null or no day matches.
        /// </summary>
        public int GetDailyDownloadsNonZero(AgencyType Agency, int Year, int Month, int Day)
        {
            int count = 0;
            if (SaleDays != null)
            {
                for (int i = 0; i < SaleDays.Length; i++)
                {
                    // A day matches on year, month and day only, so the time of day is ignored.
                    // Every matching day is summed, so two SaleDays entries with the same date
                    // both count.
                    if (((((SaleDays[i].Date.Year == Year) && (SaleDays[i].Date.Month == Month)) && (SaleDays[i].Date.Day == Day)) && (SaleDays[i].Sales != null)) && (SaleDays[i].Sales.Length > 0))
                    {
                        for (int j = 0; j < SaleDays[i].Sales.Length; j++)
                        {
                            int fileIndex = SaleDays[i].Sales[j].FileIndex;
                            // The agency comes from the file record, not the sale, so FileIndex
                            // must be a valid index into FileInfoArray. The price test is an exact
                            // float comparison with zero.
                            if ((this.FileInfoArray[fileIndex].Agency == Agency) && (SaleDays[i].Sales[j].TotalPrice != 0f))
                            {
                                count += SaleDays[i].Sales[j].Count;
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Counts sales for one agency on one calendar day, with optional filters. The value Count
        /// in either enum acts as "no filter" for SaleType and FileType.
        /// </summary>
        public int GetDailyDownloads(AgencyType Agency, int Year, int Month, int Day, SaleInfo.SaleType SaleType = SaleInfo.SaleType.Count, FileInfo.FileType FileType = FileInfo.FileType.Count, FileInfo.FileType FileType2 = FileInfo.FileType.Count)
        {
            int count = 0;
            if (SaleDays != null)
            {
                for (int i = 0; i < SaleDays.Length; i++)
                {
                    if (((((SaleDays[i].Date.Year == Year) && (SaleDays[i].Date.Month == Month)) && (SaleDays[i].Date.Day == Day)) && (SaleDays[i].Sales != null)) && (SaleDays[i].Sales.Length > 0))
                    {
                        for (int j = 0; j < SaleDays[i].Sales.Length; j++)
                        {
                            int fileIndex = SaleDays[i].Sales[j].FileIndex;
                            if (this.FileInfoArray[fileIndex].Agency == Agency)
                            {
                                // When FileType is not Count, a file passes if its type equals
                                // FileType or FileType2. Because FileType2 defaults to Count, a
                                // call that sets only FileType matches that one type. For example,
                                // passing two real types matches files of either type.
                                if ((FileType == FileInfo.FileType.Count) || ((this.FileInfoArray[fileIndex].Type == FileType) || (this.FileInfoArray[fileIndex].Type == FileType2)))
                                {
                                    // A SaleType of Count accepts every sale type. Otherwise only
                                    // sales of exactly that type are added.
                                    if ((SaleType == SaleDays[i].Sales[j].Type) || (SaleType == SaleInfo.SaleType.Count))
                                    {
                                        count += SaleDays[i].Sales[j].Count;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the earliest UploadDate among files of the given agency and status. Files with a
        /// negative FileId are skipped. The search starts from DateTime.Now, so the result is Now
        /// when no file qualifies, and upload dates later than now never replace it.
        /// </summary>
        public DateTime GetOldestFileByStatus(AgencyType Agency, FileInfo.FileStatus Status)
        {
            DateTime oldestDate = DateTime.Now;
            if (this.FileInfoArray != null)
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if ((this.FileInfoArray[i].FileId >= 0L) && (this.FileInfoArray[i].Status == Status))
                    {
                        if (this.FileInfoArray[i].Agency == Agency)
                        {
                            if (oldestDate.CompareTo(this.FileInfoArray[i].UploadDate) > 0)
                            {
                                oldestDate = this.FileInfoArray[i].UploadDate;
                            }
                        }
                    }
                }
            }
            return oldestDate;
        }

        /// <summary>
        /// Scans every sale of FileIndex and keeps the smallest sale date earlier than
        /// DateTime.Now, so the result is the earliest sale date. It returns false, and
        /// LastDownload is left as Now, when the file has no sale dated before now.
        /// </summary>
        public bool GetLastDownload(int FileIndex, out DateTime LastDownload)
        {
            LastDownload = DateTime.Now;
            bool found = false;
            if (SaleDays != null)
            {
                for (int i = 0; i < SaleDays.Length; i++)
                {
                    if (SaleDays[i].Sales != null)
                    {
                        for (int j = 0; j < SaleDays[i].Sales.Length; j++)
                        {
                            // The comparison is true only when the stored date is later than the
                            // sale's date, so each match moves LastDownload earlier.
                            if ((SaleDays[i].Sales[j].FileIndex == FileIndex) && (LastDownload.CompareTo(SaleDays[i].Date) > 0))
                            {
                                LastDownload = SaleDays[i].Date;
                                found = true;
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Returns the position of the first LoginInfo entry for the agency, or -1 if none matches.
        /// LoginInfo must not be null.
        /// </summary>
        public int FindAgencyIndex(AgencyType Agency)
        {
            for (int i = 0; i < this.LoginInfo.Length; i++)
            {
                if (this.LoginInfo[i].Agency == Agency)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// For each agency, counts the file records that share a unique-file group with at least
        /// one other record of the same agency. It then stores that total in the matching LoginInfo
        /// entries. For example, a group holding three records from one agency and one record from
        /// another adds 3 to the first agency and nothing to the second.
        /// </summary>
        public void UpdateFileDuplicateCounts()
        {
            if (this.FileUniqueList != null)
            {
                int[] agencyCounts = new int[AgencyCount];
                int[] duplicateCounts = new int[AgencyCount];
                for (int i = 0; i < this.FileUniqueList.Length; i++)
                {
                    if (this.FileUniqueList[i].FilesIds != null)
                    {
                        for (int j = 0; j < this.FileUniqueList[i].FilesIds.Length; j++)
                        {
                            int fileIndex = this.FileUniqueList[i].FilesIds[j];
                            // Agency numbers must fit within AgencyCount slots to index agencyCounts.
                            agencyCounts[(int) this.FileInfoArray[fileIndex].Agency]++;
                        }
                        // An agency's count for this group is added only when it is above 1, so a
                        // single record per agency is not a duplicate.
                        for (int k = 0; k < agencyCounts.Length; k++)
                        {
                            if (agencyCounts[k] > 1)
                            {
                                duplicateCounts[k] += agencyCounts[k];
                            }
                            // The per-group counters are zeroed here so that the next group starts
                            // from scratch.
                            agencyCounts[k] = 0;
                        }
                    }
                }
                // Every LoginInfo entry with a given agency gets that agency's total. An agency
                // with no duplicates gets 0, which clears any earlier value.
                for (int m = 0; m < duplicateCounts.Length; m++)
                {
                    for (int n = 0; n < this.LoginInfo.Length; n++)
                    {
                        if (this.LoginInfo[n].Agency == ((AgencyType) m))
                        {
                            this.LoginInfo[n].FileDuplicateCount = duplicateCounts[m];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums FileDuplicateCount over all LoginInfo entries. The result is only as current as the
        /// last UpdateFileDuplicateCounts call.
        /// </summary>
        public int GetDuplicateCount()
        {
            int count = 0;
            for (int i = 0; i < this.LoginInfo.Length; i++)
            {
                count += this.LoginInfo[i].FileDuplicateCount;
            }
            return count;
        }

        /// <summary>
        /// Rebuilds every revenue aggregate in dependency order. File records are summed from sales
        /// first, then unique groups from files, then sets from unique groups, then keywords from
        /// files. Each later stage reads totals set by an earlier one, so reordering the blocks
        /// would read stale values. Each block is skipped when its array is null.
        /// </summary>
        public void UpdateRevenueTotals()
        {
            if (this.FileInfoArray != null)
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    // File revenue fields are zeroed first because the sale loop below only adds
                    // to them.
                    this.FileInfoArray[i].Revenue = 0f;
                    this.FileInfoArray[i].RevenueLastMonth = 0f;
                    this.FileInfoArray[i].RevenueFirst90Days = 0f;
                }
            }
            if (this.SaleDays != null)
            {
                for (int j = 0; j < this.SaleDays.Length; j++)
                {
                    // A sale day counts toward last month when it is at most 30 whole days before
                    // now. Future-dated days give a negative span and count too.
                    bool bLastMonth = DateTime.Now.Subtract(this.SaleDays[j].Date).Days <= 30;
                    if (this.SaleDays[j].Sales != null)
                    {
                        for (int k = 0; k < this.SaleDays[j].Sales.Length; k++)
                        {
                            int fileIndex = this.SaleDays[j].Sales[k].FileIndex;
                            // GetSalePriceUSD receives the sale's year. The same converted price
                            // goes into up to three totals.
                            this.FileInfoArray[fileIndex].Revenue += GetSalePriceUSD(this.SaleDays[j].Sales[k], this.SaleDays[j].Date.Year);
                            if (bLastMonth)
                            {
                                this.FileInfoArray[fileIndex].RevenueLastMonth += GetSalePriceUSD(this.SaleDays[j].Sales[k], this.SaleDays[j].Date.Year);
                            }
                            int firstDaysLimit = 90;
                            // A sale counts toward the first 90 days when it falls at most 90
                            // whole days after upload. A sale dated before the upload gives a
                            // negative span and is counted as well.
                            if (this.SaleDays[j].Date.Subtract(this.FileInfoArray[fileIndex].UploadDate).Days <= firstDaysLimit)
                            {
                                this.FileInfoArray[fileIndex].RevenueFirst90Days += GetSalePriceUSD(this.SaleDays[j].Sales[k], this.SaleDays[j].Date.Year);
                            }
                        }
                    }
                }
            }
            // Each unique group's revenue is the sum of its member file records. Every FilesIds
            // entry must be a valid FileInfoArray index.
            if (this.FileUniqueList != null)
            {
                for (int i = 0; i < this.FileUniqueList.Length; i++)
                {
                    this.FileUniqueList[i].Revenue = 0f;
                    this.FileUniqueList[i].RevenueLastMonth = 0f;
                    if (this.FileUniqueList[i].FilesIds != null)
                    {
                        for (int j = 0; j < this.FileUniqueList[i].FilesIds.Length; j++)
                        {
                            this.FileUniqueList[i].Revenue += this.FileInfoArray[this.FileUniqueList[i].FilesIds[j]].Revenue;
                            this.FileUniqueList[i].RevenueLastMonth += this.FileInfoArray[this.FileUniqueList[i].FilesIds[j]].RevenueLastMonth;
                        }
                    }
                    // TotalEstimatedRevenue is set after this group's Revenue has been recomputed,
                    // so it uses the new value.
                    this.FileUniqueList[i].TotalEstimatedRevenue = this.FileUniqueList[i].Revenue + this.EstimateFutureRevenue(i);
                }
            }
            // Set totals are summed from unique groups, so for sets the FilesIds entries are
            // indexes into FileUniqueList, not into FileInfoArray.
            if (this.FileSets != null)
            {
                for (int i = 0; i < this.FileSets.Length; i++)
                {
                    this.FileSets[i].Revenue = 0f;
                    this.FileSets[i].RevenueLastMonth = 0f;
                    this.FileSets[i].CalculatedBudget = 0f;
                    if (this.FileSets[i].FilesIds != null)
                    {
                        for (int j = 0; j < this.FileSets[i].FilesIds.Length; j++)
                        {
                            this.FileSets[i].Revenue += this.FileUniqueList[this.FileSets[i].FilesIds[j]].Revenue;
                            this.FileSets[i].RevenueLastMonth += this.FileUniqueList[this.FileSets[i].FilesIds[j]].RevenueLastMonth;
                            this.FileSets[i].CalculatedBudget += this.FileUniqueList[this.FileSets[i].FilesIds[j]].Budget;
                        }
                    }
                    // The set's budget is the larger of the summed group budgets and the set's own
                    // Budget. For example, groups budgeted 5 and 3 in a set with Budget 10 give
                    // 10.
                    this.FileSets[i].CalculatedBudget = Math.Max(this.FileSets[i].CalculatedBudget, this.FileSets[i].Budget);
                }
            }
            if (this.FileKeywords != null)
            {
                List<int> uniqueIds = new List<int>();
                // The file-to-unique index is refreshed before keywords use it to count distinct
                // groups.
                UpdateFileIdToUniqueIdIndex();
                for (int i = 0; i < this.FileKeywords.Length; i++)
                {
                    this.FileKeywords[i].Revenue = 0f;
                    this.FileKeywords[i].RevenueLastMonth = 0f;
                    this.FileKeywords[i].FileCount = 0;
                    uniqueIds.Clear();
                    if (this.FileKeywords[i].FileIds != null)
                    {
                        for (int j = 0; j < this.FileKeywords[i].FileIds.Length; j++)
                        {
                            // Keyword revenue is summed from file records, so one unique group
                            // with several records under a keyword adds each record's revenue.
                            FileKeywords[i].Revenue += this.FileInfoArray[this.FileKeywords[i].FileIds[j]].Revenue;
                            FileKeywords[i].RevenueLastMonth += this.FileInfoArray[this.FileKeywords[i].FileIds[j]].RevenueLastMonth;
                            if (FileIdToUniqueIdIndex != null)
                            {
                                if (FileIdToUniqueIdIndex[this.FileKeywords[i].FileIds[j]] >= 0)
                                {
                                    uniqueIds.Add(FileIdToUniqueIdIndex[this.FileKeywords[i].FileIds[j]]);
                                }
                            }
                        }
                    }
                    // FileCount is the number of distinct unique groups among the keyword's files.
                    // Files mapped to a negative group index are not counted, and the count is 0
                    // when FileIdToUniqueIdIndex is null.
                    this.FileKeywords[i].FileCount = uniqueIds.Distinct<int>().Count<int>();
                }
            }
            // The flag is set even when some or all of the arrays above were null.
            this.bFirstRevenueTotalUpdate = true;
        }

        /// <summary>
        /// Recomputes one file set's revenue and budget from the revenue already stored in its
        /// unique groups. An index out of range, or a null FileSets, does nothing. Refresh the
        /// groups first if their file revenue has changed.
        /// </summary>
        public void UpdateFileSetRevenueTotals(int i)
        {
            if (this.FileSets != null)
            {
                if ((i >= 0) && (i < this.FileSets.Length))
                {
                    this.FileSets[i].Revenue = 0f;
                    this.FileSets[i].RevenueLastMonth = 0f;
                    this.FileSets[i].CalculatedBudget = 0f;
                    if (this.FileSets[i].FilesIds != null)
                    {
                        for (int j = 0; j < this.FileSets[i].FilesIds.Length; j++)
                        {
                            this.FileSets[i].Revenue += this.FileUniqueList[this.FileSets[i].FilesIds[j]].Revenue;
                            this.FileSets[i].RevenueLastMonth += this.FileUniqueList[this.FileSets[i].FilesIds[j]].RevenueLastMonth;
                            this.FileSets[i].CalculatedBudget += this.FileUniqueList[this.FileSets[i].FilesIds[j]].Budget;
                        }
                    }
                    this.FileSets[i].CalculatedBudget = Math.Max(this.FileSets[i].CalculatedBudget, this.FileSets[i].Budget);
                }
            }
        }

        /// <summary>
        /// Recomputes one unique group's revenue from its file records' stored revenue. Unlike the
        /// full rebuild, this leaves TotalEstimatedRevenue unchanged. An index out of range does
        /// nothing.
        /// </summary>
        public void UpdateUniqueFileRevenueTotals(int i)
        {
            if (this.FileUniqueList != null)
            {
                if ((i >= 0) && (i < this.FileUniqueList.Length))
                {
                    this.FileUniqueList[i].Revenue = 0f;
                    this.FileUniqueList[i].RevenueLastMonth = 0f;
                    if (this.FileUniqueList[i].FilesIds != null)
                    {
                        for (int j = 0; j < this.FileUniqueList[i].FilesIds.Length; j++)
                        {
                            this.FileUniqueList[i].Revenue += this.FileInfoArray[this.FileUniqueList[i].FilesIds[j]].Revenue;
                            this.FileUniqueList[i].RevenueLastMonth += this.FileInfoArray[this.FileUniqueList[i].FilesIds[j]].RevenueLastMonth;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores Count for one sale type on the first file record matching both FileId and agency,
        /// then marks the database as changed. If no record matches, nothing happens and the
        /// changed flag is not set.
        /// </summary>
        public void UpdateSaleCount(int FileId, AgencyType Agency, SaleInfo.SaleType SaleType, int Count)
        {
            if (this.FileInfoArray != null)
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if ((this.FileInfoArray[i].FileId == FileId) && (this.FileInfoArray[i].Agency == Agency))
                    {
                        if (this.FileInfoArray[i].SalesCount == null)
                        {
                            // The per-type array is created on first use. It has 11 slots, so the
                            // cast SaleType must be below 11.
                            this.FileInfoArray[i].SalesCount = new int[11];
                        }
                        // The value replaces the slot rather than adding to it.
                        this.FileInfoArray[i].SalesCount[(int) SaleType] = Count;
                        bDatabaseChanged = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Totals the Count of all sales of one file across every day. SaleType Count includes
        /// every type. The two exclusion types default to Count, which removes only sales whose own
        /// type is Count.
        /// </summary>
        public int GetTotalSales(int FileIndex, SaleInfo.SaleType SaleType = SaleInfo.SaleType.Count, SaleInfo.SaleType ExcludeSaleType = SaleInfo.SaleType.Count, SaleInfo.SaleType ExcludeSaleType2 = SaleInfo.SaleType.Count)
        {
            int count = 0;
            if (((this.FileInfoArray != null) && ((FileIndex >= 0) && (FileIndex < this.FileInfoArray.Length))) && (this.SaleDays != null))
            {
                for (int i = 0; i < this.SaleDays.Length; i++)
                {
                    if (this.SaleDays[i].Sales != null)
                    {
                        for (int j = 0; j < this.SaleDays[i].Sales.Length; j++)
                        {
                            // Each sale's FileIndex is compared with the argument, so a FileIndex
                            // out of range returns 0 instead of throwing.
                            if (this.SaleDays[i].Sales[j].FileIndex == FileIndex)
                            {
                                if ((this.SaleDays[i].Sales[j].Type == SaleType) || (SaleType == SaleInfo.SaleType.Count))
                                {
                                    if ((this.SaleDays[i].Sales[j].Type != ExcludeSaleType) && (this.SaleDays[i].Sales[j].Type != ExcludeSaleType2))
                                    {
                                        count += this.SaleDays[i].Sales[j].Count;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Same as the all-days total but limited to one calendar day and with no exclusions. It
        /// returns 0 when the file index is out of range or no day matches.
        /// </summary>
        public int GetTotalSales(int FileIndex, int Year, int Month, int Day, SaleInfo.SaleType SaleType = SaleInfo.SaleType.Count)
        {
            int count = 0;
            if (((this.FileInfoArray != null) && ((FileIndex >= 0) && (FileIndex < this.FileInfoArray.Length))) && (this.SaleDays != null))
            {
                for (int i = 0; i < this.SaleDays.Length; i++)
                {
                    if (((((this.SaleDays[i].Date.Year == Year) && (this.SaleDays[i].Date.Month == Month)) && (this.SaleDays[i].Date.Day == Day)) && (this.SaleDays[i].Sales != null)) && (this.SaleDays[i].Sales.Length > 0))
                    {
                        for (int j = 0; j < this.SaleDays[i].Sales.Length; j++)
                        {
                            if (this.SaleDays[i].Sales[j].FileIndex == FileIndex)
                            {
                                if ((this.SaleDays[i].Sales[j].Type == SaleType) || (SaleType == SaleInfo.SaleType.Count))
                                {
                                    count += this.SaleDays[i].Sales[j].Count;
                                }
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Sums the USD price of a file's sales using the SaleDaysByFileIndex lookup instead of
        /// scanning every day. It returns 0 when that index is null or holds no entry for the file.
        /// </summary>
        public float GetTotalRevenue(int FileIndex, SaleInfo.SaleType SaleType = SaleInfo.SaleType.Count, SaleInfo.SaleType ExcludeSaleType = SaleInfo.SaleType.Count, SaleInfo.SaleType ExcludeSaleType2 = SaleInfo.SaleType.Count)
        {
            float revenue = 0f;
            if (((this.FileInfoArray != null) && (((FileIndex >= 0) && (FileIndex < this.FileInfoArray.Length)) && (SaleDaysByFileIndex != null))) && (SaleDaysByFileIndex[FileIndex] != null))
            {
                foreach (SaleDayIndexInfo info in SaleDaysByFileIndex[FileIndex])
                {
                    // Entries with a zero SaleCount are skipped. FileIndex is checked again so
                    // that a misfiled entry is not counted.
                    if ((info.SaleCount != 0) && (info.Sales.FileIndex == FileIndex))
                    {
                        if ((info.Sales.Type == SaleType) || (SaleType == SaleInfo.SaleType.Count))
                        {
                            if ((info.Sales.Type != ExcludeSaleType) && (info.Sales.Type != ExcludeSaleType2))
                            {
                                revenue += GetSalePriceUSD(info.Sales, info.Date.Year);
                            }
                        }
                    }
                }
            }
            return revenue;
        }

        /// <summary>
        /// Converted-price total for one file on one calendar day. It scans all SaleDays and
        /// applies the same type filter as the count overload.
        /// </summary>
        public float GetTotalRevenue(int FileIndex, int Year, int Month, int Day, SaleInfo.SaleType SaleType = SaleInfo.SaleType.Count)
        {
            float revenue = 0f;
            if (((this.FileInfoArray != null) && ((FileIndex >= 0) && (FileIndex < this.FileInfoArray.Length))) && (this.SaleDays != null))
            {
                for (int i = 0; i < this.SaleDays.Length; i++)
                {
                    if (((((this.SaleDays[i].Date.Year == Year) && (this.SaleDays[i].Date.Month == Month)) && (this.SaleDays[i].Date.Day == Day)) && (this.SaleDays[i].Sales != null)) && (this.SaleDays[i].Sales.Length > 0))
                    {
                        for (int j = 0; j < this.SaleDays[i].Sales.Length; j++)
                        {
                            if (this.SaleDays[i].Sales[j].FileIndex == FileIndex)
                            {
                                if ((this.SaleDays[i].Sales[j].Type == SaleType) || (SaleType == SaleInfo.SaleType.Count))
                                {
                                    revenue += GetSalePriceUSD(this.SaleDays[i].Sales[j], this.SaleDays[i].Date.Year);
                                }
                            }
                        }
                    }
                }
            }
            return revenue;
        }

        /// <summary>
        /// Returns the position in the file's KeywordSales array for Keyword, appending a new entry
        /// when the keyword is not there yet. Entries are matched by the index that AddKeyword
        /// returns. The file's KeywordSales array may be replaced by a larger one.
        /// </summary>
        private int AddKeywordSaleIndex(int FileIndex, string Keyword)
        {
            int keywordIndex = this.AddKeyword(Keyword);
            int saleIndex = -1;
            if (this.FileInfoArray[FileIndex].KeywordSales == null)
            {
                // A null array becomes a one-slot array and slot 0 is used directly. The resize
                // step below is then skipped because saleIndex is no longer -1.
                this.FileInfoArray[FileIndex].KeywordSales = new FileKeywordSaleInfo[1];
                saleIndex = 0;
            }
            else
            {
                for (int i = 0; i < this.FileInfoArray[FileIndex].KeywordSales.Length; i++)
                {
                    if (this.FileInfoArray[FileIndex].KeywordSales[i].KeywordIndex == keywordIndex)
                    {
                        saleIndex = i;
                        break;
                    }
                }
            }
            // When the search finds nothing, the array grows by one and the new last slot is used.
            // For example, with 3 entries the keyword goes into slot 3 of a 4-slot array.
            if (saleIndex == -1)
            {
                saleIndex = this.FileInfoArray[FileIndex].KeywordSales.Length;
                Array.Resize<FileKeywordSaleInfo>(ref this.FileInfoArray[FileIndex].KeywordSales, saleIndex + 1);
            }
            // The keyword index is written even for a found entry. This is needed for a fresh
            // slot, which starts out with default values.
            this.FileInfoArray[FileIndex].KeywordSales[saleIndex].KeywordIndex = keywordIndex;
            return saleIndex;
        }

        /// <summary>
        /// Adds a sale's price and count to one keyword on a file record of the given agency. The
        /// keyword is trimmed first, and an empty keyword or an unknown FileId does nothing. A null
        /// Keyword throws at Trim.
        /// </summary>
        public void AddDreamstimeKeywordSale(long FileId, string Keyword, float SalePrice, int SaleCount, bool bCompleteSalesDay)
        {
            Keyword = Keyword.Trim();
            if (Keyword.Length != 0)
            {
                int fileIndexById = this.GetFileIndexById(FileId, AgencyType.Dreamstime);
                if (fileIndexById != -1)
                {
                    int index = this.AddKeywordSaleIndex(fileIndexById, Keyword);
                    // Sales from a complete day also go into the complete totals. Every sale goes
                    // into the running totals below, so the complete totals never include more
                    // than the running ones.
                    if (bCompleteSalesDay)
                    {
                        this.FileInfoArray[fileIndexById].KeywordSales[index].DreamstimeCompleteRevenue += SalePrice;
                        this.FileInfoArray[fileIndexById].KeywordSales[index].DreamstimeCompleteSalesCount += SaleCount;
                    }
                    this.FileInfoArray[fileIndexById].KeywordSales[index].DreamstimeRevenue += SalePrice;
                    this.FileInfoArray[fileIndexById].KeywordSales[index].DreamstimeSalesCount += SaleCount;
                }
            }
        }

        /// <summary>
        /// Sets, rather than adds to, the stored percent for one keyword on a file record of the
        /// given agency. An empty keyword or an unknown FileId is ignored.
        /// </summary>
        public void AddShutterstockKeywordPercent(long FileId, string Keyword, float Percent)
        {
            Keyword = Keyword.Trim();
            if (Keyword.Length != 0)
            {
                int fileIndexById = this.GetFileIndexById(FileId, AgencyType.Shutterstock);
                if (fileIndexById != -1)
                {
                    int index = this.AddKeywordSaleIndex(fileIndexById, Keyword);
                    this.FileInfoArray[fileIndexById].KeywordSales[index].ShutterstockPercent = Percent;
                }
            }
        }

        /// <summary>
        /// Zeroes the stored percent of every keyword entry on one file record of the given agency.
        /// The entries and their other fields remain.
        /// </summary>
        public void ClearShutterstockFileSalesKeywords(long FileId)
        {
            int fileIndexById = this.GetFileIndexById(FileId, AgencyType.Shutterstock);
            if ((fileIndexById != -1) && (this.FileInfoArray[fileIndexById].KeywordSales != null))
            {
                for (int i = 0; i < this.FileInfoArray[fileIndexById].KeywordSales.Length; i++)
                {
                    this.FileInfoArray[fileIndexById].KeywordSales[i].ShutterstockPercent = 0f;
                }
            }
        }

        /// <summary>
        /// Zeroes the stored percent on every keyword entry of every file. The entries and their
        /// other fields are kept.
        /// </summary>
        public void ClearShutterstockSalesKeywords()
        {
            if (this.FileInfoArray != null)
            {
                for (int i = 0; i < this.FileInfoArray.Length; i++)
                {
                    if (this.FileInfoArray[i].KeywordSales != null)
                    {
                        for (int j = 0; j < this.FileInfoArray[i].KeywordSales.Length; j++)
                        {
                            this.FileInfoArray[i].KeywordSales[j].ShutterstockPercent = 0f;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds, for each agency, an average revenue curve by file age in days, smoothes it, and
        /// writes it to a CSV file with one row per day. Each file's daily revenue is scaled by its
        /// own first-year revenue before averaging, so files with large sales do not outweigh small
        /// ones. This method needs SaleDaysByFileIndex to be filled, and FileInfoArray must not be
        /// null.
        /// </summary>
        public void UpdateDailyDynamics()
        {
            this.DailyDynamics = new float[AgencyCount][];
            for (int i = 0; i < AgencyCount; i++)
            {
                // 7000 days is the longest file age the curve covers, and
                // dailyRevenue uses the same bound.
                this.DailyDynamics[i] = new float[7000];
            }
            int[][] fileCounts = new int[AgencyCount][];
            for (int j = 0; j < AgencyCount; j++)
            {
                fileCounts[j] = new int[7000];
            }
            for (int k = 0; k < this.FileInfoArray.Length; k++)
            {
                // Only files uploaded in 1998 or later are used.
                if (this.FileInfoArray[k].UploadDate.Year >= 1998)
                {
                    // Convert.ToInt32 rounds to the nearest day, with ties going to the even
                    // number. For example, 364.6 days becomes 365, so that file is included below.
                    int ageDays = Convert.ToInt32(DateTime.Now.Subtract(this.FileInfoArray[k].UploadDate).TotalDays);
                    // Files younger than 365 days are skipped, because they cannot have a full
                    // first year to scale by.
                    if (ageDays >= 365)
                    {
                        float firstYearRevenue = 0f;
                        float[] dailyRevenue = new float[7000];
                        AgencyType agency = this.FileInfoArray[k].Agency;
                        int agencyIndex = (int) agency;
                        if ((SaleDaysByFileIndex != null) && (SaleDaysByFileIndex[k] != null))
                        {
                            foreach (SaleDayIndexInfo info in SaleDaysByFileIndex[k])
                            {
                                float rate = 1f;
                                if (agency == AgencyType.AdobeStock)
                                {
                                    // Adobe Stock prices are multiplied by a per-year rate looked
                                    // up from FirstAdobeStockYear, so every sale year must lie
                                    // inside that table. Other agencies use a rate of 1.
                                    rate = this.AdobeStockCreditRate[info.Date.Year - FirstAdobeStockYear].Rate;
                                }
                                int dayIndex = Convert.ToInt32(info.Date.Subtract(this.FileInfoArray[k].UploadDate).TotalDays);
                                if ((dayIndex >= 0) && (dayIndex < 7000))
                                {
                                    if (info.SaleCount != 0)
                                    {
                                        float price = info.Sales.TotalPrice * rate;
                                        // Only prices strictly between 0 and 20 are counted, in
                                        // both the first-year total and the daily curve.
                                        if ((price < 20f) && (price > 0f))
                                        {
                                            // Days 0 to 365 inclusive make up the first-year
                                            // total, which is 366 day slots.
                                            if (dayIndex <= 365)
                                            {
                                                firstYearRevenue += price;
                                            }
                                            dailyRevenue[dayIndex] += price;
                                        }
                                    }
                                }
                            }
                        }
                        if (firstYearRevenue > 0f)
                        {
                            for (int m = 0; m < 7000; m++)
                            {
                                // Each day is divided by the average daily first-year revenue. For
                                // example, first-year revenue of 10 and revenue of 1 on day 400
                                // give 1 / 10 * 365 = 36.5.
                                this.DailyDynamics[agencyIndex][m] += dailyRevenue[m] / firstYearRevenue * 365f;
                                // A file counts toward day m only while m + 1 is below its age.
                                // For example, a file aged 400 days counts for days 0 to 398.
                                if ((m + 1) < ageDays)
                                {
                                    fileCounts[agencyIndex][m]++;
                                }
                            }
                        }
                    }
                }
            }
            // Each day's sum is divided by the number of files that had reached that age, which
            // gives the average. Days with no such files keep their sum.
            for (int i = 0; i < 7000; i++)
            {
                for (int agencyIndex = 0; agencyIndex < AgencyCount; agencyIndex++)
                {
                    if (fileCounts[agencyIndex][i] > 0)
                    {
                        this.DailyDynamics[agencyIndex][i] /= fileCounts[agencyIndex][i];
                    }
                    // After day 10, values above 6 are replaced by the previous day's value. From
                    // day 2 on, negative values are replaced the same way. Because the previous
                    // day has already been processed, a run of outliers copies the last value that
                    // passed.
                    if ((i > 10) && (this.DailyDynamics[agencyIndex][i] > 6f))
                    {
                        this.DailyDynamics[agencyIndex][i] = this.DailyDynamics[agencyIndex][i - 1];
                    }
                    if ((i > 1) && (this.DailyDynamics[agencyIndex][i] < 0f))
                    {
                        this.DailyDynamics[agencyIndex][i] = this.DailyDynamics[agencyIndex][i - 1];
                    }
                }
            }
            float[][] smoothed = new float[AgencyCount][];
            for (int i = 0; i < AgencyCount; i++)
            {
                smoothed[i] = new float[7000];
            }
            for (int agencyIndex = 0; agencyIndex < AgencyCount; agencyIndex++)
            {
                for (int day = 0; day < 7000; day++)
                {
                    // Smoothing is a trailing average of day / 5 + 1 values from day 14 on. For
                    // example, day 14 averages days 12 to 14, and day 100 averages days 80 to 100.
                    // Earlier days are kept as they are. The window never reaches below day 0.
                    int windowSize = (day > 13) ? ((day / 5) + 1) : 1;
                    for (int offset = 0; offset < windowSize; offset++)
                    {
                        // The sum reads the unsmoothed curve, because results go into a separate
                        // array that only replaces DailyDynamics afterwards.
                        smoothed[agencyIndex][day] += this.DailyDynamics[agencyIndex][day - offset];
                    }
                    smoothed[agencyIndex][day] /= windowSize;
                }
            }
            this.DailyDynamics = smoothed;
            List<string> list = new List<string>();
            for (int i = 0; i < 7000; i++)
            {
                // One column per agency, in agency order, with a culture-independent decimal point.
                // UpdateDayOfYearStats reads this file back and depends on this column order.
                list.Add(string.Join(", ", this.DailyDynamics.Select(d => d[i].ToString(System.Globalization.CultureInfo.InvariantCulture))));
            }
            // The file is overwritten on every call.
            File.WriteAllLines(@"d:\DailyDynamics.csv", list);
        }

        /// <summary>
        /// Finds each weekday's average share of weekly revenue and writes seven lines, Sunday
        /// first, to a CSV file. The lines are ordered by the DayOfWeek enum, and their values sum
        /// to 1.
        /// </summary>
        public void UpdateDayOfWeekStats()
        {
            // Weeks are counted from OldestFileUploadDate up to and including today's week, e.g.
            // 14 or 15 days gives 3 weeks. Sales dated before that date, or after now, index
            // outside the array.
            int weekCount = DateTime.Now.Subtract(this.OldestFileUploadDate).Days / 7 + 1;
            double[][] weekShares = new double[7][];
            for (int i = 0; i < weekShares.Length; i++)
            {
                weekShares[i] = new double[weekCount];
            }
            for (int j = 0; j < this.SaleDays.Length; j++)
            {
                // Weeks are numbered from OldestFileUploadDate, and the weekday index follows the
                // DayOfWeek enum, with 0 for Sunday.
                int week = this.SaleDays[j].Date.Subtract(this.OldestFileUploadDate).Days / 7;
                int dayOfWeek = (int) this.SaleDays[j].Date.DayOfWeek;
                if (this.SaleDays[j].Sales != null)
                {
                    for (int k = 0; k < this.SaleDays[j].Sales.Length; k++)
                    {
                        double price = GetSalePriceUSD(this.SaleDays[j].Sales[k], this.SaleDays[j].Date.Year);
                        weekShares[dayOfWeek][week] += price;
                    }
                }
            }
            for (int j = 0; j < weekCount; j++)
            {
                double weekTotal = 0.0;
                for (int l = 0; l < weekShares.Length; l++)
                {
                    weekTotal += weekShares[l][j];
                }
                // A week with no revenue is left as all zeros, so it adds nothing to the averages.
                if (weekTotal > 0.0)
                {
                    for (int l = 0; l < weekShares.Length; l++)
                    {
                        weekShares[l][j] /= weekTotal;
                    }
                }
            }
            double[] averages = new double[weekShares.Length];
            // Only week 60 onward is averaged, and the earlier weeks are ignored. With 60 weeks or
            // fewer, every average stays 0 and the final division is 0 / 0.
            for (int j = 60; j < weekCount; j++)
            {
                for (int l = 0; l < weekShares.Length; l++)
                {
                    averages[l] += weekShares[l][j];
                }
            }
            double total = 0.0;
            for (int l = 0; l < averages.Length; l++)
            {
                // Every average is divided by weekCount, and the written values are then divided
                // by their total. So that common divisor cancels out, and each line is the
                // weekday's share of the summed shares.
                averages[l] /= weekCount;
                total += averages[l];
            }
            List<string> list = new List<string>();
            for (int l = 0; l < averages.Length; l++)
            {
                // The value is formatted in the current culture. UpdateDayOfYearStats parses it
                // with the same default culture.
                list.Add((((float) (averages[l] / total))).ToString() + "");
            }
            File.WriteAllLines(@"d:\DayOfWeekStats.csv", list);
        }

        /// <summary>
        /// Builds a 366-day seasonal index from sales, adjusted for file age and weekday. It reads
        /// both CSV files written by UpdateDailyDynamics and UpdateDayOfWeekStats, and writes
        /// daily, weekly and 30-day averages of that index.
        /// </summary>
        public void UpdateDayOfYearStats()
        {
            double[][] dynamics = new double[AgencyCount][];
            string[] lines = File.ReadAllLines(@"d:\DailyDynamics.csv");
            for (int i = 0; i < dynamics.Length; i++)
            {
                dynamics[i] = new double[lines.Length];
            }
            double[] sums = new double[AgencyCount];
            for (int j = 0; j < lines.Length; j++)
            {
                string[] values = lines[j].Split(new char[] { ',' });
                for (int k = 0; k < values.Length; k++)
                {
                    if (k >= dynamics.Length)
                    {
                        break;
                    }
                    dynamics[k][j] = Convert.ToDouble(values[k], System.Globalization.CultureInfo.InvariantCulture);
                    sums[k] += dynamics[k][j];
                }
            }
            for (int j = 0; j < dynamics.Length; j++)
            {
                for (int k = 0; k < dynamics[j].Length; k++)
                {
                    // Each agency's age curve is scaled to sum to 1000 over all rows. An agency
                    // whose column sums to zero gets non-finite weights.
                    dynamics[j][k] = (dynamics[j][k] / sums[j]) * 1000.0;
                }
            }
            double[] dayOfWeekFactors = new double[7];
            lines = File.ReadAllLines(@"d:\DayOfWeekStats.csv");
            for (int j = 0; j < dayOfWeekFactors.Length; j++)
            {
                // Each weekday factor is the weekday's share divided by 7 and multiplied by 100.
                // For example, a share of 0.14 gives 2.0.
                dayOfWeekFactors[j] = (Convert.ToDouble(lines[j]) / 7.0) * 100.0;
            }
            double[] dayOfYear = new double[366];
            for (int j = 0; j < this.SaleDays.Length; j++)
            {
                // Only sale years from 2010 up to but not including 2015 are used.
                if (((this.SaleDays[j].Sales != null) && (this.SaleDays[j].Date.Year < 2015)) && (this.SaleDays[j].Date.Year >= 2010))
                {
                    int dayOfWeek = (int) this.SaleDays[j].Date.DayOfWeek;
                    for (int k = 0; k < this.SaleDays[j].Sales.Length; k++)
                    {
                        int fileIndex = this.SaleDays[j].Sales[k].FileIndex;
                        // The file's age on the sale day indexes the age curve, so it must be
                        // below the number of rows read. Sales dated before upload, or files
                        // uploaded before 2000, are skipped.
                        int ageDays = this.SaleDays[j].Date.Subtract(this.FileInfoArray[fileIndex].UploadDate).Days;
                        if ((ageDays >= 0) && (this.FileInfoArray[fileIndex].UploadDate.Year >= 2000))
                        {
                            double salePriceUSD = GetSalePriceUSD(this.SaleDays[j].Sales[k], this.SaleDays[j].Date.Year);
                            double weight = dynamics[(int) this.FileInfoArray[fileIndex].Agency][ageDays];
                            // Dividing by the age weight and the weekday factor removes those
                            // effects. What remains is added to the sale's day of the year.
                            if (!(weight <= 0.0))
                            {
                                salePriceUSD /= weight;
                                salePriceUSD /= dayOfWeekFactors[dayOfWeek];
                                // DayOfYear runs from 1 to 366, so slot 365 only gets sales from
                                // 31 December in a leap year.
                                dayOfYear[this.SaleDays[j].Date.DayOfYear - 1] += salePriceUSD;
                            }
                        }
                    }
                }
            }
            double total = 0.0;
            for (int j = 0; j < dayOfYear.Length; j++)
            {
                total += dayOfYear[j];
            }
            // Every day is divided by the mean of all 366 days, so the written values average 1.
            double average = total / dayOfYear.Length;
            for (int j = 0; j < dayOfYear.Length; j++)
            {
                dayOfYear[j] /= average;
            }
            List<string> list = new List<string>();
            for (int j = 0; j < dayOfYear.Length; j++)
            {
                list.Add(dayOfYear[j] + "");
            }
            File.WriteAllLines(@"d:\DayOfYearStats.csv", list);
            list = new List<string>();
            // Weekly rows take blocks of 7 starting at day 0. This gives 52 values covering days 1
            // to 364, and the last two days are dropped.
            for (int j = 0; (j + 6) < dayOfYear.Length; j += 7)
            {
                double weekly = 0.0;
                for (int k = 0; k < 7; k++)
                {
                    weekly += dayOfYear[j + k];
                }
                weekly /= 7.0;
                list.Add(weekly + "");
            }
            File.WriteAllLines(@"d:\DayOfYearWeeklyStats.csv", list);
            list = new List<string>();
            // 30-day rows give 12 values covering days 1 to 360, and the remaining 6 days are
            // dropped.
            for (int j = 0; (j + 29) < dayOfYear.Length; j += 30)
            {
                double monthly = 0.0;
                for (int k = 0; k < 30; k++)
                {
                    monthly += dayOfYear[j + k];
                }
                monthly /= 30.0;
                list.Add(monthly + "");
            }
            File.WriteAllLines(@"d:\DayOfYearMonthlyStats.csv", list);
        }
    }
}
