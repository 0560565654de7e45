/*
 * Drives the app's dialogs inside a real modal message loop. Each test first fills a dialog the
 * way the main form does. It then hands ShowModal a list of UI steps that run inside ShowDialog,
 * and afterwards checks the dialog's getters and the database. Values seen during the steps are
 * copied into locals, so the outer assertions can read them once ShowDialog has returned. Tests
 * that need data call NewLogic, which builds a fresh sample database in this instance's folder,
 * and Dispose calls TestDatabase.Cleanup after every test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static CyteVia.Tests.TestUi;

namespace CyteVia.Tests
{
    /// <summary>
    /// The dialogs driven through their own members in the order MainForm uses them (jobs 5, 16,
    /// 17, 22), on the sample database in a temp folder.
    /// </summary>
    [Collection("App")]
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own folder
        /// from NewFolder.
        /// </summary>
        readonly string Folder = TestDatabase.NewFolder();
        /// <summary>
        /// Assigned only by NewLogic, so it stays null in tests that never call it, such as
        /// PreferencesRefuseAPasswordWithoutLogin.
        /// </summary>
        Database DB;

        public void Dispose()
        {
            TestDatabase.Cleanup();
        }

        /// <summary>
        /// Shows Dialog modally and runs each step, one per timer tick, inside its message loop;
        /// when the steps are done, whatever is still open is closed, so nothing waits for a
        /// person. Returns what ShowDialog returned.
        /// </summary>
        static DialogResult ShowModal(Form Dialog, params Action[] Steps)
        {
            // Each step is wrapped so that it ignores the form argument Answer passes. A final
            // close is appended so ShowDialog returns even when no step closes the dialog. The
            // Answer handle is disposed only after ShowDialog has returned.
            using (Answer(Steps.Select(Step => (Action<Form>)(f => Step())).Append(f => f.Close()).ToArray()))
                return Dialog.ShowDialog();
        }

        /// <summary>
        /// Closes the open message box and returns its caption; null when none is open.
        /// </summary>
        static string CloseMessageBox()
        {
            // The box is matched by the runtime type name, because there is no public type to
            // compare with; if several are open, the first in OpenForms order is taken.
            Form Box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (Box == null)
                return null;
            // The caption is read before Close, because the tests identify the message by its
            // caption rather than its text.
            string Caption = Box.Text;
            Box.Close();
            return Caption;
        }

        static void Click(Form Dialog, string Name)
        {
            // The button is looked up by its control name, so renaming a button in the designer
            // breaks these tests at this call.
            Get<Button>(Dialog, Name).PerformClick();
        }

        Logic NewLogic()
        {
            // Each call replaces DB with a newly created sample, so a test sees only the changes
            // made by its own dialog.
            DB = TestDatabase.CreateSample(Folder);
            return new Logic { DB = DB };
        }

        [Fact]
        public void PreferencesKeepTheLoginsAndMarkAnAgencyForDownloadAgain()
        {
            Logic logic = NewLogic();
            PreferencesForm Form = new PreferencesForm();
            string Login, Password;
            // As btnPreferences_Click fills the dialog; Dreamstime is bound to the account.
            DB.GetLoginPassword(Database.AgencyType.Shutterstock, out Login, out Password);
            Form.SetShutterstockLoginPassword(Login, Password, false);
            DB.GetLoginPassword(Database.AgencyType.Dreamstime, out Login, out Password);
            Form.SetDreamstimeLoginPassword(Login, Password, true);
            DB.GetLoginPassword(Database.AgencyType.A123RF, out Login, out Password);
            Form.Set123RFLoginPassword(Login, Password, false);
            // A null login is passed in, but GetDepositphotosLoginPassword later gives back an
            // empty string.
            Form.SetDepositphotosLoginPassword(null, "", false);
            Form.SetBigstockLoginPassword(null, "", false);
            Form.CreditType = Database.AdobeStockCreditType.CreditCustom;
            // Two rates are given, 1 and then 0.5; the dialog fills in every later year up to the
            // current one.
            Form.CreditRate = new Database.ExchangeRate[] { new Database.ExchangeRate { Year = 2005, Rate = 1 }, new Database.ExchangeRate { Year = 2006, Rate = 0.5f } };
            Form.SetIStockUpdateKeywords(true);
            Form.SetShutterstockUpdateKeywordDownloads(false);
            Form.SetLoginName("user@mail.example");
            Form.SetThreadCount(8);
            Form.SetDatabase(DB);
            Form.SetDatabaseFolder(Folder);

            CheckedListBox ForceFiles = null;
            DialogResult Result = ShowModal(Form,
                () =>
                {
                    Assert.True(Get<TextBox>(Form, "txtDreamstimeLogin").ReadOnly);
                    Assert.False(Get<TextBox>(Form, "txtShutterstockLogin").ReadOnly);
                    Get<TextBox>(Form, "txtShutterstockLogin").Text = "ssuser2";
                    Get<TextBox>(Form, "txtBigstockLogin").Text = "bsuser";
                    Get<TextBox>(Form, "txtBigstockPassword").Text = "bspass";
                    // The rate is typed as text; the result holds it as 0.75f, so the grid value
                    // is parsed when OK is pressed.
                    Get<DataGridView>(Form, "gridCreditRate").Rows[1].Cells[1].Value = "0.75";
                    // Only the agencies with a stored login can be fetched again.
                    ForceFiles = Get<CheckedListBox>(Form, "clbForceUpdateFiles");
                    Assert.Equal(new[] { "Shutterstock", "Dreamstime" }, ForceFiles.Items.Cast<object>().Select(i => i.ToString()));
                    // Item 1 is Dreamstime. The flag comes back at index 3 of the seven-entry
                    // bForceUpdateFiles array, so that array follows agency order, not the list's
                    // order.
                    ForceFiles.SetItemChecked(1, true);
                },
                () => Click(Form, "btnOK"));

            Assert.Equal(DialogResult.OK, Result);
            Form.GetShutterstockLoginPassword(out Login, out Password);
            // Only the login was edited, yet the password stored in the sample database, sspass,
            // is kept.
            Assert.Equal(new[] { "ssuser2", "sspass" }, new[] { Login, Password });
            Form.GetDreamstimeLoginPassword(out Login, out Password);
            Assert.Equal(new[] { "dtuser", "dtpass" }, new[] { Login, Password });
            Form.GetBigstockLoginPassword(out Login, out Password);
            Assert.Equal(new[] { "bsuser", "bspass" }, new[] { Login, Password });
            Form.GetDepositphotosLoginPassword(out Login, out Password);
            Assert.Equal(new[] { "", "" }, new[] { Login, Password });
            // Set because the Shutterstock login changed and a Bigstock login was added.
            Assert.True(Form.bLoginChanged);
            Assert.Equal(new[] { false, false, false, true, false, false, false }, Form.bForceUpdateFiles);
            Assert.DoesNotContain(true, Form.bForceUpdateSales);
            Assert.Equal(Database.AdobeStockCreditType.CreditCustom, Form.CreditType);
            // Every year up to this one has a rate; a new year starts with the one before.
            Assert.Equal(DateTime.Now.Year - Database.FirstAdobeStockYear + 1, Form.CreditRate.Length);
            // The third year was filled with 0.5 when the grid loaded, so editing the second year
            // to 0.75 afterwards leaves it at 0.5.
            Assert.Equal(new[] { 1f, 0.75f, 0.5f }, Form.CreditRate.Take(3).Select(r => r.Rate));
            Assert.True(Form.GetIStockUpdateKeywords());
            Assert.False(Form.GetShutterstockUpdateKeywordDownloads());
            Assert.Equal(8, Form.GetThreadCount());
            Assert.Equal(Folder, Form.GetDatabaseFolder());
        }

        [Fact]
        public void PreferencesRefuseAPasswordWithoutLogin()
        {
            // No database is created or set here, so the login check must not depend on one.
            PreferencesForm Form = new PreferencesForm();
            Form.SetShutterstockLoginPassword("ssuser", "sspass", false);
            Form.SetDatabaseFolder(Folder);
            string Caption = null;
            bool bStillOpen = false;

            DialogResult Result = ShowModal(Form,
                () =>
                {
                    // A login of only a space still counts as empty while a password is stored, so
                    // OK shows a message box instead of closing.
                    Get<TextBox>(Form, "txtShutterstockLogin").Text = " ";
                    Click(Form, "btnOK");
                },
                () => Caption = CloseMessageBox(),
                () => bStillOpen = Form.Visible,
                () => Click(Form, "btnAccountPage"));

            Assert.Equal("Preferences", Caption);
            Assert.True(bStillOpen);
            // The account page button still answers as MainForm reads it.
            Assert.Equal(DialogResult.Ignore, Result);
        }

        [Fact]
        public void NewFileSetGivesBackTheChosenFilesAndFigures()
        {
            Logic logic = NewLogic();
            AddFileSetForm Dialog = new AddFileSetForm();
            // As btnAddNew_Click prepares the dialog: the main list's selection is group 2.
            Dialog.bIgnoreRefreshFileList = true;
            Dialog.LastRequestThumbnailId = 0;
            Dialog.Initialize(logic, new Analytics(DB), 64, 500, PortfolioSortMode.SortByRevenue);
            // Seven entries each, all true, so no file type or agency is filtered out; the four
            // sales filter values stay zero.
            Dialog.FileTypeFilter = Enumerable.Repeat(true, 7).ToArray();
            Dialog.AgencyFilter = Enumerable.Repeat(true, 7).ToArray();
            Dialog.SalesFilter = new int[4];
            Dialog.ApplyFilters("", false, 0);
            Dialog.SetMonthlyRevenue(0);
            Dialog.SelectFiles(new[] { 2 });
            Dialog.bIgnoreRefreshFileList = false;
            Dialog.RefreshFileList();
            int ListedFiles = 0;

            DialogResult Result = ShowModal(Dialog,
                () =>
                {
                    ListView Files = Get<ListView>(Dialog, "lstFiles");
                    // The list is virtual: its rows come from logic.ListItemCache, and each row's
                    // Tag holds the group index.
                    ListedFiles = Files.VirtualListSize;
                    Assert.Equal(new[] { 2 }, Files.SelectedIndices.Cast<int>().Select(i => (int)logic.ListItemCache[i].Tag));
                    // The row whose Tag is group 1 is added to the preselected group 2, so the
                    // expected selection is {1, 2}.
                    Files.SelectedIndices.Add(Enumerable.Range(0, ListedFiles).Single(i => (int)logic.ListItemCache[i].Tag == 1));
                    Get<TextBox>(Dialog, "txtName").Text = "Sea";
                    Get<TextBox>(Dialog, "txtKeywords").Text = "sea, waves";
                    Get<CheckBox>(Dialog, "cbOverrideBudget").Checked = true;
                    Get<NumericUpDown>(Dialog, "numBudget").Value = 120.5m;
                    Get<NumericUpDown>(Dialog, "numHoursSpent").Value = 3.5m;
                    Get<CheckBox>(Dialog, "cbEstimateRevenue").Checked = true;
                    Get<NumericUpDown>(Dialog, "numRevenueEstimate").Value = 12m;
                },
                () => Click(Dialog, "btnOK"));
            logic.RestoreFiles();

            Assert.Equal(DialogResult.OK, Result);
            // Three rows are listed because no filter removes any group of the sample.
            Assert.Equal(3, ListedFiles);
            Assert.True(Dialog.IsAddAction());
            Assert.Equal("Sea", Dialog.GetName());
            Assert.Equal("sea, waves", Dialog.GetKeywords());
            // Sorted first, because GetSelectedFiles is not bound to return the groups in any
            // order.
            Assert.Equal(new[] { 1, 2 }, Dialog.GetSelectedFiles().OrderBy(f => f));
            Assert.True(Dialog.OverrideBudgeting());
            Assert.Equal(120.5f, Dialog.GetBudget());
            Assert.Equal(3.5f, Dialog.GetHoursSpent());
            Assert.True(Dialog.GetEstimateRevenue());
            Assert.Equal(12f, Dialog.GetRevenueEstimate());
            // Only the revenue estimate was entered, so the decrease estimate stays 0 for a new
            // set.
            Assert.Equal(0f, Dialog.GetRevenueDecreaseEstimate());
        }

        [Fact]
        public void EditedFileSetRemovesTheChosenFilesWithTheEstimateOfAnalytics()
        {
            Logic logic = NewLogic();
            Analytics analytics = new Analytics(DB);
            // Adds a third set, index 2, holding groups 0 and 1 with estimation on; the estimate
            // and decrease below are computed for it before the dialog opens.
            Array.Resize(ref DB.FileSets, 3);
            DB.FileSets[2].Name = "Mixed";
            DB.FileSets[2].FilesIds = new[] { 0, 1 };
            DB.FileSets[2].bEstimateRevenue = true;
            float Decrease;
            float Estimate = analytics.EstimateMonthlyRevenue(2, out Decrease);
            AddFileSetForm Dialog = new AddFileSetForm();
            // As btnFileSetEdit_Click prepares the dialog.
            Dialog.SwitchCreateToUpdateButton();
            Dialog.SetName(DB.FileSets[2].Name);
            Dialog.SetKeywords(DB.FileSets[2].Keywords);
            Dialog.SetOverrideBudgeting(DB.FileSets[2].bOverrideBudget);
            Dialog.SetBudget(DB.FileSets[2].Budget);
            Dialog.SetHoursSpent(DB.FileSets[2].HoursSpent);
            Dialog.bIgnoreRefreshFileList = true;
            // The set's files and index are given before Initialize, in the same order the main
            // form uses.
            Dialog.SetFilesetFiles(DB.FileSets[2].FilesIds, 2);
            Dialog.Initialize(logic, analytics, 64, 500, PortfolioSortMode.SortByRevenue);
            Dialog.SetEstimateRevenue(DB.FileSets[2].bEstimateRevenue);
            Dialog.FileTypeFilter = Enumerable.Repeat(true, 7).ToArray();
            Dialog.AgencyFilter = Enumerable.Repeat(true, 7).ToArray();
            Dialog.SalesFilter = new int[4];
            Dialog.ApplyFilters("", false, 0);
            // Groups 1 and 2 are selected, but group 2 is not in the set, so once removing is
            // chosen only group 1 is left selected.
            Dialog.SelectFiles(new[] { 1, 2 });
            Dialog.bIgnoreRefreshFileList = false;
            Dialog.RefreshFileList();
            int[] Listed = null;

            DialogResult Result = ShowModal(Dialog,
                () => Get<RadioButton>(Dialog, "rbRemoveFiles").Checked = true,
                () =>
                {
                    Listed = logic.ListItemCache.Select(i => (int)i.Tag).OrderBy(f => f).ToArray();
                    Get<TextBox>(Dialog, "txtName").Text = "Beach only";
                    Click(Dialog, "btnOK");
                });

            Assert.Equal(DialogResult.OK, Result);
            Assert.NotEqual(0f, Decrease);
            // The dialog's figures must match what Analytics computed for set 2, to two decimal
            // places.
            Assert.Equal(Estimate, Dialog.GetRevenueEstimate(), 2);
            Assert.Equal(Decrease, Dialog.GetRevenueDecreaseEstimate(), 2);
            // Removing lists only the set's own files and gives back the chosen one of them.
            Assert.Equal(new[] { 0, 1 }, Listed);
            Assert.False(Dialog.IsAddAction());
            Assert.Equal(new[] { 1 }, Dialog.GetSelectedFiles());
            Assert.Equal("Beach only", Dialog.GetName());
            Assert.True(Dialog.GetEstimateRevenue());
        }

        [Fact]
        public void FileSetWithoutNameIsRefused()
        {
            // Pressing OK with an empty name shows a box captioned "New File Set" and leaves the
            // dialog open. Cancel then closes it with DialogResult.Cancel.
            Logic logic = NewLogic();
            AddFileSetForm Dialog = new AddFileSetForm();
            Dialog.Initialize(logic, new Analytics(DB), 64, 500, PortfolioSortMode.SortByRevenue);
            string Caption = null;
            bool bStillOpen = false;

            DialogResult Result = ShowModal(Dialog,
                () => Click(Dialog, "btnOK"),
                () => Caption = CloseMessageBox(),
                () => bStillOpen = Dialog.Visible,
                () => Click(Dialog, "btnCancel"));

            Assert.Equal("New File Set", Caption);
            Assert.True(bStillOpen);
            Assert.Equal(DialogResult.Cancel, Result);
        }

        [Fact]
        public void SplittingACopyLeavesTwoGroupsWithTheirTotals()
        {
            Logic logic = NewLogic();
            // Group 0 holds Shutterstock 1001 and Dreamstime 2001; set 1 "Beach" holds group 0.
            int Shutterstock = DB.FileUniqueList[0].FilesIds.Single(f => DB.FileInfoArray[f].Agency == Database.AgencyType.Shutterstock);
            int Dreamstime = DB.FileUniqueList[0].FilesIds.Single(f => DB.FileInfoArray[f].Agency == Database.AgencyType.Dreamstime);
            float ShutterstockRevenue = DB.FileInfoArray[Shutterstock].Revenue;
            float DreamstimeRevenue = DB.FileInfoArray[Dreamstime].Revenue;
            Assert.NotEqual(0f, ShutterstockRevenue);
            Assert.NotEqual(0f, DreamstimeRevenue);
            EditFileForm Editor = new EditFileForm();
            Editor.Init(DB, 0);
            int CopiesLeft = 0;

            ShowModal(Editor,
                () =>
                {
                    ListView Copies = Get<ListView>(Editor, "lstCopies");
                    Assert.Equal(2, Copies.Items.Count);
                    // The selection is cleared first so that only the Dreamstime copy is selected;
                    // the link label then shows that copy's link.
                    Copies.SelectedItems.Clear();
                    Copies.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == Dreamstime).Selected = true;
                    Assert.Equal(DB.GetFileLink(Dreamstime), Get<LinkLabel>(Editor, "lnkFile").Text);
                    // Splitting moves the selected copy into a new group. With one copy left,
                    // nothing more can be split, so the button is disabled.
                    Click(Editor, "btnSplit");
                    CopiesLeft = Copies.Items.Count;
                    Assert.False(Get<Button>(Editor, "btnSplit").Enabled);
                },
                () => Click(Editor, "btnClose"));

            Assert.True(Editor.bFilesWereSplit);
            // Single requires exactly one new group, because one copy was split off.
            int NewGroup = Editor.SplitFileIndex.Single();
            Assert.Equal(1, CopiesLeft);
            Assert.Equal(new[] { Shutterstock }, DB.FileUniqueList[0].FilesIds);
            Assert.Equal(new[] { Dreamstime }, DB.FileUniqueList[NewGroup].FilesIds);
            // Totals are recalculated after the split: group 0 keeps only the Shutterstock copy's
            // revenue, and set 1, which holds group 0, drops to the same amount.
            Assert.Equal(ShutterstockRevenue, DB.FileUniqueList[0].Revenue, 3);
            Assert.Equal(DreamstimeRevenue, DB.FileUniqueList[NewGroup].Revenue, 3);
            Assert.Equal(ShutterstockRevenue, DB.FileSets[1].Revenue, 3);
        }
    }
}
