/*
 * Reads each agency's contributor site into the shared Database. FetchStats walks the stored
 * logins, builds one AgencyAPI per enabled agency and calls Update on it. Update runs LogIn,
 * ReadFiles, ReadSales and ReadKeywords in that order and stops at the first step that returns
 * false. All of these share DB, its cookie container and the agency's update-status flags. After
 * every agency has been read, FetchStats rebuilds the derived totals and indexes and saves the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace CyteVia
{
    /// <summary>
    /// One agency's contributor site (address from the setting AgencyUrl.&lt;agency&gt;): login, file
    /// list, sales by day, thumbnails and keywords, read into the database. FetchStats runs it for
    /// every agency whose login is stored and whose updates are on.
    /// </summary>
    public class AgencyAPI : LogicBase
    {
        /// <summary>
        /// One base address per AgencyType value, indexed by the enum's integer value and filled
        /// once, when the class is first used.
        /// </summary>
        public static string[] AgencyUrls = ReadAgencyUrls();

        private ProgressForm Progress;
        protected string BaseUrl;

        public AgencyAPI(Database InDB, ErrorLogger InErrorLogger, ProgressForm InProgress, Database.AgencyType InAgency)
        {
            DB = InDB;
            ErrorLog = InErrorLogger;
            Progress = InProgress;
            Agency = InAgency;
            // Agency must be below AgencyCount, or this index is out of range.
            BaseUrl = AgencyUrls[(int)Agency];
        }

        private static string[] ReadAgencyUrls()
        {
            string[] Urls = new string[(int)Database.AgencyType.AgencyCount];
            for (int i = 0; i < Urls.Length; i++)
            {
                string Name = ((Database.AgencyType)i).ToString();
                // A missing setting falls back to a built-in default whose path ends in the agency
                // name in lower case.
                Urls[i] = ConfigurationManager.AppSettings["AgencyUrl." + Name] ?? "http://127.0.0.1:8765/" + Name.ToLowerInvariant() + "/";
            }
            return Urls;
        }

        /// <summary>
        /// The whole fetch: every agency in turn, then the totals and indexes derived from the data,
        /// then a save. An agency that fails is reported through the logger and the others go on.
        /// </summary>
        public static void FetchStats(Database DB, ErrorLogger Log, ProgressForm Progress)
        {
            DB.StartFetchingStats();
            // A single cookie container serves every agency, so each site's session cookie from
            // LogIn is sent with that agency's later requests.
            if (DB.Cookies == null)
                DB.Cookies = new CookieContainer();
            // Thumbnails are downloaded in parallel with up to ThreadCount threads, so the
            // connection limit is raised to at least that many.
            ServicePointManager.DefaultConnectionLimit = Math.Max(ServicePointManager.DefaultConnectionLimit, DB.ThreadCount);

            // The null check on LoginInfo sits in the loop condition, so a database with no logins
            // skips straight to the totals.
            for (int i = 0; DB.LoginInfo != null && i < DB.LoginInfo.Length; i++)
            {
                if (DB.LoginInfo[i].Login != null && DB.LoginInfo[i].Login.Length > 0 && DB.LoginInfo[i].bEnableUpdates)
                {
                    AgencyAPI Site = new AgencyAPI(DB, Log, Progress, DB.LoginInfo[i].Agency);
                    try
                    {
                        // Update reports a false result through AddErrorMessage. A parse exception
                        // from a malformed reply is caught here instead, so one broken site does
                        // not stop the other agencies.
                        Site.Update();
                    }
                    catch (Exception e)
                    {
                        Site.AddErrorMessage("Update failed: " + e.Message);
                    }
                }
            }

            // These steps run once, after all agencies have been read, so they see every agency's
            // new files and sales. They also run, and the database is saved, when some agencies
            // failed.
            Progress?.ProgressEvent("Updating totals");
            DB.UpdateFileIdToUniqueIdIndex();
            DB.UpdateFileUniqueOnlineStatus();
            DB.UpdateRevenueTotals();
            DB.UpdateOldestFileUploadDate();
            DB.UpdateFileDuplicateCounts();
            DB.CreateSaleDaysByFileIndex();

            Progress?.ProgressEvent("Saving the database");
            DB.Save(Database.CurFolderPath);
        }

        private void Report(string Text)
        {
            Progress?.ProgressEvent(Database.AgencyNames[(int)Agency] + ": " + Text);
        }

        public bool Update()
        {
            if (!LogIn())
                return false;
            Database.AgencyUpdateStatus Status = DB.GetAgencyUpdateStatus(Agency);
            // Each status flag is set only after its step succeeds. A failed run therefore leaves
            // the flag false, and the next run reads every file or every sale again.
            if (!ReadFiles(!Status.bFilesProcessed))
                return false;
            Status.bFilesProcessed = true;
            if (!ReadSales(!Status.bSalesProcessed))
                return false;
            Status.bSalesProcessed = true;
            if (!ReadKeywords())
                return false;
            // The last-update date is recorded only when all four steps succeed. ReadSales starts
            // from that date next time.
            DB.UpdateLastUpdateDate(Agency);
            Report("done");
            return true;
        }

        /// <summary>
        /// Logs in with the stored name and password; the site's session cookie stays in DB.Cookies.
        /// </summary>
        public bool LogIn()
        {
            DB.GetLoginPassword(Agency, out string Login, out string Password);
            Report("logging in");
            // The login and password are URL-escaped so that characters such as & or = cannot
            // break the form fields.
            string Reply = DownloadFile(BaseUrl + "login", true, true, 60000, 2, false, "login=" + EscapeUrlString(Login) + "&password=" + EscapeUrlString(Password));
            // An empty reply means no answer. Any <login> value other than "ok" counts as a
            // refusal.
            if (Reply.Length == 0)
            {
                AddErrorMessage("The site " + BaseUrl + " does not answer");
                return false;
            }
            if (ExtractValue(Reply, "<login>", "</login>", 0, true) != "ok")
            {
                AddErrorMessage("Login refused: wrong login name or password");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the file list; the metadata and thumbnail of a file are read when the file is new,
        /// when its title was cleared (Redownload Meta) or when bAll asks for every file.
        /// </summary>
        private bool ReadFiles(bool bAll)
        {
            List<KeyValuePair<int, long>> Thumbnails = new List<KeyValuePair<int, long>>();
            // Pages starts at 1 and is reset from each page's <pages> value. If page 1 says 3,
            // pages 1 to 3 are read. A missing or unreadable value makes Pages 0, which ends the
            // loop after the current page.
            int Pages = 1;
            for (int Page = 1; Page <= Pages; Page++)
            {
                Report("reading files, page " + Page + " of " + Pages);
                string Html = DownloadFile(BaseUrl + "files?page=" + Page, true, true, 60000, 2, true, null);
                if (Html.Length == 0)
                    return false;
                int.TryParse(ExtractValue(Html, "<pages>", "</pages>", 0, true), out Pages);

                foreach (string Entry in Html.Split(new[] { "<file>" }, StringSplitOptions.None).Skip(1))
                {
                    // A non-numeric id throws here and ends the whole agency update.
                    long Id = long.Parse(ExtractValue(Entry, "<id>", "</id>", 0, true));
                    int Index = DB.GetFileIndexById(Id, Agency);
                    // An already known file that still has a title is skipped, unless bAll is set.
                    if (!bAll && Index != -1 && !string.IsNullOrEmpty(DB.FileInfoArray[Index].Title))
                        continue;

                    Enum.TryParse(ExtractValue(Entry, "<type>", "</type>", 0, true), out Database.FileInfo.FileType Type);
                    if (!Enum.TryParse(ExtractValue(Entry, "<subtype>", "</subtype>", 0, true), out Database.FileInfo.FileSubType SubType))
                        SubType = Database.FileInfo.FileSubType.General;
                    string Date = ExtractValue(Entry, "<date>", "</date>", 0, true);
                    // When the site gives no date, EstimateUploadDate derives one from the id.
                    DateTime UploadDate = Date.Length > 0 ? ParseDate(Date) : EstimateUploadDate(Id, Type);
                    // UpdateUploadDate returns the file's index, which is used for every write
                    // below.
                    Index = DB.UpdateUploadDate(Id, UploadDate, BaseUrl + "thumb?id=" + Id, Agency, Database.FileInfo.FileStatus.Online, Type, SubType);

                    DB.FileInfoArray[Index].Title = ExtractValue(Entry, "<title>", "</title>", 0, true);
                    DB.FileInfoArray[Index].Description = ExtractValue(Entry, "<description>", "</description>", 0, true);
                    // Keywords are replaced, not merged. Empty and whitespace-only entries are
                    // dropped, so "sky, ,sea" gives "sky" and "sea".
                    DB.ClearFileKeywords(Index);
                    DB.ClearKeywordOrder(Index);
                    foreach (string Keyword in ExtractValue(Entry, "<keywords>", "</keywords>", 0, true).Split(','))
                    {
                        if (Keyword.Trim().Length > 0)
                        {
                            DB.AddKeyword(Index, Keyword.Trim());
                            DB.AddKeywordOrder(Index, Keyword.Trim());
                        }
                    }
                    Thumbnails.Add(new KeyValuePair<int, long>(Index, Id));
                }
            }

            int Done = 0;
            // Downloads run in parallel. The counter, the progress text and every database write
            // happen inside lock (DB), so they happen one at a time.
            Parallel.ForEach(Thumbnails, new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, DB.ThreadCount) }, File =>
            {
                byte[] Data = DownloadBytes(BaseUrl + "thumb?id=" + File.Value, true, true, 60000, 2, true, null);
                lock (DB)
                {
                    Report("thumbnails " + ++Done + " of " + Thumbnails.Count);
                    try
                    {
                        if (Data != null)
                            DB.SetThumbnailsImage(File.Key, Image.FromStream(new MemoryStream(Data)));
                    }
                    catch (ArgumentException)
                    {
                        AddErrorMessage("No thumbnail for file " + File.Value);
                    }
                }
            });
            return true;
        }

        /// <summary>
        /// Reads the sales by day from the day of the last update (everything when bAll), replacing
        /// what the database holds for those days; the days before today are marked complete.
        /// Dreamstime sales also count for the keyword the buyer searched.
        /// </summary>
        private bool ReadSales(bool bAll)
        {
            DateTime Today = DateTime.Now.Date;
            // From is the stored last-update date. A year before 2000, as for an agency never
            // updated, forces a full read.
            DateTime From = DB.LoginInfo.First(l => l.Agency == Agency).LastUpdateDate.Date;
            if (From.Year < 2000)
                bAll = true;
            if (bAll)
                From = new DateTime(2000, 1, 1);
            Report("reading sales since " + From.ToShortDateString());
            string Html = DownloadFile(BaseUrl + "sales?from=" + From.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "&to=" + Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), true, true, 180000, 2, true, null);
            if (Html.Length == 0)
                return false;

            // A full read clears all of the agency's sales. Otherwise only the incomplete days are
            // cleared, so they can be replaced by the fresh figures.
            if (bAll)
                DB.ClearSales(Agency);
            else
                DB.ClearIncompleteSales(Agency);

            // On a full read, First starts at today and moves back to the earliest sale day.
            // Otherwise it stays at From.
            DateTime First = bAll ? Today : From;
            foreach (string Entry in Html.Split(new[] { "<sale>" }, StringSplitOptions.None).Skip(1))
            {
                DateTime Day = ParseDate(ExtractValue(Entry, "<date>", "</date>", 0, true));
                if (!Enum.TryParse(ExtractValue(Entry, "<type>", "</type>", 0, true), out Database.SaleInfo.SaleType Type))
                {
                    AddErrorMessage("Unknown sale type on " + Day.ToShortDateString());
                    // A sale of unknown type is logged and skipped, and the other sales are still
                    // read.
                    continue;
                }
                long Id = long.Parse(ExtractValue(Entry, "<id>", "</id>", 0, true));
                float Amount = float.Parse(ExtractValue(Entry, "<amount>", "</amount>", 0, true), CultureInfo.InvariantCulture);
                int Count = int.Parse(ExtractValue(Entry, "<count>", "</count>", 0, true));
                DB.AddSale(Agency, Day, Id, Amount, Count, Type);
                // The last argument is true for any day before today, the same rule used below to
                // mark days complete.
                if (Agency == Database.AgencyType.Dreamstime)
                    DB.AddDreamstimeKeywordSale(Id, ExtractValue(Entry, "<keyword>", "</keyword>", 0, true), Amount, Count, Day < Today);
                if (Day < First)
                    First = Day;
            }
            // Every day from First up to yesterday is marked complete, and today stays open. With
            // From on the 10th and today the 13th, the 10th, 11th and 12th are marked.
            for (DateTime Day = First; Day < Today; Day = Day.AddDays(1))
                DB.MarkAsCompleteSalesDay(Day, Agency);
            return true;
        }

        /// <summary>
        /// With its Preferences option on, the keywords of each of the agency's files: Shutterstock's
        /// share of the file's downloads per keyword, with the file's download and revenue totals
        /// that the shares apply to; iStock's keywords with their tag ids.
        /// </summary>
        private bool ReadKeywords()
        {
            bool bShutterstock = Agency == Database.AgencyType.Shutterstock && DB.bShutterstockUpdateKeywordDownloads;
            // Only Shutterstock and iStockphoto have a keyword step, each behind its own option.
            // Every other case returns true with no requests.
            if (!bShutterstock && !(Agency == Database.AgencyType.iStockphoto && DB.bIStockUpdateKeywords))
                return true;
            for (int Index = 0; Index < DB.FileInfoArray.Length; Index++)
            {
                if (DB.FileInfoArray[Index].Agency != Agency)
                    continue;
                long Id = DB.FileInfoArray[Index].FileId;
                Report("reading keywords of file " + Id);
                // There is one request per file of this agency. An empty reply aborts the step, so
                // Update does not record the last-update date.
                string Html = DownloadFile(BaseUrl + "keywords?id=" + Id, true, true, 60000, 2, true, null);
                if (Html.Length == 0)
                    return false;
                if (bShutterstock)
                {
                    // The file's keyword shares are cleared before they are re-added, together
                    // with the totals the shares apply to.
                    DB.ClearShutterstockFileSalesKeywords(Id);
                    DB.FileInfoArray[Index].TotalShutterstockSales = int.Parse(ExtractValue(Html, "<downloads>", "</downloads>", 0, true));
                    DB.FileInfoArray[Index].TotalShutterstockRevenue = float.Parse(ExtractValue(Html, "<revenue>", "</revenue>", 0, true), CultureInfo.InvariantCulture);
                }
                foreach (string Entry in Html.Split(new[] { "<keyword>" }, StringSplitOptions.None).Skip(1))
                {
                    string Word = ExtractValue(Entry, "<word>", "</word>", 0, true);
                    if (bShutterstock)
                        DB.AddShutterstockKeywordPercent(Id, Word, float.Parse(ExtractValue(Entry, "<share>", "</share>", 0, true), CultureInfo.InvariantCulture));
                    else
                        DB.AddIStockKeyword(Index, ExtractValue(Entry, "<tag>", "</tag>", 0, true), Word);
                }
            }
            if (bShutterstock)
                DB.LastShutterstockKeywordSalesUpdate = DateTime.Now;
            return true;
        }

        private static DateTime ParseDate(string Date)
        {
            // Only the exact yyyy-MM-dd form is accepted. Anything else throws FormatException.
            return DateTime.ParseExact(Date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// For the agencies that give no upload date, the date IdUtils reads off the file id.
        /// </summary>
        private DateTime EstimateUploadDate(long Id, Database.FileInfo.FileType Type)
        {
            // The Shutterstock graph is chosen by whether the file is a video. Each branch
            // initialises IdUtils before GetFileDateById is called.
            if (Agency == Database.AgencyType.Shutterstock)
                IdUtils.InitShutterAgeGraph(Type != Database.FileInfo.FileType.Video);
            else if (Agency == Database.AgencyType.AdobeStock)
                IdUtils.InitAdobeAgeGraph();
            else if (Agency == Database.AgencyType.A123RF)
                IdUtils.Init123RFAgeGraph();
            else
                return DateTime.Now.Date;
            return IdUtils.GetFileDateById(Id).Date;
        }
    }
}
