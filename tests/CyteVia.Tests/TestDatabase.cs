/*
 * Builds throwaway databases for tests. NewFolder makes a uniquely named temp folder and records
 * it, and SetDatabaseFolder points the registry setting the program reads at such a folder.
 * CreateEmpty and CreateSample then fill a Database there through its own methods. All state is in
 * static fields shared by every test in the process, so Cleanup must run after each test to close
 * the caches, restore or remove the registry value and delete every recorded folder. Picture
 * supplies solid-colour bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace CyteVia.Tests
{
    /// <summary>
    /// Test databases in their own temp folder, built with the program's own methods. The caches
    /// are static, so a new database first closes those of the one before.
    /// </summary>
    public static class TestDatabase
    {
        /// <summary>
        /// Every folder made by NewFolder. Cleanup deletes them recursively and then clears the
        /// list, so a folder not made here is never removed.
        /// </summary>
        static List<string> Folders = new List<string>();
        /// <summary>
        /// Set by the first SetDatabaseFolder call, so later calls keep the value saved before any
        /// test changed it. OldDatabaseFolder stays null when that value was absent.
        /// </summary>
        static bool bDatabaseFolderSet;
        static object OldDatabaseFolder;

        public static string NewFolder()
        {
            // The GUID in "N" form is 32 hex digits with no dashes, so repeated runs never share a
            // folder. The trailing separator lets a file name be appended directly.
            string Folder = Path.Combine(Path.GetTempPath(), "CyteViaTest" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Folder);
            Folders.Add(Folder);
            return Folder;
        }

        /// <summary>
        /// Points the DatabaseFolder registry value, which Logic.GetFolderPath reads, at Folder until
        /// Cleanup.
        /// </summary>
        public static void SetDatabaseFolder(string Folder)
        {
            if (!bDatabaseFolderSet)
                OldDatabaseFolder = Registry.GetValue(Logic.GetRegistryKeyName(), "DatabaseFolder", null);
            bDatabaseFolderSet = true;
            Registry.SetValue(Logic.GetRegistryKeyName(), "DatabaseFolder", Folder);
        }

        /// <summary>
        /// Closes the caches, puts the DatabaseFolder registry value back and deletes every folder
        /// made so far.
        /// </summary>
        public static void Cleanup()
        {
            // A throwaway Database is enough to reach the static caches, and closing them first
            // happens before their folders are deleted below.
            new Database(false).DisposeCache();
            if (bDatabaseFolderSet)
            {
                if (OldDatabaseFolder != null)
                    Registry.SetValue(Logic.GetRegistryKeyName(), "DatabaseFolder", OldDatabaseFolder);
                else
                    using (RegistryKey Key = Registry.CurrentUser.OpenSubKey("Software\\CyteVia", true))
                        Key?.DeleteValue("DatabaseFolder", false);
                bDatabaseFolderSet = false;
            }
            foreach (string Folder in Folders)
            {
                // If a delete throws, the list is not cleared, so the folders stay recorded.
                Directory.Delete(Folder, true);
            }
            Folders.Clear();
        }

        public static Database CreateEmpty(string Folder)
        {
            Database DB = new Database(false);
            // Closes the caches left by an earlier database before Initialize and InitializeCache
            // prepare the new folder.
            DB.DisposeCache();
            DB.Initialize(Folder);
            DB.InitializeCache(Folder);
            return DB;
        }

        /// <summary>
        /// Groups: 0 = Shutterstock 1001 joined with Dreamstime 2001 (keywords beach and sea),
        /// 1 = Shutterstock video 1002 (keyword sea), 2 = Shutterstock 1003. Sales in January and
        /// February 2021 at both agencies; set 1 "Beach" holds group 0; logins for both agencies.
        /// </summary>
        public static Database CreateSample(string Folder)
        {
            Database DB = CreateEmpty(Folder);
            DB.SetBackendLoginPassword("user@mail.example", "backend");
            DB.SetLoginPassword(Database.AgencyType.Shutterstock, "ssuser", "sspass");
            DB.SetLoginPassword(Database.AgencyType.Dreamstime, "dtuser", "dtpass");

            int f0 = AddFile(DB, 1001, Database.AgencyType.Shutterstock, new DateTime(2020, 6, 1), Database.FileInfo.FileType.Photo, 6000, 4000);
            int f1 = AddFile(DB, 1002, Database.AgencyType.Shutterstock, new DateTime(2020, 7, 1), Database.FileInfo.FileType.Video, 1920, 1080);
            int f2 = AddFile(DB, 2001, Database.AgencyType.Dreamstime, new DateTime(2020, 6, 5), Database.FileInfo.FileType.Photo, 4000, 6000);
            AddFile(DB, 1003, Database.AgencyType.Shutterstock, new DateTime(2020, 8, 1), Database.FileInfo.FileType.Photo, 3000, 3000);
            // The literal indexes 0 and 2 stand for f0 and f2. That holds only while an empty
            // database hands out file indexes 0, 1, 2 in the order files are added.
            DB.JoinFiles(new int[] { 0, 2 });

            DB.AddSale(Database.AgencyType.Shutterstock, new DateTime(2021, 1, 10), 1001L, 0.38f, 1, Database.SaleInfo.SaleType.Subscription);
            DB.AddSale(Database.AgencyType.Shutterstock, new DateTime(2021, 1, 20), 1002L, 2.0f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.AddSale(Database.AgencyType.Shutterstock, new DateTime(2021, 2, 3), 1001L, 1.0f, 2, Database.SaleInfo.SaleType.OnDemand);
            DB.AddSale(Database.AgencyType.Dreamstime, new DateTime(2021, 1, 15), f2, 1.5f, 1, Database.SaleInfo.SaleType.OnDemand, Database.CurrencyType.CurrencyUSD, "Germany", "", "", "", 0);
            DB.AddSale(Database.AgencyType.Dreamstime, new DateTime(2021, 2, 15), 2001L, 0.5f, 1, Database.SaleInfo.SaleType.Subscription);

            DB.AddKeyword(f0, "beach");
            DB.AddKeyword(f0, "sea");
            DB.AddKeyword(f1, "sea");
            DB.AddKeyword(f2, "beach");

            // Appends one set after any existing ones. Its index is what UpdateBudgeting receives.
            int Set = DB.FileSets.Length;
            Array.Resize(ref DB.FileSets, Set + 1);
            DB.FileSets[Set].Name = "Beach";
            // Holds the group index 0 (the joined pair), not a file ID.
            DB.FileSets[Set].FilesIds = new int[] { 0 };
            DB.FileSets[Set].bOverrideBudget = true;
            DB.FileSets[Set].Budget = 10;
            DB.FileSets[Set].HoursSpent = 2;
            DB.UpdateBudgeting(Set);

            // These rebuild steps run after every file, sale, keyword and set above is added, so
            // they see the complete sample.
            DB.UpdateOldestFileUploadDate();
            DB.CreateSaleDaysByFileIndex();
            DB.UpdateFileIdToUniqueIdIndex();
            DB.UpdateRevenueTotals();
            return DB;
        }

        public static int AddFile(Database DB, long FileId, Database.AgencyType Agency, DateTime UploadDate, Database.FileInfo.FileType Type, int Width, int Height)
        {
            // UpdateUploadDate gives the index into FileInfoArray for FileId. The size is then
            // written into that entry, because the call takes no size.
            int FileIndex = DB.UpdateUploadDate(FileId, UploadDate, null, Agency, Database.FileInfo.FileStatus.Online, Type, Database.FileInfo.FileSubType.General);
            DB.FileInfoArray[FileIndex].FileWidth = Width;
            DB.FileInfoArray[FileIndex].FileHeight = Height;
            return FileIndex;
        }

        public static Bitmap Picture(int Width, int Height, Color Fill)
        {
            Bitmap Picture = new Bitmap(Width, Height);
            // Only the Graphics is disposed. The Bitmap is returned undisposed, so the caller owns
            // it.
            using (Graphics G = Graphics.FromImage(Picture))
            {
                G.Clear(Fill);
            }
            return Picture;
        }
    }
}
