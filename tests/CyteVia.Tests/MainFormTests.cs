/*
 * Drives the main window through its real handlers without a user: events are raised through
 * reflection, and private controls are read by field name. Ui runs each test body on its own STA
 * thread with a PostedWork context, so the stats worker's completion lands on that thread. Start
 * builds the database from MakeDatabase and logs in as the program does; it must run first inside
 * Ui. Every helper that changes the window ends with Settle, so asserts see the refreshed lists,
 * charts and tables. The Form and logic fields are shared by the helpers and disposed by Ui when
 * the body ends.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using static CyteVia.Tests.TestUi;
using SubType = CyteVia.Database.FileInfo.FileSubType;

namespace CyteVia.Tests
{
    /// <summary>
    /// The main window as the program joins it: started behind the login with LoadingDone on a
    /// database made here, driven through its wired controls and menus. Each test runs on its own
    /// UI thread; the window settings file is read from a temp folder.
    /// </summary>
    [Collection("App")]
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// A new temp folder for each test instance; it holds the database and the cache, and
        /// through XDG_CONFIG_HOME also the window settings file.
        /// </summary>
        readonly string Folder = TestDatabase.NewFolder();
        /// <summary>
        /// Kept so Dispose can put both variables back; restoring a null value removes the variable
        /// again.
        /// </summary>
        readonly string OldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly string OldDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
        MainForm Form;
        Logic logic;

        public MainFormTests()
        {
            TestDatabase.SetDatabaseFolder(Folder);
            // The window settings file is then read from and written to Folder +
            // "CyteVia/Settings.xml", which the update-tick test relies on.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            // Mono's file dialog starts in the desktop folder when the folder that it kept from
            // its last use (in the user's home) is gone; Save and Open need it to exist.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.GetTempPath());
            // SiteBoundInfo is static, so site-bound logins taken from one test's login reply
            // would otherwise stay for the next test; it is cleared at both ends.
            Database.SiteBoundInfo.Clear();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", OldConfigHome);
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", OldDesktop);
            Database.SiteBoundInfo.Clear();
            TestDatabase.Cleanup();
        }

        /// <summary>
        /// Holds what the stats worker posts back when it ends; Settle runs it on the test's
        /// thread. (Mono's own context posts it to the first thread that made a window in the
        /// process, which may be gone.)
        /// </summary>
        class PostedWork : SynchronizationContext
        {
            /// <summary>
            /// Filled from any thread by Post and drained only by Run on the UI thread.
            /// </summary>
            readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> Queue = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();

            /// <summary>
            /// Send is not overridden, so the base class runs sent work at once on the caller's
            /// thread; only posted work waits in the queue.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                Queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            /// <summary>
            /// Drains until the queue is empty, including work posted by the callbacks it runs, so
            /// one call clears every completion queued so far.
            /// </summary>
            public void Run()
            {
                while (Queue.TryDequeue(out KeyValuePair<SendOrPostCallback, object> Work))
                    Work.Key(Work.Value);
            }
        }

        /// <summary>
        /// One context per test instance: Ui installs it on the UI thread and Settle drains it.
        /// </summary>
        readonly PostedWork Posted = new PostedWork();

        void Ui(Action Body)
        {
            // Only the first exception is kept, whether it comes from the thread-exception event
            // or from the body, and it is rethrown on the test thread after the join.
            Exception Error = null;
            // An exception in a handler ends the test instead of opening the error dialog.
            ThreadExceptionEventHandler OnError = (s, e) => Error = Error ?? e.Exception;
            Thread T = new Thread(() =>
            {
                // With AutoInstall off, creating the first control does not replace Posted with a
                // WindowsFormsSynchronizationContext, so the worker's completion still goes to the
                // queue that Settle drains.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(Posted);
                Application.ThreadException += OnError;
                try { Body(); }
                catch (Exception e) { Error = Error ?? e; }
                finally
                {
                    Application.ThreadException -= OnError;
                    // Disposed on the thread that made them, whether the body passed or threw;
                    // Form and logic are null when Start never ran.
                    Form?.Dispose();
                    logic?.DB?.DisposeCache();
                    // AutoInstall is a static setting, so it is put back for the rest of the
                    // process.
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                }
            });
            // Windows Forms controls and dialogs need a single-threaded apartment.
            T.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive if a hung test is abandoned
            // after the two-minute wait.
            T.IsBackground = true;
            T.Start();
            Assert.True(T.Join(TimeSpan.FromMinutes(2)), "the test did not finish");
            // Rethrowing through ExceptionDispatchInfo keeps the failure's original stack trace in
            // the test report.
            if (Error != null)
                ExceptionDispatchInfo.Capture(Error).Throw();
        }

        /// <summary>
        /// Four files in three sets; custom order Sea, Alps, Beach, by name Alps, Beach, Sea.
        /// Sea: Shutterstock 1001 (10 in 2021, 5 in 2022, subscription) and Dreamstime 30500 (20 in
        /// 2023, prints). Alps: Shutterstock 1002 (7 in 2022). Beach: Dreamstime 60000 (3 in 2023).
        /// </summary>
        Database MakeDatabase()
        {
            Database DB = new Database(false);
            DB.Initialize(Folder);
            // Files get their indexes in the order of their first sale: 0 is Shutterstock 1001, 1
            // is Shutterstock 1002, 2 is Dreamstime 30500 and 3 is Dreamstime 60000. The sub-type,
            // text and keyword lines below use these indexes.
            DB.AddSale(Database.AgencyType.Shutterstock, new DateTime(2021, 3, 10), 1001L, 10f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.AddSale(Database.AgencyType.Shutterstock, new DateTime(2022, 5, 1), 1001L, 5f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.AddSale(Database.AgencyType.Shutterstock, new DateTime(2022, 7, 1), 1002L, 7f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.AddSale(Database.AgencyType.Dreamstime, new DateTime(2023, 2, 2), 30500L, 20f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.AddSale(Database.AgencyType.Dreamstime, new DateTime(2023, 9, 9), 60000L, 3f, 1, Database.SaleInfo.SaleType.OnDemand);
            DB.FileInfoArray[0].SubType = SubType.Subscription;
            DB.FileInfoArray[2].SubType = SubType.Prints;
            DB.FileInfoArray[0].Title = "Calm sea";
            DB.FileInfoArray[0].Description = "Waves at dawn";
            // The keyword "sand" goes on files 0 and 1. Only file 0 of these is in Sea, so a
            // search or a keyword choice narrows Sea to file 0.
            int Sand = DB.AddKeyword("sand");
            DB.AddKeyword(0, Sand);
            DB.AddKeyword(1, Sand);
            // Per-keyword sales for file 0, which the keyword sales table shows as 4 and 2.
            DB.FileInfoArray[0].KeywordSales = new[] { new Database.FileKeywordSaleInfo { KeywordIndex = Sand, DreamstimeRevenue = 4f, DreamstimeSalesCount = 2 } };
            DB.AddIStockKeyword(0, "t1", "shore");
            DB.AddIStockKeyword(3, "t2", "peak");
            DB.SetLoginPassword(Database.AgencyType.Shutterstock, "contributor", "secret");
            // One unique entry per file, with entry i holding file i, so set contents and list
            // tags are file indexes until a join merges entries.
            DB.FileUniqueList = Enumerable.Range(0, 4).Select(i => new Database.FileUnique { FilesIds = new[] { i } }).ToArray();
            // Set 0, All Files, comes from Initialize. The set lists hold indexes into
            // FileUniqueList, which is why a join later rewrites them.
            DB.FileSets = new[] { DB.FileSets[0], new Database.FileSet { Name = "Sea", FilesIds = new[] { 0, 2 } },
                new Database.FileSet { Name = "Alps", FilesIds = new[] { 1 } }, new Database.FileSet { Name = "Beach", FilesIds = new[] { 3 } } };
            // Derived online state, totals and the oldest upload date are brought up to date after
            // the direct edits above.
            DB.UpdateFileUniqueOnlineStatus();
            DB.UpdateRevenueTotals();
            DB.UpdateOldestFileUploadDate();
            // DisposeCache releases the cache in Folder again when Ui ends.
            DB.InitializeCache(Folder);
            return DB;
        }

        /// <summary>
        /// What Program.Main does after a login, with the reply of the account server.
        /// </summary>
        void Start(string Login = "user@mail.example", string Reply = "Welcome back<br/>Account type: Basic 500<br/>")
        {
            Database DB = MakeDatabase();
            // Stored as the backend login with an empty password; the account page message later
            // names this login.
            DB.SetBackendLoginPassword(Login, "");
            // The changed flag is cleared so that tests asserting IsDatabaseChanged see only the
            // change made by the action under test.
            DB.ClearChangedFlag();
            logic = new Logic { DB = DB };
            Form = new MainForm();
            // The reply's "Account type" line sets the tier and its file limit; the default Basic
            // 500 reply gives 500.
            Form.UpdateAccountTypeByLoginResponse(Reply, Login);
            Form.LoadingDone(logic, new Analytics(DB), AutoLoginResult.LoggedIn, Reply);
            // Its first tick looks for the updater next to the program and opens a notice.
            Get<System.Windows.Forms.Timer>(Form, "timerCheckAccountLimits").Stop();
            // Lets the first stats update finish, so each test starts from a settled window.
            Settle();
        }

        /// <summary>
        /// The virtual list whose row i is logic.ListItemCache[i], tagged with a file-unique index.
        /// </summary>
        FlickerFreeListView List { get { return Get<FlickerFreeListView>(Form, "lstPortfolio"); } }
        ListBox Sets { get { return Get<ListBox>(Form, "lsbPhotoSet"); } }

        /// <summary>
        /// Lets the stats timer, the stats worker and its completion run out.
        /// </summary>
        void Settle()
        {
            BackgroundWorker Worker = Get<BackgroundWorker>(Form, "workerGraphUpdate");
            System.Windows.Forms.Timer StatsTimer = Get<System.Windows.Forms.Timer>(Form, "timerUpdateStats");
            Stopwatch Watch = Stopwatch.StartNew();
            // Returns after five quiet passes in a row (at least about 100 ms), or after 60
            // seconds without failing. A busy worker or a running stats timer resets the count, so
            // work that starts again keeps it waiting.
            for (int Quiet = 0; Quiet < 5 && Watch.Elapsed < TimeSpan.FromSeconds(60);)
            {
                // DoEvents lets timer ticks and window messages run; Posted.Run then runs the
                // completion that the worker posted to this thread's context.
                Application.DoEvents();
                Posted.Run();
                Thread.Sleep(20);
                Quiet = (Worker.IsBusy || StatsTimer.Enabled) ? 0 : Quiet + 1;
            }
        }

        void Click(string Name)
        {
            // Raising Click through the protected OnClick runs the control's handlers directly,
            // with no pointer or focus involved.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Control>(Form, Name), new object[] { EventArgs.Empty });
            Settle();
        }

        void LinkClick(string Name)
        {
            LinkLabel Link = Get<LinkLabel>(Form, Name);
            // The handler receives the label's first link, as a click on its text would give.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Link, new object[] { new LinkLabelLinkClickedEventArgs(Link.Links[0]) });
            Settle();
        }

        void Menu(ContextMenu Owner, string Text)
        {
            // Items are matched by exact text; First throws when the menu has no such item, so a
            // renamed item fails the test.
            Owner.MenuItems.Cast<MenuItem>().First(m => m.Text == Text).PerformClick();
            Settle();
        }

        void ChooseSets(params string[] Names)
        {
            // Clearing first makes the selection exactly the named sets. A name that is not listed
            // gives IndexOf -1, which SetSelected rejects with an exception.
            Sets.ClearSelected();
            foreach (string Name in Names)
                Sets.SetSelected(Sets.Items.IndexOf(Name), true);
            Settle();
        }

        void ChooseFiles(params int[] FileUniqueIndexes)
        {
            // A list view takes a selection once its window exists, as on screen.
            Assert.NotEqual(IntPtr.Zero, List.Handle);
            foreach (int u in FileUniqueIndexes)
                List.SelectedIndices.Add(Array.FindIndex(logic.ListItemCache, i => (int)i.Tag == u));
            Settle();
        }

        int[] Listed()
        {
            // Only the first VirtualListSize cached rows are shown. They are sorted so that
            // asserts compare which files are listed, not their order.
            return logic.ListItemCache.Take(List.VirtualListSize).Select(i => (int)i.Tag).OrderBy(u => u).ToArray();
        }

        void SortSets(FileSetSortMode Mode)
        {
            // The combo's item index equals the FileSetSortMode value.
            Get<ComboBox>(Form, "cmbFileSetSortBy").SelectedIndex = (int)Mode;
            Settle();
        }

        string Stat(string Name)
        {
            // The row whose first cell is the name; its second cell holds the shown text, unit
            // included.
            return Get<DataGridView>(Form, "dataGridStats").Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == Name).Cells[1].Value.ToString();
        }

        string[] SetNames()
        {
            // The database order, which set moves change; the list box shows the sets in its own
            // sort.
            return logic.DB.FileSets.Select(s => s.Name).ToArray();
        }

        [Fact]
        public void ChoosingASetFillsThePortfolioList()
        {
            Ui(() =>
            {
                Start();
                // Listed by name here, although the database holds Sea, Alps, Beach.
                Assert.Equal(new object[] { "All Files", "Alps", "Beach", "Sea" }, Sets.Items.Cast<object>().ToArray());

                // Sea holds files 0 and 2. Choosing two sets lists the files of both, and All
                // Files lists every file.
                ChooseSets("Sea");
                Assert.Equal(new[] { 0, 2 }, Listed());
                ChooseSets("Alps", "Beach");
                Assert.Equal(new[] { 1, 3 }, Listed());
                ChooseSets("All Files");
                Assert.Equal(new[] { 0, 1, 2, 3 }, Listed());

                // A shown window has the list's handle, which selection in a virtual list needs.
                Assert.NotEqual(IntPtr.Zero, List.Handle);
                Menu(List.ContextMenu, "Select All Files");
                Assert.Equal(4, List.SelectedIndices.Count);

                // A range chosen with the keyboard before any row is clicked reaches the list's
                // listeners as the control gives it.
                ListViewVirtualItemsSelectionRangeChangedEventArgs Range = null;
                List.VirtualItemsSelectionRangeChanged += (s, e) => Range = e;
                typeof(ListView).GetMethod("OnVirtualItemsSelectionRangeChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List, new object[] { new ListViewVirtualItemsSelectionRangeChangedEventArgs(1, 2, true) });
                Assert.Equal(new[] { 1, 2 }, new[] { Range.StartIndex, Range.EndIndex });
            });
        }

        [Fact]
        public void SearchNarrowsTheList()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Sea");
                TextBox Search = Get<TextBox>(Form, "txtSearch");

                // "sand" is on files 0 and 1, and only file 0 of them is in Sea.
                Search.Text = "sand";
                Click("btnSearch");
                Assert.Equal(new[] { 0 }, Listed());

                Search.Text = "nothing";
                // Return in the search box starts the search, just as the button does.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Search, new object[] { new KeyEventArgs(Keys.Return) });
                Settle();
                Assert.Equal(0, List.VirtualListSize);
                Assert.Contains("containing \"nothing\"", Get<Label>(Form, "lblSearchMessage").Text);

                // Clearing the search goes back to the chosen set's files.
                Click("btnClearSearch");
                Assert.Equal(new[] { 0, 2 }, Listed());
            });
        }

        /// <summary>
        /// The set Find box re-lists the sets when its timer runs out; the sort and the month
        /// filter re-list at once.
        /// </summary>
        [Fact]
        public void SetFindBoxSortAndMonthFilterRelistAsTheyChange()
        {
            Ui(() =>
            {
                Start();
                System.Windows.Forms.Timer FindTimer = Get<System.Windows.Forms.Timer>(Form, "timerUpdateFilesets");
                Get<TextBox>(Form, "txtSearchFileset").Text = "alp";
                // The loop ends once the Find timer has fired and stopped, which is after the
                // re-listing it starts.
                while (FindTimer.Enabled)
                    Settle();
                // All Files stays listed along with the set that matches.
                Assert.Equal(new object[] { "All Files", "Alps" }, Sets.Items.Cast<object>().ToArray());
                Click("btnClearSearchFileset");
                while (FindTimer.Enabled)
                    Settle();
                SortSets(FileSetSortMode.SortCustomOrder);
                ChooseSets("Sea");
                Assert.True(Get<Button>(Form, "btnUp").Enabled);

                SortSets(FileSetSortMode.SortName);
                Assert.Equal(new object[] { "All Files", "Alps", "Beach", "Sea" }, Sets.Items.Cast<object>().ToArray());
                // With the sets sorted by name, Up is off even though a set is chosen.
                Assert.False(Get<Button>(Form, "btnUp").Enabled);

                ChooseSets("All Files");
                // Files 0 and 1 get uploads in March and April 2021, and the oldest upload date is
                // recomputed before the month list is filled.
                logic.DB.FileInfoArray[0].UploadDate = new DateTime(2021, 3, 1);
                logic.DB.FileInfoArray[1].UploadDate = new DateTime(2021, 4, 1);
                logic.DB.UpdateOldestFileUploadDate();
                ComboBox Months = Get<ComboBox>(Form, "cmbMonthFilter");
                MainForm.TimePeriodFillYearMonth(logic.DB, Months);
                // The first month listed is the one that holds file 0's upload.
                Months.SelectedIndex = 0;
                Get<CheckBox>(Form, "cbFilterByMonth").Checked = true;
                Settle();
                Assert.Equal(new[] { 0 }, Listed());
                // Next moves to April, where file 1 was uploaded; Previous moves back to March.
                Click("btnNextMonthFilter");
                Assert.Equal(new[] { 1 }, Listed());
                Click("btnPrevMonthFilter");
                Assert.Equal(new[] { 0 }, Listed());

                // Uploads of this year only: its months up to now, each once.
                for (int i = 0; i < logic.DB.FileInfoArray.Length; i++)
                    logic.DB.FileInfoArray[i].UploadDate = new DateTime(DateTime.Now.Year, 1, 1);
                logic.DB.UpdateOldestFileUploadDate();
                MainForm.TimePeriodFillYearMonth(logic.DB, Months);
                Assert.Equal(MainForm.MonthNames.Take(DateTime.Now.Month).Select(m => m + " " + DateTime.Now.Year), Months.Items.Cast<string>());
            });
        }

        /// <summary>
        /// File 30500 is sold as prints, a sub-type past the first three.
        /// </summary>
        [Fact]
        public void StatisticsTableTotalsTheSelectionWithPrintsSales()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Sea");

                // In Sea, file 0 has sales of 10 and 5 and file 2 has one of 20: three sales of
                // one download each, totalling 35 USD.
                Assert.Equal("2", Stat("Files Selected"));
                Assert.Equal("35 USD", Stat("Revenue"));
                Assert.Equal("3", Stat("Downloads"));
            });
        }

        [Fact]
        public void YearlyChartPointsAreTheSalesPerYear()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Sea");
                LinkClick("lblGraphYearly");

                Series Earnings = Get<Chart>(Form, "PrimaryChart").Series[0];
                // One point per year from 2021 to the current year: 10, 5 and 20 for 2021 to 2023,
                // and 0 for any later year.
                double[] PerYear = Enumerable.Range(2021, DateTime.Now.Year - 2021 + 1).Select(y => y == 2021 ? 10.0 : y == 2022 ? 5.0 : y == 2023 ? 20.0 : 0.0).ToArray();
                Assert.Equal(PerYear, Earnings.Points.Take(PerYear.Length).Select(p => p.YValues[0]).ToArray());

                // Sea's two files joined into one, with Dreamstime, the agency of its first copy,
                // filtered out: the Shutterstock copy counts the file once in each year.
                ChooseFiles(0, 2);
                using (Answer(f => f.DialogResult = DialogResult.Yes))
                    Menu(List.ContextMenu, "Join Files");
                Database.FileUnique Joined = logic.DB.FileUniqueList.Single(u => u.FilesIds.Length == 2);
                Assert.Equal(Database.AgencyType.Dreamstime, logic.DB.FileInfoArray[Joined.FilesIds[0]].Agency);
                Get<bool[]>(Form, "AgencyFilter")[(int)Database.AgencyType.Dreamstime] = false;
                // The chart type change redraws the chart with the changed AgencyFilter array: the
                // 20 of 2023 is gone, and the group still counts 10 and 5 through its Shutterstock
                // copy.
                Get<ComboBox>(Form, "cmbChartType").SelectedIndex = (int)ChartType.ChartRPI;
                Settle();
                Assert.Equal(new[] { 10.0, 5.0 }, Get<Chart>(Form, "PrimaryChart").Series[0].Points.Take(2).Select(p => p.YValues[0]).ToArray());
            });
        }

        [Fact]
        public void AgencyChartSlicesAreTheRevenuePerAgency()
        {
            Ui(() =>
            {
                Start();
                // The earnings slices are picked before a set is chosen, so choosing the set draws
                // them.
                Get<ComboBox>(Form, "cmbAgencyChartType").SelectedIndex = (int)AgencyChartType.AgencyChartEarnings;
                Settle();
                ChooseSets("Sea");

                DataPointCollection Slices = Get<Chart>(Form, "AgencyChart").Series[0].Points;
                // One slice per agency, indexed by AgencyType; agencies with no sale in Sea add
                // nothing, so the total is 15 plus 20.
                Assert.Equal(7, Slices.Count);
                Assert.Equal(15.0, Slices[(int)Database.AgencyType.Shutterstock].YValues[0]);
                Assert.Equal(20.0, Slices[(int)Database.AgencyType.Dreamstime].YValues[0]);
                Assert.Equal(35.0, Slices.Sum(p => p.YValues[0]));
                Assert.Equal(Database.AgencyNames[(int)Database.AgencyType.Dreamstime], Slices[(int)Database.AgencyType.Dreamstime].LegendText);

                // Shown for two sets, a sale from Germany counts once.
                logic.DB.AddSale(Database.AgencyType.Dreamstime, new DateTime(2023, 9, 10), 3, 6f, 1, Database.SaleInfo.SaleType.OnDemand, Database.CurrencyType.CurrencyUSD, "Germany", "", "", "", 0);
                logic.DB.CreateSaleDaysByFileIndex();
                Get<ComboBox>(Form, "cmbAgencyChartType").SelectedIndex = (int)AgencyChartType.AgencyChartIStockCountry;
                Settle();
                ChooseSets("Sea", "Beach");
                Assert.Equal(6.0, Get<Chart>(Form, "AgencyChart").Series[0].Points.Single(p => p.LegendText == "Germany").YValues[0]);
            });
        }

        [Fact]
        public void EarningsSplitSlicesAreTheRevenuePerSubType()
        {
            Ui(() =>
            {
                Start();
                Get<ComboBox>(Form, "cmbAgencyChartType").SelectedIndex = (int)AgencyChartType.AgencyChartEarningsSplit;
                Settle();
                ChooseSets("Sea");

                DataPointCollection Slices = Get<Chart>(Form, "AgencyChart").Series[0].Points;
                // Slices are indexed by sub-type: Subscription holds file 0's 10 and 5, and Prints
                // holds file 2's 20.
                Assert.Equal(15.0, Slices[(int)SubType.Subscription].YValues[0]);
                Assert.Equal(20.0, Slices[(int)SubType.Prints].YValues[0]);
                Assert.Equal("Prints", Slices[(int)SubType.Prints].LegendText);
                Assert.Equal(35.0, Slices.Sum(p => p.YValues[0]));
            });
        }

        [Fact]
        public void KeywordSalesTableListsTheSelectionsKeywords()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Sea");
                TabControl Tabs = Get<TabControl>(Form, "tabControl2");
                // The tab control needs its handle before it takes a tab change.
                Assert.NotEqual(IntPtr.Zero, Tabs.Handle);
                Tabs.SelectedIndex = 1;
                Settle();

                DataGridViewRow Row = Get<DataGridView>(Form, "dataGridKeywordSales").Rows.Cast<DataGridViewRow>().Single();
                // Keyword, revenue and sales count, taken from the keyword sales stored for file
                // 0.
                Assert.Equal(new object[] { "sand", "4", "2" }, Row.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
            });
        }

        /// <summary>
        /// Sorted by name, the row of a set is not its index: the keyword view must take the files
        /// of the chosen set.
        /// </summary>
        [Fact]
        public void ChoosingAKeywordShowsItsFilesInTheChosenSet()
        {
            Ui(() =>
            {
                Start();
                SortSets(FileSetSortMode.SortName);
                ChooseSets("Sea");
                // A tab control changes tabs once its window exists, as on screen.
                Assert.NotEqual(IntPtr.Zero, Get<TabControl>(Form, "tabControl1").Handle);
                Get<TabControl>(Form, "tabControl1").SelectedIndex = 1;
                Settle();

                ListViewItem Sand = Get<ListView>(Form, "lstKeywords").Items.Cast<ListViewItem>().Single(i => i.Text == "sand");
                // In Sea only file 0 carries "sand", so the row shows its revenue of 10 plus 5 and
                // one file.
                Assert.Equal("15", Sand.SubItems[1].Text);
                Assert.Equal("1", Sand.SubItems[2].Text);
                Assert.NotEqual(IntPtr.Zero, Get<ListView>(Form, "lstKeywords").Handle);
                // Choosing the keyword lists the files of the chosen set that carry it, which
                // leaves out file 1.
                Sand.Selected = true;
                Settle();
                Assert.Equal(new[] { 0 }, Listed());

                // A set stored with no file list counts as empty.
                logic.DB.FileSets[3].FilesIds = null;
                Get<TabControl>(Form, "tabControl1").SelectedIndex = 0;
                // Beach (set 3) now has no file list, so "sand" shows 0 files for it.
                ChooseSets("Beach");
                Get<TabControl>(Form, "tabControl1").SelectedIndex = 1;
                Settle();
                Assert.Equal("0", Get<ListView>(Form, "lstKeywords").Items.Cast<ListViewItem>().Single(i => i.Text == "sand").SubItems[2].Text);
            });
        }

        /// <summary>
        /// Sorted by name, the new set's row is not its index.
        /// </summary>
        [Fact]
        public void CreatingASetAddsAndSelectsIt()
        {
            Ui(() =>
            {
                Start();
                SortSets(FileSetSortMode.SortName);
                // File 1, with revenue 7, goes into the new set.
                ChooseFiles(1);
                // The dialog is filled in and confirmed with its own OK button.
                using (Answer(f => { ((AddFileSetForm)f).SetName("Bay"); Get<Button>(f, "btnOK").PerformClick(); }))
                    Click("btnAddNew");

                // The new set is appended to the database, while the name-sorted list shows it
                // between Alps and Beach and selects it there.
                Assert.Equal("Bay", SetNames().Last());
                // Totalled without "Override budget".
                Assert.Equal(7f, logic.DB.FileSets.Last().Revenue);
                Assert.Equal(new object[] { "All Files", "Alps", "Bay", "Beach", "Sea" }, Sets.Items.Cast<object>().ToArray());
                Assert.Equal("Bay", Sets.SelectedItem);
            });
        }

        [Fact]
        public void EditingASetRenamesIt()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Alps");
                Assert.True(Get<Button>(Form, "btnFileSetEdit").Enabled);
                // Here the dialog is closed by setting DialogResult to OK rather than with its
                // button.
                using (Answer(f => { ((AddFileSetForm)f).SetName("Peaks"); f.DialogResult = DialogResult.OK; }))
                    Click("btnFileSetEdit");

                // Renamed in place at index 2, with its file list kept.
                Assert.Equal(new[] { "All Files", "Sea", "Peaks", "Beach" }, SetNames());
                Assert.Equal(new[] { 1 }, logic.DB.FileSets[2].FilesIds);
                Assert.Contains("Peaks", Sets.Items.Cast<string>());

                // Removing all of its files leaves it empty, and it can be edited again.
                ChooseFiles(1);
                // Remove-files mode takes the chosen list rows out of the set.
                using (Answer(f => { Get<RadioButton>(f, "rbRemoveFiles").Checked = true; Get<Button>(f, "btnOK").PerformClick(); }))
                    Click("btnFileSetEdit");
                Assert.Equal(new int[0], logic.DB.FileSets[2].FilesIds);
                Assert.Empty(Listed());
                // The edit dialog still opens for a set that is now empty.
                bool bOpened = false;
                using (Answer(f => { bOpened = true; f.Close(); }))
                    Click("btnFileSetEdit");
                Assert.True(bOpened);
            });
        }

        [Fact]
        public void RemovingSetsAsksAndRemovesThem()
        {
            Ui(() =>
            {
                Start();
                List<string> Questions = new List<string>();
                // Every dialog is answered OK, and its title is recorded.
                using (Answer(f => { Questions.Add(f.Text); f.DialogResult = DialogResult.OK; }))
                {
                    // The menu item on All Files, whose Remove button is disabled.
                    Menu(Sets.ContextMenu, "Remove");
                    ChooseSets("Alps", "Beach");
                    Click("btnRemove");
                }

                // Only one question is asked: none for All Files, and one for the two sets
                // together.
                Assert.Equal(new[] { "Remove confirmation" }, Questions);
                Assert.Equal(new[] { "All Files", "Sea" }, SetNames());
                Assert.Equal(new object[] { "All Files", "Sea" }, Sets.Items.Cast<object>().ToArray());
                // After the removal, All Files is chosen again and lists every file.
                Assert.Equal("All Files", Sets.SelectedItem);
                Assert.Equal(new[] { 0, 1, 2, 3 }, Listed());
            });
        }

        [Fact]
        public void MovingASetUpAndDownReordersTheSets()
        {
            Ui(() =>
            {
                Start();
                // The custom order is the database order: All Files, Sea, Alps, Beach.
                SortSets(FileSetSortMode.SortCustomOrder);
                ChooseSets("Beach");
                Assert.True(Get<Button>(Form, "btnUp").Enabled);

                // Up swaps Beach with Alps, and the selection follows the moved set.
                Click("btnUp");
                Assert.Equal(new[] { "All Files", "Sea", "Beach", "Alps" }, SetNames());
                Assert.Equal("Beach", Sets.SelectedItem);

                Click("btnDown");
                Assert.Equal(new[] { "All Files", "Sea", "Alps", "Beach" }, SetNames());
                Assert.Equal("Beach", Sets.SelectedItem);
            });
        }

        /// <summary>
        /// Sorted by name, "Move Up" on Beach (row 2, set 3) would move Alps (set 2).
        /// </summary>
        [Fact]
        public void MoveFromTheMenuInASortedListMovesNoOtherSet()
        {
            Ui(() =>
            {
                Start();
                SortSets(FileSetSortMode.SortName);
                ChooseSets("Beach");

                // Under the name sort, the menu item leaves the database order unchanged.
                Menu(Sets.ContextMenu, "Move Up");
                Assert.Equal(new[] { "All Files", "Sea", "Alps", "Beach" }, SetNames());
                Assert.Equal("Beach", Sets.SelectedItem);
            });
        }

        [Fact]
        public void AutoCreateSetsGroupsFilesByIdGaps()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Sea");
                ChooseFiles(0, 2);
                // Files 0 and 2 (ids 1001 and 30500) each get a new set, appended after the four
                // existing ones.
                Menu(List.ContextMenu, "Auto Create Sets");

                Assert.Equal(new[] { "All Files", "Sea", "Alps", "Beach", "A04", "A05" }, SetNames());
                Assert.Equal(new[] { 0 }, logic.DB.FileSets[4].FilesIds);
                Assert.Equal(new[] { 2 }, logic.DB.FileSets[5].FilesIds);
            });
        }

        [Fact]
        public void FindFileInSetSelectsItsSetAndTheFile()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Alps", "Beach");
                ChooseFiles(3);
                // Beach holds file 3, so it becomes the only chosen set, and the file is selected
                // in its listing.
                Menu(List.ContextMenu, "Find File In Set");

                Assert.Equal(new object[] { "Beach" }, Sets.SelectedItems.Cast<object>().ToArray());
                Assert.Equal(new[] { 3 }, List.SelectedIndices.Cast<int>().Select(i => (int)logic.ListItemCache[i].Tag).ToArray());

                // A set hidden by the Find box is listed again and chosen.
                System.Windows.Forms.Timer FindTimer = Get<System.Windows.Forms.Timer>(Form, "timerUpdateFilesets");
                // "zzz" matches no set name, so Find File In Set must first bring Beach back into
                // the list.
                Get<TextBox>(Form, "txtSearchFileset").Text = "zzz";
                while (FindTimer.Enabled)
                    Settle();
                ChooseSets("All Files");
                ChooseFiles(3);
                Menu(List.ContextMenu, "Find File In Set");
                Assert.Equal(new object[] { "Beach" }, Sets.SelectedItems.Cast<object>().ToArray());
            });
        }

        [Fact]
        public void JoiningFilesAsksAndMakesOneGroup()
        {
            Ui(() =>
            {
                Start();
                // With this flag on, the join asks for confirmation, which is answered Yes below.
                logic.DB.bConfirmFilesJoin = true;
                ChooseSets("Sea");
                ChooseFiles(0, 2);
                using (Answer(f => f.DialogResult = DialogResult.Yes))
                    Menu(List.ContextMenu, "Join Files");

                // Four entries become three. The group holds files 0 and 2, and Sea now holds only
                // the group's index.
                Assert.Equal(3, logic.DB.FileUniqueList.Length);
                int Group = Array.FindIndex(logic.DB.FileUniqueList, u => u.FilesIds.Length == 2);
                Assert.Equal(new[] { 0, 2 }, logic.DB.FileUniqueList[Group].FilesIds.OrderBy(f => f).ToArray());
                Assert.Equal(new[] { Group }, logic.DB.FileSets[1].FilesIds);
                Assert.Equal(new[] { Group }, Listed());
                // The joined group keeps Sea's revenue at 35.
                Assert.Equal("35 USD", Stat("Revenue"));
            });
        }

        [Fact]
        public void DeletingFilesHidesThem()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Sea");
                ChooseFiles(2);
                using (Answer(f => f.DialogResult = DialogResult.Yes))
                    Menu(List.ContextMenu, "Delete Files");

                // The file keeps its index and is marked Hidden, so Sea lists only file 0.
                Assert.Equal(Database.FileInfo.FileStatus.Hidden, logic.DB.FileInfoArray[2].Status);
                Assert.Equal(new[] { 0 }, Listed());
                Assert.True(logic.DB.IsDatabaseChanged());
            });
        }

        /// <summary>
        /// The cleared texts are saved, so the next fetch reads them again after a restart.
        /// </summary>
        [Fact]
        public void RedownloadMetaClearsTheTextsAndMarksTheDatabaseChanged()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Sea");
                ChooseFiles(0);
                using (Answer(f => f.DialogResult = DialogResult.Yes))
                    Menu(List.ContextMenu, "Redownload Meta");

                // The title is left empty, and the changed flag that Start cleared is set again.
                Assert.Equal("", logic.DB.FileInfoArray[0].Title);
                Assert.True(logic.DB.IsDatabaseChanged());
            });
        }

        /// <summary>
        /// The files exported stay online (they were marked offline as if deleted).
        /// </summary>
        [Fact]
        public void ExportMetadataWritesTheFilesTextsAndKeepsThemOnline()
        {
            Ui(() =>
            {
                Start();
                ChooseSets("Sea");
                ChooseFiles(0);
                string Csv = Folder + "meta.csv";
                using (Answer(f => PickFile(f, Csv)))
                    Menu(List.ContextMenu, "Export Metadata");

                // One line each for file 0's file name, title, description and keywords.
                Assert.Equal(new[] { "ID_0.jpg", "Calm sea", "Waves at dawn", "sand" }, File.ReadAllLines(Csv));
                // Exporting leaves file 0's unique entry online.
                Assert.True(logic.DB.FileUniqueList[0].bOnline);
            });
        }

        /// <summary>
        /// Fills the file name of the save or open dialog and presses Save or Open.
        /// </summary>
        static void PickFile(Form Dialog, string FileName)
        {
            Control[] All = Descendants(Dialog).ToArray();
            // The file name box is taken to be the last combo box that is a plain ComboBox, not a
            // subclass, and that can be typed in.
            All.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = FileName;
            // Button texts may carry an & mnemonic, so it is dropped before comparing.
            All.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick();
        }

        static IEnumerable<Control> Descendants(Control Parent)
        {
            // Depth first, with each control yielded before its children.
            foreach (Control Child in Parent.Controls)
            {
                yield return Child;
                foreach (Control Grandchild in Descendants(Child))
                    yield return Grandchild;
            }
        }

        [Fact]
        public void SaveButtonAndAutosaveWriteTheDatabase()
        {
            Ui(() =>
            {
                Start();
                // A folder chosen in Preferences is used from the next start.
                TestDatabase.SetDatabaseFolder(TestDatabase.NewFolder());
                string DatabaseFile = Folder + Database.DatabaseFileName;
                Click("btnSaveDatabase");
                Assert.True(File.Exists(DatabaseFile));

                File.Delete(DatabaseFile);
                logic.DB.SetChangedFlag();
                // The autosave tick is raised directly, with the changed flag set so that there is
                // something to save.
                typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Get<System.Windows.Forms.Timer>(Form, "timerDatabaseAutosave"), new object[] { EventArgs.Empty });

                // Loading the file back shows that the autosave wrote the whole database again.
                Database Saved = Database.Load(Folder, true, out string ErrorMsg);
                Assert.Null(ErrorMsg);
                Assert.Equal(new[] { "All Files", "Sea", "Alps", "Beach" }, Saved.FileSets.Select(s => s.Name).ToArray());
                Assert.Equal(4, Saved.FileInfoArray.Length);
            });
        }

        [Fact]
        public void OwnerGetsThemesIStockKeywordsAndComposites()
        {
            Ui(() =>
            {
                Start("owner@mail.example");
                Assert.Equal(3, Get<TabControl>(Form, "tabControl1").TabCount);
                Assert.Equal(4, Get<TabControl>(Form, "tabControl2").TabCount);

                ChooseSets("Sea", "Beach");
                // The iStock keywords of the listed files: "shore" on file 0 and "peak" on file 3.
                Assert.Equal(new object[] { "shore", "peak" }, Get<ListBox>(Form, "lsbIStockKeyword").Items.Cast<object>().ToArray());

                ChooseFiles(0);
                Assert.Equal(new object[] { "shore" }, Get<ListBox>(Form, "lsbIStockKeyword").Items.Cast<object>().ToArray());
                // Choosing file 0 narrows the list to its own keyword, and its title appears among
                // the composites.
                Assert.Equal(new[] { "Calm sea" }, Get<ListView>(Form, "lstComposites").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());

                // Create Theme takes its name from the search box text.
                Get<TextBox>(Form, "txtSearch").Text = "sand";
                Menu(List.ContextMenu, "Create Theme");
                Assert.Equal(new object[] { "sand" }, Get<ListBox>(Form, "lsbThemes").Items.Cast<object>().ToArray());
            });
        }

        [Fact]
        public void BehindTheLoginTheReplySetsTierAndSiteBoundLogins()
        {
            Ui(() =>
            {
                Start(Reply: "Welcome back<br/>Account type: Pro 1000<br/>Dreamstime=contributor<br/>");

                // Both values come from the reply alone; MakeDatabase stored a login for
                // Shutterstock only, not for Dreamstime.
                Assert.Equal(1000, Form.GetAccountFileLimit());
                logic.DB.GetLoginPassword(Database.AgencyType.Dreamstime, out string Login, out _);
                Assert.Equal("contributor", Login);
            });
        }

        /// <summary>
        /// The account re-check ends with the tier that its worker read from the reply, none when
        /// the server refused.
        /// </summary>
        void Recheck(AccountType? Tier)
        {
            // Raises the worker's completed event with the tier as its Result and no error, as if
            // the re-check had run.
            typeof(BackgroundWorker).GetMethod("OnRunWorkerCompleted", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Get<BackgroundWorker>(Form, "accountUpdateDetectorWorker"), new object[] { new RunWorkerCompletedEventArgs(Tier, null, false) });
            Settle();
        }

        /// <summary>
        /// Job 3 with 501 files online on the Basic 500 tier: a refused re-check changes nothing;
        /// OK on the limit notice opens the account page of the stored login (with no browser
        /// here, Process.Start of its address fails and the page says so); a higher tier from the
        /// re-check lists every file, a lower one the limit again; btnAccount opens the page.
        /// </summary>
        [Fact]
        public void AccountChecksTellOfTheLimitAndTierChangesAndOpenTheAccountPage()
        {
            Ui(() =>
            {
                Start();
                // With MakeDatabase's four files this makes 501, one more than the Basic 500
                // limit.
                for (int i = 0; i < 497; i++)
                    TestDatabase.AddFile(logic.DB, 5000 + i, Database.AgencyType.Shutterstock, new DateTime(2021, 1, 1), Database.FileInfo.FileType.Photo, 0, 0);
                // As a fetch leaves them.
                logic.DB.CreateSaleDaysByFileIndex();
                // Re-lists as after a fetch, keeping to the 500-file limit.
                Form.UpdateFinished();
                Settle();
                Assert.Equal(500, List.VirtualListSize);

                List<string> Opened = new List<string>();
                List<string> Texts = new List<string>();
                // Each form type is answered once per round. The OpeningAccountForm is left open
                // so that its text can still be read when the message box for the failed page
                // appears.
                using (Answer(f =>
                {
                    if (f is OpeningAccountForm || Opened.Contains(f.GetType().Name))
                        return;
                    Opened.Add(f.GetType().Name);
                    if (f is AccountInfoForm)
                        Texts.Add(Get<Label>(f, "lblInfo").Text);
                    if (f is AccountInfoForm || f is AccountUpgradeInfoForm)
                        Get<Button>(f, "btnOK").PerformClick();
                    else if (f is AccountExpiredInfoForm)
                        Get<Button>(f, "btnCancel").PerformClick();
                    else
                    {
                        // The remaining case is the message box: the open notice's text and the
                        // box title are both recorded.
                        Texts.Add(Get<Label>(Application.OpenForms.OfType<OpeningAccountForm>().Single(), "lblInfo").Text);
                        Texts.Add(f.Text);
                        f.Close();
                    }
                }))
                {
                    // A refused re-check keeps the tier. The limit check then shows the limit
                    // notice, and its OK leads to the account page, which fails to open.
                    Recheck(null);
                    Form.CheckAccountLimits();
                    Assert.Equal(new[] { "AccountInfoForm", "MessageBoxForm" }, Opened);
                    Assert.Contains("(500 files)", Texts[0]);
                    Assert.Contains("account page of user@mail.example", Texts[1]);
                    Assert.Equal("Account Page", Texts[2]);

                    Opened.Clear();
                    // A higher tier lists all 501 files.
                    Recheck(AccountType.Pro1000);
                    Form.CheckAccountLimits();
                    Assert.Equal(new[] { "AccountUpgradeInfoForm" }, Opened);
                    Assert.Equal(501, List.VirtualListSize);

                    Opened.Clear();
                    // A lower tier opens the expired notice by itself, without CheckAccountLimits,
                    // and the list falls back to 500.
                    Recheck(AccountType.Basic500);
                    Assert.Equal(new[] { "AccountExpiredInfoForm" }, Opened);
                    Assert.Equal(500, List.VirtualListSize);
                    Assert.Equal(500, Form.GetAccountFileLimit());

                    Opened.Clear();
                    // The account button goes the same way, to the page and then its failure
                    // message.
                    Click("btnAccount");
                    Assert.Equal(new[] { "MessageBoxForm" }, Opened);
                }
            });
        }

        /// <summary>
        /// Job 4. The updater is looked for in the working folder. UpdateResultForm opens only
        /// with "update_success" on the command line, which a test cannot set: here the tick must
        /// not open it, and the last version that it would show is the one that the settings
        /// hold from the last run, where the closing window writes the running version.
        /// </summary>
        [Fact]
        public void FirstTickAsksForAMissingOrOldUpdaterAndKeepsTheLastVersion()
        {
            string ProgramFolder = Environment.CurrentDirectory;
            Directory.CreateDirectory(Folder + "CyteVia");
            // The settings the window reads at start, in the folder that XDG_CONFIG_HOME now
            // names.
            File.WriteAllText(Folder + "CyteVia/Settings.xml", "<SettingsStorage><LastVersion>1.0.0.0</LastVersion></SettingsStorage>");
            try
            {
                Ui(() =>
                {
                    Start();
                    // From here on the updater is looked for in Folder.
                    Environment.CurrentDirectory = Folder;
                    Assert.Equal("1.0.0.0", Get<string>(Form, "LastVersion"));
                    List<string> Opened = new List<string>();
                    Action Tick = () =>
                    {
                        typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(Get<System.Windows.Forms.Timer>(Form, "timerCheckAccountLimits"), new object[] { EventArgs.Empty });
                        Settle();
                    };
                    // Every dialog is cancelled, and its type is recorded.
                    using (Answer(f => { Opened.Add(f.GetType().Name); Get<Button>(f, "btnCancel").PerformClick(); }))
                    {
                        Tick();
                        Assert.Equal(new[] { "ComponentMissingForm" }, Opened);
                        // A one-byte file is enough to count as present, and no question follows.
                        File.WriteAllBytes(Folder + "CyteViaDownloader.exe", new byte[1]);
                        Tick();
                        Assert.Single(Opened);
                        // With its write time set back, the same file is asked about again.
                        File.SetLastWriteTime(Folder + "CyteViaDownloader.exe", new DateTime(2018, 8, 31));
                        Tick();
                        Assert.Equal(2, Opened.Count);
                    }
                    // Closing a window that has its handle, as on screen.
                    Assert.NotEqual(IntPtr.Zero, Form.Handle);
                    // Closing writes the running version into the settings file, which is checked
                    // once the UI thread has ended.
                    Form.Close();
                });
            }
            finally
            {
                // The working folder is process-wide, so it is restored even when the test fails.
                Environment.CurrentDirectory = ProgramFolder;
            }
            Assert.Contains("<LastVersion>" + typeof(MainForm).Assembly.GetName().Version + "</LastVersion>", File.ReadAllText(Folder + "CyteVia/Settings.xml"));
        }

        /// <summary>
        /// Files 0 and 3 share a name, and so do 1 and 2. Listed newest first, 3 and 0 are joined
        /// first and the groups of 1 and 2 move down; file 1, in two sets, must still lead their
        /// join so that the group stays in both.
        /// </summary>
        [Fact]
        public void JoinSameFilenamesKeepsTheGroupInTheMostSets()
        {
            Ui(() =>
            {
                Start("owner@mail.example");
                // File 1 is put in two sets, Alps and Beach, each time alongside file 3.
                logic.DB.FileSets[2].FilesIds = new[] { 1, 3 };
                logic.DB.FileSets[3].FilesIds = new[] { 3, 1 };
                // The same names in different folders: sea.jpg for files 0 and 3, and alps.jpg for
                // files 1 and 2.
                logic.DB.FileInfoArray[0].Filename = Folder + "a/sea.jpg";
                logic.DB.FileInfoArray[3].Filename = Folder + "b/sea.jpg";
                logic.DB.FileInfoArray[1].Filename = Folder + "a/alps.jpg";
                logic.DB.FileInfoArray[2].Filename = Folder + "b/alps.jpg";
                ChooseFiles(0, 1, 2, 3);
                Menu(List.ContextMenu, "Join Same Filesnames");

                // Two groups remain; the one holding files 1 and 2 stays in both sets, and the
                // list shows the two group indexes.
                Assert.Equal(2, logic.DB.FileUniqueList.Length);
                int Alps = Array.FindIndex(logic.DB.FileUniqueList, u => u.FilesIds.Contains(1));
                Assert.Equal(new[] { 1, 2 }, logic.DB.FileUniqueList[Alps].FilesIds.OrderBy(f => f).ToArray());
                Assert.Contains(Alps, logic.DB.FileSets[2].FilesIds);
                Assert.Contains(Alps, logic.DB.FileSets[3].FilesIds);
                Assert.Equal(new[] { 0, 1 }, Listed());
            });
        }

        /// <summary>
        /// The picked name is stored, and the change is one to save.
        /// </summary>
        [Fact]
        public void ManualMatchStoresThePickedFile()
        {
            Ui(() =>
            {
                Start("owner@mail.example");
                string Picked = Folder + "sea.jpg";
                // The picked file is created, so the open dialog has a real file to accept.
                File.WriteAllBytes(Picked, new byte[1]);
                ChooseSets("Sea");
                ChooseFiles(0);
                using (Answer(f => PickFile(f, Picked)))
                    Menu(List.ContextMenu, "Manual Match Filenames");

                Assert.Equal(Picked, logic.DB.FileInfoArray[0].Filename);
                Assert.True(logic.DB.IsDatabaseChanged());
            });
        }

        /// <summary>
        /// One 150-pixel row of the two thumbnails (300x200 become 225 wide) on a white page; file 1,
        /// with no thumbnail, is left off.
        /// </summary>
        [Fact]
        public void ExportIdeasPageDrawsTheSelectedThumbnails()
        {
            Ui(() =>
            {
                Start("owner@mail.example");
                using (Bitmap Red = TestDatabase.Picture(300, 200, Color.Red))
                {
                    logic.DB.SetThumbnailsImage(0, Red);
                    logic.DB.SetThumbnailsImage(2, Red);
                }
                ChooseFiles(0, 1, 2);
                string Page = Folder + "page.jpg";
                using (Answer(f => PickFile(f, Page)))
                    Menu(List.ContextMenu, "Export Ideas Page");

                using (Bitmap Saved = new Bitmap(Page))
                {
                    Assert.Equal(new Size(2316, 165), Saved.Size);
                    // x 400 falls on a red thumbnail, where green is near 0; x 500 falls on the
                    // white page, where green is near 255.
                    Assert.InRange(Saved.GetPixel(400, 80).G, 0, 20);
                    Assert.InRange(Saved.GetPixel(500, 80).G, 235, 255);
                }
            });
        }

        /// <summary>
        /// The new entry shows from the next refresh of the list.
        /// </summary>
        [Fact]
        public void ImportFilesMakesAnEntryWithAThumbnail()
        {
            Ui(() =>
            {
                Start("owner@mail.example");
                string Picked = Folder + "new.jpg";
                using (Bitmap Photo = TestDatabase.Picture(400, 200, Color.Red))
                    Photo.Save(Picked, ImageFormat.Jpeg);
                using (Answer(f => PickFile(f, Picked)))
                    Menu(List.ContextMenu, "Import Files");

                Assert.Equal(5, logic.DB.FileInfoArray.Length);
                // The imported file gets the next index, 4, and is entered under Bigstock.
                Assert.Equal(Database.AgencyType.Bigstock, logic.DB.FileInfoArray[4].Agency);
                using (Image Thumbnail = logic.DB.GetThumbnailSync(4))
                    Assert.Equal(new Size(256, 256), Thumbnail.Size);
                // Clearing the search triggers the refresh that lists the new entry.
                Click("btnClearSearch");
                Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Listed());
            });
        }

        [Fact]
        public void ChangeFileTypeChangesTheSelectedFiles()
        {
            Ui(() =>
            {
                Start("owner@mail.example");
                ChooseSets("Sea");
                ChooseFiles(0, 2);
                // The new type is picked by item text and confirmed.
                using (Answer(f => { Get<ComboBox>(f, "cmbNewType").SelectedItem = "Video"; f.DialogResult = DialogResult.OK; }))
                    Menu(List.ContextMenu, "Change File Type");

                // Only files 0 and 2 change, and file 0's list row is rebuilt with the new type in
                // its tooltip.
                Assert.Equal(new[] { "Video", "Photo", "Video", "Photo" }, logic.DB.FileInfoArray.Select(f => f.Type.ToString()).ToArray());
                Assert.Contains("Video: Shutterstock", logic.ListItemCache.First(i => (int)i.Tag == 0).ToolTipText);
                Assert.True(logic.DB.IsDatabaseChanged());
            });
        }

        /// <summary>
        /// The set is named by the first all-digit folder and the one after it ("_Video" dropped);
        /// a name with no set is reported.
        /// </summary>
        [Fact]
        public void AddFilesToFilesetsAddsByFolderName()
        {
            Ui(() =>
            {
                Start("owner@mail.example");
                logic.DB.FileSets[3].Name = "2021 Beach";
                // File 1's path gives the set name "2021 Beach", which matches set 3; file 2's
                // path gives "2022 Snow", which no set has.
                logic.DB.FileInfoArray[1].Filename = @"e:\Stock\Portfolio\2021\Beach_Video\a.mov";
                logic.DB.FileInfoArray[2].Filename = @"e:\Stock\Portfolio\2022\Snow\c.jpg";
                ChooseFiles(1, 2);
                bool bReported = false;
                using (Answer(f => { bReported = true; f.DialogResult = DialogResult.OK; }))
                    Menu(List.ContextMenu, "Add Files To Filesets");

                Assert.True(bReported);
                // File 1 is appended after file 3, and the set revenue is recomputed: 3 plus 7 is
                // 10.
                Assert.Equal(new[] { 3, 1 }, logic.DB.FileSets[3].FilesIds);
                Assert.Equal(10f, logic.DB.FileSets[3].Revenue);
            });
        }

        /// <summary>
        /// The whole start through Program.Main: the stored account login is refused, the login
        /// dialog is closed without logging in, and Main returns without opening the main window.
        /// </summary>
        [Fact]
        public void RefusedLoginAtStartEndsTheProgram()
        {
            // An account login with a password, saved to disk for Program.Main to load.
            Database DB = MakeDatabase();
            DB.SetBackendLoginPassword("user@mail.example", "secret");
            DB.Save(Folder);
            // Only the saved copy is used from here on.
            DB.DisposeCache();

            bool bLoginShown = false;
            bool bMainShown = false;
            Ui(() =>
            {
                // Ticks every 200 ms inside Main's own message loop. It closes the login dialog,
                // ends the loop if the main window appears, and cancels any other modal dialog.
                System.Windows.Forms.Timer Watch = new System.Windows.Forms.Timer { Interval = 200 };
                Watch.Tick += (s, e) =>
                {
                    foreach (Form Open in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (Open is LoginForm)
                        {
                            bLoginShown = true;
                            Open.Close();
                        }
                        else if (Open is MainForm)
                        {
                            bMainShown = true;
                            Application.ExitThread();
                        }
                        else if (Open.Modal)
                            Open.DialogResult = DialogResult.Cancel;
                    }
                };
                Watch.Start();
                // Main is private and static; it is called on this UI thread and must return after
                // the refused login.
                typeof(MainForm).Assembly.GetType("CyteVia.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                Watch.Stop();
                new Database(false).DisposeCache();
            });

            Assert.True(bLoginShown);
            Assert.False(bMainShown);
        }
    }
}
