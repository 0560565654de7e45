/*
 * Builds the export lines when the window loads and writes them only when Export is pressed. Load
 * first turns the database's keyword table into a map from file index to its words, then walks the
 * copies of each selected unique file, so DB and SelectedFileList must be set before the form is
 * shown. Ideas and the list box are filled in the same order, one entry for each selected file
 * that has copies, and Export writes Ideas as they stand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Lists the ideas of the selected files, the title and the keywords of each, and writes them
    /// to a text file, one idea a line: the title, a tab, then the keywords joined by ", ".
    /// </summary>
    public partial class ExportIdeasForm : Form
    {
        public Database DB;
        public Logic logic;
        public int[] SelectedFileList;

        List<string> Ideas;

        public ExportIdeasForm()
        {
            InitializeComponent();
        }

        private void ExportIdeasForm_Load(object sender, EventArgs e)
        {
            Ideas = new List<string>();
            // Each keyword entry lists the files that carry it; inverting it lets each copy's
            // words be looked up directly, and a file found under no keyword simply gets no entry.
            Dictionary<int, List<string>> FileWords = new Dictionary<int, List<string>>();
            if (DB.FileKeywords != null)
            {
                for (int k = 0; k < DB.FileKeywords.Length; k++)
                {
                    if (DB.FileKeywords[k].FileIds == null)
                        continue;
                    foreach (int FileIndex in DB.FileKeywords[k].FileIds)
                    {
                        if (!FileWords.ContainsKey(FileIndex))
                            FileWords.Add(FileIndex, new List<string>());
                        FileWords[FileIndex].Add(DB.FileKeywords[k].Word);
                    }
                }
            }

            foreach (int FileUnique in SelectedFileList)
            {
                // A selected file with no copies gives neither a line nor a list entry, so the
                // count can be lower than the selection.
                if (DB.FileUniqueList[FileUnique].FilesIds == null)
                    continue;
                // The first title found names the idea; the keywords of every copy are joined.
                string Title = "";
                List<string> Words = new List<string>();
                foreach (int FileIndex in DB.FileUniqueList[FileUnique].FilesIds)
                {
                    if (Title.Length == 0 && DB.FileInfoArray[FileIndex].Title != null)
                        Title = DB.FileInfoArray[FileIndex].Title;
                    if (FileWords.ContainsKey(FileIndex))
                    {
                        foreach (string Word in FileWords[FileIndex])
                        {
                            // Words keep first-seen order without repeats: copies with sea, sky
                            // and sky, sun give "sea, sky, sun".
                            if (!Words.Contains(Word))
                                Words.Add(Word);
                        }
                    }
                }
                // An untitled file still gives a line, which then starts with the tab.
                Ideas.Add(Title + "\t" + string.Join(", ", Words));
                lsbIdeas.Items.Add(Title.Length > 0 ? Title : "(no title)");
            }
            lblCount.Text = Ideas.Count.ToString() + " idea(s)";
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtFilename.Text = saveFileDialog.FileName;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (txtFilename.Text.Length == 0)
            {
                MessageBox.Show("Please choose the file to write", "Export Ideas", MessageBoxButtons.OK);
                return;
            }
            // Any existing file is overwritten; DialogResult is only set, closing the dialog, when
            // the write has not thrown.
            File.WriteAllLines(txtFilename.Text, Ideas);
            DialogResult = DialogResult.OK;
        }
    }
}
