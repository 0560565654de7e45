using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static CyteVia.Tests.TestUi;

namespace CyteVia.Tests
{
    /// <summary>
    /// The owner's tools (jobs 30, 33, 36, 38, 40): each dialog gets the members MainForm sets and
    /// is worked through its own controls. The portfolio index lives in the database folder, a temp
    /// folder that the DatabaseFolder registry value points at for the time of each test. Local
    /// originals are plain colour JPEGs, so a database thumbnail matches exactly one of them.
    /// </summary>
    [Collection("App")]
    public class OwnerToolsTests : IDisposable
    {
        readonly string Folder = TestDatabase.NewFolder();
        readonly List<Form> Forms = new List<Form>();
        readonly string Portfolio;
        readonly string Beach;
        Database DB;

        static readonly Color Red = Color.FromArgb(220, 0, 0);
        static readonly Color Green = Color.FromArgb(0, 128, 0);
        static readonly Color Blue = Color.FromArgb(0, 0, 220);

        public OwnerToolsTests()
        {
            TestDatabase.SetDatabaseFolder(Folder);
            Portfolio = Folder + "Portfolio";
            Beach = Path.Combine(Portfolio, "2021", "Beach");
            Directory.CreateDirectory(Beach);
            Directory.CreateDirectory(Path.Combine(Portfolio, "2021", "Alps"));
            SaveJpeg(Path.Combine(Beach, "green.jpg"), Green);
            SaveJpeg(Path.Combine(Beach, "blue.jpg"), Blue);
            SaveJpeg(Path.Combine(Portfolio, "2021", "Alps", "red.jpg"), Red);
            DB = TestDatabase.CreateEmpty(Folder);
        }

        public void Dispose()
        {
            foreach (Form f in Forms)
                f.Dispose();
            TestDatabase.Cleanup();
        }

        static void SaveJpeg(string Filename, Color Fill)
        {
            using (Bitmap Picture = TestDatabase.Picture(200, 200, Fill))
                Picture.Save(Filename, ImageFormat.Jpeg);
        }

        /// <summary>
        /// A Shutterstock file in a group of its own, with the given colour as its thumbnail.
        /// </summary>
        int AddPhoto(long FileId, Color Fill, Database.FileInfo.FileType Type = Database.FileInfo.FileType.Photo)
        {
            int FileIndex = TestDatabase.AddFile(DB, FileId, Database.AgencyType.Shutterstock, new DateTime(2021, 5, 1), Type, 0, 0);
            using (Bitmap Thumbnail = TestDatabase.Picture(128, 128, Fill))
                DB.SetThumbnailsImage(FileIndex, Thumbnail);
            return FileIndex;
        }

        int Unique(int FileIndex)
        {
            return Array.FindIndex(DB.FileUniqueList, u => u.FilesIds != null && u.FilesIds.Contains(FileIndex));
        }

        T Open<T>(T f) where T : Form
        {
            Forms.Add(f);
            f.Show();
            return f;
        }

        CopyFilesForm OpenCopyFiles(params int[] FileIndexes)
        {
            CopyFilesForm f = Open(new CopyFilesForm { DB = DB, FilesToCopy = FileIndexes.Select(Unique).ToList(), FileSetIndexes = new int[0] });
            Get<TextBox>(f, "txtPortfolioPath").Text = Portfolio;
            Get<TextBox>(f, "txtDestinationPath").Text = Folder + "Copy";
            return f;
        }

        static string[] ReadSubIndex(string Filename)
        {
            using (BinaryReader Reader = new BinaryReader(new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Equal(105, Reader.ReadInt32());
                for (int i = 0; i < 5; i++)
                    Reader.ReadString();
                string[] Names = new string[Reader.ReadInt32()];
                for (int i = 0; i < Names.Length; i++)
                {
                    Names[i] = Path.GetFileName(Reader.ReadString());
                    for (int j = 0; j < 5; j++)
                        Reader.ReadInt64();
                }
                return Names.OrderBy(n => n).ToArray();
            }
        }

        /// <summary>
        /// Job 30 on photos (typed Photo, as the rest of the program types stills; the matcher took
        /// only Image before its mend): the scan indexes the three JPEGs, each file is matched to
        /// its original and the matched originals are copied.
        /// </summary>
        [Fact]
        public void ScanMatchAndCopyFindTheOriginals()
        {
            int GreenFile = AddPhoto(1001, Green);
            int BlueFile = AddPhoto(1002, Blue);
            CopyFilesForm f = OpenCopyFiles(GreenFile, BlueFile);

            Get<Button>(f, "btnScan").PerformClick();
            Get<Button>(f, "btnMatch").PerformClick();

            Assert.Equal(Path.Combine(Beach, "green.jpg"), DB.FileInfoArray[GreenFile].Filename);
            Assert.Equal(Path.Combine(Beach, "blue.jpg"), DB.FileInfoArray[BlueFile].Filename);
            Assert.Equal(200, DB.FileInfoArray[GreenFile].FileWidth);

            Get<Button>(f, "btnCopy").PerformClick();
            Assert.Equal(new[] { "blue.jpg", "green.jpg" }, Directory.GetFiles(Folder + "Copy", "*.jpg").Select(Path.GetFileName).OrderBy(n => n).ToArray());
        }

        /// <summary>
        /// The sub-index written next to the copies lists them, also when the files are copied a
        /// second time in the same session (before its mend it was cut off by the unset paths, and
        /// its open cache refused a second one); one that cannot be written is not passed over.
        /// </summary>
        [Fact]
        public void CopyingTwiceLeavesACompleteSubIndex()
        {
            int GreenFile = AddPhoto(1001, Green);
            int RedFile = AddPhoto(1002, Red);
            CopyFilesForm f = OpenCopyFiles(GreenFile, RedFile);
            Get<Button>(f, "btnScan").PerformClick();
            DB.FileInfoArray[GreenFile].Filename = Path.Combine(Beach, "green.jpg");
            DB.FileInfoArray[RedFile].Filename = Path.Combine(Portfolio, "2021", "Alps", "red.jpg");

            Get<Button>(f, "btnCopy").PerformClick();
            Assert.Equal(new[] { "green.jpg", "red.jpg" }, ReadSubIndex(Folder + "Copy\\PortfolioIndex.dat"));
            Get<Button>(f, "btnCopy").PerformClick();
            Assert.Equal(new[] { "green.jpg", "red.jpg" }, ReadSubIndex(Folder + "Copy\\PortfolioIndex.dat"));

            // A sub-index that cannot be written (a folder holds its name) fails the copy.
            Directory.CreateDirectory(Path.Combine(Folder + "Copy2", "PortfolioIndex.dat"));
            Get<TextBox>(f, "txtDestinationPath").Text = Folder + "Copy2";
            Assert.Throws<UnauthorizedAccessException>(() => Get<Button>(f, "btnCopy").PerformClick());
        }

        /// <summary>
        /// With no automatic match allowed, MatchForm shows the database thumbnail and the closest
        /// originals, best first; the one picked is the match.
        /// </summary>
        [Fact]
        public void MatchFormReturnsThePickedCandidate()
        {
            int GreenFile = AddPhoto(1001, Green);
            CopyFilesForm f = OpenCopyFiles(GreenFile);
            Get<Button>(f, "btnScan").PerformClick();
            Get<NumericUpDown>(f, "numThreshold").Value = 0;
            Get<CheckBox>(f, "cbDisplayDialog").Checked = true;

            int Candidates = 0;
            Image Shown = null;
            using (Answer(m =>
            {
                Assert.IsType<MatchForm>(m);
                ListView List = Get<ListView>(m, "lstCandidates");
                Candidates = List.Items.Count;
                Shown = Get<PictureBox>(m, "picThumbnail").Image;
                List.Items[0].Selected = true;
                Get<Button>(m, "btnOK").PerformClick();
            }))
                Get<Button>(f, "btnMatch").PerformClick();

            Assert.NotNull(Shown);
            Assert.InRange(Candidates, 1, 3);
            Assert.Equal(Path.Combine(Beach, "green.jpg"), DB.FileInfoArray[GreenFile].Filename);
        }

        /// <summary>
        /// Check Filesets finds the set's folder from its matched file and the set's name; a file
        /// whose closest original there is only near is asked about in MatchFileForm, and Yes
        /// takes it.
        /// </summary>
        [Fact]
        public void CheckFilesetsAsksAboutANearMatch()
        {
            int BlueFile = AddPhoto(1001, Blue);
            int NearGreenFile = AddPhoto(1002, Color.FromArgb(45, 173, 0));
            DB.FileInfoArray[BlueFile].Filename = Path.Combine(Beach, "blue.jpg");
            Array.Resize(ref DB.FileSets, 2);
            DB.FileSets[1].Name = "2021 Beach";
            DB.FileSets[1].FilesIds = new[] { Unique(BlueFile), Unique(NearGreenFile) };
            CopyFilesForm f = OpenCopyFiles(BlueFile, NearGreenFile);
            f.FileSetIndexes = new[] { 1 };
            Get<Button>(f, "btnScan").PerformClick();

            string ShownFolder = null;
            Image Thumbnail = null, Original = null;
            using (Answer(m =>
            {
                Assert.IsType<MatchFileForm>(m);
                ShownFolder = Get<Label>(m, "lblFolder").Text;
                Thumbnail = Get<PictureBox>(m, "picThumbnail").Image;
                Original = Get<PictureBox>(m, "picFile").Image;
                Get<Button>(m, "btnYes").PerformClick();
            }))
                Get<Button>(f, "btnCheckFilesets").PerformClick();

            Assert.Equal(Beach, ShownFolder);
            Assert.NotNull(Thumbnail);
            Assert.Equal(200, Original.Width);
            Assert.Equal(Path.Combine(Beach, "green.jpg"), DB.FileInfoArray[NearGreenFile].Filename);
        }

        /// <summary>
        /// Job 33: the iStock copy gets the group's keywords that iStock's list knows, with the
        /// only term of a keyword; an unknown word is reported and not added to the list.
        /// </summary>
        [Fact]
        public void SyncIStockKeywordsCopiesTheKnownWords()
        {
            int Shutter = TestDatabase.AddFile(DB, 1001, Database.AgencyType.Shutterstock, new DateTime(2021, 5, 1), Database.FileInfo.FileType.Photo, 0, 0);
            int IStock = TestDatabase.AddFile(DB, 5001, Database.AgencyType.iStockphoto, new DateTime(2021, 5, 2), Database.FileInfo.FileType.Photo, 0, 0);
            DB.JoinFiles(new[] { Unique(Shutter), Unique(IStock) });
            DB.AddKeyword(Shutter, "beach");
            DB.AddKeyword(Shutter, "sea");
            DB.AddKeyword(Shutter, "holiday");
            int BeachKw = DB.AddIStockKeyword("t1", "beach");
            int SeaKw = DB.AddIStockKeyword("t2", "sea");
            DB.AddIStockTerm(SeaKw, "term2", "sea (water)");

            SyncISKWForm f = Open(new SyncISKWForm { DB = DB, Files = new List<int> { Unique(Shutter) } });
            Assert.Equal("iStock 5001: 0 keyword(s)", Get<ListBox>(f, "lsbFiles").Items[0]);
            Get<Button>(f, "btnSync").PerformClick();

            Assert.True(DB.HasIStockKeyword(IStock, BeachKw));
            Assert.True(DB.HasIStockKeyword(IStock, SeaKw));
            Assert.Contains(IStock, DB.iStockKeywords[SeaKw].Terms[0].FileIds);
            Assert.True(DB.FileInfoArray[IStock].iStockKeywordsChanged);
            Assert.Equal(2, DB.iStockKeywords.Length);
            Assert.Equal("iStock 5001: 2 keyword(s) added, not in iStock's list: holiday", Get<ListBox>(f, "lsbFiles").Items[0]);
        }

        /// <summary>
        /// Job 36: one line per selected file, its title and the keywords of all its copies.
        /// </summary>
        [Fact]
        public void ExportIdeasWritesTitlesAndKeywords()
        {
            int Shutter = TestDatabase.AddFile(DB, 1001, Database.AgencyType.Shutterstock, new DateTime(2021, 5, 1), Database.FileInfo.FileType.Photo, 0, 0);
            int Dream = TestDatabase.AddFile(DB, 2001, Database.AgencyType.Dreamstime, new DateTime(2021, 5, 1), Database.FileInfo.FileType.Photo, 0, 0);
            int Alps = TestDatabase.AddFile(DB, 1002, Database.AgencyType.Shutterstock, new DateTime(2021, 5, 1), Database.FileInfo.FileType.Photo, 0, 0);
            TestDatabase.AddFile(DB, 1003, Database.AgencyType.Shutterstock, new DateTime(2021, 5, 1), Database.FileInfo.FileType.Photo, 0, 0);
            DB.JoinFiles(new[] { Unique(Shutter), Unique(Dream) });
            DB.FileInfoArray[Shutter].Title = "Beach at dawn";
            DB.FileInfoArray[Alps].Title = "Alpine lake";
            DB.AddKeyword(Shutter, "beach");
            DB.AddKeyword(Dream, "dawn");
            DB.AddKeyword(Dream, "beach");
            DB.AddKeyword(Alps, "lake");

            ExportIdeasForm f = Open(new ExportIdeasForm { DB = DB, logic = new Logic { DB = DB }, SelectedFileList = new[] { Unique(Shutter), Unique(Alps) } });
            string Filename = Folder + "ideas.txt";
            Get<TextBox>(f, "txtFilename").Text = Filename;
            Get<Button>(f, "btnExport").PerformClick();

            Assert.Equal(new[] { "Beach at dawn\tbeach, dawn", "Alpine lake\tlake" }, File.ReadAllLines(Filename));
        }

        /// <summary>
        /// Job 38: the dialog shows the selection's count per type and gives back the type chosen.
        /// </summary>
        [Fact]
        public void ChangeFileTypeShowsCountsAndGivesTheNewType()
        {
            ChangeFileTypeForm f = Open(new ChangeFileTypeForm());
            int[] Counters = new int[7];
            Counters[(int)Database.FileInfo.FileType.Photo] = 2;
            Counters[(int)Database.FileInfo.FileType.Count] = 1;
            f.SettCounters(Counters);
            Get<ComboBox>(f, "cmbNewType").SelectedItem = "Video";

            Assert.Contains("Photo: 2", Get<ListBox>(f, "lsbCounters").Items.Cast<string>());
            Assert.Contains("Count: 1", Get<ListBox>(f, "lsbCounters").Items.Cast<string>());
            Assert.Equal(Database.FileInfo.FileType.Video, f.GetNewType());
        }

        /// <summary>
        /// Job 40: the explorer lists the files matching the search text, starts with the files
        /// selected in the portfolio, hands the chosen ones back and leaves the portfolio's list
        /// as it was.
        /// </summary>
        [Fact]
        public void FileExplorerListsTheSearchAndReturnsTheChosenFiles()
        {
            int GreenFile = AddPhoto(1001, Green);
            int BlueFile = AddPhoto(1002, Blue);
            int RedFile = AddPhoto(1003, Red);
            DB.AddKeyword(GreenFile, "beach");
            DB.AddKeyword(BlueFile, "beach");
            DB.AddKeyword(RedFile, "alps");
            Logic logic = new Logic { DB = DB };
            ListViewItem[] PortfolioItems = logic.ListItemCache = new ListViewItem[0];

            FileExplorerForm f = Open(new FileExplorerForm { DB = DB, logic = logic, InitialSearchText = "beach", SelectedFileList = new[] { Unique(BlueFile) } });
            FlickerFreeListView List = Get<FlickerFreeListView>(f, "lstFiles");
            Assert.Equal(2, List.VirtualListSize);
            Assert.Equal(new[] { Unique(BlueFile) }, List.SelectedIndices.Cast<int>().Select(i => (int)logic.ListItemCache[i].Tag).ToArray());

            List.SelectedIndices.Clear();
            List.SelectedIndices.Add(Array.FindIndex(logic.ListItemCache, i => (int)i.Tag == Unique(GreenFile)));
            Get<Button>(f, "btnOK").PerformClick();
            f.Close();

            Assert.Equal(new[] { Unique(GreenFile) }, f.SelectedFileList);
            Assert.Same(PortfolioItems, logic.ListItemCache);
        }
    }
}
