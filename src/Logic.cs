using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CyteVia
{
    /// <summary>
    /// The portfolio list behind the main window: which unique files it shows, in which order, and
    /// their list items, tooltips and thumbnails.
    /// </summary>
    public class Logic : LogicBase
    {
        /// <summary>
        /// One row of the list; Metric is the value the row was sorted by.
        /// </summary>
        public struct FileInfoRef
        {
            public int FileUniqueIndex;
            public float Metric;
            public bool bExclude;
        }

        public ListViewItem[] ListItemCache;
        public FileInfoRef[] FileArray;

        private ListViewItem[] SavedListItemCache;
        private FileInfoRef[] SavedFileArray;

        public static string GetRegistryKeyName()
        {
            return "HKEY_CURRENT_USER\\Software\\CyteVia";
        }

        /// <summary>
        /// The database folder: the DatabaseFolder registry value, else CyteVia in the user's
        /// application data; it always ends with a separator.
        /// </summary>
        public static string GetFolderPath()
        {
            string FolderPath = Registry.GetValue(GetRegistryKeyName(), "DatabaseFolder", null) as string;
            if (FolderPath == null || FolderPath.Length == 0)
            {
                FolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CyteVia");
            }
            if (FolderPath[FolderPath.Length - 1] != Path.DirectorySeparatorChar && FolderPath[FolderPath.Length - 1] != Path.AltDirectorySeparatorChar)
            {
                FolderPath += Path.DirectorySeparatorChar;
            }
            return FolderPath;
        }

        public void SaveFiles()
        {
            SavedListItemCache = ListItemCache;
            SavedFileArray = FileArray;
        }

        public void RestoreFiles()
        {
            ListItemCache = SavedListItemCache;
            FileArray = SavedFileArray;
        }

        /// <summary>
        /// Lists the unique files of FilesetIds (all files when null; negative ids are skipped) that are in
        /// SearchResultFiles when it is given and, with bShowUnassigned, in no file set.
        /// A file is shown when one of its copies is not hidden and passes the agency, type, upload
        /// month (1-12) and year and, when set, sales filters; 0 or less turns month or year off.
        /// With more files online than the account allows, only the online files ranking highest
        /// by upload-date metric are shown, as in the keyword statistics.
        /// </summary>
        public void DisplayPortfolio(int AccountFileLimit, ListView List, PortfolioSortMode SortMode, int ThumbnailSize, int[] FilesetIds, int[] FilterFiles, int MonthFilter, int YearFilter, int[] SearchResultFiles, bool bShowUnassigned, bool[] FileTypeFilter, bool[] AgencyFilter, int[] SalesFilter, string SearchText)
        {
            List<int> Files = new List<int>();
            int UniqueCount = (DB.FileUniqueList != null && DB.FileInfoArray != null) ? DB.FileUniqueList.Length : 0;

            if (FilesetIds == null)
                FilesetIds = Enumerable.Range(0, UniqueCount).ToArray();

            if (UniqueCount > 0)
            {
                bool[] bSkip = new bool[UniqueCount];

                SkipAllBut(bSkip, SearchResultFiles);

                if (bShowUnassigned && DB.FileSets != null)
                {
                    for (int s = 1; s < DB.FileSets.Length; s++)
                        if (DB.FileSets[s].FilesIds != null)
                            foreach (int u in DB.FileSets[s].FilesIds)
                                if (u >= 0 && u < UniqueCount)
                                    bSkip[u] = true;
                }

                // In group-by-shot order a chain of grouped files is shown by its first file.
                if (SortMode == PortfolioSortMode.SortByGroupByShot)
                {
                    for (int u = 0; u < UniqueCount; u++)
                        if (DB.FileUniqueList[u].NextFileInGroup > 0 && DB.FileUniqueList[u].NextFileInGroup < UniqueCount)
                            bSkip[DB.FileUniqueList[u].NextFileInGroup] = true;
                }

                if (DB.GetUniqueFilesOnlineCount() > AccountFileLimit)
                {
                    float[] Metrics = DB.CalculateUploadDateMetric(AgencyFilter);
                    int[] Ranked = new int[UniqueCount];
                    for (int u = 0; u < UniqueCount; u++)
                        Ranked[u] = u;
                    Array.Sort(Ranked, (a, b) => Metrics[b] != Metrics[a] ? Metrics[b].CompareTo(Metrics[a]) : a - b);

                    int OnlineCount = 0;
                    foreach (int u in Ranked)
                        if (DB.FileUniqueList[u].bOnline && OnlineCount++ >= AccountFileLimit)
                            bSkip[u] = true;
                }

                bool bSalesFilter = SalesFilter != null && (SalesFilter[0] != 0 || SalesFilter[1] != 0 || SalesFilter[2] != 0 || SalesFilter[3] != 0);
                Analytics SalesAnalytics = new Analytics(DB);
                int[] SalesByType = new int[(int)Database.SaleInfo.SaleType.Count];
                double[] RevenueByType = new double[(int)Database.SaleInfo.SaleType.Count];
                double[] RevenueByCountry = new double[0];

                foreach (int u in FilesetIds)
                {
                    if (u < 0 || u >= UniqueCount || bSkip[u] || DB.FileUniqueList[u].FilesIds == null)
                        continue;
                    // Each file is listed once even when the ids repeat it.
                    bSkip[u] = true;

                    foreach (int f in DB.FileUniqueList[u].FilesIds)
                    {
                        Database.FileInfo Info = DB.FileInfoArray[f];
                        if (Info.Status == Database.FileInfo.FileStatus.Hidden)
                            continue;
                        if (AgencyFilter != null && (int)Info.Agency < AgencyFilter.Length && !AgencyFilter[(int)Info.Agency])
                            continue;
                        if (FileTypeFilter != null && (int)Info.Type < FileTypeFilter.Length && !FileTypeFilter[(int)Info.Type])
                            continue;
                        if ((YearFilter > 0 && Info.UploadDate.Year != YearFilter) || (MonthFilter > 0 && Info.UploadDate.Month != MonthFilter))
                            continue;
                        if (bSalesFilter)
                        {
                            SalesAnalytics.GetSalesStats(f, ref SalesByType, ref RevenueByType, ref RevenueByCountry, ref SalesFilter,
                                out int Sales, out double Revenue, out double LastMonthRevenue, null);
                            if (Sales == 0 && Revenue == 0)
                                continue;
                        }
                        Files.Add(u);
                        break;
                    }
                }
            }

            FileInfoRef[] Rows = SortFiles(Files, SortMode, AgencyFilter, SearchText);

            ListViewItem[] Items = new ListViewItem[Rows.Length];
            for (int i = 0; i < Rows.Length; i++)
            {
                Items[i] = new ListViewItem(" ");
                Items[i].Tag = Rows[i].FileUniqueIndex;
            }

            FileArray = Rows;
            ListItemCache = Items;

            if (List.LargeImageList == null || List.LargeImageList.ImageSize.Width != ThumbnailSize)
            {
                ImageList Images = new ImageList();
                Images.ImageSize = new Size(ThumbnailSize, ThumbnailSize);
                List.LargeImageList = Images;
            }
            List.VirtualListSize = Items.Length;
            List.Invalidate();
        }

        /// <summary>
        /// Marks every file not in Files as skipped; null Files marks none.
        /// </summary>
        static void SkipAllBut(bool[] bSkip, int[] Files)
        {
            if (Files == null)
                return;
            bool[] bFound = new bool[bSkip.Length];
            foreach (int u in Files)
                if (u >= 0 && u < bSkip.Length)
                    bFound[u] = true;
            for (int u = 0; u < bSkip.Length; u++)
                bSkip[u] |= !bFound[u];
        }

        /// <summary>
        /// Orders the files by the sort mode: from the highest value down, except by filename, shot
        /// number and similarity; a file without the value goes last, ties keep index order.
        /// </summary>
        FileInfoRef[] SortFiles(List<int> Files, PortfolioSortMode SortMode, bool[] AgencyFilter, string SearchText)
        {
            bool bAscending = SortMode == PortfolioSortMode.SortByFilename || SortMode == PortfolioSortMode.SortByShotNumber ||
                SortMode == PortfolioSortMode.SortBySimilarityFilename || SortMode == PortfolioSortMode.SortBySimilarity;
            string[] Words = (SearchText ?? "").ToLowerInvariant().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double[] Keys = new double[Files.Count];
            string[] Names = new string[Files.Count];
            int[] Order = new int[Files.Count];
            float[] UploadMetrics = (SortMode == PortfolioSortMode.SortByUploadDate && Files.Count > 0) ? DB.CalculateUploadDateMetric(AgencyFilter) : null;

            for (int i = 0; i < Files.Count; i++)
            {
                Order[i] = i;
                if (UploadMetrics != null)
                    Keys[i] = UploadMetrics[Files[i]] >= 0 ? UploadMetrics[Files[i]] : double.NaN;
                else
                    Keys[i] = GetSortKey(Files[i], SortMode, AgencyFilter, Words);
                if (double.IsNaN(Keys[i]))
                    Keys[i] = bAscending ? double.PositiveInfinity : double.NegativeInfinity;
                if (SortMode == PortfolioSortMode.SortByFilename || SortMode == PortfolioSortMode.SortBySimilarityFilename)
                {
                    string Name = DB.GetFilename(Files[i]) ?? "\uffff";
                    // Similar names differ only in their numbers.
                    if (SortMode == PortfolioSortMode.SortBySimilarityFilename)
                        Name = new string(Array.FindAll(Name.ToCharArray(), c => !char.IsDigit(c)));
                    Names[i] = Name.ToLowerInvariant();
                }
            }

            Array.Sort(Order, (a, b) =>
            {
                int Result = string.CompareOrdinal(Names[a], Names[b]);
                if (Result == 0)
                    Result = bAscending ? Keys[a].CompareTo(Keys[b]) : Keys[b].CompareTo(Keys[a]);
                if (Result == 0)
                    Result = Files[a].CompareTo(Files[b]);
                return Result;
            });

            FileInfoRef[] Rows = new FileInfoRef[Files.Count];
            for (int i = 0; i < Rows.Length; i++)
            {
                Rows[i].FileUniqueIndex = Files[Order[i]];
                Rows[i].Metric = (float)Keys[Order[i]];
            }
            return Rows;
        }

        /// <summary>
        /// The value a file sorts by, from its copies at the agencies in the filter; NaN when the
        /// file has none.
        /// </summary>
        double GetSortKey(int u, PortfolioSortMode SortMode, bool[] AgencyFilter, string[] Words)
        {
            Database.FileUnique Unique = DB.FileUniqueList[u];

            switch (SortMode)
            {
                case PortfolioSortMode.SortByROI:
                    return Unique.Budget > 0 ? Unique.Revenue / Unique.Budget : double.NaN;
                case PortfolioSortMode.SortByHourlyRateEst:
                    return Unique.HoursSpent > 0 ? Unique.TotalEstimatedRevenue / Unique.HoursSpent : double.NaN;
                case PortfolioSortMode.SortByRevenueEst:
                    return Unique.TotalEstimatedRevenue;
                case PortfolioSortMode.SortBySubsetHourlyRate:
                    return Unique.SubsetHourlyRate;
                case PortfolioSortMode.SortByGroupByShot:
                    double Total = Unique.TotalEstimatedRevenue;
                    for (int g = Unique.NextFileInGroup; g > 0 && g < DB.FileUniqueList.Length; g = DB.FileUniqueList[g].NextFileInGroup)
                        Total += DB.FileUniqueList[g].TotalEstimatedRevenue;
                    return Total;
                case PortfolioSortMode.SortByShotNumber:
                case PortfolioSortMode.SortBySimilarityFilename:
                    // The shot number is the last run of digits in the name.
                    string Name = DB.GetFilename(u);
                    string Digits = "";
                    bool bInDigits = false;
                    if (Name != null)
                        foreach (char c in Path.GetFileNameWithoutExtension(Name))
                        {
                            if (char.IsDigit(c))
                                Digits = (bInDigits ? Digits : "") + c;
                            bInDigits = char.IsDigit(c);
                        }
                    return Digits.Length > 0 ? double.Parse(Digits) : double.NaN;
                case PortfolioSortMode.SortBySimilarity:
                    return GetColorKey(u);
            }

            double Key = double.NaN;
            double Sum = 0, Part = 0;
            int Copies = 0;
            bool[] bAgencySeen = new bool[Database.AgencyCount];

            foreach (int f in Unique.FilesIds)
            {
                Database.FileInfo Info = DB.FileInfoArray[f];
                if (AgencyFilter != null && (int)Info.Agency < AgencyFilter.Length && !AgencyFilter[(int)Info.Agency])
                    continue;
                double UploadDays = Info.UploadDate.Year > 1990 ? (Info.UploadDate - new DateTime(1990, 1, 1)).TotalDays : double.NaN;

                switch (SortMode)
                {
                    case PortfolioSortMode.SortById:
                        if (!(Key >= Info.FileId))
                            Key = Info.FileId;
                        break;
                    case PortfolioSortMode.SortByRevenue:
                        Key = (Sum += Info.Revenue);
                        break;
                    case PortfolioSortMode.SortByRevenueMon:
                        Key = (Sum += Info.RevenueLastMonth);
                        break;
                    case PortfolioSortMode.SortByDownloads:
                        Key = (Sum += GetDownloads(f, false));
                        break;
                    case PortfolioSortMode.SortByDownloadsMon:
                        Key = (Sum += GetDownloads(f, true));
                        break;
                    case PortfolioSortMode.SortByDownloadsViews:
                        // Views are known at Adobe Stock only.
                        if (Info.Agency == Database.AgencyType.AdobeStock)
                        {
                            Part += GetDownloads(f, false);
                            Sum += Info.ViewCount;
                            if (Sum > 0)
                                Key = Part / Sum;
                        }
                        break;
                    case PortfolioSortMode.SortByAdobeStockRelative:
                        // The share of the file's revenue that comes from Adobe Stock.
                        Sum += Info.Revenue;
                        if (Info.Agency == Database.AgencyType.AdobeStock)
                            Part += Info.Revenue;
                        if (Sum > 0)
                            Key = Part / Sum;
                        break;
                    case PortfolioSortMode.SortByDuplicates:
                        // Copies beyond the first at the same agency.
                        if (bAgencySeen[(int)Info.Agency])
                            Copies++;
                        bAgencySeen[(int)Info.Agency] = true;
                        Key = Copies;
                        break;
                    case PortfolioSortMode.SortByKeywordRelevancy:
                        // A searched keyword counts more the nearer it is to the front.
                        if (Info.KeywordsOrder != null && DB.FileKeywords != null)
                            for (int k = 0; k < Info.KeywordsOrder.Length; k++)
                                if (Array.IndexOf(Words, DB.FileKeywords[Info.KeywordsOrder[k]].Word.ToLowerInvariant()) != -1)
                                    Key = (double.IsNaN(Key) ? 0 : Key) + 1.0 / (k + 1);
                        break;
                    default:
                        if (Info.Agency == UploadSortAgency(SortMode) && !double.IsNaN(UploadDays) && !(Key >= UploadDays))
                            Key = UploadDays;
                        break;
                }
            }
            return Key;
        }

        /// <summary>
        /// Downloads of one agency copy, all or of the last 30 days.
        /// </summary>
        int GetDownloads(int FileIndex, bool bLastMonth)
        {
            int Downloads = 0;
            if (Database.SaleDaysByFileIndex != null && FileIndex < Database.SaleDaysByFileIndex.Length && Database.SaleDaysByFileIndex[FileIndex] != null)
                foreach (Database.SaleDayIndexInfo Day in Database.SaleDaysByFileIndex[FileIndex])
                    if ((!bLastMonth || Day.Age <= 30) && Day.Sales.Type != Database.SaleInfo.SaleType.CDBackup)
                        Downloads += Day.Sales.Count;
            return Downloads;
        }

        static Database.AgencyType UploadSortAgency(PortfolioSortMode SortMode)
        {
            switch (SortMode)
            {
                case PortfolioSortMode.SortByIStockUpload: return Database.AgencyType.iStockphoto;
                case PortfolioSortMode.SortByShuttestockUpload: return Database.AgencyType.Shutterstock;
                case PortfolioSortMode.SortByAdobeStockUpload: return Database.AgencyType.AdobeStock;
                case PortfolioSortMode.SortByDreamstimeUpload: return Database.AgencyType.Dreamstime;
                case PortfolioSortMode.SortBy123RFUpload: return Database.AgencyType.A123RF;
                case PortfolioSortMode.SortByDepositphotosUpload: return Database.AgencyType.Depositphotos;
                default: return Database.AgencyType.Bigstock;
            }
        }

        /// <summary>
        /// Hue of the average colour of the file's match thumbnail, in twelve steps, then its
        /// brightness, so that files of like colour sort together.
        /// </summary>
        double GetColorKey(int u)
        {
            foreach (int f in DB.FileUniqueList[u].FilesIds)
            {
                byte[] Data = DB.GetGenericThumbnailData(f);
                if (Data == null || Data.Length < 3)
                    continue;
                long B = 0, G = 0, R = 0;
                for (int i = 0; i + 2 < Data.Length; i += 3)
                {
                    B += Data[i];
                    G += Data[i + 1];
                    R += Data[i + 2];
                }
                int n = Data.Length / 3;
                Color Average = Color.FromArgb((int)(R / n), (int)(G / n), (int)(B / n));
                return (int)(Average.GetHue() / 30) * 2 + Average.GetBrightness();
            }
            return double.NaN;
        }

        /// <summary>
        /// The tooltip of a row: the file's title, then each agency copy with type, agency, status
        /// and upload date. It is made once unless forced.
        /// </summary>
        public void UpdateItemTooltip(int ItemIndex, bool bForce)
        {
            if (ListItemCache == null || ItemIndex < 0 || ItemIndex >= ListItemCache.Length)
                return;

            ListViewItem Item = ListItemCache[ItemIndex];
            if (!bForce && Item.ToolTipText.Length > 0)
                return;

            int u = (int)Item.Tag;
            string Title = "";
            string Text = "";
            if (DB.FileUniqueList[u].FilesIds != null)
            {
                foreach (int f in DB.FileUniqueList[u].FilesIds)
                {
                    Database.FileInfo Info = DB.FileInfoArray[f];
                    if (Title.Length == 0 && Info.Title != null && Info.Title.Length > 0)
                        Title = Info.Title + "\n";
                    Text += Info.Type.ToString() + ": " + Info.Agency.ToString() + " - " + Info.Status.ToString() + " (" + Info.UploadDate.ToString() + ")\n";
                }
            }
            Item.ToolTipText = (Title + Text).TrimEnd('\n');
        }

        /// <summary>
        /// The thumbnail of a row from the memory cache: null while it loads (RequestId is then the
        /// load request), or with RequestId -1 when the file has no thumbnail.
        /// </summary>
        public Image RetrieveListViewThumbnail(int ItemIndex, out long RequestId)
        {
            RequestId = -1;
            if (ListItemCache == null || ItemIndex < 0 || ItemIndex >= ListItemCache.Length || Database.ThumbMemCache == null)
                return null;

            int u = (int)ListItemCache[ItemIndex].Tag;
            if (DB.FileUniqueList[u].FilesIds != null)
                foreach (int f in DB.FileUniqueList[u].FilesIds)
                    if (DB.FileInfoArray[f].ThumbnailOffset != 0)
                        return Database.ThumbMemCache.GetThumbnail(DB.FileInfoArray[f].ThumbnailOffset, ItemIndex, out RequestId);

            return null;
        }
    }
}
