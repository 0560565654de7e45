/*
 * Lets the user name a file set, set its budget, hours and revenue figures, and pick its files
 * from a virtual, owner-drawn list. Call SetFilesetFiles before Initialize, because Initialize
 * fills the revenue boxes only when FileSetIndex is set. Call ApplyFilters only after Initialize,
 * because it reads logic.DB. Each refresh has Logic.DisplayPortfolio fill logic.ListItemCache,
 * which the list reads row by row, and ListFiles maps each row back to a unique file index. Picks
 * wait in FilesToSelect until the form is shown. While the form is open, thumbnail load callbacks
 * are routed here. OK copies the picks into SelectedFiles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Creates a file set or edits one: name, keywords, budget, hours spent and revenue estimate,
    /// and the files picked in the list. When editing, the picked files are added to the set or
    /// removed from it.
    /// </summary>
    public partial class AddFileSetForm : Form
    {
        /// <summary>
        /// These three filters are passed unchanged to DisplayPortfolio on every refresh, so set
        /// them before Initialize or before a refresh.
        /// </summary>
        public bool[] FileTypeFilter;
        public bool[] AgencyFilter;
        public int[] SalesFilter;
        /// <summary>
        /// DrawItem writes the newest thumbnail request id here, and RefreshFileList copies it into
        /// FirstValidThumbnailRequestId.
        /// </summary>
        public long LastRequestThumbnailId;
        /// <summary>
        /// While true, RefreshFileList returns at once and the list keeps its old contents.
        /// </summary>
        public bool bIgnoreRefreshFileList;

        Logic logic;
        int ThumbnailSize;
        int AccountFileLimit;
        PortfolioSortMode SortMode;
        string SearchText = "";
        /// <summary>
        /// Null means there are no search words; otherwise it holds the matching files, possibly
        /// none.
        /// </summary>
        int[] SearchResultFiles;
        /// <summary>
        /// MonthFilter and YearFilter are -1 when no month is chosen.
        /// </summary>
        int MonthFilter = -1;
        int YearFilter = -1;
        /// <summary>
        /// Used as the list's files when the remove action is chosen.
        /// </summary>
        int[] FilesetFiles;
        /// <summary>
        /// Stays -1 for a new set, and then Initialize leaves the revenue boxes untouched.
        /// </summary>
        int FileSetIndex = -1;
        // The unique file index of each row of the list, and the files to select in it.
        int[] ListFiles = new int[0];
        List<int> FilesToSelect = new List<int>();
        int[] SelectedFiles = new int[0];
        bool bListShown = false;
        long FirstValidThumbnailRequestId;
        /// <summary>
        /// Holds the callback that was installed before the form was shown, so FormClosed can put
        /// it back.
        /// </summary>
        Action<Image, long, int, long> MainOnLoadDone;

        public AddFileSetForm()
        {
            InitializeComponent();
        }

        public void Initialize(Logic logic, Analytics analytics, int ThumbnailSize, int AccountFileLimit, PortfolioSortMode SortMode)
        {
            this.logic = logic;
            this.ThumbnailSize = ThumbnailSize;
            this.AccountFileLimit = AccountFileLimit;
            this.SortMode = SortMode;
            // Fills the revenue boxes only for an existing set, so SetFilesetFiles must already
            // have been called.
            if (FileSetIndex >= 0)
            {
                float Decrease;
                SetValue(numRevenueEstimate, analytics.EstimateMonthlyRevenue(FileSetIndex, out Decrease));
                SetValue(numRevenueDecrease, Decrease);
            }
            RefreshFileList();
        }

        /// <summary>
        /// Takes over the search text and the upload month chosen in the main window. The month
        /// index counts from the month of the oldest upload, as the main window's month list does.
        /// </summary>
        public void ApplyFilters(string SearchText, bool bFilterByMonth, int MonthFilterIndex)
        {
            this.SearchText = SearchText;
            SearchResultFiles = null;
            string[] Words = SearchText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (Words.Length > 0 && logic.DB.FileInfoArray != null)
            {
                // A search with no matches gives an empty array rather than null.
                SearchResultFiles = logic.DB.SearchFiles(Words) ?? new int[0];
            }
            MonthFilter = -1;
            YearFilter = -1;
            if (bFilterByMonth && MonthFilterIndex >= 0)
            {
                // Counts whole months from January of the oldest upload's year. For example,
                // oldest month 11 and index 3 give Months = 13, so MonthFilter = 2 and YearFilter
                // = the oldest year + 1.
                int Months = logic.DB.OldestFileUploadDate.Month - 1 + MonthFilterIndex;
                MonthFilter = Months % 12 + 1;
                YearFilter = logic.DB.OldestFileUploadDate.Year + Months / 12;
            }
            RefreshFileList();
        }

        public void SetMonthlyRevenue(float Revenue)
        {
            SetValue(numRevenueEstimate, Revenue);
        }

        public void SelectFiles(int[] Files)
        {
            FilesToSelect = new List<int>(Files);
            ApplySelection();
        }

        public void RefreshFileList()
        {
            if (bIgnoreRefreshFileList || logic == null)
            {
                return;
            }
            // Saves the current picks so they survive the rebuild. A picked file that drops out of
            // the new list stays in FilesToSelect and is selected again once it reappears.
            if (bListShown)
            {
                FilesToSelect = new List<int>(GetListSelection());
            }
            // Files are added from the whole portfolio and removed from the set's own files.
            int[] Files = FilesetFiles;
            if (IsAddAction())
            {
                // Adding lists every unique file index from 0 to the count minus 1.
                Files = new int[logic.DB.FileUniqueList == null ? 0 : logic.DB.FileUniqueList.Length];
                for (int i = 0; i < Files.Length; i++)
                {
                    Files[i] = i;
                }
            }
            // Thumbnail callbacks for requests made before this rebuild are ignored from now on,
            // since their row numbers belong to the old list.
            FirstValidThumbnailRequestId = LastRequestThumbnailId;
            logic.DisplayPortfolio(AccountFileLimit, lstFiles, SortMode, ThumbnailSize, Files, null, MonthFilter, YearFilter, SearchResultFiles, false, FileTypeFilter, AgencyFilter, SalesFilter, SearchText);
            ListFiles = new int[logic.ListItemCache == null ? 0 : logic.ListItemCache.Length];
            for (int i = 0; i < ListFiles.Length; i++)
            {
                // The cast needs DisplayPortfolio to store each file's unique index as an int in
                // the item's Tag.
                ListFiles[i] = (int)logic.ListItemCache[i].Tag;
            }
            ApplySelection();
        }

        void ApplySelection()
        {
            // A virtual list takes a selection only once it is shown; until then the files wait in
            // FilesToSelect.
            if (!bListShown)
            {
                return;
            }
            // Clears and rebuilds the selection. Contains is a list scan, so the cost is rows
            // times picks.
            lstFiles.SelectedIndices.Clear();
            for (int i = 0; i < ListFiles.Length; i++)
            {
                if (FilesToSelect.Contains(ListFiles[i]))
                {
                    lstFiles.SelectedIndices.Add(i);
                }
            }
        }

        int[] GetListSelection()
        {
            int[] Files = new int[lstFiles.SelectedIndices.Count];
            for (int i = 0; i < Files.Length; i++)
            {
                // Turns row numbers back into unique file indices through ListFiles.
                Files[i] = ListFiles[lstFiles.SelectedIndices[i]];
            }
            return Files;
        }

        public void SetFilesetFiles(int[] FilesIds, int FileSetIndex)
        {
            FilesetFiles = FilesIds;
            this.FileSetIndex = FileSetIndex;
        }

        public void SwitchCreateToUpdateButton()
        {
            btnOK.Text = "Update";
            Text = "Edit File Set";
            grpAction.Visible = true;
        }

        public void SetName(string Name)
        {
            txtName.Text = Name;
        }

        public string GetName()
        {
            return txtName.Text.Trim();
        }

        public void SetKeywords(string Keywords)
        {
            txtKeywords.Text = Keywords;
        }

        public string GetKeywords()
        {
            return txtKeywords.Text;
        }

        public void SetOverrideBudgeting(bool bOverride)
        {
            cbOverrideBudget.Checked = bOverride;
        }

        public bool OverrideBudgeting()
        {
            return cbOverrideBudget.Checked;
        }

        public void SetBudget(float Budget)
        {
            SetValue(numBudget, Budget);
        }

        public float GetBudget()
        {
            return (float)numBudget.Value;
        }

        public void SetHoursSpent(float HoursSpent)
        {
            SetValue(numHoursSpent, HoursSpent);
        }

        public float GetHoursSpent()
        {
            return (float)numHoursSpent.Value;
        }

        public void SetEstimateRevenue(bool bEstimate)
        {
            cbEstimateRevenue.Checked = bEstimate;
        }

        public bool GetEstimateRevenue()
        {
            return cbEstimateRevenue.Checked;
        }

        public float GetRevenueEstimate()
        {
            return (float)numRevenueEstimate.Value;
        }

        public float GetRevenueDecreaseEstimate()
        {
            return (float)numRevenueDecrease.Value;
        }

        /// <summary>
        /// The files picked when OK was pressed; never null.
        /// </summary>
        public int[] GetSelectedFiles()
        {
            return SelectedFiles;
        }

        public bool IsAddAction()
        {
            // Add is the default, because rbAddFiles starts checked.
            return !rbRemoveFiles.Checked;
        }

        static void SetValue(NumericUpDown Box, float Value)
        {
            if (float.IsNaN(Value) || float.IsInfinity(Value))
            {
                Value = 0;
            }
            // NaN and infinity become 0, then the value is clamped to the box's range. For
            // example, 2.5e7 becomes 10000000, and a negative budget becomes numBudget's Minimum.
            Box.Value = Math.Max(Box.Minimum, Math.Min(Box.Maximum, (decimal)Value));
        }

        private void AddFileSetForm_Shown(object sender, EventArgs e)
        {
            // Thumbnails loaded while the dialog is open are drawn in its own list.
            if (Database.ThumbMemCache != null)
            {
                // Swaps in this form's callback so thumbnails that finish loading redraw rows of
                // this list.
                MainOnLoadDone = Database.ThumbMemCache.OnLoadDone;
                Database.ThumbMemCache.OnLoadDone = OnThumbnailLoadComplete;
            }
            // From here on, selections can be applied to the list, so the picks that were waiting
            // are applied now.
            bListShown = true;
            ApplySelection();
        }

        private void AddFileSetForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Database.ThumbMemCache != null)
            {
                // Restores the saved callback. If the form was never shown, this writes back null.
                Database.ThumbMemCache.OnLoadDone = MainOnLoadDone;
            }
        }

        void OnThumbnailLoadComplete(Image Image, long Offset, int ItemIndex, long RequestId)
        {
            // Ignores stale requests, and skips the call when no window handle exists, since
            // BeginInvoke needs one.
            if (RequestId >= FirstValidThumbnailRequestId && IsHandleCreated)
            {
                // Moves the redraw onto the UI thread.
                BeginInvoke((MethodInvoker)delegate
                {
                    // The list may have shrunk since the request was made.
                    if (ItemIndex < lstFiles.VirtualListSize)
                    {
                        lstFiles.RedrawItems(ItemIndex, ItemIndex, false);
                    }
                });
            }
        }

        private void lstFiles_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Rows past the cache get an empty item, so the list never receives null.
            if (logic.ListItemCache != null && e.ItemIndex < logic.ListItemCache.Length)
            {
                e.Item = logic.ListItemCache[e.ItemIndex];
            }
            else
            {
                e.Item = new ListViewItem();
            }
        }

        private void lstFiles_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Insets the row by 2 pixels on each side, so the selection outline fits inside the
            // row.
            Rectangle Bounds = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Width - 4, e.Bounds.Height - 4);
            long RequestId;
            Image image = logic.RetrieveListViewThumbnail(e.ItemIndex, out RequestId);
            if (image != null)
            {
                e.Graphics.DrawImage(image, Bounds);
            }
            else if (e.ItemIndex < ListFiles.Length)
            {
                // Until its thumbnail is loaded a file is shown by the title of its first copy.
                Database.FileUnique File = logic.DB.FileUniqueList[ListFiles[e.ItemIndex]];
                e.Graphics.DrawRectangle(SystemPens.ControlDark, Bounds);
                e.Graphics.DrawString(logic.DB.FileInfoArray[File.FilesIds[0]].Title, Font, SystemBrushes.ControlText, Bounds);
            }
            // A RequestId of -1 means no new request was made for this row.
            if (RequestId != -1)
            {
                LastRequestThumbnailId = RequestId;
            }
            if (e.Item.Selected)
            {
                // Drawn after the thumbnail or placeholder, so the outline stays on top.
                e.Graphics.DrawRectangle(new Pen(SystemColors.Highlight, 3.0f), Bounds);
            }
        }

        private void rbRemoveFiles_CheckedChanged(object sender, EventArgs e)
        {
            // Changing either radio button changes rbRemoveFiles.Checked, so this one handler
            // rebuilds the list in both directions.
            RefreshFileList();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A name that is empty after trimming keeps the dialog open, since DialogResult is
            // left unset.
            if (GetName().Length == 0)
            {
                MessageBox.Show("Please enter a name for the file set.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Taken before DialogResult is set, because setting it closes the modal dialog.
            SelectedFiles = GetListSelection();
            DialogResult = DialogResult.OK;
        }
    }
}
