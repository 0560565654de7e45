/*
 * Runs the fileset side of the main window: it draws the per-agency chart, works out which files
 * the selected filesets cover, fills the portfolio list from those filesets or from selected
 * keywords, and creates, edits, removes and reorders filesets. A change of fileset selection runs
 * lsbPhotoSet_SelectedIndexChanged, which sets button states and calls RefreshPortfolioList, which
 * gets file indexes from BuildSelectedFilesetIds and passes them to logic.DisplayPortfolio.
 * FileSetList maps each list row to an index in logic.DB.FileSets, where fileset 0 is the All
 * Files group. The create and edit handlers pause the autosave timer, wrap an AddFileSetForm
 * dialog in logic.SaveFiles and logic.RestoreFiles, write the results back, flag the database
 * changed and rebuild the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using static CyteVia.AgencyAPI;
using static CyteVia.Program;

namespace CyteVia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Rebuilds AgencyChart for the chart type in chartParams: one new series, a bar or 3D pie
        /// style, a label format, points from the values and a "No Sales" title when nothing sold.
        /// ValuesPerAgency needs at least one value, since element 0 seeds the range. The
        /// per-agency types need Database.AgencyCount entries, and the earnings split needs an
        /// entry for every FileSubType index named below.
        /// </summary>
        private void UpdateAgencyPieChart(ChartParams chartParams, double[] ValuesPerAgency)
        {
            AgencyChart.Series.Clear();
            // Clearing the series first means the new series starts with no points, so in every
            // loop below Points[i] is the point AddY has just added.
            AgencyChart.Series.Add(GetAgencyChartTitle());

            // Calculate chart min and max
            double min = ValuesPerAgency[0];
            double max = ValuesPerAgency[0];
            // Tracks the smallest and largest value, which are read only at the end to decide the
            // "No Sales" title. The else-if is enough because min never exceeds max: for values 5,
            // 2, 9, min goes from 5 to 2 and max goes from 5 to 9.
            foreach (var nvalue in ValuesPerAgency)
            {
                float value = (float)nvalue;

                if (value < min)
                {
                    min = value;
                }
                else if (value > max)
                {
                    max = value;
                }
            }

            // hide legends for bar charts
            if (chartParams.agencyChartType == AgencyChartType.AgencyChartRPD ||
                chartParams.agencyChartType == AgencyChartType.AgencyChartRPI ||
                chartParams.agencyChartType == AgencyChartType.AgencyChartSTR ||
                chartParams.agencyChartType == AgencyChartType.AgencyChartIStockCountry ||
                chartParams.agencyChartType == AgencyChartType.AgencyChartIStockRegion)
            {
                // The five bar types draw one horizontal bar per entry, so they need no legend,
                // and the 3D style is turned off.
                AgencyChart.Series[0].ChartType = SeriesChartType.Bar;

                AgencyChart.Legends[0].Enabled = false;
                if (GetAgencyChartType() == AgencyChartType.AgencyChartSTR)
                {
                    // Axes[1] is the value axis. STR values are percentages, so the range is fixed
                    // at 0 to 100 and a 40 bar fills 40 percent of the width whatever the other
                    // values are.
                    AgencyChart.ChartAreas[0].Axes[1].Minimum = 0.0;
                    AgencyChart.ChartAreas[0].Axes[1].Maximum = 100.0;
                }
                else
                {
                    // NaN lets the chart pick the axis range from the data again. This undoes a 0
                    // to 100 range left on the same chart area by an earlier STR chart.
                    AgencyChart.ChartAreas[0].Axes[1].Minimum = Double.NaN;
                    AgencyChart.ChartAreas[0].Axes[1].Maximum = Double.NaN;
                }
                AgencyChart.ChartAreas[0].Area3DStyle.Enable3D = false;
            }
            else
            {
                // Every other type is a 3D pie with its legend shown, because pie slices have no
                // axis labels and are told apart by their LegendText.
                AgencyChart.Series[0].ChartType = SeriesChartType.Pie;

                // Enable all pie legends
                AgencyChart.Legends[0].Enabled = true;
                AgencyChart.ChartAreas[0].Area3DStyle.Enable3D = true;
            }

            // Display value or percentage
            switch (chartParams.agencyChartType)
            {
                case AgencyChartType.AgencyChartEarnings:
                case AgencyChartType.AgencyChartEarningsSplit:
                case AgencyChartType.AgencyChartEarningsByFileType:
                case AgencyChartType.AgencyChartIStockCountry:
                case AgencyChartType.AgencyChartIStockRegion:
                case AgencyChartType.AgencyChartRPI:
                case AgencyChartType.AgencyChartRPD:
                    // Chart keywords format each point's value. The money types show a dollar sign
                    // and two decimals, so 1234.5 reads as $1,234.50 in an English culture.
                    AgencyChart.Series[0].Label = "$#VAL{N2}";
                    break;

                case AgencyChartType.AgencyChartDownloads:
                    // Downloads are counts and are shown as whole numbers.
                    AgencyChart.Series[0].Label = "#VAL{D}";
                    break;

                case AgencyChartType.AgencyChartSTR:
                    // STR values show two decimals and a percent sign, so 12.5 shows as 12.50%.
                    AgencyChart.Series[0].Label = "#VAL{N2}%";
                    break;
            }
            // Set pie values
            if (chartParams.agencyChartType != AgencyChartType.AgencyChartEarningsSplit &&
                chartParams.agencyChartType != AgencyChartType.AgencyChartEarningsByFileType &&
                chartParams.agencyChartType != AgencyChartType.AgencyChartIStockCountry &&
                chartParams.agencyChartType != AgencyChartType.AgencyChartIStockRegion)
            {
                // The per-agency types get one point per agency, named from Database.AgencyNames,
                // and the running total feeds the extra RPI bar. The loop bound is
                // Database.AgencyCount, not the array length, so extra values are ignored and a
                // shorter array throws.
                double total = 0;

                for (int i = 0; i < Database.AgencyCount; i++)
                {
                    total += ValuesPerAgency[i];

                    AgencyChart.Series[0].Points.AddY(ValuesPerAgency[i]);
                    AgencyChart.Series[0].Points[i].IsValueShownAsLabel = true;
                    AgencyChart.Series[0].Points[i].LegendText = Database.AgencyNames[i];
                    if (chartParams.agencyChartType == AgencyChartType.AgencyChartRPD ||
                        chartParams.agencyChartType == AgencyChartType.AgencyChartRPI ||
                        chartParams.agencyChartType == AgencyChartType.AgencyChartSTR)
                    {
                        // Bar types label the axis with the agency name, while pies put their
                        // value labels outside the slices.
                        AgencyChart.Series[0].Points[i].AxisLabel = Database.AgencyNames[i];
                    }
                    else
                    {
                        AgencyChart.Series[0].Points[i]["PieLabelStyle"] = "Outside";
                    }
                }
                if (chartParams.agencyChartType == AgencyChartType.AgencyChartRPI)
                {
                    // RPI gets one more bar holding the sum of all agency values. It is added
                    // after the agency points, so its index is the point count read before AddY.
                    int index = AgencyChart.Series[0].Points.Count;
                    AgencyChart.Series[0].Points.AddY(total);
                    AgencyChart.Series[0].Points[index].IsValueShownAsLabel = true;
                    AgencyChart.Series[0].Points[index].LegendText = "Total";
                    AgencyChart.Series[0].Points[index].AxisLabel = "Total";
                }
            }
            else if (chartParams.agencyChartType == AgencyChartType.AgencyChartEarningsSplit)
            {
                // The earnings split gets one slice per value, and legend names are then set by
                // FileSubType position. Each enum value used below must therefore be a valid point
                // index.
                for (int i = 0; i < ValuesPerAgency.Length; i++)
                {
                    AgencyChart.Series[0].Points.AddY(ValuesPerAgency[i]);
                    AgencyChart.Series[0].Points[i].IsValueShownAsLabel = true;
                    AgencyChart.Series[0].Points[i]["PieLabelStyle"] = "Outside";
                }

                AgencyChart.Series[0].Points[(int)Database.FileInfo.FileSubType.Subscription].LegendText = "Subscription";
                AgencyChart.Series[0].Points[(int)Database.FileInfo.FileSubType.OnDemand].LegendText = "On Demand";
                AgencyChart.Series[0].Points[(int)Database.FileInfo.FileSubType.Enhanced].LegendText = "Enhanced";
                AgencyChart.Series[0].Points[(int)Database.FileInfo.FileSubType.Custom].LegendText = "Custom";
                AgencyChart.Series[0].Points[(int)Database.FileInfo.FileSubType.Prints].LegendText = "Prints";
                AgencyChart.Series[0].Points[(int)Database.FileInfo.FileSubType.Delayed].LegendText = "Delayed";
                AgencyChart.Series[0].Points[(int)Database.FileInfo.FileSubType.Partner].LegendText = "Partner";
                AgencyChart.Series[0].Points[(int)Database.FileInfo.FileSubType.General].LegendText = "General";
            }
            else if (chartParams.agencyChartType == AgencyChartType.AgencyChartEarningsByFileType)
            {
                // Earnings by file type names slice i after FileType value i, so the values must
                // follow the order of that enum.
                for (int i = 0; i < ValuesPerAgency.Length; i++)
                {
                    AgencyChart.Series[0].Points.AddY(ValuesPerAgency[i]);
                    AgencyChart.Series[0].Points[i].IsValueShownAsLabel = true;
                    AgencyChart.Series[0].Points[i]["PieLabelStyle"] = "Outside";

                    if (chartParams.agencyChartType == AgencyChartType.AgencyChartEarningsByFileType)
                    {
                        AgencyChart.Series[0].Points[i].LegendText = ((Database.FileInfo.FileType)i).ToString();
                    }
                    else
                    {
                        AgencyChart.Series[0].Points[i].LegendText = ((Database.FileInfo.FileSubType)i).ToString();
                    }
                }
            }
            else if (chartParams.agencyChartType == AgencyChartType.AgencyChartIStockCountry ||
                     chartParams.agencyChartType == AgencyChartType.AgencyChartIStockRegion)
            {
                // Country and region bars take their axis and legend names from TopSalesCountries
                // by position, so that list must be at least as long as the values.
                for (int i = 0; i < ValuesPerAgency.Length; i++)
                {
                    AgencyChart.Series[0].Points.AddY(ValuesPerAgency[i]);
                    AgencyChart.Series[0].Points[i].IsValueShownAsLabel = true;
                    AgencyChart.Series[0].Points[i].AxisLabel = TopSalesCountries[i];
                    AgencyChart.Series[0].Points[i].LegendText = TopSalesCountries[i];
                }
            }

            // Titles are cleared on every call. Only the sales-based types get the "No Sales"
            // title, which is added when the smallest and largest values were both zero.
            AgencyChart.Titles.Clear();
            if (chartParams.agencyChartType == AgencyChartType.AgencyChartEarnings ||
                chartParams.agencyChartType == AgencyChartType.AgencyChartEarningsSplit ||
                chartParams.agencyChartType == AgencyChartType.AgencyChartDownloads ||
                chartParams.agencyChartType == AgencyChartType.AgencyChartEarningsByFileType ||
                chartParams.agencyChartType == AgencyChartType.AgencyChartIStockCountry ||
                chartParams.agencyChartType == AgencyChartType.AgencyChartIStockRegion)
            {
                if (min == 0 && max == 0)
                {
                    AgencyChart.Titles.Add("No Sales");
                }
            }
        }

        /// <summary>
        /// Returns the file indexes covered by the selected filesets, or null when no row is
        /// selected. A single selection returns that fileset's own FilesIds array, which may be
        /// null for the All Files group. Several selections are merged without duplicates: sets
        /// {1,4} and {4,7} give 1, 4 and 7, in dictionary order.
        /// </summary>
        int[] BuildSelectedFilesetIds()
        {
            if (lsbPhotoSet.SelectedIndex == -1)
            {
                return null;
            }

            if (lsbPhotoSet.SelectedIndices.Count == 1)
            {
                return logic.DB.FileSets[FileSetList[lsbPhotoSet.SelectedIndex]].FilesIds;
            }

            // The dictionary is used only as a set of keys, so a file that belongs to several
            // selected filesets is listed once.
            var selectedFilesetIds = new Dictionary<int, int>();
            for (int selectedIndicesIndex = 0; selectedIndicesIndex < lsbPhotoSet.SelectedIndices.Count; selectedIndicesIndex++)
            {
                int currentFileset = FileSetList[lsbPhotoSet.SelectedIndices[selectedIndicesIndex]];

                if (logic.DB.FileSets[currentFileset].FilesIds != null)
                {
                    // FilesIds entries are indexes into logic.DB.FileUniqueList, the same kind of
                    // index the All Files branch below produces. A fileset other than 0 with null
                    // FilesIds adds nothing.
                    for (int i = 0; i < logic.DB.FileSets[currentFileset].FilesIds.Length; i++)
                    {
                        if (!selectedFilesetIds.ContainsKey(logic.DB.FileSets[currentFileset].FilesIds[i]))
                        {
                            selectedFilesetIds.Add(logic.DB.FileSets[currentFileset].FilesIds[i], 0); // the 0 here is the value for the dictionary, not used for anything
                        }
                    }
                }
                else if (currentFileset == 0)
                {
                    // "Everything" group, all files
                    for (int i = 0; i < logic.DB.FileUniqueList.Length; i++)
                    {
                        // For the All Files group every FileUniqueList index is added, so the
                        // result covers all files whatever else is selected with it.
                        if (!selectedFilesetIds.ContainsKey(i))
                        {
                            selectedFilesetIds.Add(i, 0); // the 0 here is the value for the dictionary, not used for anything
                        }
                    }
                }
            }

            // Copies the keys into the plain array that logic.DisplayPortfolio takes.
            var filesetIds = new int[selectedFilesetIds.Count];
            int index = 0;
            foreach (var idx in selectedFilesetIds)
            {
                filesetIds[index++] = idx.Key;
            }

            return filesetIds;
        }
        /// <summary>
        /// Fills lstPortfolio through logic.DisplayPortfolio, either from the selected filesets or,
        /// on a tab other than the first with keywords selected, from the files carrying those
        /// keywords. Both paths apply the same sort, size, date, type, agency, sales and text
        /// filters. An empty result shows a centered message that describes the search. The method
        /// returns at once while bIgnorePortfolioListRefresh is set or when the needed selection is
        /// missing.
        /// </summary>
        void RefreshPortfolioList()
        {
            if (bIgnorePortfolioListRefresh)
            {
                return;
            }

            // The fileset view is used on the first tab, and on any tab when no keyword is
            // selected.
            if (tabControl1.SelectedIndex == 0 || lstKeywords.SelectedItems.Count == 0)
            {
                if (lsbPhotoSet.SelectedIndex == -1)
                {
                    return;
                }
                int FilesetIndex = FileSetList[lsbPhotoSet.SelectedIndex];
                FirstValidThumbnailRequestId = LastRequestThumbnailId;
                logic.DisplayPortfolio(GetAccountFileLimit(), lstPortfolio, GetSortMode(), GetThumbnailSize(), BuildSelectedFilesetIds(), null, GetMonthFilter(), GetYearFilter(), SearchResultFiles, cbShowUnassigned.Checked, FileTypeFilter, AgencyFilter, SalesFilter, txtSearch.Text);
                // VirtualListSize holds the row count after DisplayPortfolio, so zero means the
                // filters together left nothing to show.
                if (lstPortfolio.VirtualListSize == 0)
                {
                    int count = 0;
                    // Counts the checked file types. The last FileTypeFilter entry is left out
                    // both here and when the types are named.
                    for (int i = 0; i < FileTypeFilter.Length - 1; i++)
                    {
                        if (FileTypeFilter[i])
                        {
                            count++;
                        }
                    }

                    string types = "";
                    // When every counted type is checked the message just says "files". Otherwise
                    // the checked type names are joined as an English list: with types 0, 1 and 3
                    // checked, count is 3, so index 2 gets " or " and the result is "T0, T1 or
                    // T3".
                    if (count == FileTypeFilter.Length - 1)
                    {
                        types = "files";
                    }
                    else
                    {
                        int index = 0;
                        for (int i = 0; i < FileTypeFilter.Length - 1; i++)
                        {
                            if (FileTypeFilter[i])
                            {
                                if (index > 0)
                                {
                                    if (index == count - 1)
                                    {
                                        types += " or ";
                                    }
                                    else
                                    {
                                        types += ", ";
                                    }
                                }
                                // Appending the enum value to the string adds its name.
                                types += (Database.FileInfo.FileType)i;
                                index++;
                            }
                        }
                    }

                    string searchMessage;
                    if (!cbShowUnassigned.Checked)
                    {
                        searchMessage = "No " + types + " found";
                    }
                    else
                    {
                        searchMessage = "No unassigned " + types + " found";
                    }
                    // The fileset name is added only when FilesIds is not null, which leaves out
                    // the All Files group. For example, with unassigned on, set "Beach", search
                    // "sun" and the month filter on, the message reads No unassigned files found
                    // in Beach containing "sun" uploaded in, followed by the month text.
                    if (logic.DB.FileSets[FilesetIndex].FilesIds != null)
                    {
                        searchMessage += " in " + logic.DB.FileSets[FilesetIndex].Name;
                    }
                    if (txtSearch.Text.Length > 0)
                    {
                        searchMessage += " containing \"" + txtSearch.Text + "\"";
                    }
                    if (cbFilterByMonth.Checked)
                    {
                        searchMessage += " uploaded in " + cmbMonthFilter.Text;
                    }
                    lblSearchMessage.Text = searchMessage;
                    lblSearchMessage.Visible = true;
                    // The first SetBounds moves only X, which centers the label horizontally. The
                    // second moves only Y and puts the label 50 pixels below the vertical center,
                    // because 100 is added before halving.
                    lblSearchMessage.SetBounds((lstPortfolio.Width - lblSearchMessage.Width) / 2, 0, 0, 0, BoundsSpecified.X);
                    lblSearchMessage.SetBounds(0, (lstPortfolio.Height - lblSearchMessage.Height + 100) / 2, 0, 0, BoundsSpecified.Y);
                }
                else
                {
                    lblSearchMessage.Visible = false;
                }
            }
            else
            {
                if (lstKeywords.SelectedItems.Count == 0)
                {
                    return;
                }
                // Keyword search
                FirstValidThumbnailRequestId = LastRequestThumbnailId;
                // keywordFiles starts with a single -1, and each match is appended after it, so
                // DisplayPortfolio never gets null here, even when nothing matches. A file tagged
                // with two selected keywords is appended once for each keyword.
                int[] keywordFiles = new int[] { -1 };
                for (int keyword = 0; keyword < lstKeywords.SelectedItems.Count; keyword++)
                {
                    int keywordIndex = (int)lstKeywords.SelectedItems[keyword].Tag;
                    // Gathers the selected fileset's file indexes into a set for quick membership
                    // tests. This uses SelectedIndex, the lowest selected row, even when several
                    // filesets are selected.
                    var selectedFilesetFilesIds = new HashSet<int>();

                    if (logic.DB.FileSets[FileSetList[lsbPhotoSet.SelectedIndex]].FilesIds != null)
                    {
                        for (int i = 0; i < logic.DB.FileSets[FileSetList[lsbPhotoSet.SelectedIndex]].FilesIds.Length; i++)
                        {
                            selectedFilesetFilesIds.Add(logic.DB.FileSets[FileSetList[lsbPhotoSet.SelectedIndex]].FilesIds[i]);
                        }
                    }

                    // A Tag of -1, or a keyword with no files, adds nothing.
                    if (keywordIndex != -1 && logic.DB.FileKeywords[keywordIndex].FileIds != null)
                    {
                        for (int file = 0; file < logic.DB.FileKeywords[keywordIndex].FileIds.Length; file++)
                        {
                            int fileId = logic.DB.FileKeywords[keywordIndex].FileIds[file];
                            // Row 0 is the All Files group, so every keyword file is taken after
                            // its file id is mapped to a FileUniqueList index.
                            if (lsbPhotoSet.SelectedIndex == 0)
                            {
                                // All Files fileset - add all
                                if (Database.FileIdToUniqueIdIndex[fileId] >= 0) // File may have been removed by the user, skip it
                                {
                                    Array.Resize(ref keywordFiles, keywordFiles.Length + 1);
                                    keywordFiles[keywordFiles.Length - 1] = Database.FileIdToUniqueIdIndex[fileId];
                                }
                            }
                            else if (logic.DB.FileSets[FileSetList[lsbPhotoSet.SelectedIndex]].FilesIds != null)
                            {
                                // For a real fileset, the keyword's file id is mapped to a
                                // FileUniqueList index and kept only when the fileset holds that
                                // index.
                                int fileIndex = Database.FileIdToUniqueIdIndex[fileId];
                                if (selectedFilesetFilesIds.Contains(fileIndex)) // check the file is in the fileset
                                {
                                    Array.Resize(ref keywordFiles, keywordFiles.Length + 1);
                                    keywordFiles[keywordFiles.Length - 1] = fileIndex;
                                }
                            }
                        }
                    }
                }
                // Makes the same call as the fileset view, but with the keyword matches as the
                // file list.
                logic.DisplayPortfolio(GetAccountFileLimit(), lstPortfolio, GetSortMode(), GetThumbnailSize(), keywordFiles, null, GetMonthFilter(), GetYearFilter(), SearchResultFiles, cbShowUnassigned.Checked, FileTypeFilter, AgencyFilter, SalesFilter, txtSearch.Text);
                if (lstPortfolio.VirtualListSize == 0)
                {
                    string searchMessage = "No files found";
                    if (txtSearch.Text.Length > 0)
                    {
                        searchMessage += " containing " + txtSearch.Text;
                    }
                    if (cbFilterByMonth.Checked)
                    {
                        searchMessage += " uploaded in " + cmbMonthFilter.Text;
                    }
                    lblSearchMessage.Text = searchMessage;
                    lblSearchMessage.Visible = true;
                    lblSearchMessage.SetBounds((lstPortfolio.Width - lblSearchMessage.Width) / 2, 0, 0, 0, BoundsSpecified.X);
                    lblSearchMessage.SetBounds(0, (lstPortfolio.Height - lblSearchMessage.Height + 100) / 2, 0, 0, BoundsSpecified.Y);
                }
                else
                {
                    lblSearchMessage.Visible = false;
                }
            }
        }
        /// <summary>
        /// Enables the up and down buttons only for a single selected fileset other than All Files,
        /// in custom sort order, with the fileset search box empty. buttonUp_Click passes the list
        /// row itself to MoveFileSetUp, not the FileSetList entry.
        /// </summary>
        void UpdateFilesetOrderButtons()
        {
            if (lsbPhotoSet.SelectedIndex >= 0)
            {
                btnUp.Enabled = FileSetList[lsbPhotoSet.SelectedIndex] != 0 && lsbPhotoSet.SelectedItems.Count <= 1 && GetFileSetSortMode() == FileSetSortMode.SortCustomOrder && txtSearchFileset.Text.Length == 0;
                btnDown.Enabled = FileSetList[lsbPhotoSet.SelectedIndex] != 0 && lsbPhotoSet.SelectedItems.Count <= 1 && GetFileSetSortMode() == FileSetSortMode.SortCustomOrder && txtSearchFileset.Text.Length == 0;
            }
            else
            {
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
        }

        /// <summary>
        /// Runs when the fileset selection changes. It sets which buttons apply, clears the
        /// portfolio selection and refreshes the portfolio, stats, keyword list and composites.
        /// Several selected filesets count as index 0, and nothing happens when both the index and
        /// the selection count equal the values stored at the end of the previous run.
        /// </summary>
        private void lsbPhotoSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bIgnorePhotoSetIndexChange)
            {
                return;
            }
            if (lsbPhotoSet.SelectedIndex == -1)
            {
                return;
            }

            // newIndex is a FileSetList entry, which is a database fileset index, not a list row.
            int newIndex = FileSetList[lsbPhotoSet.SelectedIndex];
            if (lsbPhotoSet.SelectedItems.Count > 1)
            {
                newIndex = 0;
            }

            if (newIndex == OldFilesetSelectedIndex && lsbPhotoSet.SelectedItems.Count == OldFilesetSelectedCount)
            {
                return;
            }

            // There is a bug in lsbPhotoSet.SelectedIndexChanged that is being triggered twice,
            // one as a result of this function setting lsbPhotoSet.SelectedIndex to 0
            // The fix is to track an old index value and comparea agains it
            lblShowAgenciesOn.Enabled = lsbPhotoSet.SelectedItems.Count <= 1;
            // The agency toggles and the edit button need a single selection, and edit also
            // excludes All Files. Remove checks only the row in SelectedIndex, which is the lowest
            // selected row.
            lblShowAgenciesOff.Enabled = lsbPhotoSet.SelectedItems.Count <= 1;
            btnFileSetEdit.Enabled = FileSetList[lsbPhotoSet.SelectedIndex] != 0 && lsbPhotoSet.SelectedItems.Count <= 1;
            btnRemove.Enabled = FileSetList[lsbPhotoSet.SelectedIndex] != 0;
            UpdateFilesetOrderButtons();
            // The portfolio selection is cleared before the refresh because its rows are about to
            // change.
            lstPortfolio.SelectedIndices.Clear();
            RefreshPortfolioList();
            UpdateStats();
            UpdateIStockKeywordsListbox();
            UpdateCompositesList();
            // The comparison values are stored only after all the refreshes have run.
            OldFilesetSelectedIndex = newIndex;
            OldFilesetSelectedCount = lsbPhotoSet.SelectedItems.Count;
        }
        /// <summary>
        /// Creates a fileset through AddFileSetForm, with the files selected in the portfolio
        /// preselected. Autosave is paused for the whole handler, and logic.SaveFiles and
        /// logic.RestoreFiles wrap the dialog. On OK a new FileSets entry is appended and filled
        /// from the dialog, totals, budgeting and estimates are updated, the database is flagged
        /// changed and the new set is selected. On cancel only the thumbnail request counter is
        /// carried back.
        /// </summary>
        private void btnAddNew_Click(object sender, EventArgs e)
        {
            string fileSetName = "New Set";

            timerDatabaseAutosave.Enabled = false;

            logic.SaveFiles();
            // Each portfolio row's Tag holds its file index, and the Tag is read from
            // logic.ListItemCache because the list is virtual.
            int[] currentFiles = new int[lstPortfolio.SelectedIndices.Count];
            int selectedCount = 0;

            foreach (int index in lstPortfolio.SelectedIndices)
            {
                currentFiles[selectedCount++] = (int)logic.ListItemCache[index].Tag;
            }

            // Create a new fileset
            AddFileSetForm addFilesDlg = new AddFileSetForm();
            // bIgnoreRefreshFileList stays true while the dialog is set up, and is cleared just
            // before the single explicit RefreshFileList call.
            addFilesDlg.bIgnoreRefreshFileList = true;
            // LastRequestThumbnailId is passed in here and read back after the dialog closes, so
            // the request counter carries across both windows.
            addFilesDlg.LastRequestThumbnailId = LastRequestThumbnailId;
            addFilesDlg.Initialize(logic, analytics, GetThumbnailSize(), GetAccountFileLimit(), GetSortMode());
            addFilesDlg.FileTypeFilter = FileTypeFilter;
            addFilesDlg.AgencyFilter = AgencyFilter;
            addFilesDlg.SalesFilter = SalesFilter;
            addFilesDlg.ApplyFilters(txtSearch.Text, cbFilterByMonth.Checked, cmbMonthFilter.SelectedIndex);
            addFilesDlg.SetMonthlyRevenue(0);
            addFilesDlg.SelectFiles(currentFiles);
            addFilesDlg.bIgnoreRefreshFileList = false;
            addFilesDlg.RefreshFileList();
            addFilesDlg.ShowDialog();
            // RestoreFiles runs as soon as the dialog closes, before the result is checked, so it
            // pairs with SaveFiles on both OK and cancel.
            logic.RestoreFiles();
            if (addFilesDlg.DialogResult == DialogResult.OK)
            {
                fileSetName = addFilesDlg.GetName();
                // Add a new fileset to the db and the gui list
                int fileSetIdx = 0;
                // With no filesets yet, the array gets one slot at index 0. Otherwise the array
                // grows by one and the new set takes the last index, so existing indexes do not
                // move.
                if (logic.DB.FileSets == null)
                {
                    logic.DB.FileSets = new Database.FileSet[1];
                }
                else
                {
                    fileSetIdx = logic.DB.FileSets.Length;
                    Array.Resize(ref logic.DB.FileSets, logic.DB.FileSets.Length + 1);
                }

                logic.DB.FileSets[fileSetIdx].Name = fileSetName;

                if (addFilesDlg.GetKeywords().Length > 0)
                {
                    logic.DB.FileSets[fileSetIdx].Keywords = addFilesDlg.GetKeywords();
                    logic.DB.FileSets[fileSetIdx].KeywordsFileCountStamp = 1000000; // Calculate the best keywords the next time
                }
                logic.DB.FileSets[fileSetIdx].FilesIds = addFilesDlg.GetSelectedFiles();
                // Budget
                logic.DB.FileSets[fileSetIdx].bOverrideBudget = addFilesDlg.OverrideBudgeting();
                // These update methods take only the index, so the budget and hours must be stored
                // in the entry before they run.
                logic.DB.FileSets[fileSetIdx].Budget = addFilesDlg.GetBudget();
                logic.DB.FileSets[fileSetIdx].HoursSpent = addFilesDlg.GetHoursSpent();
                logic.DB.UpdateFileSetRevenueTotals(fileSetIdx);
                // Budgeting is recomputed only when the override is on.
                if (logic.DB.FileSets[fileSetIdx].bOverrideBudget)
                {
                    logic.DB.UpdateBudgeting(fileSetIdx);
                }
                // Revenue Estimates
                logic.DB.FileSets[fileSetIdx].bEstimateRevenue = addFilesDlg.GetEstimateRevenue();
                if (logic.DB.FileSets[fileSetIdx].bEstimateRevenue)
                {
                    // Estimates are recomputed only when they are enabled, using the dialog's
                    // estimate and decrease values.
                    logic.DB.UpdateRevenueEstimates(fileSetIdx, addFilesDlg.GetRevenueEstimate(), addFilesDlg.GetRevenueDecreaseEstimate());
                }
                logic.DB.SetChangedFlag();
                LastRequestThumbnailId = addFilesDlg.LastRequestThumbnailId;
                // Clears the fileset search text, then rebuilds the list and finds the new set's
                // row by its database index with FileSetList.IndexOf.
                txtSearchFileset.Text = "";
                DisplayFileSetList();
                // Select the new fileset in the gui list
                lsbPhotoSet.SelectedIndices.Clear();
                // SelectedIndices is cleared first, so the new set becomes the only selection.
                // Setting SelectedIndex can then raise lsbPhotoSet_SelectedIndexChanged, which
                // refreshes the portfolio.
                lsbPhotoSet.SelectedIndex = FileSetList.IndexOf(fileSetIdx);
                cbShowUnassigned.Checked = false;
            }
            else
            {
                // On cancel nothing is stored, and the portfolio is repainted.
                lstPortfolio.Invalidate();
                LastRequestThumbnailId = addFilesDlg.LastRequestThumbnailId;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            addFilesDlg.Dispose();

            timerDatabaseAutosave.Enabled = true;
        }
        /// <summary>
        /// Edits the selected fileset through AddFileSetForm in update mode. The dialog either adds
        /// its selected files to the set or removes them, and the set's revenue, last-month revenue
        /// and calculated budget follow: added files are summed in, while removal recomputes the
        /// totals from the kept files. Sets with null FilesIds, such as All Files, are not edited,
        /// though the autosave timer is still paused and restarted. Name, budget, hours, keywords
        /// and estimate settings are copied back on OK.
        /// </summary>
        private void btnFileSetEdit_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;
            int selectedFileSetIndex = FileSetList[lsbPhotoSet.SelectedIndex];

            if (selectedFileSetIndex != -1 && logic.DB.FileSets[selectedFileSetIndex].FilesIds != null)
            {
                AddFileSetForm addFilesDlg = new AddFileSetForm();
                logic.SaveFiles();

                int[] currentFiles = new int[lstPortfolio.SelectedIndices.Count];
                int selectedCount = 0;

                foreach (int index in lstPortfolio.SelectedIndices)
                {
                    currentFiles[selectedCount++] = (int)logic.ListItemCache[index].Tag;
                }
                addFilesDlg.LastRequestThumbnailId = LastRequestThumbnailId;
                addFilesDlg.SwitchCreateToUpdateButton();
                addFilesDlg.SetName(logic.DB.FileSets[selectedFileSetIndex].Name);
                addFilesDlg.SetKeywords(logic.DB.FileSets[selectedFileSetIndex].Keywords);
                addFilesDlg.SetOverrideBudgeting(logic.DB.FileSets[selectedFileSetIndex].bOverrideBudget);
                addFilesDlg.SetBudget(logic.DB.FileSets[selectedFileSetIndex].Budget);
                addFilesDlg.SetHoursSpent(logic.DB.FileSets[selectedFileSetIndex].HoursSpent);
                addFilesDlg.bIgnoreRefreshFileList = true;
                addFilesDlg.SetFilesetFiles(logic.DB.FileSets[selectedFileSetIndex].FilesIds, selectedFileSetIndex);
                addFilesDlg.Initialize(logic, analytics, GetThumbnailSize(), GetAccountFileLimit(), GetSortMode());
                addFilesDlg.SetEstimateRevenue(logic.DB.FileSets[selectedFileSetIndex].bEstimateRevenue);
                addFilesDlg.FileTypeFilter = FileTypeFilter;
                addFilesDlg.AgencyFilter = AgencyFilter;
                addFilesDlg.SalesFilter = SalesFilter;
                addFilesDlg.ApplyFilters(txtSearch.Text, cbFilterByMonth.Checked, cmbMonthFilter.SelectedIndex);
                addFilesDlg.SelectFiles(currentFiles);
                addFilesDlg.bIgnoreRefreshFileList = false;
                addFilesDlg.RefreshFileList();
                addFilesDlg.ShowDialog();
                logic.RestoreFiles();
                if (addFilesDlg.DialogResult == DialogResult.OK)
                {
                    logic.DB.FileSets[selectedFileSetIndex].Name = addFilesDlg.GetName();
                    // IsAddAction picks the mode. Add merges the dialog's files into the set;
                    // otherwise the dialog's files are the ones to drop.
                    if (addFilesDlg.IsAddAction())
                    {
                        int[] selectedFilesetFiles = addFilesDlg.GetSelectedFiles();
                        foreach (int fileId in selectedFilesetFiles)
                        {
                            // A file already in the set is skipped, so its revenue is not counted
                            // twice. For example, set {3,7} with dialog files {7,9} becomes
                            // {3,7,9}, and file 9's revenue, last-month revenue and budget are
                            // added to the totals.
                            if (logic.DB.FileSets[selectedFileSetIndex].FilesIds == null ||
                                Array.IndexOf(logic.DB.FileSets[selectedFileSetIndex].FilesIds, fileId) == -1)
                            {
                                if (logic.DB.FileSets[selectedFileSetIndex].FilesIds == null)
                                {
                                    logic.DB.FileSets[selectedFileSetIndex].FilesIds = new int[1];
                                    logic.DB.FileSets[selectedFileSetIndex].FilesIds[0] = fileId;
                                }
                                else
                                {
                                    Array.Resize(ref logic.DB.FileSets[selectedFileSetIndex].FilesIds, logic.DB.FileSets[selectedFileSetIndex].FilesIds.Length + 1);
                                    logic.DB.FileSets[selectedFileSetIndex].FilesIds[logic.DB.FileSets[selectedFileSetIndex].FilesIds.Length - 1] = fileId;
                                }
                                logic.DB.FileSets[selectedFileSetIndex].Revenue += logic.DB.FileUniqueList[fileId].Revenue;
                                logic.DB.FileSets[selectedFileSetIndex].RevenueLastMonth += logic.DB.FileUniqueList[fileId].RevenueLastMonth;
                                logic.DB.FileSets[selectedFileSetIndex].CalculatedBudget += logic.DB.FileUniqueList[fileId].Budget;
                            }
                        }
                        // The portfolio is refreshed only when the dialog returned files.
                        if (selectedFilesetFiles.Length > 0)
                        {
                            RefreshPortfolioList();
                        }
                    }
                    else
                    {
                        // Removal keeps the files the dialog did not return and recomputes the
                        // three totals from them. For example, set {3,7,9} with dialog files {7}
                        // becomes {3,9}, and its revenue is file 3's plus file 9's.
                        int[] selectedFilesetFiles = addFilesDlg.GetSelectedFiles();
                        // newFileset starts at the full set size and is trimmed once the kept
                        // count is known.
                        int[] newFileset = new int[logic.DB.FileSets[selectedFileSetIndex].FilesIds.Length];
                        int keptCount = 0;
                        float revenue = 0;
                        float lastMonthRevenue = 0;
                        float budget = 0;

                        for (int i = 0; i < logic.DB.FileSets[selectedFileSetIndex].FilesIds.Length; i++)
                        {
                            int fileId = logic.DB.FileSets[selectedFileSetIndex].FilesIds[i];
                            if (Array.IndexOf(selectedFilesetFiles, fileId) < 0)
                            {
                                newFileset[keptCount++] = fileId;
                                revenue += logic.DB.FileUniqueList[fileId].Revenue;
                                lastMonthRevenue += logic.DB.FileUniqueList[fileId].RevenueLastMonth;
                                budget += logic.DB.FileUniqueList[fileId].Budget;
                            }
                        }

                        // Trims the array to the kept count. When no files remain, the list
                        // becomes empty; null is the All Files group, which lists every file.
                        if (keptCount > 0)
                        {
                            Array.Resize(ref newFileset, keptCount);
                        }
                        else
                        {
                            newFileset = new int[0];
                        }
                        logic.DB.FileSets[selectedFileSetIndex].FilesIds = newFileset;
                        logic.DB.FileSets[selectedFileSetIndex].Revenue = revenue;
                        logic.DB.FileSets[selectedFileSetIndex].RevenueLastMonth = lastMonthRevenue;
                        logic.DB.FileSets[selectedFileSetIndex].CalculatedBudget = budget;
                        if (selectedFilesetFiles.Length > 0)
                        {
                            RefreshPortfolioList();
                        }
                    }
                    // Budget
                    logic.DB.FileSets[selectedFileSetIndex].bOverrideBudget = addFilesDlg.OverrideBudgeting();
                    // The budget and hours are stored before UpdateBudgeting runs, because that
                    // method takes only the index.
                    logic.DB.FileSets[selectedFileSetIndex].Budget = addFilesDlg.GetBudget();
                    logic.DB.FileSets[selectedFileSetIndex].HoursSpent = addFilesDlg.GetHoursSpent();
                    if (logic.DB.FileSets[selectedFileSetIndex].bOverrideBudget)
                    {
                        logic.DB.UpdateBudgeting(selectedFileSetIndex);
                    }
                    // Keywords
                    if (addFilesDlg.GetKeywords() != logic.DB.FileSets[selectedFileSetIndex].Keywords)
                    {
                        // When the comparison finds the dialog's keywords differ from the stored
                        // ones, they are replaced. Otherwise the existing stamp is kept.
                        logic.DB.FileSets[selectedFileSetIndex].Keywords = addFilesDlg.GetKeywords();
                        logic.DB.FileSets[selectedFileSetIndex].KeywordsFileCountStamp = 1000000; // Calculate the best keywords the next time
                    }
                    // Revenue Estimates
                    logic.DB.FileSets[selectedFileSetIndex].bEstimateRevenue = addFilesDlg.GetEstimateRevenue();
                    if (logic.DB.FileSets[selectedFileSetIndex].bEstimateRevenue)
                    {
                        logic.DB.UpdateRevenueEstimates(selectedFileSetIndex, addFilesDlg.GetRevenueEstimate(), addFilesDlg.GetRevenueDecreaseEstimate());
                    }
                    logic.DB.SetChangedFlag();
                    LastRequestThumbnailId = addFilesDlg.LastRequestThumbnailId;
                    // The list is rebuilt so that the changed name and contents show.
                    DisplayFileSetList();
                }
                else
                {
                    lstPortfolio.Invalidate();
                    LastRequestThumbnailId = addFilesDlg.LastRequestThumbnailId;
                }
                addFilesDlg.Dispose();
            }
            timerDatabaseAutosave.Enabled = true;
        }
        /// <summary>
        /// Removes the selected filesets after confirmation, then rebuilds the list and selects row
        /// 0.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            string text = "Remove fileset?";
            if (lsbPhotoSet.SelectedItems.Count > 1)
            {
                text = "Remove " + lsbPhotoSet.SelectedItems.Count.ToString() + " filesets?";
            }
            // Every selected row is mapped to its database index through FileSetList before
            // anything is removed.
            var selectedFilesets = new List<int>();
            for (int index = 0; index < lsbPhotoSet.SelectedIndices.Count; index++)
            {
                selectedFilesets.Add(FileSetList[lsbPhotoSet.SelectedIndices[index]]);
            }

            // Delete filesets starting from the bottom of the pile. Do not reverse the sorting or it will crash
            // in case the 'Search All files' toggle button is activated.
            selectedFilesets.Sort();

            // The menu item reaches here too, so a disabled button (All Files) removes nothing.
            if (btnRemove.Enabled && MessageBox.Show(text, "Remove confirmation", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Walks the sorted indexes from the highest down, so each removal sits above every
                // index still pending. For indexes {2,5}, set 5 is removed before set 2.
                for (int index = selectedFilesets.Count - 1; index >= 0 ; index--)
                {
                    int fileSetIdx = selectedFilesets[index];
                    // A FileSetList entry of -1 names no fileset and is skipped.
                    if (fileSetIdx == -1)
                    {
                        continue;
                    }
                    logic.DB.RemoveFileSet(fileSetIdx);

                }
                // The list is rebuilt once, after all removals are done, and shows All Files.
                DisplayFileSetList();
                lsbPhotoSet.SelectedIndices.Clear();
                lsbPhotoSet.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Moves the selected fileset one place up in the custom order. Rows 0 and 1 never move,
        /// and btnUp.Enabled is checked so that the move happens only under the conditions set by
        /// UpdateFilesetOrderButtons.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            int index = lsbPhotoSet.SelectedIndex;
            if (index > 1 && btnUp.Enabled) // Index 0 is the All Files group, index 1 is the Unassigned group
            {
                // bIgnorePhotoSetIndexChange keeps the rebuild and reselection from running
                // lsbPhotoSet_SelectedIndexChanged. The portfolio is therefore not refreshed, and
                // the stored old selection stays as it was.
                bIgnorePhotoSetIndexChange = true;
                // MoveFileSetUp receives the list row itself, not a FileSetList entry.
                logic.DB.MoveFileSetUp(index);
                DisplayFileSetList();
                lsbPhotoSet.SelectedIndices.Clear();
                if (index > 0)
                {
                    // The selection follows the moved set to the row above, so row 4 becomes row
                    // 3.
                    lsbPhotoSet.SelectedIndex = index - 1;
                }
                else
                {
                    lsbPhotoSet.SelectedIndex = index;
                }
                bIgnorePhotoSetIndexChange = false;
            }
        }
    }
}
