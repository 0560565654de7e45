/*
 * Checks start-up loading and the portfolio list against a new database folder for each test.
 * xUnit makes a new instance for every test, so each one gets its own folder from the constructor,
 * and Dispose cleans it up. MakePortfolio builds four single-copy files in memory. Show runs
 * Logic.DisplayPortfolio into a virtual ListView that is never shown, checks that the list size
 * and the item cache agree with Logic.FileArray, and returns the file-unique indexes in the order
 * they are listed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CyteVia.Tests
{
    /// <summary>
    /// Start-up loading and the portfolio list (jobs 1 and 8), on a database folder in a temp
    /// folder that the DatabaseFolder registry value points at for the time of each test.
    /// </summary>
    [Collection("App")]
    public class LogicTests : IDisposable
    {
        /// <summary>
        /// Made per instance, so no two tests in the class share a database folder.
        /// </summary>
        readonly string Folder = TestDatabase.NewFolder();
        LoadingForm Loading;

        public LogicTests()
        {
            TestDatabase.SetDatabaseFolder(Folder);
        }

        public void Dispose()
        {
            TestDatabase.Cleanup();
        }

        [Fact]
        public void LoadingAnEmptyFolderMakesADatabaseAndFindsNoLogin()
        {
            Assert.Equal(Folder, Logic.GetFolderPath());

            Loading = new LoadingForm();
            Loading.DoLoad(false);

            Assert.False(Loading.bUpdateInstallation);
            Assert.NotNull(Loading.analytics);
            Assert.Equal("All Files", Loading.logic.DB.FileSets[0].Name);
            Assert.Equal(AutoLoginResult.NoLoginInfo, Loading.LoginResult);
        }

        [Fact]
        public void LoadingWithAStoredAccountLoginIsRefused()
        {
            Database DB = new Database(false);
            DB.Initialize(Folder);
            DB.SetBackendLoginPassword("user@mail.example", "secret");
            DB.Save(Folder);

            Loading = new LoadingForm();
            Loading.DoLoad(false);

            // Either answer passes because the outcome depends on whether the account server can
            // be reached from the test machine; neither one is a successful login.
            Assert.Contains(Loading.LoginResult, new[] { AutoLoginResult.InvalidLoginPassword, AutoLoginResult.ServerIsNotResponding });
        }

        /// <summary>
        /// Four files, one copy each: (agency, id, type, upload day = first sale day, revenue).
        /// </summary>
        static Database MakePortfolio()
        {
            Database DB = new Database(false);
            DB.Initialize(Path.GetTempPath());
            AddFile(DB, Database.AgencyType.Shutterstock, 101, Database.FileInfo.FileType.Photo, new DateTime(2020, 1, 10), 5);
            AddFile(DB, Database.AgencyType.iStockphoto, 102, Database.FileInfo.FileType.Video, new DateTime(2021, 3, 5), 20);
            AddFile(DB, Database.AgencyType.Shutterstock, 103, Database.FileInfo.FileType.Photo, new DateTime(2022, 6, 1), 1);
            AddFile(DB, Database.AgencyType.Dreamstime, 104, Database.FileInfo.FileType.Photo, new DateTime(2019, 2, 2), 12);
            DB.UpdateRevenueTotals();
            // One unique entry per file, with entry i holding file i, so the unique indexes
            // asserted below are file indexes 0 to 3 in the order AddFile was called.
            DB.FileUniqueList = Enumerable.Range(0, 4).Select(i => new Database.FileUnique { FilesIds = new[] { i } }).ToArray();
            DB.UpdateFileUniqueOnlineStatus();
            return DB;
        }

        static void AddFile(Database DB, Database.AgencyType Agency, int FileId, Database.FileInfo.FileType Type, DateTime Day, float Revenue)
        {
            DB.AddSale(Agency, Day, FileId, Revenue, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.UpdateFileType(Agency, FileId, Type);
        }

        static int[] Show(Logic logic, int Limit, PortfolioSortMode SortMode, bool[] TypeFilter, bool[] AgencyFilter)
        {
            ListView List = new ListView { VirtualMode = true };
            // Only the limit, the sort mode and the two filters vary between calls; the other
            // arguments stay the same.
            logic.DisplayPortfolio(Limit, List, SortMode, 96, new[] { -1, 3, 2, 1, 0 }, null, 0, 0, null, false, TypeFilter, AgencyFilter, new int[4], "");
            Assert.Equal(List.VirtualListSize, logic.ListItemCache.Length);
            // Row i of the list must tag the same unique entry as FileArray[i], so the order
            // returned is also the order shown.
            Assert.Equal(logic.FileArray.Select(f => f.FileUniqueIndex), logic.ListItemCache.Select(i => (int)i.Tag));
            return logic.FileArray.Select(f => f.FileUniqueIndex).ToArray();
        }

        static bool[] All()
        {
            // Seven flags, used here as both the type filter and the agency filter; all true lets
            // every file through.
            return Enumerable.Repeat(true, 7).ToArray();
        }

        [Fact]
        public void PortfolioFiltersByTypeAndAgencyAndSortsByRevenueAndUploadDate()
        {
            Logic logic = new Logic { DB = MakePortfolio() };

            // By revenue, highest first: 20 (file 1), 12 (3), 5 (0), 1 (2). By upload date, newest
            // first: 2022 (2), 2021 (1), 2020 (0), 2019 (3).
            Assert.Equal(new[] { 1, 3, 0, 2 }, Show(logic, 500, PortfolioSortMode.SortByRevenue, All(), All()));
            Assert.Equal(new[] { 2, 1, 0, 3 }, Show(logic, 500, PortfolioSortMode.SortByUploadDate, All(), All()));

            bool[] PhotosOnly = new bool[7];
            PhotosOnly[(int)Database.FileInfo.FileType.Photo] = true;
            // The video, file 1, drops out, and the photos keep their revenue order.
            Assert.Equal(new[] { 3, 0, 2 }, Show(logic, 500, PortfolioSortMode.SortByRevenue, PhotosOnly, All()));

            bool[] ShutterstockOnly = new bool[7];
            ShutterstockOnly[(int)Database.AgencyType.Shutterstock] = true;
            // Files 0 and 2 are the two Shutterstock files, listed newest first.
            Assert.Equal(new[] { 2, 0 }, Show(logic, 500, PortfolioSortMode.SortByUploadDate, All(), ShutterstockOnly));
        }

        [Fact]
        public void PortfolioKeepsToTheAccountFileLimit()
        {
            Logic logic = new Logic { DB = MakePortfolio() };
            float[] Metrics = logic.DB.CalculateUploadDateMetric(All());
            // The two entries with the highest upload-date metric, sorted ascending so the
            // comparison ignores display order. The limit keeps files by this metric and not by
            // the revenue sort: by revenue alone the first two would be 1 and 3.
            int[] Allowed = Enumerable.Range(0, 4).OrderByDescending(u => Metrics[u]).Take(2).OrderBy(u => u).ToArray();

            int[] Shown = Show(logic, 2, PortfolioSortMode.SortByRevenue, All(), All());

            Assert.Equal(Allowed, Shown.OrderBy(u => u).ToArray());
        }
    }
}
