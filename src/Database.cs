/*
 * Stores per-day sales records for each agency, the file list, themes, one-time migration flags
 * and user settings, and provides methods to add, find, adjust and clear sales. Sales live in
 * SaleDays: each day carries per-agency complete and validated flags and a SaleInfo array whose
 * FileIndex points into FileInfoArray, so every agency filter goes through that array. Many
 * mutators set the static bDatabaseChanged flag, which every instance shares. Initialize sets up
 * encryption and patches loaded data, InitializeCache builds the static thumbnail caches, and
 * AddString interns the text fields of a sale into a shared string table.
 */
using System;
using System.IO;
using System.Drawing;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Windows.Forms;

using System.Security.Cryptography;

using System.Collections.Generic;

namespace CyteVia
{
    [System.Serializable]
    public partial class Database
    {
        /// <summary>
        /// Length of every bComplete and bValidated array, which are indexed by (int)AgencyType, so
        /// each agency value must stay below 7 or the lookups throw IndexOutOfRangeException.
        /// </summary>
        public const int AgencyCount = 7;
        public const int FirstAdobeStockYear = 2005;

        /// <summary>
        /// Set only by the constructor and passed to the thumbnail file cache when InitializeCache
        /// builds it.
        /// </summary>
        [XmlIgnore]
        private bool bReadOnly;

        [XmlIgnore]
        private float CurMonthFraction;
        /// <summary>
        /// Twelve weights, not serialized, so they always come from this initializer when an
        /// instance is built.
        /// </summary>
        [XmlIgnore]
        public float[]		MonthWeights = new float[] { 1.10f, 1.10f, 1.03f, 0.99f, 0.95f, 0.90f, 0.90f, 0.90f, 1.05f, 1.17f, 1.10f, 0.81f };
        /// <summary>
        /// Seven weights, also excluded from XML so the initializer values are always used.
        /// </summary>
        [XmlIgnore]
        public float[]		DayWeights = new float[] { 0.01306f, 0.04152f, 0.04326f, 0.04382f, 0.04262f, 0.03535f, 0.01053f };

        /// <summary>
        /// Starts at -1, which cannot be a real minute value.
        /// </summary>
        [XmlIgnore]
        private int CurMonthFractionMinute = -1;

        [XmlIgnore]
        private Dictionary<string, HashSet<int>> TitleIndex;

        [XmlIgnore]
        private string BackendLogin;
        [XmlIgnore]
        private byte[] BackendPassword;

        /// <summary>
        /// Public fields without XmlIgnore, from here on, are written and read by XmlSerializer, so
        /// renaming one changes the saved format.
        /// </summary>
        public DateTime OldestFileUploadDate;

        public AgencyLoginInfo [] LoginInfo;
        public float AdobeStockCreditPriceUSD;
        public AdobeStockCreditType AdobeStockCredit;
        public ExchangeRate[] AdobeStockCreditRate;
        public bool bIStockUpdatePPSales;
        public bool bIStockUpdateKeywords;
        public bool bShutterstockUpdateKeywordDownloads;

        /// <summary>
        /// Days are appended in the order AddDay first sees them, not sorted by date, and lookups
        /// scan linearly comparing DateTime values exactly.
        /// </summary>
        public SaleDayInfo[]		SaleDays;
        /// <summary>
        /// Sales refer to entries here by array index, so removing or reordering entries would
        /// redirect existing sales to other files.
        /// </summary>
        public FileInfo[]			FileInfoArray;
        
        [XmlIgnore]
        private Dictionary<long, int> FileIdMap;
        [XmlIgnore]
        private int FileIdMapLength;

        [XmlIgnore]
        private Dictionary<long, int> AssetNumberMap;
        [XmlIgnore]
        private int AssetNumberMapLength;

        public int [] ProcessedBatches;

        public FileSet []			FileSets;
        public FileUnique []		FileUniqueList;
        public Keyword[]			FileKeywords;

        public iStockKeyword[]			iStockKeywords;
        public ReleaseInfo[]		ReleaseList;
        public Theme[]				Themes;

        private int NextUniqueId;

        [XmlIgnore]
        public CookieContainer Cookies;
        public List<Tag>			Tags;

        public float [][]			DailyDynamics;
        public float []				RevenueEstimateCurves;

        /// <summary>
        /// One-time migration flags: each stays false until its reprocessing step has run, and
        /// because they are serialized the step is not repeated after a reload.
        /// </summary>
        public bool					bIStockFilesReprocessed;
        public bool					bIStockFilesReprocessed2;
        public bool					bIStockFilesReprocessed3;
        public bool					bIStockFilesReprocessed4;
        public bool					bIStockFilesReprocessed5;
        public bool					bIStockFilesReprocessed6;
        public bool					bIStockFilesReprocessed7;
        public bool					bIStockFilesReprocessed8;
        public bool					bIStockFilesReprocessed9;
        public bool					bIStockFilesReprocessed10;
        public bool					bIStockFilesReprocessed11;
        public bool					bIStockFilesReprocessed12;
        public bool					bIStockFilesReprocessed13;
        public bool					bIStockFilesSubSalesProcessed;
        public bool					bIStockRejectedFilesReprocessed;
        public bool					bIStockReferralEarningsReprocessed;
        public bool					bIStockGISalesReprocessed;
        public bool					bIStockGISalesReprocessed2;
        public bool					bIStockGISalesReprocessed3;
        public bool					bIStock2018SalesReprocessed;

        public bool					bFotoliaSalesReprocessed;
        public bool					bFotoliaSalesReprocessed2;
        public bool					bFotoliaSalesReprocessed3;
        public bool					bFotoliaSalesReprocessed4;
        public bool					bFotoliaSalesReprocessed5;
        public bool					bAdobeStockFullUpdateDone;
        public bool					bISFullUpdateDone;
        public bool					bDreamstimeFullUpdateDone;
        public bool					bDreamstimeFullUpdateDone2;
        public bool					bDreamstimeSalesReprocessed;
        public bool					bDreamstimeSalesClearFalseCompleted;
        public int					DreamstimeSalesPagesProcessed;
        public bool					b123RFFullUpdateDone;
        public bool					b123RFFullUpdateDone2;
        public bool					b123RFFullUpdateDone3;

        public bool					b123RFUploadDatesProcessed;
        public bool					b123RFUploadDatesReprocessed;
        public bool					b123RFFilesReprocessed;
        public bool					b123RFFilesReprocessed2;
        public bool					b123RFOctober2016SalesReprocessed;
        public bool					b123RFMarkDaysCompleteDone;
        public bool					bDepositphotosFullUpdateDone;
        public bool					bDepositphotosSalesReprocessed;
        public bool					bDepositphotosAug2017SalesReprocessed;
        public bool					bBigstockFullUpdateDone;

        public bool					bReprocessAug2018Done;
        public bool					bReprocessAug2018Done2;
        public bool					bShutterstockSalesReprocessed;
        public bool					bShutterstockSalesReprocessed2;
        public bool					bShutterstockSalesReprocessed3;
        public bool					bShutterstockSalesReprocessed4;
        public bool                 bShutterstockUploadDatesReprocessed;
        public bool                 bShutterstockUploadDatesReprocessed2;
        public bool                 bShutterstockKeywordsReprocessed;
        public bool                 bShutterstockFullValidationDone;
        public bool                 bShutterstockWrongVideosRemoved;
        public bool                 bShutterstockWrongVideosRemoved2;
        public bool                 bShutterstockWrongVideosRemoved3;
        public bool                 bShutterstockWrongVideosRemoved4;
        public bool                 bShutterstockWrongVideosRemoved5;

        public bool					bSingleSalesProcessed;
        public bool					bRegeneratedThumbnailCache;
        public bool					bRegeneratedThumbnailCache2;
        public bool					bFirstRevenueTotalUpdate;
        public bool					bKeywordsCleanedUp;
        public bool					bKeywordsCleanedUp2;

        // Settings
        public bool					bConfirmFilesJoin;
        public bool					bConfirmFilesDragNDrop;
        public bool					bAutomaticReports;
        public bool					bAutomaticReportsAnswered;
        public bool					bAutomaticReportsNotify;
        public bool					bAutosaveDatabase;
        public bool					bSearchTitles;

        /// <summary>
        /// Interning table for sale text fields; Strings maps text to its index in StringList.
        /// Neither is written by XmlSerializer.
        /// </summary>
        [XmlIgnore]
        private Dictionary<string, int> Strings;
        [XmlIgnore]
        private string [] StringList;

        public DateTime				LastShutterstockKeywordSalesUpdate;
        public DateTime				LastIStockPartnerSalesUpdate;

        /// <summary>
        /// Defaults to 50 in the constructor; being serialized, a loaded value replaces that
        /// default.
        /// </summary>
        public int					ThreadCount;
        private DateTime		AgeUpdateDate;
        [XmlIgnore]
        static public Image.GetThumbnailImageAbort	MyThumbnailCallback;

        /// <summary>
        /// The thumbnail caches are static, so every Database instance shares one set, and the last
        /// InitializeCache call decides the folder.
        /// </summary>
        [XmlIgnore]
        static public ThumbnailFileCache			ThumbFileCache;
        [XmlIgnore]
        static public ThumbnailMemoryCache			ThumbMemCache;
        [XmlIgnore]
        static public GenericThumbnailCache        GenericThumbCache;

        public const int ThumbnailHashSize = 32;
        public uint[]				ThumbnailHash;

        // Proxies
        public string				ProxyAddress;
        public int					ProxyPort;

        [XmlIgnore]
        private static AesCryptoServiceProvider						aesCSP;
        [XmlIgnore]
        public static Database.SaleDayIndexInfo[][]					SaleDaysByFileIndex;
        [XmlIgnore]
        public static int[]											FileIdToUniqueIdIndex;
        [XmlIgnore]
        static public string										PasswordTemp;

        [XmlIgnore]
        public static string CurFolderPath;

        /// <summary>
        /// Static change marker shared by all instances; many mutators set it, including some that
        /// may leave the data untouched.
        /// </summary>
        static private bool bDatabaseChanged;

        [XmlIgnore]
        public bool bDatabaseSaveError;
        [XmlIgnore]
        public string DatabaseSaveErrorMsg;

        /// <summary>
        /// The read-only flag is kept for InitializeCache; ThreadCount gets its default here.
        /// </summary>
        public Database(bool bInReadOnly)
        {
            bReadOnly	= bInReadOnly;
            ThreadCount	= 50;
        }

        /// <summary>
        /// The memory cache is built around the file cache, so the file cache must exist first; all
        /// four results are stored in static fields.
        /// </summary>
        public void InitializeCache(string FolderPath)
        {
            CurFolderPath = FolderPath;
            ThumbFileCache = new ThumbnailFileCache(FolderPath, bReadOnly);
            ThumbMemCache = new ThumbnailMemoryCache(ThumbFileCache);
            GenericThumbCache = new GenericThumbnailCache(FolderPath, "ThumbnailMatchCache.dat");
            MyThumbnailCallback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
        }

        /// <summary>
        /// Each cache is disposed only if present and then set to null, so a second call, or a call
        /// before InitializeCache, does nothing.
        /// </summary>
        public void DisposeCache()
        {
            if (ThumbFileCache != null)
            {
                ThumbFileCache.Dispose();
                ThumbFileCache = null;
            }
            if (ThumbMemCache != null)
            {
                ThumbMemCache.Dispose();
                ThumbMemCache = null;
            }
            if (GenericThumbCache != null)
            {
                GenericThumbCache.Dispose();
                GenericThumbCache = null;
            }
        }

        /// <summary>
        /// Runs the setup and one-time fixes on a loaded database; a failure in either fix step is
        /// shown in a message box and does not stop the rest.
        /// </summary>
        public void Initialize(string FolderPath)
        {
            aesCSP = new AesCryptoServiceProvider();
            // AES needs a key of 16, 24 or 32 bytes and a 16-byte IV, so each ASCII string must
            // keep its exact length or the assignment throws.
            aesCSP.Key = Encoding.ASCII.GetBytes("AES_KEY_PLACEHOLDER_32_BYTES____");
            aesCSP.IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");

            // An empty database gets one default file set named "All Files".
            if (FileSets == null)
            {
                FileSets = new FileSet[1];
                FileSets [0].Name = "All Files";
            }

            // Days loaded from data lacking validated flags get an all-false array, so
            // HasValidSalesInfo and the validated setters can index it.
            if (SaleDays != null)
            {
                for (int i=0; i<SaleDays.Length; i++)
                {
                    if (SaleDays [i].bValidated == null)
                    {
                        SaleDays [i].bValidated = new bool [AgencyCount];
                    }
                }
            }

            // Runs the revenue total update while the flag is still false and marks the database
            // changed even when the update threw.
            if (bFirstRevenueTotalUpdate == false)
            {
                try { UpdateRevenueTotals(); }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.ToString(), "Error updating revenue totals", System.Windows.Forms.MessageBoxButtons.OK);
                }
                bDatabaseChanged = true;
            }

            // Keyword cleanup runs while either of the two cleanup flags is still false.
            if (bKeywordsCleanedUp == false || bKeywordsCleanedUp2 == false)
            {
                try { CleanupKeywords(); }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.ToString(), "Error cleaning up keywords", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Uses the first day whose Date equals the argument to the tick, so 09:30 on a day does
        /// not match an entry stored at midnight and gives false. Also false when the day is
        /// missing or there are no days.
        /// </summary>
        public bool HasCompleteSalesInfo(DateTime day, AgencyType Agency)
        {
            if (SaleDays != null)
            {
                foreach (SaleDayInfo SaleDay in SaleDays)
                {
                    if (SaleDay.Date.Equals(day))
                    {
                        return SaleDay.bComplete[(int)Agency];
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same exact-date lookup as HasCompleteSalesInfo, returning the per-agency validated flag
        /// instead.
        /// </summary>
        public bool HasValidSalesInfo(DateTime day, AgencyType Agency)
        {
            if (SaleDays != null)
            {
                foreach (SaleDayInfo SaleDay in SaleDays)
                {
                    if (SaleDay.Date.Equals(day))
                    {
                        return SaleDay.bValidated[(int)Agency];
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the flag on every day of that month and year; writing through the foreach copy
        /// still works because bComplete is an array reached by reference.
        /// </summary>
        public void ClearSalesInfoCompleteFlag(int Month, int Year, AgencyType Agency)
        {
            if (SaleDays != null)
            {
                foreach (SaleDayInfo SaleDay in SaleDays)
                {
                    if (SaleDay.Date.Year == Year)
                    {
                        if (SaleDay.Date.Month == Month)
                        {
                            SaleDay.bComplete [(int)Agency] = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the FileId of the agency's first Special entry; if none exists it appends one
        /// with FileId -1, so the first call for an agency grows FileInfoArray and returns -1, and
        /// later calls find that entry.
        /// </summary>
        public long GetAgencySpecialFileId(AgencyType Agency)
        {
            if (FileInfoArray != null)
            {
                for (int i=0;i<FileInfoArray.Length;i++)
                {
                    if (FileInfoArray[i].Agency == Agency && FileInfoArray[i].Type == FileInfo.FileType.Special)
                    {
                        return FileInfoArray[i].FileId;
                    }
                }
            }

            if (FileInfoArray == null)
            {
                FileInfoArray = new FileInfo[1];
            }
            else
            {
                Array.Resize(ref FileInfoArray, FileInfoArray.Length + 1);
            }

            int index = FileInfoArray.Length-1;

            FileInfoArray [index].FileId = -1;
            FileInfoArray [index].Type = FileInfo.FileType.Special;
            FileInfoArray [index].Agency = Agency;

            return FileInfoArray[index].FileId;
        }

        /// <summary>
        /// Resets both flags of the day for the agency, then removes that agency's sales in two
        /// passes: count the survivors, then copy them in order. With 5 sales of which 2 belong to
        /// the agency, the count is 3 and a 3-element array replaces the old one.
        /// </summary>
        private void ClearSales(int DayIndex, AgencyType Agency)
        {
            SaleDays[DayIndex].bComplete [(int)Agency] = false;
            SaleDays[DayIndex].bValidated [(int)Agency] = false;

            if (SaleDays [DayIndex].Sales != null)
            {
                bDatabaseChanged = true;
                int CountLeftOver = 0;
                for (int i=0; i<SaleDays [DayIndex].Sales.Length; i++)
                {
                    long fi = SaleDays [DayIndex].Sales [i].FileIndex;
                    // FileIndex must be a valid index into FileInfoArray, since the agency of a
                    // sale is known only through its file.
                    if (FileInfoArray[fi].Agency != Agency)
                    {
                        CountLeftOver++;
                    }
                }

                // Equal counts mean no sale belonged to the agency, so the array is left as is.
                if (CountLeftOver != SaleDays [DayIndex].Sales.Length)
                {
                    // A day left with no sales gets null rather than an empty array, matching the
                    // null checks elsewhere.
                    if (CountLeftOver == 0)
                    {
                        SaleDays [DayIndex].Sales = null;
                    }
                    else
                    {
                        SaleInfo [] NewSales = new SaleInfo [CountLeftOver];

                        int curindex = 0;
                        for (int i = 0; i<SaleDays [DayIndex].Sales.Length; i++)
                        {
                            long fi = SaleDays [DayIndex].Sales [i].FileIndex;
                            if (FileInfoArray[fi].Agency != Agency)
                            {
                                NewSales [curindex++] = SaleDays [DayIndex].Sales [i];
                            }
                        }

                        SaleDays [DayIndex].Sales = NewSales;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the rule below to every day and marks the database changed whenever days exist.
        /// </summary>
        public void ClearDuplicateSales(AgencyType Agency, SaleInfo.SaleType Type)
        {
            if (SaleDays != null)
            {
                bDatabaseChanged = true;
                for (int d=0;d<SaleDays.Length;d++)
                {
                    if (SaleDays [d].Sales != null)
                    {
                        // Sales that match the agency and type are kept once, so equal entries
                        // collapse into one; every other sale is kept as it is. The rebuilt array
                        // keeps the original order.
                        HashSet<SaleInfo> saleHash = new HashSet<SaleInfo>();
                        // Equality for the set is whatever SaleInfo's Equals and GetHashCode
                        // define.
                        List<SaleInfo> keptSales = new List<SaleInfo>();
                        for (int i=0;i<SaleDays [d].Sales.Length; i++)
                        {
                            long fi = SaleDays [d].Sales [i].FileIndex;
                            if (FileInfoArray[fi].Agency == Agency && SaleDays[d].Sales[i].Type == Type)
                            {
                                if (!saleHash.Contains(SaleDays [d].Sales [i]))
                                {
                                    saleHash.Add(SaleDays [d].Sales [i]);
                                    keptSales.Add(SaleDays [d].Sales [i]);
                                }
                            }
                            else
                            {
                                keptSales.Add(SaleDays [d].Sales [i]);
                            }
                        }

                        // The array is replaced only when something was dropped, and null is used
                        // when nothing is left.
                        if (keptSales.Count != SaleDays [d].Sales.Length)
                        {
                            if (keptSales.Count == 0)
                            {
                                SaleDays [d].Sales = null;
                            }
                            else
                            {
                                SaleInfo [] NewSales = new SaleInfo [keptSales.Count];

                                int index = 0;
                                foreach (SaleInfo s in keptSales)
                                {
                                    NewSales [index++] = s;
                                }

                                SaleDays [d].Sales = NewSales;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears every day whose Date equals the argument to the tick, using the per-day
        /// ClearSales.
        /// </summary>
        public void ClearSales(DateTime day, AgencyType Agency)
        {
            if (SaleDays != null)
            {
                bDatabaseChanged = true;
                for (int d=0;d<SaleDays.Length;d++)
                {
                    if (SaleDays [d].Date.Equals(day))
                    {
                        ClearSales(d, Agency);
                    }
                }
            }
        }

        /// <summary>
        /// Clears every day in the given month and year for the agency.
        /// </summary>
        public void ClearSales(int Month, int Year, AgencyType Agency)
        {
            if (SaleDays != null)
            {
                bDatabaseChanged = true;
                for (int d=0;d<SaleDays.Length;d++)
                {
                    if (SaleDays [d].Date.Year == Year && SaleDays [d].Date.Month == Month)
                    {
                        ClearSales(d, Agency);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the agency on every day. For Dreamstime it also zeroes the per-keyword revenue
        /// and sales counts, including the Complete copies that ClearIncompleteSales restores from.
        /// </summary>
        public void ClearSales(AgencyType Agency)
        {
            if (SaleDays != null)
            {
                bDatabaseChanged = true;
                for (int d=0;d<SaleDays.Length;d++)
                {
                    ClearSales(d, Agency);
                }

                if (Agency == AgencyType.Dreamstime)
                {
                    if (FileInfoArray != null)
                    {
                        for (int i=0;i<FileInfoArray.Length;i++)
                        {
                            if (FileInfoArray [i].KeywordSales != null)
                            {
                                for (int n=0; n<FileInfoArray [i].KeywordSales.Length; n++)
                                {
                                    FileInfoArray [i].KeywordSales [n].DreamstimeRevenue = 0;
                                    FileInfoArray [i].KeywordSales [n].DreamstimeSalesCount = 0;

                                    FileInfoArray [i].KeywordSales [n].DreamstimeCompleteRevenue = 0;
                                    FileInfoArray [i].KeywordSales [n].DreamstimeCompleteSalesCount = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same month filter as ClearSales(Month, Year, Agency): every day of that month is cleared
        /// for the agency.
        /// </summary>
        public void ClearMonthOfSales(int Month, int Year, AgencyType Agency)
        {
            if (SaleDays != null)
            {
                bDatabaseChanged = true;
                for (int d=0;d<SaleDays.Length;d++)
                {
                    if (SaleDays [d].Date.Month == Month && SaleDays [d].Date.Year == Year)
                    {
                        ClearSales(d, Agency);
                    }
                }
            }
        }

        /// <summary>
        /// Clears only days whose complete flag for the agency is false, so each day's bComplete
        /// must be allocated. Completed days and their sales remain.
        /// </summary>
        public void ClearIncompleteSales(AgencyType Agency)
        {
            if (SaleDays != null)
            {
                bDatabaseChanged = true;
                for (int d=0;d<SaleDays.Length;d++)
                {
                    if (SaleDays [d].bComplete [(int)Agency] == false)
                    {
                        ClearSales(d, Agency);
                    }
                }
            }

            // For Dreamstime, per-keyword totals are rolled back to the values saved for complete
            // data rather than zeroed, which keeps them consistent with the completed days that
            // remain.
            if (Agency == AgencyType.Dreamstime)
            {
                if (FileInfoArray != null)
                {
                    for (int i=0;i<FileInfoArray.Length;i++)
                    {
                        if (FileInfoArray [i].KeywordSales != null)
                        {
                            for (int n=0; n<FileInfoArray [i].KeywordSales.Length; n++)
                            {
                                FileInfoArray [i].KeywordSales [n].DreamstimeRevenue = FileInfoArray [i].KeywordSales [n].DreamstimeCompleteRevenue;
                                FileInfoArray [i].KeywordSales [n].DreamstimeSalesCount = FileInfoArray [i].KeywordSales [n].DreamstimeCompleteSalesCount;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get-or-create: returns the index of the day whose Date equals the argument to the tick,
        /// or appends a new day with all-false flags for every agency. Existing indices never move,
        /// because new days only go at the end.
        /// </summary>
        public int AddDay(DateTime day)
        {
            if (SaleDays == null)
            {
                bDatabaseChanged = true;
                SaleDays = new SaleDayInfo[1];
                SaleDays[0].Date = day;
                SaleDays[0].bComplete = new bool [AgencyCount];
                SaleDays[0].bValidated = new bool [AgencyCount];
                return 0;
            }

            for (int d=0;d<SaleDays.Length;d++)
            {
                if (SaleDays [d].Date.Equals(day))
                {
                    return d;
                }
            }

            bDatabaseChanged = true;
            Array.Resize(ref SaleDays, SaleDays.Length + 1);
            SaleDays [SaleDays.Length-1].Date = day;
            SaleDays [SaleDays.Length-1].bComplete = new bool [AgencyCount];
            SaleDays [SaleDays.Length-1].bValidated = new bool [AgencyCount];

            return SaleDays.Length-1;
        }

        /// <summary>
        /// Lookup without side effects, unlike AddDay: -1 when the day is absent or there are no
        /// days.
        /// </summary>
        public int FindDay(DateTime day)
        {
            if (SaleDays != null)
            {
                for (int i=0;i < SaleDays.Length; i++)
                {
                    if (SaleDays [i].Date.Equals(day))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Changes the first entry with that FileId only; FileInfoArray must not be null.
        /// </summary>
        public void UpdateFileType(Database.AgencyType Agency, int FileId, Database.FileInfo.FileType FileType)
        {
            for (int i=0; i<FileInfoArray.Length; i++)
            {
                if (FileInfoArray[i].FileId == FileId)
                {
                    FileInfoArray[i].Type = FileType;
                    break;
                }
            }
        }

        /// <summary>
        /// Updates or removes an existing sale and never adds one. The day and file must already
        /// exist, and the first sale with that file and type is the target.
        /// </summary>
        public void AdjustSale(AgencyType Agency, DateTime day, int FileId, float TotalPrice, int Count, SaleInfo.SaleType Type, CurrencyType Currency = CurrencyType.CurrencyUSD)
        {
            bDatabaseChanged = true;

            int dayindex = FindDay(day);
            int fileindex = FindFile(FileId, Agency);

            int match = -1;
            if (dayindex != -1 && fileindex != -1 && SaleDays [dayindex].Sales != null)
            {
                for (int i=0; i<SaleDays [dayindex].Sales.Length; i++)
                {
                    if (SaleDays [dayindex].Sales [i].FileIndex == fileindex && SaleDays [dayindex].Sales [i].Type == Type)
                    {
                        match = i;
                        break;
                    }
                }

                if (match != -1)
                {
                    // A positive price overwrites the sale's price, count and currency. A zero or
                    // negative price deletes it.
                    if (TotalPrice > 0)
                    {
                        SaleDays [dayindex].Sales [match].TotalPrice = TotalPrice;
                        SaleDays [dayindex].Sales [match].Count = Count;
                        SaleDays [dayindex].Sales [match].Type = Type;
                        SaleDays [dayindex].Sales [match].Currency = Currency;
                    }
                    else
                    {
                        // Deletion copies around the match: with 4 sales and match 1, element 0 is
                        // copied, then the 2 elements from index 2 land at 1 and 2. Removing the
                        // only sale leaves an empty array, not null.
                        SaleInfo [] NewSales = new SaleInfo [SaleDays [dayindex].Sales.Length-1];

                        Array.Copy(SaleDays [dayindex].Sales, 0, NewSales, 0, match);
                        Array.Copy(SaleDays [dayindex].Sales, match + 1, NewSales, match, SaleDays [dayindex].Sales.Length - match - 1);

                        SaleDays [dayindex].Sales = NewSales;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the theme with an identical SearchString (ordinal ==), or appends a
        /// new theme and returns its index.
        /// </summary>
        public int AddTheme(string SearchString)
        {
            int Index;
            if (Themes == null)
            {
                Themes = new Theme[1];
                Index = 0;
            }
            else
            {
                for (int t=0; t<Themes.Length; t++)
                {
                    if (Themes [t].SearchString == SearchString)
                    {
                        return t;
                    }
                }
                Index = Themes.Length;
                Array.Resize(ref Themes, Themes.Length + 1);
            }

            Themes[Index].SearchString = SearchString;
            return Index;
        }

        /// <summary>
        /// ThemeIndex must be in range. With 4 themes and index 1, element 0 is copied, then
        /// elements 2 and 3 move down to 1 and 2. A single remaining theme is dropped by setting
        /// Themes to null, whatever the index.
        /// </summary>
        public void RemoveTheme(int ThemeIndex)
        {
            bDatabaseChanged = true;
            if (Themes != null)
            {
                if (Themes.Length > 1)
                {
                    Theme[] NewThemes = new Theme[Themes.Length-1];

                    Array.Copy(Themes, 0, NewThemes, 0, ThemeIndex);
                    Array.Copy(Themes, ThemeIndex+1, NewThemes, ThemeIndex, Themes.Length - ThemeIndex - 1);

                    Themes = NewThemes;
                }
                else
                {
                    Themes = null;
                }
            }
        }

        /// <summary>
        /// Swaps the theme with the one before it. For index 2 of 5: element 0 is copied, old 2
        /// goes to 1, old 1 goes to 2, and old 3 and 4 stay put. Index 0 is ignored.
        /// </summary>
        public void MoveThemeUp(int ThemeIndex)
        {
            bDatabaseChanged = true;
            if (Themes != null && Themes.Length > 1 && ThemeIndex > 0)
            {
                Theme [] NewThemes = new Theme [Themes.Length];

                Array.Copy(Themes, 0, NewThemes, 0, ThemeIndex - 1);
                Array.Copy(Themes, ThemeIndex, NewThemes, ThemeIndex - 1, 1);
                Array.Copy(Themes, ThemeIndex - 1, NewThemes, ThemeIndex, 1);
                Array.Copy(Themes, ThemeIndex + 1, NewThemes, ThemeIndex + 1, Themes.Length - ThemeIndex - 1);

                Themes = NewThemes;
            }
        }

        /// <summary>
        /// Swaps the theme with the one after it. For index 1 of 4: old 0 stays, old 2 goes to 1,
        /// old 1 goes to 2, and old 3 stays. The last index is ignored.
        /// </summary>
        public void MoveThemeDown(int ThemeIndex)
        {
            bDatabaseChanged = true;
            if (Themes != null && Themes.Length > 1 && ThemeIndex < Themes.Length-1)
            {
                Theme [] NewThemes = new Theme [Themes.Length];

                Array.Copy(Themes, 0, NewThemes, 0, ThemeIndex);
                Array.Copy(Themes, ThemeIndex + 1, NewThemes, ThemeIndex, 1);
                Array.Copy(Themes, ThemeIndex, NewThemes, ThemeIndex + 1, 1);
                Array.Copy(Themes, ThemeIndex + 2, NewThemes, ThemeIndex + 2, Themes.Length - ThemeIndex - 2);

                Themes = NewThemes;
            }
        }

        /// <summary>
        /// Interns a string and returns its index. The first call reserves index 0 under the key
        /// "Empty" while StringList[0] stays null; then "US" gets index 1, and repeating "US"
        /// returns 1 again. A null argument makes the dictionary throw ArgumentNullException.
        /// </summary>
        public int AddString(string String)
        {
            if (Strings == null)
	        {
		        Strings = new Dictionary<string, int>();
                Strings.Add("Empty", 0);
		        StringList = new string [1];
	        }
	
	        if (Strings.ContainsKey(String))
	        {
		        return Strings[String];
	        }
	
	        // The dictionary value is always the string's position in StringList, so both must
	        // grow together.
	        Array.Resize(ref StringList, StringList.Length + 1);
	        StringList[StringList.Length - 1] = String;
	        Strings.Add(String, StringList.Length - 1);
	        return Strings[String];
        }

        /// <summary>
        /// Indices at or past the end give an empty string instead of throwing. StringList must
        /// already exist, so AddString has to have run first.
        /// </summary>
        public String GetString(int StringIndex)
        {
            if (StringIndex < StringList.Length)
            {
                return StringList[StringIndex];
            }

            return "";
        }

        /// <summary>
        /// The count includes the reserved "Empty" entry, so it equals StringList.Length once the
        /// table exists.
        /// </summary>
        public int GetStringCount()
        {
	        if (Strings != null)
	        {
		        return Strings.Count;
	        }
	        return 0;
        }

        /// <summary>
        /// Takes an index into FileInfoArray, not a file id, and negative indices are ignored. With
        /// bReplace, a sale with the same file, type and second is overwritten in place; otherwise
        /// a new entry is appended. The four text fields are interned through AddString.
        /// </summary>
        public void AddSale(AgencyType Agency, DateTime day, int FileIndex, float TotalPrice, int Count, SaleInfo.SaleType Type, CurrencyType Currency, string Country, string State, string Rights, string ProductType, int Second, bool bReplace = false)
        {
            if (FileIndex < 0)
            {
                return;
            }

            bDatabaseChanged = true;

            int dayindex = AddDay(day);
            int saleindex = -1;

            if (SaleDays [dayindex].Sales == null)
            {
                SaleDays [dayindex].Sales = new SaleInfo [1];
                saleindex = 0;
            }
            else
            {
                if (bReplace == true)
                {
                    for (int i=0; i<SaleDays [dayindex].Sales.Length; i++)
                    {
                        if (SaleDays [dayindex].Sales [i].FileIndex == FileIndex && SaleDays [dayindex].Sales [i].Type == Type && SaleDays [dayindex].Sales [i].Second == Second)
                        {
                            saleindex = i;
                            break;
                        }
                    }
                }

                if (saleindex == -1)
                {
                    Array.Resize(ref SaleDays [dayindex].Sales, SaleDays [dayindex].Sales.Length+1);
                    saleindex = SaleDays [dayindex].Sales.Length-1;
                }
            }

            SaleDays [dayindex].Sales [saleindex].FileIndex = FileIndex;
            SaleDays [dayindex].Sales [saleindex].TotalPrice = TotalPrice;
            SaleDays [dayindex].Sales [saleindex].Count = Count;
            SaleDays [dayindex].Sales [saleindex].Type = Type;
            SaleDays [dayindex].Sales [saleindex].Currency = Currency;
            SaleDays [dayindex].Sales [saleindex].Second = Second;
            SaleDays [dayindex].Sales [saleindex].Country = AddString(Country);
            SaleDays [dayindex].Sales [saleindex].State = AddString(State);
            SaleDays [dayindex].Sales [saleindex].Rights = AddString(Rights);
            SaleDays [dayindex].Sales [saleindex].ProductType = AddString(ProductType);
        }

        /// <summary>
        /// Reports whether a sale with exactly this file, type, currency, price and count exists.
        /// It still creates the day and the file entry if they are missing and marks the database
        /// changed. Prices are compared with float ==.
        /// </summary>
        public bool FindSale(AgencyType Agency, DateTime day, int FileId, float TotalPrice, int Count, SaleInfo.SaleType Type, CurrencyType Currency = CurrencyType.CurrencyUSD)
        {
            bDatabaseChanged = true;

            int dayindex = AddDay(day);
            int findex = AddFile(FileId, Agency, FileInfo.FileStatus.Online);

            if (SaleDays [dayindex].Sales == null)
            {
                return false;
            }
            else
            {
                for (int i=0; i<SaleDays [dayindex].Sales.Length; i++)
                {
                    if (SaleDays [dayindex].Sales [i].FileIndex == findex &&
                        SaleDays [dayindex].Sales [i].Type == Type && SaleDays [dayindex].Sales [i].Currency == Currency &&
                        SaleDays [dayindex].Sales [i].TotalPrice == TotalPrice && SaleDays [dayindex].Sales [i].Count == Count)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a sale by agency file id, creating the day and file entry if needed. The caller
        /// passes no text fields, so all four string indices point to the reserved slot 0.
        /// </summary>
        public void AddSale(AgencyType Agency, DateTime day, long FileId, float TotalPrice, int Count, SaleInfo.SaleType Type, CurrencyType Currency = CurrencyType.CurrencyUSD, bool bReplace = false, int Second = 0, bool bMatchSeconds = false)
        {
            bDatabaseChanged = true;

            int dayindex = AddDay(day);
            int filecountbefore = FileInfoArray != null ? FileInfoArray.Length : 0;
            int findex = AddFile(FileId, Agency, FileInfo.FileStatus.Online);

            // AddFile's result does not say whether it created the file, so a longer array is the
            // signal; only a newly created file gets the sale day as its upload date.
            if (FileInfoArray.Length > filecountbefore)
            {
                FileInfoArray [findex].UploadDate = day;
            }

            int saleindex = -1;

            if (SaleDays [dayindex].Sales == null)
            {
                SaleDays [dayindex].Sales = new SaleInfo [1];
                saleindex = 0;
            }
            else
            {
                if (bReplace == true)
                {
                    for (int i=0; i<SaleDays [dayindex].Sales.Length; i++)
                    {
                        if (SaleDays [dayindex].Sales [i].FileIndex == findex && SaleDays [dayindex].Sales [i].Type == Type)
                        {
                            // Without bMatchSeconds, only a sale whose Second is 0 can be
                            // replaced, so timed sales are never overwritten by an untimed one.
                            if (bMatchSeconds)
                            {
                                if (SaleDays [dayindex].Sales [i].Second == Second)
                                {
                                    saleindex = i;
                                    break;
                                }
                            }
                            else
                            {
                                if (SaleDays [dayindex].Sales [i].Second == 0)
                                {
                                    saleindex = i;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (saleindex == -1)
                {
                    Array.Resize(ref SaleDays [dayindex].Sales, SaleDays [dayindex].Sales.Length+1);
                    saleindex = SaleDays [dayindex].Sales.Length-1;
                }
            }

            SaleDays [dayindex].Sales [saleindex].FileIndex = findex;
            SaleDays [dayindex].Sales [saleindex].TotalPrice = TotalPrice;
            SaleDays [dayindex].Sales [saleindex].Count = Count;
            SaleDays [dayindex].Sales [saleindex].Type = Type;
            SaleDays [dayindex].Sales [saleindex].Currency = Currency;
            SaleDays [dayindex].Sales [saleindex].Second = Second;
            SaleDays [dayindex].Sales [saleindex].Country = 0;
            SaleDays [dayindex].Sales [saleindex].State = 0;
            SaleDays [dayindex].Sales [saleindex].Rights = 0;
            SaleDays [dayindex].Sales [saleindex].ProductType = 0;
        }

        /// <summary>
        /// Spreads a download total evenly from the file's upload date to now, each download
        /// getting the average royalty. For 4 downloads worth 10 and an upload 40 days ago, four
        /// sales of 2.5 land at 0, 10, 20 and 30 days.
        /// </summary>
        public void AddSales(int FileId, AgencyType Agency, SaleInfo.SaleType Type, int TotalDownloads, float TotalRoyalties)
        {
            int findex = AddFile(FileId, Agency, FileInfo.FileStatus.Online);

            if (TotalDownloads > 0)
            {
                float AvgRoyalty = TotalRoyalties / TotalDownloads;

                double uploadmsecs = System.DateTime.Now.Subtract(FileInfoArray [findex].UploadDate).TotalMilliseconds;
                double msecsdiv = uploadmsecs / (TotalDownloads);

                for (int i=0; i<TotalDownloads; i++)
                {
                    DateTime day = FileInfoArray [findex].UploadDate.AddMilliseconds(msecsdiv*i);

                    AddSale(Agency, day, (long)FileId, AvgRoyalty, 1, Type);
                }
            }
        }

        /// <summary>
        /// Creates the day if needed, then sets the flag for the agency.
        /// </summary>
        public void MarkAsCompleteSalesDay(DateTime day, AgencyType Agency, bool bComplete = true)
        {
            bDatabaseChanged = true;
            int dayindex = AddDay(day);
            SaleDays [dayindex].bComplete [(int)Agency] = bComplete;
        }

        /// <summary>
        /// Sets Second on every sale of that type and agency across all days, and needs both
        /// SaleDays and FileInfoArray present.
        /// </summary>
        public void SetSaleSecond(AgencyType Agency, SaleInfo.SaleType Type, int Second)
        {
            if (SaleDays != null)
            {
                if (FileInfoArray != null)
                {
                    for (int i=0; i<SaleDays.Length; i++)
                    {
                        if (SaleDays [i].Sales != null)
                        {
                            for (int n=0; n<SaleDays [i].Sales.Length; n++)
                            {
                                long fileindex = SaleDays [i].Sales [n].FileIndex;
                                if (SaleDays [i].Sales [n].Type == Type && FileInfoArray [fileindex].Agency == Agency)
                                {
                                    SaleDays [i].Sales [n].Second = Second;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches on calendar date only, unlike the exact tick match in FindDay, so entries at any
        /// time of that day are all updated.
        /// </summary>
        public void SetSalesDayValidatedFlag(DateTime day, AgencyType Agency, bool bValidated)
        {
            if (SaleDays != null)
            {
                for (int i=0; i<SaleDays.Length; i++)
                {
                    if (SaleDays [i].Date.Year == day.Year && SaleDays [i].Date.Month == day.Month && SaleDays [i].Date.Day == day.Day)
                    {
                        bDatabaseChanged = true;
                        SaleDays [i].bValidated [(int)Agency] = bValidated;
                    }
                }
            }
        }

        /// <summary>
        /// True when there are no days, or when no day falls in the month, so an empty month counts
        /// as validated; otherwise false at the first unvalidated day.
        /// </summary>
        public bool IsMonthValidated(int Year, int Month, AgencyType Agency)
        {
            if (SaleDays == null)
            {
                return true;
            }

            for (int i=0; i<SaleDays.Length; i++)
            {
                if (SaleDays [i].Date.Year == Year && SaleDays [i].Date.Month == Month)
                {
                    if (SaleDays [i].bValidated [(int)Agency] == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the agency flag on every day of the month; SaleDays must not be null.
        /// </summary>
        public void SetMonthValidatedFlag(int Year, int Month, AgencyType Agency, bool bValidated)
        {
            for (int i=0; i<SaleDays.Length; i++)
            {
                if (SaleDays [i].Date.Year == Year && SaleDays [i].Date.Month == Month)
                {
                    SaleDays [i].bValidated [(int)Agency] = bValidated;
                }
            }
        }

        /// <summary>
        /// Maps each FileId to its array index. The second occurrence of an id overwrites its entry
        /// with -1, and later ones keep it at -1, so ids [5, 7, 5] map 5 to -1 and 7 to 1.
        /// </summary>
        private void RebuildFileIdMap()
        {
            FileIdMap = new Dictionary<long, int>();
            for (int i = 0; i<FileInfoArray.Length; i++)
            {
                if (!FileIdMap.ContainsKey(FileInfoArray[i].FileId))
                {
                    FileIdMap [FileInfoArray[i].FileId] = i;
                }
                else
                {
                    FileIdMap [FileInfoArray[i].FileId] = -1;
                }
            }
            FileIdMapLength = FileInfoArray.Length;
        }

        /// <summary>
        /// Like RebuildFileIdMap, but any AssetNumber of 0 or less always maps to -1, as does a
        /// repeated number. For asset numbers [12, 0, 12], 0 and 12 both end up at -1.
        /// </summary>
        private void RebuildAssetNumberMap()
        {
            AssetNumberMap = new Dictionary<long, int>();
            for (int i = 0; i < FileInfoArray.Length; i++)
            {
                // have to watch for duplicate assetnumber, 0 for those is not in use
                if (FileInfoArray[i].AssetNumber > 0 && !AssetNumberMap.ContainsKey(FileInfoArray[i].AssetNumber))
                {
                    AssetNumberMap[FileInfoArray[i].AssetNumber] = i;
                }
                else
                {
                    AssetNumberMap[FileInfoArray[i].AssetNumber] = -1;
                }
            }
            AssetNumberMapLength = FileInfoArray.Length;
        }
    }
}
