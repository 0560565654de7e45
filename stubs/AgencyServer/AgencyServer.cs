// Stand-in for the contributor web sites of the stock agencies (Shutterstock, iStock, Dreamstime,
// 123RF, Depositphotos, Bigstock, and the Adobe Stock / Fotolia contributor pages) that CyteVia's
// statistics fetch and keyword tools talk to. One HTTP server on 127.0.0.1; every reply is computed
// from the data folder and the request.
//
// Data folder: one sub-folder per agency; its name is the first part of the path, e.g. the folder
// "shutterstock" answers http://127.0.0.1:<port>/shutterstock/... The program's default addresses
// use the agency's name in lower case: shutterstock, istockphoto, adobestock, dreamstime, a123rf,
// depositphotos, bigstock. Files in an agency folder
// (UTF-8, one record a line, fields separated by a TAB, lines starting with '#' are skipped):
//   account.txt  login  password (none for iStock: the program logs in there with the login that the
//                account server binds, which it stores with an empty password)
//   files.txt    id  upload date (yyyy-MM-dd, left empty where the agency gives none)  type  title
//                description  keywords (comma-separated)  [sub-type (Database.FileInfo.FileSubType)]
//   sales.txt    date (yyyy-MM-dd)  file id  count  amount (USD)  sale type
//                [keyword the buyer searched (Dreamstime)]
//   keywords.txt file id  keyword  tag id (iStock)  share of the file's downloads, 0 to 1 (Shutterstock)
//   prices.txt   id  small price  extended price   (Adobe Stock; prices set through the edit page are kept
//                in memory until the server stops)
//   thumbs/<id>.jpg   thumbnail; when missing, one of 400x300 is drawn from the id
//
// Pages (paths under /<agency>/; values HTML-encoded, one record a line):
//   POST login (login=..&password=..)  200 "<login>ok</login>" and cookie "sid"; 403 "<login>refused</login>"
//   GET files?page=N   "<pages>M</pages>" then <file><id>..</id>[<date>..</date>]<type>..</type><title>..</title>
//                      <description>..</description><keywords>..</keywords><subtype>..</subtype></file>,
//                      PageSize files a page
//   GET sales?from=yyyy-MM-dd&to=yyyy-MM-dd   <sale><date>..</date><id>..</id><count>..</count><amount>..</amount>
//                      <type>..</type><keyword>..</keyword></sale> for each sale in the days from..to
//   GET keywords?id=N  "<downloads>..</downloads><revenue>..</revenue>" (the file's sales) then
//                      <keyword><word>..</word><tag>..</tag><share>..</share></keyword> for each of its keywords
//   GET thumb?id=N     image/jpeg
//   GET|POST Contributor/Indexing/Content/<id>   edit page with the nonce and the two prices
// Every page except login answers 401 "<login>required</login>" without the cookie of a login.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace CyteVia.Stubs
{
    public class AgencyServer
    {
        public const int PageSize = 20;

        private HttpListener Listener;
        private string DataFolder;
        private Dictionary<string, string> Sessions = new Dictionary<string, string>();
        private Dictionary<string, string[]> PostedPrices = new Dictionary<string, string[]>();
        private object DataLock = new object();

        public static void Main(string[] args)
        {
            int Port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            string Folder = args.Length > 1 ? args[1] : "sample";
            Start(Port, Folder);
            Console.WriteLine("Agency stand-in on http://127.0.0.1:" + Port + "/ serving " + Path.GetFullPath(Folder));
            Thread.Sleep(Timeout.Infinite);
        }

        public static AgencyServer Start(int Port, string DataFolder)
        {
            AgencyServer Server = new AgencyServer();
            Server.DataFolder = DataFolder;
            Server.Listener = new HttpListener();
            Server.Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            Server.Listener.Start();
            new Thread(Server.Run) { IsBackground = true }.Start();
            return Server;
        }

        public void Stop()
        {
            Listener.Close();
        }

        private void Run()
        {
            while (true)
            {
                HttpListenerContext Context;
                try
                {
                    Context = Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(o => Serve(Context));
            }
        }

        private void Serve(HttpListenerContext Context)
        {
            HttpListenerResponse Response = Context.Response;
            try
            {
                int Status = 200;
                string ContentType = "text/html; charset=utf-8";
                byte[] Body = Answer(Context.Request, Response, ref Status, ref ContentType);
                Response.StatusCode = Status;
                Response.ContentType = ContentType;
                Response.ContentLength64 = Body.Length;
                Response.OutputStream.Write(Body, 0, Body.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Response.StatusCode = 500;
            }
            Response.Close();
        }

        private byte[] Answer(HttpListenerRequest Request, HttpListenerResponse Response, ref int Status, ref string ContentType)
        {
            string[] Parts = Request.Url.AbsolutePath.Trim('/').Split(new[] { '/' }, 2);
            string Agency = Parts[0].ToLowerInvariant();
            string Page = Parts.Length > 1 ? Parts[1] : "";
            string Folder = Path.Combine(DataFolder, Agency);
            Dictionary<string, string> Query = ParseForm(Request.Url.Query.TrimStart('?'));
            Dictionary<string, string> Form = new Dictionary<string, string>();
            if (Request.HasEntityBody)
                Form = ParseForm(new StreamReader(Request.InputStream).ReadToEnd());

            if (Agency.Length == 0 || !Directory.Exists(Folder))
            {
                Status = 404;
                return Text("<error>no such agency</error>");
            }

            if (Page == "login")
            {
                string[] Account = ReadRecords(Folder, "account.txt").FirstOrDefault();
                if (Account != null && Get(Form, "login") == Account[0] && Get(Form, "password") == (Account.ElementAtOrDefault(1) ?? ""))
                {
                    string Token = Guid.NewGuid().ToString("N");
                    lock (Sessions)
                        Sessions[Token] = Agency;
                    Response.AppendHeader("Set-Cookie", "sid=" + Token + "; Path=/" + Agency + "/");
                    return Text("<login>ok</login>");
                }
                Status = 403;
                return Text("<login>refused</login>");
            }

            string Session = SessionOf(Request, Agency);
            if (Session == null)
            {
                Status = 401;
                return Text("<login>required</login>");
            }

            if (Page == "files")
            {
                List<string[]> Files = ReadRecords(Folder, "files.txt");
                int PageNumber = Math.Max(1, ToInt(Get(Query, "page")));
                StringBuilder Html = new StringBuilder();
                Html.AppendLine("<page>" + PageNumber + "</page><pages>" + Math.Max(1, (Files.Count + PageSize - 1) / PageSize) + "</pages>");
                foreach (string[] File in Files.Skip((PageNumber - 1) * PageSize).Take(PageSize))
                {
                    Html.Append("<file><id>" + Field(File, 0) + "</id>");
                    if (Field(File, 1).Length > 0)
                        Html.Append("<date>" + Field(File, 1) + "</date>");
                    Html.AppendLine("<type>" + Field(File, 2) + "</type><title>" + Field(File, 3) + "</title><description>" + Field(File, 4) +
                        "</description><keywords>" + Field(File, 5) + "</keywords><subtype>" + Field(File, 6) + "</subtype></file>");
                }
                return Text(Html.ToString());
            }

            if (Page == "sales")
            {
                DateTime From = ToDate(Get(Query, "from")), To = ToDate(Get(Query, "to"));
                StringBuilder Html = new StringBuilder();
                Html.AppendLine("<from>" + From.ToString("yyyy-MM-dd") + "</from><to>" + To.ToString("yyyy-MM-dd") + "</to>");
                foreach (string[] Sale in ReadRecords(Folder, "sales.txt"))
                {
                    DateTime Day = ToDate(Field(Sale, 0));
                    if (Day >= From && Day <= To)
                        Html.AppendLine("<sale><date>" + Field(Sale, 0) + "</date><id>" + Field(Sale, 1) + "</id><count>" + Field(Sale, 2) +
                            "</count><amount>" + Field(Sale, 3) + "</amount><type>" + Field(Sale, 4) + "</type><keyword>" + Field(Sale, 5) + "</keyword></sale>");
                }
                return Text(Html.ToString());
            }

            if (Page == "keywords")
            {
                string Id = Get(Query, "id");
                List<string[]> Sales = ReadRecords(Folder, "sales.txt").Where(s => s[1] == Id).ToList();
                StringBuilder Html = new StringBuilder();
                Html.AppendLine("<downloads>" + Sales.Sum(s => ToInt(Field(s, 2))) + "</downloads><revenue>" +
                    Sales.Sum(s => decimal.Parse(Field(s, 3), CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture) + "</revenue>");
                foreach (string[] Keyword in ReadRecords(Folder, "keywords.txt").Where(k => k[0] == Id))
                    Html.AppendLine("<keyword><word>" + Field(Keyword, 1) + "</word><tag>" + Field(Keyword, 2) + "</tag><share>" + Field(Keyword, 3) + "</share></keyword>");
                return Text(Html.ToString());
            }

            if (Page == "thumb")
            {
                string Id = Get(Query, "id");
                if (!ReadRecords(Folder, "files.txt").Any(f => f[0] == Id))
                {
                    Status = 404;
                    return Text("<error>no such file</error>");
                }
                ContentType = "image/jpeg";
                string JpegPath = Path.Combine(Folder, "thumbs", Id + ".jpg");
                if (File.Exists(JpegPath))
                    return File.ReadAllBytes(JpegPath);
                return DrawThumbnail(long.Parse(Id));
            }

            if (Page.StartsWith("Contributor/Indexing/Content/"))
                return Text(ContentPage(Folder, Page.Substring(Page.LastIndexOf('/') + 1), Session, Request.HttpMethod == "POST" ? Form : null));

            Status = 404;
            return Text("<error>no such page</error>");
        }

        /// <summary>
        /// The edit page of one file: its nonce, title and two prices; a post with the nonce sets the prices.
        /// </summary>
        private string ContentPage(string Folder, string Id, string Session, Dictionary<string, string> Post)
        {
            string[] File = ReadRecords(Folder, "files.txt").FirstOrDefault(f => f[0] == Id);
            if (File == null)
                return "<div class=\"feedback feedback-error ftl-feedback\">Content not found <a href=\"/\">back</a></div>";

            string Nonce = Math.Abs((Session + "/" + Id).GetHashCode()).ToString();
            string Feedback = "";
            lock (DataLock)
            {
                if (!PostedPrices.TryGetValue(Folder + "/" + Id, out string[] Price))
                {
                    string[] Row = ReadRecords(Folder, "prices.txt").FirstOrDefault(p => p[0] == Id) ?? new string[0];
                    Price = new[] { Id, Row.ElementAtOrDefault(1) ?? "", Row.ElementAtOrDefault(2) ?? "" };
                }
                if (Post != null)
                {
                    if (Get(Post, "nonce") != Nonce)
                        Feedback = "<div class=\"feedback feedback-error ftl-feedback\">The form has expired <a href=\"" + Id + "\">reload</a></div>";
                    else
                    {
                        for (int p = 1; p <= 2; p++)
                        {
                            string Value = Get(Post, "edit_contents_data[" + Id + "][prices][" + p + "]");
                            if (Value.Length > 0)
                                Price[p] = ToInt(Value).ToString();
                        }
                        PostedPrices[Folder + "/" + Id] = Price;
                    }
                }
                return Feedback + "<form method=\"post\"><input type=\"hidden\" name=\"nonce\" value=\"" + Nonce + "\">\n" +
                    "<h1>" + Field(File, 3) + "</h1>\n" +
                    "<input name=\"edit_contents_data:" + Id + ":price:1\" value=\"" + Field(Price, 1) + "\">\n" +
                    "<input name=\"edit_contents_data:" + Id + ":price:2\" value=\"" + Field(Price, 2) + "\">\n</form>";
            }
        }

        private string SessionOf(HttpListenerRequest Request, string Agency)
        {
            foreach (string Cookie in (Request.Headers["Cookie"] ?? "").Split(';', ','))
            {
                string Token = Cookie.Trim();
                if (!Token.StartsWith("sid="))
                    continue;
                Token = Token.Substring(4);
                lock (Sessions)
                    if (Sessions.TryGetValue(Token, out string SessionAgency) && SessionAgency == Agency)
                        return Token;
            }
            return null;
        }

        private List<string[]> ReadRecords(string Folder, string Name)
        {
            string FilePath = Path.Combine(Folder, Name);
            if (!File.Exists(FilePath))
                return new List<string[]>();
            lock (DataLock)
                return File.ReadAllLines(FilePath).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split('\t')).ToList();
        }

        private static byte[] DrawThumbnail(long Id)
        {
            using (Bitmap Image = new Bitmap(400, 300))
            using (Graphics G = Graphics.FromImage(Image))
            using (MemoryStream Stream = new MemoryStream())
            {
                G.Clear(Color.FromArgb((int)(Id * 37 % 200) + 40, (int)(Id * 91 % 200) + 40, (int)(Id * 53 % 200) + 40));
                G.FillEllipse(Brushes.White, (int)(Id % 250), 50, 150, 150);
                Image.Save(Stream, ImageFormat.Jpeg);
                return Stream.ToArray();
            }
        }

        private static Dictionary<string, string> ParseForm(string Text)
        {
            Dictionary<string, string> Values = new Dictionary<string, string>();
            foreach (string Pair in Text.Split('&'))
            {
                int Eq = Pair.IndexOf('=');
                if (Eq > 0)
                    Values[Unescape(Pair.Substring(0, Eq))] = Unescape(Pair.Substring(Eq + 1));
            }
            return Values;
        }

        private static string Unescape(string Value)
        {
            return Uri.UnescapeDataString(Value.Replace('+', ' '));
        }

        private static string Get(Dictionary<string, string> Values, string Key)
        {
            return Values.TryGetValue(Key, out string Value) ? Value : "";
        }

        private static string Field(string[] Record, int Index)
        {
            return Index < Record.Length ? WebUtility.HtmlEncode(Record[Index].Trim()) : "";
        }

        private static int ToInt(string Value)
        {
            int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int Result);
            return Result;
        }

        private static DateTime ToDate(string Value)
        {
            DateTime.TryParseExact(Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime Result);
            return Result;
        }

        private static byte[] Text(string Html)
        {
            return Encoding.UTF8.GetBytes(Html);
        }
    }
}
