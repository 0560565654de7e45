/*
 * Turns the search, filter and selection controls into calls on the database and list refreshes.
 * DoSearch splits the search box into words, stores the matches in SearchResultFiles and then
 * rebuilds the portfolio list and stats. Typing in the fileset search box restarts
 * timerUpdateFilesets, so the fileset list is redrawn once typing pauses. Joining files, the
 * composites list and the iStock keyword list all map portfolio rows to unique-file indices
 * through the Tag of logic.ListItemCache items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs the words of the search box through the database. An empty box lists every file
        /// again; a query that matches nothing leaves an empty result, not the whole portfolio.
        /// </summary>
        private void DoSearch()
        {
            // Empty entries are dropped, so "  cat  dog " gives two words and a box holding only
            // spaces counts as empty.
            string[] Words = txtSearch.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A null result means no search is active.
            SearchResultFiles = null;
            if (Words.Length > 0 && logic.DB.FileInfoArray != null)
            {
                // A null from SearchFiles becomes an empty array, so a query with no match stays
                // distinct from no search.
                SearchResultFiles = logic.DB.SearchFiles(Words) ?? new int[0];
            }
            // The old selected indices point at rows of the previous list, so they are cleared
            // before the list is rebuilt.
            lstPortfolio.SelectedIndices.Clear();
            RefreshPortfolioList();
            UpdateStats();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            DoSearch();
        }

        private void btnClearSearch_Click(object sender, EventArgs e)
        {
            txtSearch.Text = "";
            DoSearch();
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DoSearch();
            }
        }

        private void txtSearchFileset_TextChanged(object sender, EventArgs e)
        {
            // Stopping and restarting the timer resets its interval on every keystroke, so only
            // the last change in a burst reaches the tick.
            timerUpdateFilesets.Stop();
            timerUpdateFilesets.Start();
        }

        private void timerUpdateFilesets_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so each pause in typing refreshes the list only once.
            timerUpdateFilesets.Stop();
            cmbFileSetSortBy_SelectedIndexChanged(sender, e);
        }

        private void btnClearSearchFileset_Click(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, so the list is refreshed through the timer
            // rather than here.
            txtSearchFileset.Text = "";
        }

        private void cmbFileSetSortBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisplayFileSetList();
            UpdateFilesetOrderButtons();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab 1 shows keywords and tab 2 shows tags; every other tab, tab 0 included, shows
            // the fileset list.
            if (tabControl1.SelectedIndex == 1)
            {
                DisplayKeywordsList();
            }
            else if (tabControl1.SelectedIndex == 2)
            {
                DisplayTagsList();
            }
            else
            {
                DisplayFileSetList();
            }
        }

        private void txtThemeSearch_TextChanged(object sender, EventArgs e)
        {
            DisplayThemes();
        }

        private void btnPrevMonthFilter_Click(object sender, EventArgs e)
        {
            // The bounds check keeps SelectedIndex from going below the first month.
            if (cmbMonthFilter.SelectedIndex > 0)
            {
                cmbMonthFilter.SelectedIndex--;
            }
        }

        private void btnNextMonthFilter_Click(object sender, EventArgs e)
        {
            if (cmbMonthFilter.SelectedIndex < cmbMonthFilter.Items.Count - 1)
            {
                cmbMonthFilter.SelectedIndex++;
            }
        }

        /// <summary>
        /// The upload month (1-12) chosen in cmbMonthFilter ("Mar 2021"), or -1 when the filter
        /// is off.
        /// </summary>
        private int GetMonthFilter()
        {
            // Items have the form "Mar 2021", eight characters, and shorter text would make the
            // Substring calls below throw.
            if (!cbFilterByMonth.Checked || cmbMonthFilter.Text.Length < 8)
            {
                return -1;
            }
            // The first three characters are looked up in MonthNames, and one is added to turn the
            // index into a month number; an unknown abbreviation gives IndexOf -1 and so returns
            // 0, not -1.
            return Array.IndexOf(MonthNames, cmbMonthFilter.Text.Substring(0, 3)) + 1;
        }

        /// <summary>
        /// The upload year chosen in cmbMonthFilter, or -1 when the filter is off.
        /// </summary>
        private int GetYearFilter()
        {
            if (!cbFilterByMonth.Checked || cmbMonthFilter.Text.Length < 8)
            {
                return -1;
            }
            // Characters 4 to 7 hold the year, so "Mar 2021" yields 2021; text that is not digits
            // makes Convert.ToInt32 throw.
            return Convert.ToInt32(cmbMonthFilter.Text.Substring(4, 4));
        }

        /// <summary>
        /// Joins the selected files into one group; the first selected group takes in the others.
        /// </summary>
        private void JoinFiles_Click(object sender, EventArgs e)
        {
            // A join needs at least two groups.
            if (lstPortfolio.SelectedIndices.Count < 2)
            {
                MessageBox.Show("Please select files to join", "Join Files", MessageBoxButtons.OK);
                return;
            }
            // The question is asked only when bConfirmFilesJoin is set; otherwise the join runs at
            // once.
            if (logic.DB.bConfirmFilesJoin &&
                MessageBox.Show("Join " + lstPortfolio.SelectedIndices.Count.ToString() + " files into one?", "Join Files", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            // Autosave is paused so no save runs while groups are being merged, and it is turned
            // back on after the list is rebuilt.
            timerDatabaseAutosave.Enabled = false;

            int[] FilesToJoin = new int[lstPortfolio.SelectedIndices.Count];
            for (int i = 0; i < FilesToJoin.Length; i++)
            {
                // The Tag of each cached list item holds the unique-file index behind that row.
                FilesToJoin[i] = (int)logic.ListItemCache[lstPortfolio.SelectedIndices[i]].Tag;
            }
            // JoinFiles reorders FileUniqueList, so the list built from the old order is dropped.
            logic.FileArray = null;
            logic.DB.JoinFiles(FilesToJoin);
            // Duplicate counts are recomputed because the join changed which files share a group.
            logic.DB.UpdateFileDuplicateCounts();

            lstPortfolio.SelectedIndices.Clear();
            // Rerunning the current query rebuilds the list against the new group order.
            DoSearch();

            timerDatabaseAutosave.Enabled = true;
        }

        private void SelectAllFiles_Click(object sender, EventArgs e)
        {
            // Every row of the virtual list is added by index, because its items are not held by
            // the ListView itself.
            for (int i = 0; i < lstPortfolio.VirtualListSize; i++)
            {
                lstPortfolio.SelectedIndices.Add(i);
            }
        }

        /// <summary>
        /// Marks the filter button while a file type, agency or sales filter leaves files out.
        /// </summary>
        private void UpdateFilterButtonImage()
        {
            // A filter counts as active when any file type or agency flag is false or any sales
            // value is nonzero.
            bool bFiltered = FileTypeFilter.Contains(false) || AgencyFilter.Contains(false) || SalesFilter.Any(v => v != 0);
            Bitmap Mark = null;
            if (bFiltered)
            {
                // The mark is a 12 by 12 orange-red dot, and a null image removes it when nothing
                // is filtered.
                Mark = new Bitmap(12, 12);
                using (Graphics g = Graphics.FromImage(Mark))
                {
                    g.FillEllipse(Brushes.OrangeRed, 1, 1, 10, 10);
                }
            }
            btnFilterByType.Image = Mark;
        }

        /// <summary>
        /// Lists the iStock keywords carried by the files selected in the portfolio, or with none
        /// selected by the files of the selected sets.
        /// </summary>
        private void UpdateIStockKeywordsListbox()
        {
            lsbIStockKeyword.BeginUpdate();
            lsbIStockKeyword.Items.Clear();
            // Nothing is listed unless a set is selected.
            if (logic.DB.iStockKeywords != null && logic.DB.FileUniqueList != null && lsbPhotoSet.SelectedIndex != -1)
            {
                // A null list stands for the "All Files" set.
                int[] UniqueFiles = lstPortfolio.SelectedIndices.Count > 0 ? lstPortfolio.SelectedIndices.Cast<int>().Select(i => (int)logic.ListItemCache[i].Tag).ToArray()
                    : BuildSelectedFilesetIds() ?? Enumerable.Range(0, logic.DB.FileUniqueList.Length).ToArray();
                // The set merges file ids from all chosen groups, so an id shared by two groups is
                // counted once.
                HashSet<int> Files = new HashSet<int>();
                foreach (int UniqueIndex in UniqueFiles)
                {
                    if (logic.DB.FileUniqueList[UniqueIndex].FilesIds != null)
                    {
                        Files.UnionWith(logic.DB.FileUniqueList[UniqueIndex].FilesIds);
                    }
                }
                foreach (Database.iStockKeyword Keyword in logic.DB.iStockKeywords)
                {
                    // A keyword is listed if it is carried by at least one collected file, in the
                    // order of iStockKeywords.
                    if (Keyword.FileIds != null && Keyword.FileIds.Any(Files.Contains))
                    {
                        lsbIStockKeyword.Items.Add(Keyword.Word);
                    }
                }
            }
            lsbIStockKeyword.EndUpdate();
        }

        /// <summary>
        /// Lists the files selected in the portfolio, the ones a composite is made from.
        /// </summary>
        private void UpdateCompositesList()
        {
            // The cache is rebuilt on each call with one item per selected portfolio row.
            CompositesListItemCache = new ListViewItem[lstPortfolio.SelectedIndices.Count];
            for (int i = 0; i < CompositesListItemCache.Length; i++)
            {
                int FileUniqueIndex = (int)logic.ListItemCache[lstPortfolio.SelectedIndices[i]].Tag;
                int[] FilesIds = logic.DB.FileUniqueList[FileUniqueIndex].FilesIds;
                // The title comes from the first file in the group; a group with no files or no
                // title is shown as "ID_" plus its index, such as ID_42.
                string Title = FilesIds != null && FilesIds.Length > 0 ? logic.DB.FileInfoArray[FilesIds[0]].Title : null;
                CompositesListItemCache[i] = new ListViewItem(string.IsNullOrEmpty(Title) ? "ID_" + FileUniqueIndex.ToString() : Title);
                CompositesListItemCache[i].Tag = FileUniqueIndex;
            }
            lstComposites.BeginUpdate();
            lstComposites.Items.Clear();
            lstComposites.Items.AddRange(CompositesListItemCache);
            lstComposites.EndUpdate();
        }

        private void timerDatabaseAutosave_Tick(object sender, EventArgs e)
        {
            // A save runs only when the database reports changes, through the same handler as the
            // save button.
            if (logic != null && logic.DB != null && logic.DB.IsDatabaseChanged())
            {
                btnSaveDB_Click(null, null);
            }
        }
    }
}
