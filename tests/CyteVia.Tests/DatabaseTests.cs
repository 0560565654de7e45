/*
 * Exercises Database, Analytics and BucketList against small data sets from TestDatabase, checking
 * fixed figures or comparing one Database query with another. Most tests build a fresh sample with
 * CreateSample or CreateEmpty in a new folder and change it through Database calls. xUnit makes a
 * new instance for each test and calls Dispose after it, so TestDatabase.Cleanup runs after every
 * test. One test changes the working folder and the thread culture for the whole process, and puts
 * both back in a finally block.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace CyteVia.Tests
{
    /// <summary>
    /// The "App" collection stops these tests from running in parallel with each other or with
    /// other classes in that collection, and the working-folder and culture changes below rely on
    /// that.
    /// </summary>
    [Collection("App")]
    public class DatabaseTests : IDisposable
    {
        public void Dispose()
        {
            TestDatabase.Cleanup();
        }

        static readonly Database.AgencyType SS = Database.AgencyType.Shutterstock;
        static readonly Database.AgencyType DT = Database.AgencyType.Dreamstime;

        /// <summary>
        /// Splitting on single spaces makes not and or reach SearchFiles as separate words.
        /// Distinct and OrderBy turn each result into a sorted set of file indices, so a file
        /// matched twice or found in another order still compares equal.
        /// </summary>
        static int[] Search(Database DB, string Text)
        {
            return DB.SearchFiles(Text.Split(' ')).Distinct().OrderBy(i => i).ToArray();
        }

        /// <summary>
        /// Builds one zeroed row for each sale type, each Slots long, in the shape that the
        /// Accumulate methods fill through their by-type argument; NumSaleTypes gives the number of
        /// rows.
        /// </summary>
        static double[][] ByType(int Slots)
        {
            double[][] RevenueBySaleType = new double[(int)Database.SaleInfo.SaleType.NumSaleTypes][];
            for (int i = 0; i < RevenueBySaleType.Length; i++)
            {
                RevenueBySaleType[i] = new double[Slots];
            }
            return RevenueBySaleType;
        }

        [Fact]
        public void SavedDatabaseLoadsBackWhole()
        {
            string Folder = TestDatabase.NewFolder();
            Database DB = TestDatabase.CreateSample(Folder);
            // The picture's 256-pixel width is checked again after reload through
            // GetThumbnailSync.
            DB.SetThumbnailsImage(0, TestDatabase.Picture(256, 192, Color.Red));
            Assert.Equal(Database.DatabaseSaveResult.Ok, DB.Save(Folder));
            Assert.False(DB.bDatabaseSaveError);
            Assert.False(DB.IsDatabaseChanged());
            DB.DisposeCache();

            string ErrorMsg;
            Database Loaded = Database.Load(Folder, false, out ErrorMsg);
            Assert.Null(ErrorMsg);
            // Initialize and InitializeCache run on the loaded copy before any query below, the
            // thumbnail read at the end included.
            Loaded.Initialize(Folder);
            Loaded.InitializeCache(Folder);

            // Earnings and downloads for both agencies in January and February 2021 must match the
            // saved copy exactly, with no tolerance.
            foreach (Database.AgencyType Agency in new[] { SS, DT })
            {
                for (int Month = 1; Month <= 2; Month++)
                {
                    Assert.Equal(DB.GetMonthlyEarnings(Agency, 2021, Month), Loaded.GetMonthlyEarnings(Agency, 2021, Month));
                    Assert.Equal(DB.GetMonthlyDownloads(Agency, 2021, Month), Loaded.GetMonthlyDownloads(Agency, 2021, Month));
                }
            }
            Assert.Equal(DB.FileSets.Select(s => s.Name), Loaded.FileSets.Select(s => s.Name));
            // After reload FileSets[1] holds only file 0, and group 0 keeps its budget of 10.
            Assert.Equal(new[] { 0 }, Loaded.FileSets[1].FilesIds);
            Assert.Equal(10f, Loaded.FileUniqueList[0].Budget);
            Assert.Equal(DB.FileUniqueList.Select(u => string.Join(",", u.FilesIds)), Loaded.FileUniqueList.Select(u => string.Join(",", u.FilesIds)));
            Assert.Equal(new[] { "beach", "sea" }, Loaded.FileKeywords.Select(k => k.Word));
            Assert.Equal(DB.FileKeywords[1].FileIds, Loaded.FileKeywords[1].FileIds);
            Assert.Equal(DB.FileInfoArray[0].Revenue, Loaded.FileInfoArray[0].Revenue);

            string Login, Password;
            Loaded.GetLoginPassword(DT, out Login, out Password);
            Assert.Equal(new[] { "dtuser", "dtpass" }, new[] { Login, Password });
            Loaded.GetBackendLoginPassword(out Login, out Password);
            Assert.Equal(new[] { "user@mail.example", "backend" }, new[] { Login, Password });
            // FindDay turns the date into an index into SaleDays. The first sale that day stores
            // its country as a string id, which GetString turns back into text.
            Database.SaleInfo Sale = Loaded.SaleDays[Loaded.FindDay(new DateTime(2021, 1, 15))].Sales[0];
            Assert.Equal("Germany", Loaded.GetString(Sale.Country));
            Assert.Equal(256, Loaded.GetThumbnailSync(0).Width);

            // A save that cannot write leaves the file before it.
            Directory.CreateDirectory(Folder + Database.DatabaseFileName + ".tmp");
            Loaded.FileSets[1].Name = "Changed";
            Assert.Equal(Database.DatabaseSaveResult.Unknown, Loaded.Save(Folder));
            Assert.True(Loaded.bDatabaseSaveError);
            Assert.NotNull(Loaded.DatabaseSaveErrorMsg);
            Assert.Equal("Beach", Database.Load(Folder, false, out ErrorMsg).FileSets[1].Name);
            Directory.Delete(Folder + Database.DatabaseFileName + ".tmp");
            Assert.Equal(Database.DatabaseSaveResult.Ok, Loaded.Save(Folder));
            Assert.Equal("Changed", Database.Load(Folder, false, out ErrorMsg).FileSets[1].Name);
            Loaded.DisposeCache();
        }

        [Fact]
        public void DamagedFileIsReportedNotThrown()
        {
            string Folder = TestDatabase.NewFolder();
            string ErrorMsg;
            // An empty folder gives null with a null message, which tells a missing file apart
            // from a damaged one; a damaged file gives null with a message.
            Assert.Null(Database.Load(Folder, false, out ErrorMsg));
            Assert.Null(ErrorMsg);

            Database DB = TestDatabase.CreateSample(Folder);
            DB.Save(Folder);
            DB.DisposeCache();
            string Login, Password;
            DB.LoginInfo[(int)DT].Password = new byte[16];
            DB.GetLoginPassword(DT, out Login, out Password);
            Assert.Equal(new[] { "dtuser", "" }, new[] { Login, Password });
            // The saved bytes are first cut to half their length, then written back at full length
            // with bits flipped.
            byte[] Whole = File.ReadAllBytes(Folder + Database.DatabaseFileName);
            File.WriteAllBytes(Folder + Database.DatabaseFileName, Whole.Take(Whole.Length / 2).ToArray());
            Assert.Null(Database.Load(Folder, false, out ErrorMsg));
            Assert.NotNull(ErrorMsg);

            byte[] Garbage = (byte[])Whole.Clone();
            // Flipping bits in every seventh byte from offset 4 keeps the file's full length, so
            // this case differs from the truncated one only in content.
            for (int i = 4; i < Garbage.Length; i += 7)
            {
                Garbage[i] ^= 0x5A;
            }
            File.WriteAllBytes(Folder + Database.DatabaseFileName, Garbage);
            Assert.Null(Database.Load(Folder, false, out ErrorMsg));
            Assert.NotNull(ErrorMsg);
        }

        [Fact]
        public void AddSaleGivesTheChartFigures()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            Analytics A = new Analytics(DB);
            // Yearly has one slot for each year from 2020 through the current year, so index 1 is
            // 2021. The monthly arrays have 12 slots, with January at index 0.
            double[] Revenue = new double[12], Downloads = new double[12], Yearly = new double[DateTime.Now.Year + 1 - 2020];
            int[] FileCount = new int[12], YearlyCount = new int[Yearly.Length];
            double[] Prev = null;
            double[][] ByMonth = ByType(12), ByYear = ByType(Yearly.Length);
            // Each file goes through monthly revenue, then monthly downloads, then yearly revenue.
            // The two monthly calls share the same FileCount, Prev and ByMonth.
            for (int f = 0; f < DB.FileInfoArray.Length; f++)
            {
                A.AccumulateMontlyStats(false, f, 2021, 2021, ref Revenue, ref FileCount, ref Prev, ref ByMonth, DateTime.Now);
                A.AccumulateMontlyStats(true, f, 2021, 2021, ref Downloads, ref FileCount, ref Prev, ref ByMonth, DateTime.Now);
                A.AccumulateYearlyStats(false, f, ref Yearly, ref YearlyCount, ref ByYear, DateTime.Now);
            }
            for (int Month = 1; Month <= 2; Month++)
            {
                // The accumulated figures must equal both agencies' monthly totals added together.
                // January comes to 3.88, of which SS gives 2.38 (see
                // OneSaleTypeCountsOnlyThatType) and DT 1.5. February comes to 1.5.
                Assert.Equal(DB.GetMonthlyEarnings(SS, 2021, Month) + DB.GetMonthlyEarnings(DT, 2021, Month), Revenue[Month - 1], 4);
                Assert.Equal(DB.GetMonthlyDownloads(SS, 2021, Month) + DB.GetMonthlyDownloads(DT, 2021, Month), Downloads[Month - 1]);
            }
            Assert.Equal(new double[] { 3.88, 1.5 }, Revenue.Take(2).Select(r => Math.Round(r, 4)));
            // For 2021 the yearly slot holds 3.88 + 1.5 = 5.38, and subscription sales come to
            // 0.88 across all years.
            Assert.Equal(5.38, Yearly[1], 4);
            Assert.Equal(0.88, ByYear[(int)Database.SaleInfo.SaleType.Subscription].Sum(), 4);

            int[] Sales = new int[11], Filters = new int[4];
            double[] ByType11 = new double[11], ByCountry = new double[300];
            int Total; double TotalRevenue, LastMonth;
            // With 2 as its first argument, GetSalesStats reports 2 sales worth 2.0 in total, 1.5
            // of them from Germany. ByCountry is indexed by the id that AddString gives for the
            // country name.
            A.GetSalesStats(2, ref Sales, ref ByType11, ref ByCountry, ref Filters, out Total, out TotalRevenue, out LastMonth, null);
            Assert.Equal(2, Total);
            Assert.Equal(2.0, TotalRevenue, 4);
            Assert.Equal(1.5, ByCountry[DB.AddString("Germany")], 4);
        }

        [Fact]
        public void SearchFilesFindsByIdKeywordAndFilter()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            // 1002 finds file 1 and 2001 finds file 0. "#V" finds file 0 but not file 1, which
            // "#Video" finds, so a filter word is not matched as a prefix of a longer one.
            Assert.Equal(new[] { 1 }, Search(DB, "1002"));
            Assert.Equal(new[] { 0 }, Search(DB, "2001"));
            Assert.Equal(new[] { 0 }, Search(DB, "beach"));
            Assert.Equal(new[] { 0, 1 }, Search(DB, "sea"));
            Assert.Equal(new[] { 0 }, Search(DB, "#V"));
            Assert.Equal(new[] { 1 }, Search(DB, "#Video"));
            // Worked through: sea gives {0, 1}, and not #Video removes 1, leaving {0}. Or joins
            // beach {0} with #Video {1}. Two words with no operator between them intersect {0} and
            // {1}, which leaves nothing.
            Assert.Equal(new[] { 0 }, Search(DB, "sea not #Video"));
            Assert.Equal(new[] { 0, 1 }, Search(DB, "beach or #Video"));
            Assert.Empty(Search(DB, "beach #Video"));
        }

        [Fact]
        public void SplitGroupTotalsItsOwnFiles()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            // SplitFiles returns the new group's index. Each group's revenue must then equal only
            // its own file's revenue: file 2 for the new group and file 0 for group 0.
            int NewGroup = DB.SplitFiles(0, new[] { 2 });
            Assert.Equal(DB.FileInfoArray[2].Revenue, DB.FileUniqueList[NewGroup].Revenue);
            Assert.Equal(DB.FileInfoArray[0].Revenue, DB.FileUniqueList[0].Revenue);
        }

        [Fact]
        public void LeadingNotOrOrAppliesToTheFirstWordOnly()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            // A leading not inverts only the first word. "not sea" keeps file 2, the only match
            // outside {0, 1}. "not beach sea" intersects every file but 0 with {0, 1}, giving {1}.
            // A leading or adds nothing, so "or beach sea" acts as beach and sea, giving {0}.
            Assert.Equal(new[] { 2 }, Search(DB, "not sea"));
            Assert.Equal(new[] { 1 }, Search(DB, "not beach sea"));
            Assert.Equal(new[] { 0 }, Search(DB, "or beach sea"));
        }

        [Fact]
        public void PreviousYearMonthUsesItsOwnWeight()
        {
            Database DB = TestDatabase.CreateEmpty(TestDatabase.NewFolder());
            // Two SS sales in November and December 2020. The groups and sets are then cut to one
            // group and one extra set, each holding file 0, before CreateSaleDaysByFileIndex
            // rebuilds the sale days for each file.
            DB.AddSale(SS, new DateTime(2020, 11, 10), 5L, 1.0f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.AddSale(SS, new DateTime(2020, 12, 10), 5L, 5.0f, 1, Database.SaleInfo.SaleType.OnDemand);
            Array.Resize(ref DB.FileUniqueList, 1);
            DB.FileUniqueList[0].FilesIds = new[] { 0 };
            Array.Resize(ref DB.FileSets, 2);
            DB.FileSets[1].FilesIds = new[] { 0 };
            DB.CreateSaleDaysByFileIndex();
            float Decrease;
            float Monthly = new Analytics(DB).EstimateMonthlyRevenue(new DateTime(2021, 2, 15), 1, out Decrease);
            // The expected February 2021 figure rests on the December sale alone: 5.0 divided by
            // MonthWeights[11], December's weight, times 1.074. The November sale of 1.0 does not
            // enter it.
            Assert.Equal(5.0 / DB.MonthWeights[11] * 1.074, Monthly, 3);
        }

        [Fact]
        public void OneSaleTypeCountsOnlyThatType()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            // Passing a sale type keeps only that type: of SS's January total of 2.38, one
            // subscription download brings 0.38.
            Assert.Equal(0.38f, DB.GetMonthlyEarnings(SS, 2021, 1, Database.SaleInfo.SaleType.Subscription));
            Assert.Equal(1, DB.GetMonthlyDownloads(SS, 2021, 1, Database.SaleInfo.SaleType.Subscription));
            Assert.Equal(2.38, DB.GetMonthlyEarnings(SS, 2021, 1), 4);
        }

        [Fact]
        public void SearchesFindGroupZero()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            // One release is linked to file 0, with -1 beside it in Releases. The name part after
            // release=, the gender, an age range around 30 and hasfilename for the set path must
            // each find file 0.
            DB.ReleaseList = new[] { new Database.ReleaseInfo { Name = "Ann Smith", Gender = "Female", Age = 30 } };
            DB.FileInfoArray[0].Releases = new[] { -1, 0 };
            DB.FileInfoArray[0].Filename = "/photos/2020/beach.jpg";
            Assert.Equal(new[] { 0 }, Search(DB, "release=ann"));
            Assert.Equal(new[] { 0 }, Search(DB, "gender=female"));
            Assert.Equal(new[] { 0 }, Search(DB, "age=25-35"));
            Assert.Equal(new[] { 0 }, Search(DB, "hasfilename"));
        }

        [Fact]
        public void RevenueTotalsCanBeRecomputed()
        {
            Database DB = TestDatabase.CreateEmpty(TestDatabase.NewFolder());
            DB.AddSale(SS, new DateTime(2021, 1, 1), 7L, 1.0f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.AddSale(SS, new DateTime(2021, 1, 10), 7L, 2.0f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.UpdateRevenueTotals();
            DB.UpdateRevenueTotals();
            // Running the recompute twice still gives 3.0, the sum of the 1.0 and 2.0 sales, so
            // totals are set rather than added to. Both sales also count toward the first 90 days.
            Assert.Equal(3.0f, DB.FileInfoArray[0].Revenue);
            Assert.Equal(3.0f, DB.FileInfoArray[0].RevenueFirst90Days);
        }

        [Fact]
        public void KeywordCleanupKeepsEachFilesKeywordOrderAndSales()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            // The first entry is dropped, "Sky," and "sky" become one "Sky", and "sea" stays. File
            // 0's order sea, first entry, sky, "Sky," shrinks to sea, Sky. Its sale on "sky"
            // (index 3) moves to the merged keyword's index 0, and its sale on the dropped entry
            // gets -1.
            DB.FileKeywords = new[] { new Database.Keyword { Word = "Fotolia #12" }, new Database.Keyword { Word = "Sky," }, new Database.Keyword { Word = "sea" }, new Database.Keyword { Word = "sky" } };
            DB.FileInfoArray[0].KeywordsOrder = new[] { 2, 0, 3, 1 };
            DB.FileInfoArray[0].KeywordSales = new[] { new Database.FileKeywordSaleInfo { KeywordIndex = 3 }, new Database.FileKeywordSaleInfo { KeywordIndex = 0 } };
            DB.CleanupKeywords();
            Assert.Equal(new[] { "sea", "Sky" }, DB.FileInfoArray[0].KeywordsOrder.Select(k => DB.FileKeywords[k].Word));
            Assert.Equal(new[] { 0, -1 }, DB.FileInfoArray[0].KeywordSales.Select(k => k.KeywordIndex));
        }

        [Fact]
        public void YearlyStatsLeaveOutSalesBeforeTheOldestUpload()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            // A 2019 sale of 4.0 is added before the oldest upload, yet file 0's yearly totals
            // must still come to 1.38.
            DB.AddSale(SS, new DateTime(2019, 5, 1), 1001L, 4.0f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.CreateSaleDaysByFileIndex();
            double[] Yearly = new double[DateTime.Now.Year + 1 - 2020];
            int[] FileCount = new int[Yearly.Length];
            double[][] ByYear = ByType(Yearly.Length);
            new Analytics(DB).AccumulateYearlyStats(false, 0, ref Yearly, ref FileCount, ref ByYear, DateTime.Now);
            Assert.Equal(1.38, Yearly.Sum(), 4);
        }

        [Fact]
        public void SearchResultsHoldEveryMatch()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            DB.ReleaseList = new[] { new Database.ReleaseInfo { Name = "Ann A" }, new Database.ReleaseInfo { Name = "Ann B" }, new Database.ReleaseInfo { Name = "Ann C" },
                new Database.ReleaseInfo { Name = "Ann D" }, new Database.ReleaseInfo { Name = "Ann E" } };
            DB.FileInfoArray[1].Releases = new[] { 0, 1, 2, 3, 4 };
            // Counts the raw result, not distinct files: five releases matching "ann" on file 1
            // give five entries.
            Assert.Equal(5, DB.SearchFilesBySingleKeyword("release=ann").Length);

            DB.bSearchTitles = true;
            for (int f = 0; f < DB.FileInfoArray.Length; f++)
            {
                DB.AddKeyword(f, "sky");
                DB.FileInfoArray[f].Title = "Sky";
            }
            DB.StartFetchingStats();
            // With bSearchTitles set, every file matches "sky" through both its keyword and its
            // title, and the raw result holds all 8 matches.
            Assert.Equal(8, DB.SearchFilesBySingleKeyword("sky").Length);
        }

        [Fact]
        public void ClearDuplicateSalesKeepsOtherAgenciesAndTypes()
        {
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            // This local DT is a sale, and it hides the static agency field DT for the rest of the
            // method. Only the second SS on-demand sale is removed: the repeated DT sales and the
            // repeated SS subscription sales stay, because they differ in agency or type.
            Database.SaleInfo DT = new Database.SaleInfo { FileIndex = 2, TotalPrice = 1.5f, Count = 1, Type = Database.SaleInfo.SaleType.OnDemand };
            Database.SaleInfo SSSub = new Database.SaleInfo { FileIndex = 0, TotalPrice = 0.38f, Count = 1, Type = Database.SaleInfo.SaleType.Subscription };
            Database.SaleInfo SSOnDemand = new Database.SaleInfo { FileIndex = 0, TotalPrice = 1.0f, Count = 1, Type = Database.SaleInfo.SaleType.OnDemand };
            DB.SaleDays = new[] { new Database.SaleDayInfo { Date = new DateTime(2021, 1, 15), Sales = new[] { DT, SSOnDemand, DT, SSSub, SSOnDemand, SSSub } } };
            DB.ClearDuplicateSales(SS, Database.SaleInfo.SaleType.OnDemand);
            Assert.Equal(new[] { DT, SSOnDemand, DT, SSSub, SSSub }, DB.SaleDays[0].Sales);
        }

        [Fact]
        public void ForecastFilesFeedTheFileMultipliers()
        {
            // The forecast files go to d:\ as the code names it: a "d:" folder in the working
            // folder (MONO_IOMAP), written under a culture with a decimal comma.
            string OldFolder = Environment.CurrentDirectory;
            // The old folder and culture are kept so that finally can restore them for later tests
            // in the collection.
            System.Globalization.CultureInfo OldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            Database DB = TestDatabase.CreateSample(TestDatabase.NewFolder());
            Environment.CurrentDirectory = TestDatabase.NewFolder();
            Directory.CreateDirectory("d:");
            try
            {
                // Under de-DE the decimal separator is a comma, so a number written in the current
                // culture would add extra comma-separated parts.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                // 7000 days old (a whole number of weeks) with a sale today, and a Bigstock file
                // with sales in the years the day-of-year curve reads.
                TestDatabase.AddFile(DB, 5001, SS, DateTime.Today.AddDays(-7000), Database.FileInfo.FileType.Photo, 100, 100);
                DB.AddSale(SS, DateTime.Today, 5001L, 1.0f, 1, Database.SaleInfo.SaleType.OnDemand);
                TestDatabase.AddFile(DB, 6001, Database.AgencyType.Bigstock, new DateTime(2011, 1, 1), Database.FileInfo.FileType.Photo, 100, 100);
                DB.AddSale(Database.AgencyType.Bigstock, new DateTime(2011, 1, 5), 6001L, 2.0f, 1, Database.SaleInfo.SaleType.OnDemand);
                DB.AddSale(Database.AgencyType.Bigstock, new DateTime(2011, 1, 7), 6001L, 1.0f, 1, Database.SaleInfo.SaleType.OnDemand);
                DB.UpdateOldestFileUploadDate();
                DB.CreateSaleDaysByFileIndex();
                DB.UpdateDailyDynamics();
                DB.UpdateDayOfWeekStats();
                DB.UpdateDayOfYearStats();
                new Analytics(DB).UpdateFileMultipliers();
                Assert.All(File.ReadAllLines(@"d:\DailyDynamics.csv"), l => Assert.Equal(7, l.Split(',').Length));
                Assert.DoesNotContain(File.ReadAllLines(@"d:\DayOfYearStats.csv"), l => double.IsNaN(Convert.ToDouble(l)));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = OldCulture;
                Environment.CurrentDirectory = OldFolder;
            }
        }

        [Fact]
        public void SalesOnTheUploadDayFillTheFirstBucket()
        {
            BucketList Buckets = new BucketList();
            Buckets.CreateDailyBuckets(0);
            // The 5.0 sale must show in Buckets[0] once UpdateTotals has summed the buckets.
            Buckets.AddSale(0, 1, 5.0, 0);
            Buckets.UpdateTotals();
            Assert.Equal(5.0, Buckets.Buckets[0].Revenue);
        }
    }
}
