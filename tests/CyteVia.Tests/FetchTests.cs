/*
 * Runs AgencyAPI.FetchStats against a local AgencyServer that serves per-agency text files written
 * into the temp folder, then checks the files, sales, keyword figures and totals that land in a
 * fresh Database. The constructor writes the sites, starts the server on a free port, points the
 * static AgencyAPI.AgencyUrls at it and stores two logins. Dispose stops the server and copies the
 * saved URLs back, so later tests see the original addresses. Fetch wraps one FetchStats call and
 * returns the logged messages, so an empty string means nothing was reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using CyteVia;
using CyteVia.Stubs;
using Xunit;
using static CyteVia.Database;

namespace CyteVia.Tests
{
    /// <summary>
    /// Job 6 (fetch statistics) and the owner tools 34/35, against the agency stand-in started on a
    /// free port with data written here for Shutterstock and Dreamstime (and iStock and Adobe Stock where a test asks).
    /// </summary>
    [Collection("App")]
    public class FetchTests : IDisposable
    {
        readonly string Folder = TestDatabase.NewFolder();
        /// <summary>
        /// Cloned before the constructor changes the static array, so Dispose can copy the original
        /// entries back.
        /// </summary>
        readonly string[] OldUrls = (string[])AgencyAPI.AgencyUrls.Clone();
        /// <summary>
        /// Date only, so the days written by Sale match the sale days the database stores.
        /// </summary>
        readonly DateTime Today = DateTime.Now.Date;
        readonly AgencyServer Server;
        readonly Database DB = new Database(false);

        public FetchTests()
        {
            TestDatabase.SetDatabaseFolder(Folder);
            // Shutterstock sales total 0.50 + 2.85 + 0.25 + 2.85 = 6.45, and the Dreamstime sales
            // below total 1.35 + 4.05 = 5.40. The extra tab field on the first Dreamstime sale
            // names the keyword it sold under.
            WriteAgency("shutterstock", "ss-pass", new[] { "1653108961\t\tPhoto\tRed apple\tAn apple on a table\tapple,fruit,red", "26745478\t\tVideo\tWaves\tWaves on a beach\twaves,sea" },
                Sale(-9, 1653108961, 2, 0.50f, "Subscription"), Sale(-9, 26745478, 1, 2.85f, "OnDemand"), Sale(-4, 1653108961, 1, 0.25f, "Subscription"), Sale(-1, 26745478, 1, 2.85f, "OnDemand"));
            WriteAgency("dreamstime", "dt-pass", new[] { "180112233\t2021-03-14\tPhoto\tMountain lake\tA lake at dawn\tlake,mountain,dawn", "180112240\t2021-03-15\tPhoto\tCoffee cup\tCoffee and laptop\tcoffee,cup" },
                Sale(-7, 180112233, 1, 1.35f, "OnDemand") + "\tdawn", Sale(-3, 180112240, 3, 4.05f, "OnDemand"));

            int Port = FreePort();
            Server = AgencyServer.Start(Port, Folder + "sites");
            AgencyAPI.AgencyUrls[(int)AgencyType.Shutterstock] = "http://127.0.0.1:" + Port + "/shutterstock/";
            AgencyAPI.AgencyUrls[(int)AgencyType.iStockphoto] = "http://127.0.0.1:" + Port + "/istockphoto/";
            AgencyAPI.AgencyUrls[(int)AgencyType.Dreamstime] = "http://127.0.0.1:" + Port + "/dreamstime/";
            AgencyAPI.AgencyUrls[(int)AgencyType.AdobeStock] = "http://127.0.0.1:" + Port + "/adobestock/";
            // Bigstock gets a second free port on which nothing listens, so fetching it fails;
            // WrongPasswordOrSilentSite relies on that.
            AgencyAPI.AgencyUrls[(int)AgencyType.Bigstock] = "http://127.0.0.1:" + FreePort() + "/bigstock/";

            DB.Initialize(Folder);
            DB.InitializeCache(Folder);
            // Only these two agencies start with logins; tests add a login wherever they want
            // another agency fetched.
            DB.SetLoginPassword(AgencyType.Shutterstock, "contributor@mail.example", "ss-pass");
            DB.SetLoginPassword(AgencyType.Dreamstime, "contributor", "dt-pass");
        }

        public void Dispose()
        {
            Server.Stop();
            OldUrls.CopyTo(AgencyAPI.AgencyUrls, 0);
            TestDatabase.Cleanup();
        }

        static int FreePort()
        {
            // Port 0 lets the system choose a free port. The listener is stopped right away so the
            // server can bind that port.
            TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            int Port = ((IPEndPoint)Listener.LocalEndpoint).Port;
            Listener.Stop();
            return Port;
        }

        string Sale(int DaysFromToday, long Id, int Count, float Amount, string Type)
        {
            // For example, Sale(-9, id, 2, 0.50f, "Subscription") gives the date nine days before
            // Today, then id, 2, 0.5 and Subscription, all tab-separated. The invariant culture
            // keeps the decimal point on any machine.
            return Today.AddDays(DaysFromToday).ToString("yyyy-MM-dd") + "\t" + Id + "\t" + Count + "\t" + Amount.ToString(CultureInfo.InvariantCulture) + "\t" + Type;
        }

        void WriteAgency(string Agency, string Password, string[] Files, params string[] Sales)
        {
            string Site = Folder + "sites" + Path.DirectorySeparatorChar + Agency;
            Directory.CreateDirectory(Site);
            // The Dreamstime account is the bare name "contributor", matching the constructor's
            // SetLoginPassword; the other sites use the mail login.
            File.WriteAllText(Path.Combine(Site, "account.txt"), (Agency == "dreamstime" ? "contributor" : "contributor@mail.example") + "\t" + Password + "\n");
            File.WriteAllLines(Path.Combine(Site, "files.txt"), Files);
            File.WriteAllLines(Path.Combine(Site, "sales.txt"), Sales);
        }

        void AppendSales(string Agency, params string[] Sales)
        {
            // Appending keeps the sales already written, so a second fetch sees old and new lines
            // together.
            File.AppendAllLines(Path.Combine(Folder + "sites", Agency, "sales.txt"), Sales);
        }

        string Fetch()
        {
            ErrorLogger Log = new ErrorLogger();
            AgencyAPI.FetchStats(DB, Log, null);
            return Log.GetAllMessages();
        }

        float SalesTotal(AgencyType Agency)
        {
            // Days with no Sales array are skipped, and each sale is assigned to an agency through
            // its file.
            return DB.SaleDays.Where(d => d.Sales != null).SelectMany(d => d.Sales).Where(s => DB.FileInfoArray[s.FileIndex].Agency == Agency).Sum(s => s.TotalPrice);
        }

        int Index(AgencyType Agency, long Id)
        {
            return DB.GetFileIndexById(Id, Agency);
        }

        FileKeywordSaleInfo KeywordSale(int FileIndex, string Word)
        {
            // Single throws unless the file has exactly one keyword-sale entry for the word.
            return DB.FileInfoArray[FileIndex].KeywordSales.Single(k => DB.FileKeywords[k.KeywordIndex].Word == Word);
        }

        [Fact]
        public void Fetch_FillsFilesSalesAndTotalsFromTheSites()
        {
            // iStock with the login that ValidateSiteBoundInfo stores, keywords of both options
            WriteAgency("istockphoto", "", new[] { "1187654321\t2021-09-02\tPhoto\tBeach\tA sandy beach\tbeach,sand\tPartner" }, Sale(-2, 1187654321, 1, 3.00f, "OnDemand"));
            // iStock keyword lines give id, word and tag id; the Shutterstock line gives id, word,
            // an empty field and a 0.5 share.
            File.WriteAllLines(Path.Combine(Folder + "sites", "istockphoto", "keywords.txt"), new[] { "1187654321\tbeach\t1001", "1187654321\tsand\t1002" });
            File.WriteAllLines(Path.Combine(Folder + "sites", "shutterstock", "keywords.txt"), new[] { "1653108961\tfruit\t\t0.5" });
            DB.SetLoginPassword(AgencyType.iStockphoto, "contributor@mail.example", "");
            DB.bIStockUpdateKeywords = DB.bShutterstockUpdateKeywordDownloads = true;
            Assert.Equal("", Fetch());

            // Five files: two each from Shutterstock and Dreamstime, and one from iStock.
            Assert.Equal(5, DB.FileInfoArray.Length);
            int Apple = Index(AgencyType.Shutterstock, 1653108961);
            Assert.Equal("Red apple", DB.FileInfoArray[Apple].Title);
            Assert.Equal("An apple on a table", DB.FileInfoArray[Apple].Description);
            Assert.Equal(new[] { "apple", "fruit", "red" }, DB.FileInfoArray[Apple].KeywordsOrder.Select(k => DB.FileKeywords[k].Word));
            Assert.Equal(Database.FileInfo.FileType.Video, DB.FileInfoArray[Index(AgencyType.Shutterstock, 26745478)].Type);
            Assert.Equal(new DateTime(2020, 2, 25), DB.FileInfoArray[Apple].UploadDate);
            Assert.Equal(new DateTime(2021, 3, 14), DB.FileInfoArray[Index(AgencyType.Dreamstime, 180112233)].UploadDate);
            Assert.NotNull(DB.GetThumbnailSync(Apple));

            Assert.Equal(6.45f, SalesTotal(AgencyType.Shutterstock), 3);
            Assert.Equal(5.40f, SalesTotal(AgencyType.Dreamstime), 3);
            // All revenue is 6.45 + 5.40 + the 3.00 iStock sale = 14.85.
            Assert.Equal(14.85f, DB.FileInfoArray.Sum(f => f.Revenue), 3);
            Assert.Equal(2, DB.SaleDays.Where(d => d.Date == Today.AddDays(-9)).Sum(d => d.Sales.Length));
            Assert.True(DB.HasCompleteSalesInfo(Today.AddDays(-5), AgencyType.Shutterstock));
            Assert.True(File.Exists(Folder + DatabaseFileName));

            Assert.Equal(1.35f, KeywordSale(Index(AgencyType.Dreamstime, 180112233), "dawn").DreamstimeCompleteRevenue, 3);
            Assert.Equal(0.5f, KeywordSale(Apple, "fruit").ShutterstockPercent, 3);
            // The apple's two subscription sales, 0.50 + 0.25, give 0.75.
            Assert.Equal(0.75f, DB.FileInfoArray[Apple].TotalShutterstockRevenue, 3);
            int Beach = Index(AgencyType.iStockphoto, 1187654321);
            Assert.Equal(new[] { "1001 beach", "1002 sand" }, DB.iStockKeywords.Where(k => k.FileIds.Contains(Beach)).Select(k => k.TagId + " " + k.Word));
            Assert.Equal(Database.FileInfo.FileSubType.Partner, DB.FileInfoArray[Beach].SubType);
            Assert.Equal(Database.FileInfo.FileSubType.General, DB.FileInfoArray[Apple].SubType);
        }

        [Fact]
        public void SecondFetch_AddsOnlyNewDays_ClearedSalesFlagRereadsAll()
        {
            Fetch();
            // The sale eight days back is older than the last day already fetched, so the next
            // fetch skips it; only the sales dated today are added.
            AppendSales("shutterstock", Sale(-8, 1653108961, 1, 0.40f, "Subscription"), Sale(0, 26745478, 1, 2.00f, "OnDemand"));
            AppendSales("dreamstime", Sale(0, 180112240, 1, 1.00f, "OnDemand") + "\tcup");

            Assert.Equal("", Fetch());
            Assert.Equal(6.45f + 2.00f, SalesTotal(AgencyType.Shutterstock), 3);
            Assert.Equal(5.40f + 1.00f, SalesTotal(AgencyType.Dreamstime), 3);

            // With the processed flag cleared, the next fetch reads every day again, so the
            // skipped 0.40 appears, giving 6.45 + 2.00 + 0.40 = 8.85.
            DB.GetAgencyUpdateStatus(AgencyType.Shutterstock).bSalesProcessed = false;
            Fetch();
            Assert.Equal(6.45f + 2.00f + 0.40f, SalesTotal(AgencyType.Shutterstock), 3);
            // today's keyword sale, read again, counts once
            Assert.Equal(1.00f, KeywordSale(Index(AgencyType.Dreamstime, 180112240), "cup").DreamstimeRevenue, 3);
        }

        [Fact]
        public void WrongPasswordOrSilentSite_IsReported_OtherAgenciesAreFetched()
        {
            DB.SetLoginPassword(AgencyType.Dreamstime, "contributor", "wrong");
            DB.SetLoginPassword(AgencyType.Bigstock, "contributor", "bs-pass");

            string Messages = Fetch();

            // Each message starts with the agency's name. The refused Dreamstime files are never
            // added (index -1), while Shutterstock is still fetched in full.
            Assert.Contains(AgencyNames[(int)AgencyType.Dreamstime] + ": Login refused", Messages);
            Assert.Contains(AgencyNames[(int)AgencyType.Bigstock] + ": The site", Messages);
            Assert.Equal(-1, Index(AgencyType.Dreamstime, 180112233));
            Assert.Equal(6.45f, SalesTotal(AgencyType.Shutterstock), 3);
        }

        [Fact]
        public void RedownloadMeta_BringsTitleBack_ClearedFilesFlagRereadsAll()
        {
            Fetch();
            int Lake = Index(AgencyType.Dreamstime, 180112233);
            int Coffee = Index(AgencyType.Dreamstime, 180112240);
            // what RedownloadMeta_Click does to each selected file
            DB.FileInfoArray[Lake].Title = "";
            DB.FileInfoArray[Lake].Description = "";
            DB.ClearFileKeywords(Lake);
            WriteAgency("dreamstime", "dt-pass", new[] { "180112233\t2021-03-14\tPhoto\tMountain lake\tA lake at dawn\tlake,mountain,dawn", "180112240\t2021-03-15\tPhoto\tCoffee mug\tCoffee and laptop\tcoffee,mug" });

            // Only the emptied lake file is filled again; the coffee file keeps its old title
            // until bFilesProcessed is cleared.
            Fetch();
            Assert.Equal("Mountain lake", DB.FileInfoArray[Lake].Title);
            Assert.Equal("A lake at dawn", DB.FileInfoArray[Lake].Description);
            Assert.Contains(DB.FileKeywords, k => k.Word == "mountain" && k.FileIds.Contains(Lake));
            Assert.Equal("Coffee cup", DB.FileInfoArray[Coffee].Title);

            DB.GetAgencyUpdateStatus(AgencyType.Dreamstime).bFilesProcessed = false;
            Fetch();
            Assert.Equal("Coffee mug", DB.FileInfoArray[Coffee].Title);
        }

        [Fact]
        public void SyncFotoliaKeywords_SetsThePricesOnTheAdobeSite()
        {
            WriteAgency("adobestock", "as-pass", new[] { "16917859\t\tPhoto\tRed apple\tAn apple\tapple,red" });
            DB.SetLoginPassword(AgencyType.AdobeStock, "contributor@mail.example", "as-pass");
            Fetch();
            int Apple = Index(AgencyType.AdobeStock, 16917859);

            // Files holds indices of unique groups, so the file index is mapped through
            // FileIdToUniqueIdIndex.
            using (SyncFTKWForm Form = new SyncFTKWForm { DB = DB, Files = new List<int> { FileIdToUniqueIdIndex[Apple] } })
            {
                Form.Show();
                ((NumericUpDown)Form.Controls["numSmallPrice"]).Value = 7;
                ((Button)Form.Controls["btnStart"]).PerformClick();
                Assert.Contains("Changed", Form.Controls["txtLog"].Text);
            }

            CookieContainer Cookies = new CookieContainer();
            using (CookieClient Client = new CookieClient(Cookies))
            {
                // Logs in with a form-encoded body; the session cookie kept in Cookies lets the
                // page download succeed and show the price of 7 that the form sent.
                Client.UploadString(AgencyAPI.AgencyUrls[(int)AgencyType.AdobeStock] + "login", "login=contributor%40mail.example&password=as-pass");
                Assert.Contains(":price:1\" value=\"7\"", Client.DownloadString(AgencyAPI.AgencyUrls[(int)AgencyType.AdobeStock] + "Contributor/Indexing/Content/16917859"));
            }
        }

        [Fact]
        public void SuggestKeywords_RanksTheKeywordThatSoldFirst()
        {
            Fetch();
            int Lake = Index(AgencyType.Dreamstime, 180112233);
            // Six sales of a cut-off word, whose sales the keyword clean-up leaves without a keyword.
            DB.AddDreamstimeKeywordSale(180112233, "lake at d&hellip;", 8.10f, 6, true);
            DB.CleanupKeywords();

            using (SuggestKeywordsForm Form = new SuggestKeywordsForm { DB = DB, Files = new List<int> { FileIdToUniqueIdIndex[Lake] } })
            {
                Form.Show();
                string[] Lines = Form.Controls["txtKeywords"].Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // The form lists the file's title first, then its keywords indented by two spaces,
                // with the keyword that sold first at the top.
                Assert.Equal("Mountain lake", Lines[0]);
                Assert.StartsWith("  dawn ", Lines[1]);
            }
        }

        /// <summary>
        /// WebClient keeps no cookies between requests; this subclass attaches one shared container
        /// to every request, so the login cookie is sent along with the later download.
        /// </summary>
        class CookieClient : WebClient
        {
            readonly CookieContainer Cookies;

            public CookieClient(CookieContainer InCookies)
            {
                Cookies = InCookies;
            }

            protected override WebRequest GetWebRequest(Uri Address)
            {
                // The cast holds for the http URLs used here, because WebClient creates an
                // HttpWebRequest for them.
                HttpWebRequest Request = (HttpWebRequest)base.GetWebRequest(Address);
                Request.CookieContainer = Cookies;
                return Request;
            }
        }
    }
}
