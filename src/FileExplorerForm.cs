/*
 * Lends the portfolio's list state to this window: loading saves logic's rows and items, then
 * rebuilds them through DisplayPortfolio for all unique files narrowed by the search words, and
 * closing restores them. The thumbnail cache's load callback is swapped and given back the same
 * way. The virtual list reads items and thumbnails from logic's cache by row index, and each row's
 * Tag holds the unique-file index that OK copies into SelectedFileList.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Lists every file matching the search text with its thumbnail, through the same listing as
    /// the portfolio. The files selected on OK come back in SelectedFileList. The portfolio's list
    /// state and thumbnail notifications are lent to this window and given back on closing.
    /// </summary>
    public partial class FileExplorerForm : Form
    {
        public Database DB;
        public Logic logic;
        public string InitialSearchText;
        public int[] SelectedFileList;
        /// <summary>
        /// The load request of the latest drawn row whose thumbnail was asked for.
        /// </summary>
        public long LastRequestThumbnailId;

        /// <summary>
        /// The callback in place before this window opened, put back on closing so the portfolio
        /// gets its notifications again.
        /// </summary>
        Action<Image, long, int, long> PreviousOnLoadDone;

        public FileExplorerForm()
        {
            InitializeComponent();
        }

        private void FileExplorerForm_Load(object sender, EventArgs e)
        {
            // Must come before DoSearch, which overwrites logic's rows and items.
            logic.SaveFiles();
            if (Database.ThumbMemCache != null)
            {
                PreviousOnLoadDone = Database.ThumbMemCache.OnLoadDone;
                Database.ThumbMemCache.OnLoadDone = OnThumbnailLoadComplete;
            }
            txtSearch.Text = InitialSearchText ?? "";
            DoSearch();
            // DoSearch has just rebuilt ListItemCache, so row i of the cache is list index i.
            if (SelectedFileList != null)
            {
                for (int i = 0; i < logic.ListItemCache.Length; i++)
                {
                    if (SelectedFileList.Contains((int)logic.ListItemCache[i].Tag))
                        lstFiles.SelectedIndices.Add(i);
                }
            }
        }

        private void FileExplorerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Database.ThumbMemCache != null)
            {
                Database.ThumbMemCache.OnLoadDone = PreviousOnLoadDone;
            }
            logic.RestoreFiles();
        }

        void DoSearch()
        {
            // With no words SearchResultFiles stays null, which DisplayPortfolio takes as no
            // search filter and lists every file; a search without hits passes an empty array,
            // which lists none.
            string[] Words = txtSearch.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int[] SearchResultFiles = null;
            if (Words.Length > 0 && DB.FileInfoArray != null)
            {
                SearchResultFiles = DB.SearchFiles(Words) ?? new int[0];
            }
            int[] AllFiles = DB.FileUniqueList != null ? Enumerable.Range(0, DB.FileUniqueList.Length).ToArray() : null;
            // Old selected indices would point at other files once the rows are replaced.
            lstFiles.SelectedIndices.Clear();
            // int.MaxValue as the account limit keeps the online-count cut from applying; no
            // month, year, type, agency or sales filter is passed, and rows sort by upload-date
            // metric.
            logic.DisplayPortfolio(int.MaxValue, lstFiles, PortfolioSortMode.SortByUploadDate, Database.ThumbMemCache.GetThumbnailSize(), AllFiles, null, 0, 0, SearchResultFiles, false, null, null, null, txtSearch.Text);
            lblCount.Text = lstFiles.VirtualListSize.ToString() + " file(s)";
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            DoSearch();
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DoSearch();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Tags map the selected rows back to unique-file indices; the button's DialogResult
            // then closes the form.
            SelectedFileList = new int[lstFiles.SelectedIndices.Count];
            for (int i = 0; i < lstFiles.SelectedIndices.Count; i++)
                SelectedFileList[i] = (int)logic.ListItemCache[lstFiles.SelectedIndices[i]].Tag;
        }

        private void lstFiles_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // An index past the cache gets an empty item; a cached row has its tooltip built on
            // first request.
            if (logic.ListItemCache != null && e.ItemIndex < logic.ListItemCache.Length)
            {
                logic.UpdateItemTooltip(e.ItemIndex, false);
                e.Item = logic.ListItemCache[e.ItemIndex];
            }
            else
            {
                e.Item = new ListViewItem();
            }
        }

        private void lstFiles_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Inset by one pixel on each side.
            Rectangle bounds = new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width - 2, e.Bounds.Height - 2);

            long RequestId = -1;
            // A null image with a request id means loading, so a placeholder is drawn; null with
            // -1 means no thumbnail and a blank cell.
            Image image = logic.RetrieveListViewThumbnail(e.ItemIndex, out RequestId);
            if (image != null)
            {
                e.Graphics.DrawImage(image, bounds);
            }
            else if (RequestId != -1)
            {
                e.Graphics.DrawImage(Properties.Resources.LoadingIcon, bounds);
            }

            if (RequestId != -1)
            {
                LastRequestThumbnailId = RequestId;
            }

            if (e.Item.Selected)
            {
                e.Graphics.DrawRectangle(new Pen(Color.FromArgb(255, 134, 164, 201), 2.0f), bounds.Left + 1, bounds.Top + 1, bounds.Width - 2, bounds.Height - 2);
            }
        }

        /// <summary>
        /// Called on the loader's thread.
        /// </summary>
        void OnThumbnailLoadComplete(Image Image, long Offset, int ItemIndex, long RequestId)
        {
            // The redraw is marshalled to the UI thread, and checked again there since a new
            // search may have shortened the list.
            if (lstFiles.IsHandleCreated)
            {
                lstFiles.BeginInvoke(new Action(() =>
                {
                    if (ItemIndex < lstFiles.VirtualListSize)
                        lstFiles.RedrawItems(ItemIndex, ItemIndex, false);
                }));
            }
        }
    }
}
