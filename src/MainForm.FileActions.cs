/*
 * Menu and button handlers on the main form act on the rows selected in the portfolio list,
 * reading and changing the shared database held by `logic.DB`. Each selected row's cached list
 * item carries, in its `Tag`, an index into `FileUniqueList`. Each unique entry's `FilesIds` in
 * turn index records in `FileInfoArray`, and the handlers walk that two-level chain to hide
 * records, export metadata, open files, join entries by name, change types and assign entries to
 * file sets. Many handlers turn the autosave timer off before they work and back on afterwards.
 * They call `SetChangedFlag` after an edit and then refresh the list. Other handlers build a
 * contact-sheet JPEG and square thumbnails, or import JPEGs as new records.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using static CyteVia.Database;

namespace CyteVia
{
   
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Nothing is removed from the arrays. The unique entry is marked offline and each of its
        /// linked records is set to `Hidden`, so array positions stay as they were.
        /// </summary>
        public void DeleteFiles_Click(object sender, EventArgs e)
        {
            // This return comes before the timer is touched, so there is nothing to restore here.
            if (logic.DB.FileInfoArray == null)
                return;

            // Autosave stays off while the confirmation dialog is open and the edits run. Both
            // branches below reach the line that turns it back on.
            timerDatabaseAutosave.Enabled = false;

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                if (System.Windows.Forms.MessageBox.Show("Do you really want to remove " + lstPortfolio.SelectedIndices.Count.ToString() + " file(s)? It will not be possible to download them again. Continue and remove files?", "Delete Files", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    foreach (int i in lstPortfolio.SelectedIndices)
                    {
                        // The cached item's `Tag` is the `FileUniqueList` index for that row.
                        // Every handler in this class uses the same mapping.
                        int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;
                        logic.DB.FileUniqueList[FileUniqueIndex].bOnline = false;
                        if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length > 0)
                        {
                            for (int fid = 0; fid < logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; fid++)
                            {
                                int fi = logic.DB.FileUniqueList[FileUniqueIndex].FilesIds[fid];
                                logic.DB.FileInfoArray[fi].Status = Database.FileInfo.FileStatus.Hidden;
                            }
                        }
                    }
                    // Marks the database as modified and rebuilds the list view from the changed
                    // data.
                    logic.DB.SetChangedFlag();
                    DoSearch();
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select files to delete", "Delete Files", MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }

        /// <summary>
        /// Writes four lines per linked record that has a non-empty title or description, with one
        /// value per line rather than comma-separated rows. For example, record 12 titled "Sunset"
        /// with keywords sky and red gives the lines `ID_12.jpg`, `Sunset`, the description, and
        /// `sky,red`.
        /// </summary>
        public void ExportMetadata_Click(object sender, EventArgs e)
        {
            if (logic.DB.FileInfoArray == null)
                return;

            List<string> csvlines = new List<string>();

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                foreach (int i in lstPortfolio.SelectedIndices)
                {
                    int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;
                    if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length > 0)
                    {
                        for (int fid = 0; fid < logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; fid++)
                        {
                            int fi = logic.DB.FileUniqueList[FileUniqueIndex].FilesIds[fid];
                            string title = logic.DB.FileInfoArray[fi].Title;
                            string description = logic.DB.FileInfoArray[fi].Description;
                            if ((title != null && title.Length > 0) || (description != null && description.Length > 0))
                            {
                                csvlines.Add("ID_" + fi.ToString() + ".jpg");
                                csvlines.Add(title);
                                csvlines.Add(description);
                                string kws = "";
                                // Each record's keywords are found by scanning every keyword's
                                // `FileIds` for the record index. The words are joined in
                                // `FileKeywords` order with commas and no spaces.
                                if (logic.DB.FileKeywords != null)
                                    for (int k = 0; k < logic.DB.FileKeywords.Length; k++)
                                    {
                                        if (logic.DB.FileKeywords[k].FileIds != null && logic.DB.FileKeywords[k].FileIds.Contains(fi))
                                        {
                                            if (kws.Length > 0)
                                                kws += ",";
                                            kws += logic.DB.FileKeywords[k].Word;
                                        }
                                    }
                                csvlines.Add(kws);
                            }
                        }
                    }
                }
            }

            // The save dialog appears even when nothing is selected. In that case the chosen file
            // is written with no lines.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = LastExportFolder;
            sfd.Filter = "CSV file|*.csv";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string filename = sfd.FileName;
                // The folder is remembered so that the next export dialog opens there.
                LastExportFolder = System.IO.Path.GetDirectoryName(filename);
                System.IO.File.WriteAllLines(filename, csvlines);
            }
        }

        /// <summary>
        /// Hands the selected unique indexes to the modal copy dialog, together with the selected
        /// photo-set rows. `FileSetList` translates each list-box position into its `FileSets`
        /// index.
        /// </summary>
        public void CopyFilesToFolder_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                CopyFilesForm f = new CopyFilesForm();
                f.FilesToCopy = new List<int>();
                foreach (int i in lstPortfolio.SelectedIndices)
                    f.FilesToCopy.Add((int)logic.ListItemCache[i].Tag);
                f.FileSetIndexes = new int[lsbPhotoSet.SelectedIndices.Count];
                for (int i = 0; i < lsbPhotoSet.SelectedIndices.Count; i++)
                {
                    f.FileSetIndexes[i] = FileSetList[lsbPhotoSet.SelectedIndices[i]];
                }
                f.DB = logic.DB;
                f.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select files to copy", "File copy", MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }

        /// <summary>
        /// Opens the same `CopyFilesForm` and fills it with the same inputs as
        /// `CopyFilesToFolder_Click`.
        /// </summary>
        public void MatchFilenames_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                CopyFilesForm f = new CopyFilesForm();
                f.FilesToCopy = new List<int>();
                foreach (int i in lstPortfolio.SelectedIndices)
                    f.FilesToCopy.Add((int)logic.ListItemCache[i].Tag);
                f.FileSetIndexes = new int[lsbPhotoSet.SelectedIndices.Count];
                for (int i = 0; i < lsbPhotoSet.SelectedIndices.Count; i++)
                {
                    f.FileSetIndexes[i] = FileSetList[lsbPhotoSet.SelectedIndices[i]];
                }
                f.DB = logic.DB;
                f.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select files to copy", "File copy", MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }

        /// <summary>
        /// Only the first selected row is used, and within it only the first linked record whose
        /// filename is non-null, non-empty and not "ZNOTFOUND".
        /// </summary>
        public void OpenFile_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                int i = lstPortfolio.SelectedIndices[0];
                int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;
                if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length > 0)
                {
                    for (int fid = 0; fid < logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; fid++)
                    {
                        int fi = logic.DB.FileUniqueList[FileUniqueIndex].FilesIds[fid];
                        if (logic.DB.FileInfoArray[fi].Filename != null && logic.DB.FileInfoArray[fi].Filename != "ZNOTFOUND" && logic.DB.FileInfoArray[fi].Filename.Length > 0)
                        {
                            try
                            {
                                // When the stored path exists, the shell opens it with the program
                                // associated with its file type.
                                if (System.IO.File.Exists(logic.DB.FileInfoArray[fi].Filename))
                                {
                                    System.Diagnostics.Process.Start(logic.DB.FileInfoArray[fi].Filename);
                                }
                                else
                                {
                                    // Otherwise the first character, the drive letter, is dropped
                                    // and drives C through Y are tried in turn. For example, a
                                    // missing `E:\Photos\a.jpg` is tried as `C:\Photos\a.jpg`,
                                    // then `D:\Photos\a.jpg`, and so on. The first path that
                                    // exists is opened. If no drive matches, the method returns
                                    // without a message.
                                    string PathWithoutDrive = logic.DB.FileInfoArray[fi].Filename.Substring(1);
                                    for (char d = 'C'; d < 'Z'; d++)
                                    {
                                        string CandidatePath = "" + d + PathWithoutDrive;
                                        if (System.IO.File.Exists(CandidatePath))
                                        {
                                            System.Diagnostics.Process.Start(CandidatePath);
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // An exception from the shell launch lands here and is reported
                                // with the stored path, not with any candidate drive path.
                                System.Windows.Forms.MessageBox.Show("Failed to open " + logic.DB.FileInfoArray[fi].Filename);
                            }
                            // The method returns after the first usable filename whether or not
                            // opening it succeeded. The timer is re-enabled here because this
                            // return skips the final line.
                            timerDatabaseAutosave.Enabled = true;
                            return;
                        }
                    }
                }
                // Reached only when none of the linked records has a usable filename.
                System.Windows.Forms.MessageBox.Show("File has no matching filename", "File open", MessageBoxButtons.OK);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select file to open", "File open", MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }

        /// <summary>
        /// Uses the same first-usable-filename rule as `OpenFile_Click`. It opens that file's
        /// directory in the shell without checking that it exists.
        /// </summary>
        public void OpenFolder_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;
            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                int i = lstPortfolio.SelectedIndices[0];
                int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;
                if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length > 0)
                {
                    for (int fid = 0; fid < logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; fid++)
                    {
                        int fi = logic.DB.FileUniqueList[FileUniqueIndex].FilesIds[fid];
                        if (logic.DB.FileInfoArray[fi].Filename != null && logic.DB.FileInfoArray[fi].Filename != "ZNOTFOUND" && logic.DB.FileInfoArray[fi].Filename.Length > 0)
                        {
                            System.Diagnostics.Process.Start(Path.GetDirectoryName(logic.DB.FileInfoArray[fi].Filename));
                            timerDatabaseAutosave.Enabled = true;
                            return;
                        }
                    }
                }
                System.Windows.Forms.MessageBox.Show("File has no matching filename", "Folder open", MessageBoxButtons.OK);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select file to open folder", "Folder open", MessageBoxButtons.OK);
            }
            timerDatabaseAutosave.Enabled = true;
        }

        /// <summary>
        /// Returns the first usable filename among the entry's linked records, where null, empty
        /// and "ZNOTFOUND" count as unusable. It returns an empty string if none qualifies. The
        /// entry's `FilesIds` must be non-null.
        /// </summary>
        private string GetFilename(int FileIndex)
        {
            if (logic.DB.FileUniqueList[FileIndex].FilesIds.Length > 0)
            {
                for (int fid = 0; fid < logic.DB.FileUniqueList[FileIndex].FilesIds.Length; fid++)
                {
                    int fi = logic.DB.FileUniqueList[FileIndex].FilesIds[fid];
                    if (logic.DB.FileInfoArray[fi].Filename != null &&
                        logic.DB.FileInfoArray[fi].Filename != "ZNOTFOUND" &&
                        logic.DB.FileInfoArray[fi].Filename.Length > 0)
                    {
                        return logic.DB.FileInfoArray[fi].Filename;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Finds the current position of the entry stamped with `OldFileIndex` by a linear scan of
        /// `OldIndexTemp`, and returns -1 if no entry carries that stamp. This lets
        /// `JoinSameFilesnames_Click` locate each entry after earlier `JoinFiles` calls, wherever
        /// that entry now sits.
        /// </summary>
        int FindNewFileIndex(int OldFileIndex)
        {
            for (int i = 0; i < logic.DB.FileUniqueList.Length; i++)
            {
                if (logic.DB.FileUniqueList[i].OldIndexTemp == OldFileIndex)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Groups the selected entries by bare file name and joins each group into one entry with
        /// `JoinFiles`. Within each group, the entry listed in the most file sets goes first.
        /// </summary>
        public void JoinSameFilesnames_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                // Counts how many file-set lists contain each unique index, indexed by the
                // positions held before any join. For example, an entry listed in sets 0 and 3
                // gets 2. This step reads `FileSets.Length`, so `FileSets` must not be null.
                int[] BelongsToFileSet = new int[logic.DB.FileUniqueList.Length];
                for (int fs = 0; fs < logic.DB.FileSets.Length; fs++)
                {
                    if (logic.DB.FileSets[fs].FilesIds != null)
                    {
                        for (int f = 0; f < logic.DB.FileSets[fs].FilesIds.Length; f++)
                        {
                            BelongsToFileSet[logic.DB.FileSets[fs].FilesIds[f]]++;
                        }
                    }
                }
                Dictionary<string, List<int>> FilenamesList = new Dictionary<string, List<int>>();
                for (int i = 0; i < logic.DB.FileUniqueList.Length; i++)
                {
                    // Stamps every entry with its current position so it can still be found after
                    // joins shift the list.
                    logic.DB.FileUniqueList[i].OldIndexTemp = i;
                }
                for (int i = 0; i < lstPortfolio.SelectedIndices.Count; i++)
                {
                    int currIndex = lstPortfolio.SelectedIndices[i];
                    int FileUniqueIndex = (int)logic.ListItemCache[currIndex].Tag;
                    // Only the name part is the key, so `C:\a\IMG_1.jpg` and `D:\b\IMG_1.jpg` fall
                    // into one group. The dictionary compares keys case-sensitively, so
                    // `img_1.jpg` would form a separate group. Entries without a usable filename
                    // are left out.
                    string filename = Path.GetFileName(GetFilename(FileUniqueIndex));

                    if (filename.Length > 0)
                    {
                        if (FilenamesList.ContainsKey(filename))
                        {
                            // Groups holding a single entry are still passed to `JoinFiles` below.
                            FilenamesList[filename].Add(FileUniqueIndex);
                        }
                        else
                        {
                            List<int> tempList = new List<int>();
                            tempList.Add(FileUniqueIndex);
                            FilenamesList.Add(filename, tempList);
                        }
                    }
                }
                logic.FileArray = null;
                foreach (KeyValuePair<string, List<int>> kvp in FilenamesList)
                {
                    int[] tempList = new int[kvp.Value.Count];
                    for (int i = 0; i < kvp.Value.Count; i++)
                    {
                        // The keys were gathered as pre-join indexes, so each one is translated to
                        // the position the entry holds now.
                        tempList[i] = FindNewFileIndex(kvp.Value[i]);
                    }
                    // The comparer puts `f2` before `f1`, which gives descending set-membership
                    // counts. Counts 0, 2 and 1 end up ordered 2, 1, 0. `BelongsToFileSet` is
                    // indexed by the pre-join position, hence the lookup through `OldIndexTemp`.
                    // `Array.Sort` does not keep tied entries in their original order.
                    Array.Sort(tempList, (f1, f2) => BelongsToFileSet[logic.DB.FileUniqueList[f2].OldIndexTemp].CompareTo(BelongsToFileSet[logic.DB.FileUniqueList[f1].OldIndexTemp]));
                    logic.DB.JoinFiles(tempList);
                }

                // Duplicate counts are recomputed once, after all groups have been joined.
                logic.DB.UpdateFileDuplicateCounts();

                // The selection is cleared before `DoSearch` rebuilds the list from the joined
                // data.
                lstPortfolio.SelectedIndices.Clear();
                DoSearch();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select files to join", "Join Same Filenames", MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }


        public void SyncIStockKeyword_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;
            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                // Gives the keyword-sync dialog the selected unique indexes and the shared
                // database, then waits for it to close.
                SyncISKWForm f = new SyncISKWForm();
                f.Files = new List<int>();
                foreach (int i in lstPortfolio.SelectedIndices)
                    f.Files.Add((int)logic.ListItemCache[i].Tag);
                f.DB = logic.DB;
                f.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select files to process", "File copy", MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }

        public void SyncFotoliaKeyword_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                // This sync dialog also gets `logic` and the portfolio list control, in addition
                // to the file list and the database.
                SyncFTKWForm f = new SyncFTKWForm();
                f.Files = new List<int>();
                foreach (int i in lstPortfolio.SelectedIndices)
                    f.Files.Add((int)logic.ListItemCache[i].Tag);
                f.DB = logic.DB;
                f.Logic = logic;
                f.LstPortfolio = lstPortfolio;
                f.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select files to process", "File copy", MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }

        public void SuggestKeywords_Click(object sender, EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                // Gives the keyword-suggestion dialog the selected unique indexes and the shared
                // database.
                SuggestKeywordsForm f = new SuggestKeywordsForm();
                f.Files = new List<int>();
                foreach (int i in lstPortfolio.SelectedIndices)
                    f.Files.Add((int)logic.ListItemCache[i].Tag);
                f.DB = logic.DB;
                f.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select files to process", "Suggest Keywords", MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }

        public void CreateTheme_Click(object sender, EventArgs e)
        {
            // An empty search box is refused. Otherwise the current search text becomes a new
            // theme and the theme display is refreshed.
            if (txtSearch.Text.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please enter seartch text first", "Create Theme", MessageBoxButtons.OK);
                return;
            }
            logic.DB.AddTheme(txtSearch.Text);
            DisplayThemes();
        }

        public void ExploreFiles_Click(object sender, EventArgs e)
        {
            // The explorer gets the current search text and, only when rows are selected, their
            // unique indexes. Once the modal dialog closes, its last requested thumbnail id is
            // copied back into this form.
            FileExplorerForm f = new FileExplorerForm();
            f.DB = logic.DB;
            f.logic = logic;
            f.InitialSearchText = txtSearch.Text;
            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                f.SelectedFileList = new int[lstPortfolio.SelectedIndices.Count];
                for (int i = 0; i < lstPortfolio.SelectedIndices.Count; i++)
                    f.SelectedFileList[i] = (int)logic.ListItemCache[lstPortfolio.SelectedIndices[i]].Tag;
            }
            f.ShowDialog();
            LastRequestThumbnailId = f.LastRequestThumbnailId;
        }

        public void ExportIdeas_Click(object sender, EventArgs e)
        {
            ExportIdeasForm f = new ExportIdeasForm();
            f.DB = logic.DB;
            f.logic = logic;
            // With a selection, the indexes come through `ListItemCache`. With none, every list
            // item's `Tag` is read directly from `lstPortfolio.Items`, so the export covers the
            // whole list.
            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                f.SelectedFileList = new int[lstPortfolio.SelectedIndices.Count];
                for (int i = 0; i < lstPortfolio.SelectedIndices.Count; i++)
                    f.SelectedFileList[i] = (int)logic.ListItemCache[lstPortfolio.SelectedIndices[i]].Tag;
            }
            else
            {
                f.SelectedFileList = new int[lstPortfolio.Items.Count];
                for (int i = 0; i < lstPortfolio.Items.Count; i++)
                    f.SelectedFileList[i] = (int)lstPortfolio.Items[i].Tag;
            }
            f.ShowDialog();
        }

        /// <summary>
        /// Returns the first codec in the list whose `FormatID` equals the format's GUID, or null
        /// if no codec matches.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Tries the linked records in order, skipping those whose `ThumbnailOffset` is 0. It
        /// returns the first thumbnail that loads. Load exceptions are swallowed and the next
        /// record is tried. It returns null if `FileIds` is null or nothing loads. The caller owns
        /// the returned image and must dispose it.
        /// </summary>
        public Image GetFirstThumbnail(int[] FileIds)
        {
            if (FileIds != null)
            {
                for (int i = 0; i < FileIds.Length; i++)
                {
                    if (logic.DB.FileInfoArray[FileIds[i]].ThumbnailOffset != 0)
                    {
                        try
                        {
                            Image img = ThumbFileCache.GetThumbnail(logic.DB.FileInfoArray[FileIds[i]].ThumbnailOffset);
                            if (img != null)
                            {
                                return img;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a contact sheet in two passes. The first pass loads the thumbnails and measures
        /// row wrapping to find the page height. The second draws them at the same positions. It
        /// returns null when nothing is selected, and the caller must dispose the bitmap it
        /// returns.
        /// </summary>
        private Image GenerateIdeasPageImage()
        {
            if (lstPortfolio.SelectedIndices.Count == 0)
                return null;

            int ThumbnailWidth = 225;
            int ThumbnailRequiredHeight = 150;
            int ThumbnailPadding = 5;
            int PagePadding = 5;
            // The row width is ten 225-pixel slots, each followed by 5 pixels of padding, plus a
            // leading pad and one pixel: (225+5)*10+5+1 = 2306. The page is 2316 wide once the
            // 5-pixel margins on both sides are added.
            int ImageWidth = (ThumbnailWidth + ThumbnailPadding) * 10 + ThumbnailPadding + 1;
            int ImageRealWidth = ImageWidth + PagePadding * 2;
            // The height starts at one row: 5*2+150+5 = 165. Each wrap in the first pass adds 155.
            int ImageHeight = PagePadding * 2 + ThumbnailRequiredHeight + ThumbnailPadding;

            List<Image> images = new List<Image>();
            int CurrentX = 0;
            for (int i = 0; i < lstPortfolio.SelectedIndices.Count; i++)
            {
                int FileUniqueIndex = (int)logic.ListItemCache[lstPortfolio.SelectedIndices[i]].Tag;
                Image img = GetFirstThumbnail(logic.DB.FileUniqueList[FileUniqueIndex].FilesIds);
                // A file with no thumbnail that loads is left off the page.
                if (img == null)
                    continue;
                images.Add(img);
                // Each thumbnail is scaled to a height of 150 and keeps its aspect ratio. A
                // 300x200 thumbnail has a ratio of 1.333 and a width of 225.
                double ratio = (double)img.Height / ThumbnailRequiredHeight;
                int width = (int)(img.Width / ratio);
                // A row wraps when the next image and its padding would pass 2306. With 225-wide
                // images the tenth ends at 2300, which fits, and the eleventh would reach 2530, so
                // it wraps: ten per row.
                if (CurrentX + width + ThumbnailPadding > ImageWidth)
                {
                    ImageHeight += ThumbnailRequiredHeight + ThumbnailPadding;
                    CurrentX = 0;
                }
                CurrentX += width + ThumbnailPadding;
            }

            // One row of 225-wide images would give a 2316x165 page.
            Bitmap bmp = new Bitmap(ImageRealWidth, ImageHeight);
            Graphics graph = Graphics.FromImage(bmp);
            graph.Clear(System.Drawing.Color.White);
            CurrentX = PagePadding;
            int CurrentY = PagePadding;
            for (int i = 0; i < images.Count; i++)
            {
                Image img = images[i];
                double ratio = (double)img.Height / ThumbnailRequiredHeight;
                int width = (int)(img.Width / ratio);
                // This is the first pass's test shifted by the page margin, so it makes exactly
                // the same wrap decisions and the drawing fits the computed height.
                if (CurrentX + width + ThumbnailPadding > ImageWidth + PagePadding)
                {
                    CurrentY += ThumbnailRequiredHeight + ThumbnailPadding;
                    CurrentX = PagePadding;
                }
                graph.DrawImage(img, new Rectangle(CurrentX, CurrentY, width, ThumbnailRequiredHeight), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                // Each thumbnail is disposed as soon as it is drawn. `GetFirstThumbnail` handed
                // ownership to this method.
                img.Dispose();
                CurrentX += width + ThumbnailPadding;
            }
            graph.Dispose();
            return bmp;
        }

        /// <summary>
        /// The file name is asked for first. If nothing is selected, no image is built and no file
        /// is written, though the chosen folder is still remembered.
        /// </summary>
        public void ExportIdeasPage_Click(object sender, EventArgs e)
        {
            saveFileDialog.InitialDirectory = LastExportFolder;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string filename = saveFileDialog.FileName;
                LastExportFolder = System.IO.Path.GetDirectoryName(filename);
                Image img = GenerateIdeasPageImage();
                if (img == null)
                    return;
                ImageCodecInfo myImageCodecInfo = GetEncoder(ImageFormat.Jpeg);
                EncoderParameters myEncoderParameters = new EncoderParameters(1);
                // JPEG quality is set to the maximum of 100. The encoder parameter takes the value
                // as a long.
                myEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
                img.Save(filename, myImageCodecInfo, myEncoderParameters);
                img.Dispose();
            }
        }

        /// <summary>
        /// Fits the longer side of the image to `ThumbnailSize` and centres the result on a white
        /// square 24-bit canvas. For example, 1024x768 at size 256 gives a ratio of 4, a 256x192
        /// image, left 0 and top 32. A null image yields a 1x1 bitmap.
        /// </summary>
        private Image GenerateThumbnail(Image Original, int ThumbnailSize)
        {
            if (Original == null)
                return new Bitmap(1, 1);

            float ratio = (float)Math.Max(Original.Width, Original.Height) / ThumbnailSize;
            int NewWidth = (int)(Original.Width / ratio);
            int NewHeight = (int)(Original.Height / ratio);
            Bitmap bmp = new Bitmap(ThumbnailSize, ThumbnailSize, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(System.Drawing.Color.White);
            int left = (ThumbnailSize - NewWidth) / 2;
            int top = (ThumbnailSize - NewHeight) / 2;
            g.DrawImage(Original, new Rectangle(left, top, NewWidth, NewHeight), new Rectangle(0, 0, Original.Width, Original.Height), GraphicsUnit.Pixel);
            g.Dispose();
            return bmp;
        }

        public void ImportFiles_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "Photos |*.jpg";
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Random rnd = new Random();
                Database.AgencyType curragency = Database.AgencyType.Bigstock;
                for (int i = 0; i < dlg.FileNames.Length; i++)
                {
                    // The full-size image is disposed right after the thumbnail is made, so only
                    // the small copy is kept.
                    Image Original = Image.FromFile(dlg.FileNames[i]);
                    Image img = GenerateThumbnail(Original, 256);
                    Original.Dispose();
                    int FileId;
                    do
                    {
                        // `Next()` is never negative, so ids fall in 0..999999. The loop draws
                        // again until no record of this agency type already uses the id.
                        FileId = rnd.Next() % 1000000;

                    } while (logic.DB.GetFileIndexById(FileId, curragency) != -1);
                    int FileIndex = logic.DB.UpdateUploadDate(FileId, DateTime.Now, "file:///" + dlg.FileNames[i], curragency, Database.FileInfo.FileStatus.Online, Database.FileInfo.FileType.Count, Database.FileInfo.FileSubType.General);
                    logic.DB.SetThumbnailsImage(FileIndex, img);
                    img.Dispose();
                    // A collection is forced and finalizers are awaited after each file, before
                    // the next full-size image is loaded.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                logic.DB.CreateSaleDaysByFileIndex();
            }
        }

        public void ChangeFileType_Click(object sender, EventArgs e)
        {
            ChangeFileTypeForm f = new ChangeFileTypeForm();
            // Tallies the current types across all records linked to the selection. `(int)Type`
            // indexes this array directly, so every type value must lie in 0..6.
            int[] counters = new int[7];
            for (int fc = 0; fc < lstPortfolio.SelectedIndices.Count; fc++)
            {
                int i = lstPortfolio.SelectedIndices[fc];
                int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;
                if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds != null)
                {
                    for (int j = 0; j < logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; j++)
                    {
                        int FileId = logic.DB.FileUniqueList[FileUniqueIndex].FilesIds[j];
                        counters[(int)logic.DB.FileInfoArray[FileId].Type]++;
                    }
                }
            }
            // The dialog is shown with the tallies. Nothing changes unless it returns OK.
            f.SettCounters(counters);
            if (f.ShowDialog() == DialogResult.OK)
            {
                if (lstPortfolio.SelectedIndices.Count > 0)
                {
                    for (int fc = 0; fc < lstPortfolio.SelectedIndices.Count; fc++)
                    {
                        int i = lstPortfolio.SelectedIndices[fc];
                        int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;
                        if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds != null)
                        {
                            for (int j = 0; j < logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; j++)
                            {
                                int FileId = logic.DB.FileUniqueList[FileUniqueIndex].FilesIds[j];
                                // Every linked record of each selected row is given the type
                                // chosen in the dialog.
                                logic.DB.FileInfoArray[FileId].Type = f.GetNewType();
                            }
                        }
                        // Tooltips are refreshed row by row and the list is repainted once at the
                        // end.
                        logic.UpdateItemTooltip(i, true);
                    }
                    logic.DB.SetChangedFlag();
                    lstPortfolio.Invalidate();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No Files Selected");
                }
            }
        }
        
        /// <summary>
        /// Returns true only if every character is a decimal digit. An empty string returns true,
        /// so an empty path segment such as one made by a doubled backslash counts as a number.
        /// </summary>
        private bool IsNumber(string Word)
        {
            for (int i = 0; i < Word.Length; i++)
            {
                if (!Char.IsDigit(Word[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Derives a set name from each selected entry's path and appends the entry to the existing
        /// file set of that name. Names with no matching set are gathered and shown in one message
        /// at the end.
        /// </summary>
        public void AddFilesToFilesets_Click(object sender, EventArgs e)
        {
            int SetsCount = 0;
            string SetsNotExisting = "";
            for (int fc = 0; fc < lstPortfolio.SelectedIndices.Count; fc++)
            {
                int i = lstPortfolio.SelectedIndices[fc];
                int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;
                if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds != null)
                {
                        string Filename = logic.DB.GetFilename(FileUniqueIndex);
                        if (Filename != null)
                        {
                            string LowerFilename = Filename.ToLower();
                            bool IsVideo = LowerFilename.IndexOf(".mov") != -1 || LowerFilename.IndexOf(".mp4") != -1;
                            string LastNumberFolder = "";
                            string LastNumberFolderSubfolder = "";
                            // The path is split on backslashes. The first numeric segment that has
                            // a segment after it names the set, and that next segment is the set's
                            // second word. For example, `D:\Stock\117\Beach_Video\clip.mp4` gives
                            // "117 Beach".
                            string[] Tokens = Filename.Split('\\');
                            for (int t = 0; t < Tokens.Length; t++)
                            {
                                if (IsNumber(Tokens[t]))
                                {
                                    LastNumberFolder = Tokens[t];
                                    if (t < Tokens.Length - 1)
                                    {
                                        LastNumberFolderSubfolder = Tokens[t + 1];
                                        break;
                                    }
                                }
                            }
                            // Removing "_Video" lets a video folder map to the same set as its
                            // still-image counterpart.
                            LastNumberFolderSubfolder = LastNumberFolderSubfolder.Replace("_Video", "");
                            
                            // With no qualifying numeric segment, the name is just a single space,
                            // or the number followed by a space if the numeric segment was last.
                            string Fileset = LastNumberFolder + " " + LastNumberFolderSubfolder;

                            int FilesetIndex = logic.DB.FindFileset(Fileset);
                            if (FilesetIndex != -1)
                            {
                                // An entry already in the set is skipped, so running this again
                                // neither duplicates it nor adds its revenue twice.
                                if (logic.DB.FileSets[FilesetIndex].FilesIds == null ||
                                    Array.IndexOf(logic.DB.FileSets[FilesetIndex].FilesIds,FileUniqueIndex)==-1)
                                {
                                    if (logic.DB.FileSets[FilesetIndex].FilesIds == null)
                                    {
                                        logic.DB.FileSets[FilesetIndex].FilesIds = new int[1];
                                        logic.DB.FileSets[FilesetIndex].FilesIds[0] = FileUniqueIndex;
                                    }
                                    else
                                    {
                                        // Grows the set's id array by one slot in place through
                                        // `ref` and puts the entry in the new last slot.
                                        Array.Resize(ref logic.DB.FileSets[FilesetIndex].FilesIds, logic.DB.FileSets[FilesetIndex].FilesIds.Length + 1);
                                        logic.DB.FileSets[FilesetIndex].FilesIds[logic.DB.FileSets[FilesetIndex].FilesIds.Length - 1] = FileUniqueIndex;
                                    }
                                    // The set's totals for revenue, last-month revenue and budget
                                    // grow by the added entry's values, and only when the entry
                                    // was actually added.
                                    logic.DB.FileSets[FilesetIndex].Revenue += logic.DB.FileUniqueList[FileUniqueIndex].Revenue;
                                    logic.DB.FileSets[FilesetIndex].RevenueLastMonth += logic.DB.FileUniqueList[FileUniqueIndex].RevenueLastMonth;
                                    logic.DB.FileSets[FilesetIndex].CalculatedBudget += logic.DB.FileUniqueList[FileUniqueIndex].Budget;
                                    SetsCount++;
                                    logic.DB.SetChangedFlag();
                                }
                            }
                            else
                            {
                                SetsNotExisting += (Fileset + "\n");
                            }
                        }
                }
            }
            if (SetsNotExisting.Length > 0)
            {
                System.Windows.Forms.MessageBox.Show("Some Sets were not found:\n" + SetsNotExisting);
            }
            RefreshPortfolioList();
            UpdateStats();
        }

        private bool IsVideoFrameFilename(string Filename)
        {
            // Both substrings must be present, and the match is case-sensitive.
            return Filename.Contains("_Frame") && Filename.Contains(@"\Frames\");
        }

        /// <summary>
        /// Drops the `Frames\` folder and cuts the name at the first `_Frame`. For example,
        /// `D:\Clips\Frames\sea.mov_Frame12.jpg` becomes `D:\Clips\sea.mov`. Callers first check
        /// `IsVideoFrameFilename`, which ensures `_Frame` is present.
        /// </summary>
        private string FilenameFromFrameFilename(string Filename)
        {
            Filename = Filename.Replace(@"Frames\", "");
            int idx = Filename.IndexOf("_Frame");
            Filename = Filename.Substring(0, idx);
            return Filename;
        }

        /// <summary>
        /// Shows one file dialog per selected row that has linked records. Cancelling skips only
        /// that row. The chosen path is written to every linked record and then normalised.
        /// </summary>
        public void ManualMatchFilenames_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Image |*.jpg";
            dlg.InitialDirectory = LastManualMatchFolder;
            for (int fc = 0; fc < lstPortfolio.SelectedIndices.Count; fc++)
            {
                int i = lstPortfolio.SelectedIndices[fc];
                int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;
                if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds != null)
                {
                    dlg.InitialDirectory = LastManualMatchFolder;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen folder is remembered and reapplied before the next row's
                        // dialog opens.
                        LastManualMatchFolder = System.IO.Path.GetDirectoryName(dlg.FileName);
                        for (int j = 0; j < logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; j++)
                        {
                            int FileId = logic.DB.FileUniqueList[FileUniqueIndex].FilesIds[j];
                            logic.DB.FileInfoArray[FileId].Filename = dlg.FileName;
                            // For a video record, a picked frame image is converted back to the
                            // source video's path.
                            if (logic.DB.FileInfoArray[FileId].Type == Database.FileInfo.FileType.Video && IsVideoFrameFilename(logic.DB.FileInfoArray[FileId].Filename))
                            {
                                logic.DB.FileInfoArray[FileId].Filename = FilenameFromFrameFilename(logic.DB.FileInfoArray[FileId].Filename);
                            }
                            // Thumbnail folders are removed, `.mov.jpg` becomes `.mov`, and
                            // `PortfolioThumbs` becomes `Portfolio`. For example,
                            // `E:\PortfolioThumbs\Thumbs\clip.mov.jpg` becomes
                            // `E:\PortfolioThumbs\clip.mov.jpg`, then
                            // `E:\PortfolioThumbs\clip.mov`, then `E:\Portfolio\clip.mov`.
                            logic.DB.FileInfoArray[FileId].Filename = logic.DB.FileInfoArray[FileId].Filename.Replace("\\Thumb\\", "\\");
                            logic.DB.FileInfoArray[FileId].Filename = logic.DB.FileInfoArray[FileId].Filename.Replace("\\Thumbs\\", "\\");
                            logic.DB.FileInfoArray[FileId].Filename = logic.DB.FileInfoArray[FileId].Filename.Replace(".mov.jpg", ".mov");
                            logic.DB.FileInfoArray[FileId].Filename = logic.DB.FileInfoArray[FileId].Filename.Replace("\\PortfolioThumbs\\", "\\Portfolio\\");
                        }
                        logic.DB.SetChangedFlag();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the `FileId` of the entry's first linked record, or 0 if it has no linked
        /// records. `AutocreateSets_Click` uses it as a sort and grouping key.
        /// </summary>
        private long GetFirstFileId(int FileUniqueIndex)
        {
            if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds != null && logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length > 0)
            {
                return logic.DB.FileInfoArray[logic.DB.FileUniqueList[FileUniqueIndex].FilesIds[0]].FileId;
            }
            return 0;
        }

        /// <summary>
        /// Appends a file set holding the given unique indexes and ignores an empty list. The set
        /// is named "A" plus its index with at least two digits: index 3 gives "A03" and index 120
        /// gives "A120". The budget is overridden to 1 and hours are set to 0 before
        /// `UpdateBudgeting` runs for the new index.
        /// </summary>
        private void AddFileset(List<int> Files)
        {
            if (Files.Count < 1)
                return;
            int Index = 0;
            if (logic.DB.FileSets == null)
            {
                logic.DB.FileSets = new Database.FileSet[1];
            }
            else
            {
                Index = logic.DB.FileSets.Length;
                Array.Resize(ref logic.DB.FileSets, logic.DB.FileSets.Length + 1);
            }
            logic.DB.FileSets[Index].Name = "A" + Index.ToString("D2");
            logic.DB.FileSets[Index].FilesIds = Files.ToArray();
            logic.DB.FileSets[Index].bOverrideBudget = true;
            logic.DB.FileSets[Index].Budget = 1;
            logic.DB.FileSets[Index].HoursSpent = 0;
            logic.DB.UpdateBudgeting(Index);
            logic.DB.FileSets[Index].bEstimateRevenue = true;
            logic.DB.SetChangedFlag();
        }

        public void AutocreateSets_Click(object sender, EventArgs e)
        {
            List<int> SelectedFileIds = new List<int>(lstPortfolio.SelectedIndices.Count);
            for (int i = 0; i < lstPortfolio.SelectedIndices.Count; i++)
            {
                int idx = lstPortfolio.SelectedIndices[i];
                int FileUniqueIndex = (int)logic.ListItemCache[idx].Tag;
                SelectedFileIds.Add(FileUniqueIndex);
            }
            // Selected entries are ordered by the id of their first linked record, so that
            // neighbouring ids end up next to each other.
            SelectedFileIds.Sort((f1, f2) => GetFirstFileId(f1).CompareTo(GetFirstFileId(f2)));
            long LastId = 0;
            List<int> CurrentGroup = new List<int>();
            for (int i = 0; i < SelectedFileIds.Count; i++)
            {
                long CurrId = GetFirstFileId(SelectedFileIds[i]);
                // A gap of more than 10000 from the previous id starts a new set. For ids 50000,
                // 52000, 70000 and 71000, the first step flushes an empty group, which
                // `AddFileset` ignores. The next steps make {50000, 52000} at the 18000 jump, and
                // the final call makes {70000, 71000}.
                if (CurrId - LastId > 10000)
                {
                    AddFileset(CurrentGroup);
                    CurrentGroup.Clear();
                }
                CurrentGroup.Add(SelectedFileIds[i]);
                LastId = CurrId;
            }
            AddFileset(CurrentGroup);
            // The set filter is cleared and the set list redrawn so the new sets show. The "show
            // unassigned" box is unchecked last.
            txtSearchFileset.Text = "";
            DisplayFileSetList();
            cbShowUnassigned.Checked = false;
        }
    }
}
