using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace CyteVia
{
    public partial class Database
    {
        public const string DatabaseFileName = "CyteVia.db";

        /// <summary>
        /// The age a file has before any age is known; it never counts as the oldest age.
        /// </summary>
        public const int FileAgeMax = int.MaxValue;

        public static string[] AgencyNames = new string[] { "Shutterstock", "iStock", "Adobe Stock", "Dreamstime", "123RF", "Depositphotos", "Bigstock" };
        public static string[] LicenseNames = new string[] { "Subscription", "On Demand", "Extended", "Referred", "CD/Backup", "MediaStore", "Fotolia", "Shutterstock", "Editorial" };

        /// <summary>
        /// Agency login names bound to the account, filled from the account server's reply.
        /// </summary>
        [XmlIgnore]
        public static Dictionary<AgencyType, string> SiteBoundInfo = new Dictionary<AgencyType, string>();

        public void GetLoginPassword(AgencyType Agency, out string Login, out string Password)
        {
            Login = null;
            Password = "";
            if (LoginInfo != null)
            {
                for (int i = 0; i < LoginInfo.Length; i++)
                {
                    if (LoginInfo[i].Agency == Agency)
                    {
                        Login = LoginInfo[i].Login;
                        try
                        {
                            Password = DecryptBytes(LoginInfo[i].Password);
                        }
                        catch (System.Security.Cryptography.CryptographicException)
                        {
                            // A password stored under another key reads as none, so it is asked
                            // for again.
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The first call creates one login entry per agency, in AgencyType order.
        /// </summary>
        public void SetLoginPassword(AgencyType Agency, string Login, string Password)
        {
            if (LoginInfo == null)
            {
                LoginInfo = new AgencyLoginInfo[AgencyCount];
                for (int i = 0; i < AgencyCount; i++)
                {
                    LoginInfo[i].Agency = (AgencyType)i;
                    LoginInfo[i].UpdateStatus = new AgencyUpdateStatus();
                    LoginInfo[i].bEnableUpdates = true;
                }
            }
            for (int i = 0; i < LoginInfo.Length; i++)
            {
                if (LoginInfo[i].Agency == Agency)
                {
                    LoginInfo[i].Login = Login;
                    LoginInfo[i].Password = EncryptString(Password);
                }
            }
            bDatabaseChanged = true;
        }

        /// <summary>
        /// Adobe Stock prices are held in credits and are converted with the rate of the sale
        /// year; every other agency already reports USD.
        /// </summary>
        public float GetSalePriceUSD(SaleInfo Sale, int Year)
        {
            if (FileInfoArray[Sale.FileIndex].Agency == AgencyType.AdobeStock)
            {
                return Sale.TotalPrice * AdobeStockCreditRate[Year - FirstAdobeStockYear].Rate;
            }
            return Sale.TotalPrice;
        }

        /// <summary>
        /// Returns the position in FileInfoArray, or -1. The id map is rebuilt whenever the array
        /// length changed; ids shared by several files are searched one by one.
        /// </summary>
        public int FindFile(long FileId, AgencyType Agency)
        {
            if (FileInfoArray == null)
            {
                return -1;
            }
            if (FileIdMap == null || FileIdMapLength != FileInfoArray.Length)
            {
                RebuildFileIdMap();
            }
            int index;
            if (!FileIdMap.TryGetValue(FileId, out index))
            {
                return -1;
            }
            if (index >= 0 && FileInfoArray[index].Agency == Agency)
            {
                return index;
            }
            for (int i = 0; i < FileInfoArray.Length; i++)
            {
                if (FileInfoArray[i].FileId == FileId && FileInfoArray[i].Agency == Agency)
                {
                    return i;
                }
            }
            return -1;
        }

        public int GetFileIndexById(long FileId, AgencyType Agency)
        {
            return FindFile(FileId, Agency);
        }

        /// <summary>
        /// Returns the index of the agency's file with this id, appending a new file with the
        /// given status when there is none.
        /// </summary>
        public int AddFile(long FileId, AgencyType Agency, FileInfo.FileStatus Status)
        {
            int index = FindFile(FileId, Agency);
            if (index != -1)
            {
                return index;
            }

            if (FileInfoArray == null)
            {
                FileInfoArray = new FileInfo[1];
            }
            else
            {
                Array.Resize(ref FileInfoArray, FileInfoArray.Length + 1);
            }
            index = FileInfoArray.Length - 1;
            FileInfoArray[index].FileId = FileId;
            FileInfoArray[index].Agency = Agency;
            FileInfoArray[index].Status = Status;
            bDatabaseChanged = true;
            return index;
        }

        public int FindFileset(string Name)
        {
            if (FileSets != null)
            {
                for (int i = 0; i < FileSets.Length; i++)
                {
                    if (FileSets[i].Name == Name)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// FileSetIndex must be a valid index.
        /// </summary>
        public void RemoveFileSet(int FileSetIndex)
        {
            bDatabaseChanged = true;
            FileSet[] NewFileSets = new FileSet[FileSets.Length - 1];

            Array.Copy(FileSets, 0, NewFileSets, 0, FileSetIndex);
            Array.Copy(FileSets, FileSetIndex + 1, NewFileSets, FileSetIndex, FileSets.Length - FileSetIndex - 1);

            FileSets = NewFileSets;
        }

        /// <summary>
        /// Swaps the set with the one before it. Set 0 ("All Files") never moves.
        /// </summary>
        public void MoveFileSetUp(int FileSetIndex)
        {
            if (FileSets != null && FileSetIndex > 1 && FileSetIndex < FileSets.Length)
            {
                bDatabaseChanged = true;
                FileSet Temp = FileSets[FileSetIndex - 1];
                FileSets[FileSetIndex - 1] = FileSets[FileSetIndex];
                FileSets[FileSetIndex] = Temp;
            }
        }

        public void MoveFileSetDown(int FileSetIndex)
        {
            if (FileSets != null && FileSetIndex > 0 && FileSetIndex < FileSets.Length - 1)
            {
                bDatabaseChanged = true;
                FileSet Temp = FileSets[FileSetIndex + 1];
                FileSets[FileSetIndex + 1] = FileSets[FileSetIndex];
                FileSets[FileSetIndex] = Temp;
            }
        }

        /// <summary>
        /// The local file name of the first file in the group that has one; null when none does.
        /// "ZNOTFOUND" counts as none.
        /// </summary>
        public string GetFilename(int FileUniqueIndex)
        {
            if (FileUniqueList[FileUniqueIndex].FilesIds != null)
            {
                foreach (int FileIndex in FileUniqueList[FileUniqueIndex].FilesIds)
                {
                    string Filename = FileInfoArray[FileIndex].Filename;
                    if (Filename != null && Filename.Length > 0 && Filename != "ZNOTFOUND")
                    {
                        return Filename;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Age is whole days from upload to now.
        /// </summary>
        public void UpdateFileAgeCache()
        {
            if (FileInfoArray != null)
            {
                for (int i = 0; i < FileInfoArray.Length; i++)
                {
                    FileInfoArray[i].Age = DateTime.Now.Subtract(FileInfoArray[i].UploadDate).Days;
                }
            }
        }

        /// <summary>
        /// Creates the agency's file when it is new and sets its upload date, status, type and
        /// subtype. A file that belongs to no group gets a group of its own, so it shows in the
        /// portfolio. The address of the thumbnail is not stored: the caller fetches the thumbnail
        /// and passes it to SetThumbnailsImage. Returns the file's index.
        /// </summary>
        public int UpdateUploadDate(long FileId, DateTime UploadDate, string ThumbnailUrl, AgencyType Agency, FileInfo.FileStatus Status, FileInfo.FileType Type, FileInfo.FileSubType SubType)
        {
            int FileIndex = AddFile(FileId, Agency, Status);
            FileInfoArray[FileIndex].UploadDate = UploadDate;
            FileInfoArray[FileIndex].Status = Status;
            FileInfoArray[FileIndex].Type = Type;
            FileInfoArray[FileIndex].SubType = SubType;

            if (FileIdToUniqueIdIndex == null || FileIdToUniqueIdIndex.Length != FileInfoArray.Length)
            {
                UpdateFileIdToUniqueIdIndex();
            }
            if (FileUniqueList == null || FileIdToUniqueIdIndex[FileIndex] < 0)
            {
                int Group = FileUniqueList == null ? 0 : FileUniqueList.Length;
                Array.Resize(ref FileUniqueList, Group + 1);
                FileUniqueList[Group].FilesIds = new int[] { FileIndex };
                FileUniqueList[Group].bOnline = Status == FileInfo.FileStatus.Online || Status == FileInfo.FileStatus.Deleted;
                UpdateFileIdToUniqueIdIndex();
            }
            bDatabaseChanged = true;
            return FileIndex;
        }

        /// <summary>
        /// With bOverrideBudget the set's Budget and HoursSpent are shared equally among its
        /// files. Every file of the set then gets the set's hourly rate: the revenue earned and
        /// still expected, less the budget, per hour spent.
        /// </summary>
        public void UpdateBudgeting(int FileSetIndex)
        {
            int[] Files = FileSets[FileSetIndex].FilesIds;
            if (Files != null && Files.Length > 0)
            {
                SubsetInfo Subset = new SubsetInfo();
                foreach (int Unique in Files)
                {
                    if (FileSets[FileSetIndex].bOverrideBudget)
                    {
                        FileUniqueList[Unique].Budget = FileSets[FileSetIndex].Budget / Files.Length;
                        FileUniqueList[Unique].HoursSpent = FileSets[FileSetIndex].HoursSpent / Files.Length;
                    }
                    Subset.RevenueEstimate += FileUniqueList[Unique].Revenue + EstimateFutureRevenue(Unique);
                    Subset.Budget += FileUniqueList[Unique].Budget;
                    Subset.HoursSpent += FileUniqueList[Unique].HoursSpent;
                    Subset.FileCount++;
                }
                if (Subset.HoursSpent > 0)
                {
                    Subset.HourlyRate = (Subset.RevenueEstimate - Subset.Budget) / Subset.HoursSpent;
                }
                foreach (int Unique in Files)
                {
                    FileUniqueList[Unique].SubsetHourlyRate = Subset.HourlyRate;
                }
            }
            UpdateFileSetRevenueTotals(FileSetIndex);
            bDatabaseChanged = true;
        }

        /// <summary>
        /// RevenueEstimate is the set's monthly revenue and RevenueDecreaseEstimate the drop of
        /// its yearly revenue per year, as Analytics.EstimateMonthlyRevenue gives them. Both are
        /// kept in the set's history and shared among its files by the revenue each has earned
        /// (equally when none has earned any).
        /// </summary>
        public void UpdateRevenueEstimates(int FileSetIndex, float RevenueEstimate, float RevenueDecreaseEstimate)
        {
            FileSetEstimate[] History = FileSets[FileSetIndex].EstimatedRevenueHistory;
            int n = History == null ? 0 : History.Length;
            Array.Resize(ref History, n + 1);
            History[n].Date = DateTime.Now;
            History[n].EstimatedRevenue = RevenueEstimate;
            History[n].EstimatedRevenueDecrease = RevenueDecreaseEstimate;
            FileSets[FileSetIndex].EstimatedRevenueHistory = History;

            int[] Files = FileSets[FileSetIndex].FilesIds;
            if (Files != null && Files.Length > 0)
            {
                float TotalRevenue = 0;
                foreach (int Unique in Files)
                {
                    TotalRevenue += FileUniqueList[Unique].Revenue;
                }
                foreach (int Unique in Files)
                {
                    float Share = TotalRevenue > 0 ? FileUniqueList[Unique].Revenue / TotalRevenue : 1.0f / Files.Length;
                    FileUniqueList[Unique].EstimatedRevenue = RevenueEstimate * Share;
                    FileUniqueList[Unique].EstimatedRevenueDecrease = RevenueDecreaseEstimate * Share;
                    FileUniqueList[Unique].TotalEstimatedRevenue = FileUniqueList[Unique].Revenue + EstimateFutureRevenue(Unique);
                }
            }
            bDatabaseChanged = true;
        }

        /// <summary>
        /// The revenue still to come from the group's monthly estimate and its yearly decrease.
        /// </summary>
        public float EstimateFutureRevenue(int FileUniqueIndex)
        {
            return FutureRevenue(DateTime.Now, FileUniqueList[FileUniqueIndex].EstimatedRevenue, FileUniqueList[FileUniqueIndex].EstimatedRevenueDecrease);
        }

        /// <summary>
        /// The lifetime revenue projected for the group's files, the sum of their
        /// RevenueMultiplier as Analytics.UpdateFileMultipliers sets it.
        /// </summary>
        public float EstimateTotalRevenue(int FileUniqueIndex)
        {
            float Total = 0;
            if (FileUniqueList[FileUniqueIndex].FilesIds != null)
            {
                foreach (int FileIndex in FileUniqueList[FileUniqueIndex].FilesIds)
                {
                    Total += FileInfoArray[FileIndex].RevenueMultiplier;
                }
            }
            return Total;
        }

        public float EstimateFilesetFutureRevenue(int FileSetIndex)
        {
            float Total = 0;
            if (FileSets[FileSetIndex].FilesIds != null)
            {
                foreach (int Unique in FileSets[FileSetIndex].FilesIds)
                {
                    Total += EstimateFutureRevenue(Unique);
                }
            }
            return Total;
        }

        /// <summary>
        /// The revenue the set was expected to bring after Date, by an estimate made that day.
        /// </summary>
        public float EstimateFilesetFutureRevenue(int FileSetIndex, DateTime Date, float EstimatedRevenue, float EstimatedRevenueDecrease)
        {
            return FutureRevenue(Date, EstimatedRevenue, EstimatedRevenueDecrease);
        }

        const int FutureRevenueYears = 10;

        /// <summary>
        /// The monthly revenue runs to the end of From's year; each later year earns the yearly
        /// revenue less one more YearlyDecrease, until that reaches 0 or FutureRevenueYears pass.
        /// For example 10 a month from July 2 with a decrease of 40 gives about 60 + 80 + 40.
        /// </summary>
        static float FutureRevenue(DateTime From, float MonthlyRevenue, float YearlyDecrease)
        {
            if (MonthlyRevenue <= 0)
            {
                return 0;
            }
            double Yearly = MonthlyRevenue * 12.0;
            double Future = Yearly * new DateTime(From.Year + 1, 1, 1).Subtract(From).TotalDays / (DateTime.IsLeapYear(From.Year) ? 366 : 365);
            for (int Year = 0; Year < FutureRevenueYears; Year++)
            {
                Yearly -= YearlyDecrease;
                if (Yearly <= 0)
                {
                    break;
                }
                Future += Yearly;
            }
            return (float)Future;
        }

        /// <summary>
        /// One value per group: the day number of the newest upload among its files of the
        /// agencies the filter lets through, or -1 when it has none, so newer groups rank higher.
        /// </summary>
        public float[] CalculateUploadDateMetric(bool[] AgencyFilter)
        {
            float[] Metrics = new float[FileUniqueList.Length];
            for (int i = 0; i < FileUniqueList.Length; i++)
            {
                Metrics[i] = -1;
                if (FileUniqueList[i].FilesIds != null)
                {
                    foreach (int FileIndex in FileUniqueList[i].FilesIds)
                    {
                        if (AgencyFilter == null || AgencyFilter[(int)FileInfoArray[FileIndex].Agency])
                        {
                            Metrics[i] = Math.Max(Metrics[i], FileInfoArray[FileIndex].UploadDate.Ticks / TimeSpan.TicksPerDay);
                        }
                    }
                }
            }
            return Metrics;
        }

        /// <summary>
        /// The file's thumbnail at the memory cache's size, loaded at once when it is not in memory
        /// yet; a blank one when the file has none, so the caller can always draw it.
        /// </summary>
        public Image GetThumbnail(int FileIndex, int ItemIndex, out long Offset)
        {
            Offset = FileInfoArray[FileIndex].ThumbnailOffset;
            Image Thumbnail = ThumbMemCache != null ? ThumbMemCache.GetThumbnailSync(Offset) : null;
            if (Thumbnail == null)
            {
                int Size = ThumbMemCache != null ? ThumbMemCache.GetThumbnailSize() : 1;
                if (BlankThumbnail == null || BlankThumbnail.Width != Size)
                {
                    BlankThumbnail = new Bitmap(Size, Size);
                    using (Graphics G = Graphics.FromImage(BlankThumbnail))
                    {
                        G.Clear(Color.White);
                    }
                }
                Thumbnail = BlankThumbnail;
            }
            return Thumbnail;
        }

        [XmlIgnore]
        static Bitmap BlankThumbnail;

        /// <summary>
        /// The stored thumbnail at its full size, or null.
        /// </summary>
        public Image GetThumbnailSync(int FileIndex)
        {
            long Offset = FileInfoArray[FileIndex].ThumbnailOffset;
            if (Offset == 0 || ThumbFileCache == null)
            {
                return null;
            }
            try
            {
                return ThumbFileCache.GetThumbnail(Offset);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The thumbnail of the group's first file that has one, or null.
        /// </summary>
        public Image GetThumbnailSyncFileUnique(int FileUniqueIndex)
        {
            if (FileUniqueList[FileUniqueIndex].FilesIds != null)
            {
                foreach (int FileIndex in FileUniqueList[FileUniqueIndex].FilesIds)
                {
                    Image Thumbnail = GetThumbnailSync(FileIndex);
                    if (Thumbnail != null)
                    {
                        return Thumbnail;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Stores the image in the thumbnail file and points the file at it. Nothing changes when
        /// the cache does not write (read-only).
        /// </summary>
        public void SetThumbnailsImage(int FileIndex, Image Img)
        {
            long Offset = ThumbFileCache != null ? ThumbFileCache.AddThumbnail(Img) : 0;
            if (Offset != 0)
            {
                FileInfoArray[FileIndex].ThumbnailOffset = Offset;
                FileInfoArray[FileIndex].GenericThumbnailOffset = 0;
                bDatabaseChanged = true;
            }
        }

        /// <summary>
        /// The 64x64 matching data of the file's thumbnail (GenericThumbnailCache). It is made from
        /// the stored thumbnail on first use, and its offset kept in the file. Null when the file
        /// has no thumbnail.
        /// </summary>
        public byte[] GetGenericThumbnailData(int FileIndex)
        {
            if (GenericThumbCache == null)
            {
                return null;
            }
            long Offset = FileInfoArray[FileIndex].GenericThumbnailOffset;
            if (Offset <= 0)
            {
                Image Thumbnail = GetThumbnailSync(FileIndex);
                if (Thumbnail == null)
                {
                    return null;
                }
                Bitmap Blurred;
                Offset = GenericThumbCache.AddThumbnail(Thumbnail, out Blurred);
                Blurred.Dispose();
                Thumbnail.Dispose();
                FileInfoArray[FileIndex].GenericThumbnailOffset = Offset;
                bDatabaseChanged = true;
            }
            return GenericThumbCache.GetThumbnailData(Offset);
        }
    }
}
