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

        public DatabaseSaveResult Save(string FolderPath)
        {
            throw new NotImplementedException("issue 4");
        }

        public static Database Load(string FolderPath, bool bInReadOnly, out string ErrorMsg)
        {
            throw new NotImplementedException("issue 4");
        }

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
                        Password = DecryptBytes(LoginInfo[i].Password);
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

        public int UpdateUploadDate(long FileId, DateTime UploadDate, string Filename, AgencyType Agency, FileInfo.FileStatus Status, FileInfo.FileType Type, FileInfo.FileSubType SubType)
        {
            throw new NotImplementedException("issue 4");
        }

        public void UpdateBudgeting(int FileSetIndex)
        {
            throw new NotImplementedException("issue 4");
        }

        public void UpdateRevenueEstimates(int FileSetIndex, float RevenueEstimate, float RevenueDecreaseEstimate)
        {
            throw new NotImplementedException("issue 4");
        }

        public float EstimateFutureRevenue(int FileUniqueIndex)
        {
            throw new NotImplementedException("issue 4");
        }

        public float EstimateTotalRevenue(int FileUniqueIndex)
        {
            throw new NotImplementedException("issue 4");
        }

        public float EstimateFilesetFutureRevenue(int FileSetIndex)
        {
            throw new NotImplementedException("issue 4");
        }

        public float EstimateFilesetFutureRevenue(int FileSetIndex, DateTime Date, float EstimatedRevenue, float EstimatedRevenueDecrease)
        {
            throw new NotImplementedException("issue 4");
        }

        public float[] CalculateUploadDateMetric(bool[] AgencyFilter)
        {
            throw new NotImplementedException("issue 4");
        }

        public Image GetThumbnail(int FileIndex, int ItemIndex, out long Offset)
        {
            throw new NotImplementedException("issue 4");
        }

        public Image GetThumbnailSync(int FileIndex)
        {
            throw new NotImplementedException("issue 4");
        }

        public Image GetThumbnailSyncFileUnique(int FileUniqueIndex)
        {
            throw new NotImplementedException("issue 4");
        }

        public void SetThumbnailsImage(int FileIndex, Image Img)
        {
            throw new NotImplementedException("issue 4");
        }

        public byte[] GetGenericThumbnailData(int FileIndex)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
