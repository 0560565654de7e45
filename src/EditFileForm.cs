/*
 * Lists every agency copy in one file group and shows the selected copy's title, description, link
 * and thumbnail. Init must run before the form is shown, because FillCopies reads the database and
 * group index that Init stores. A split passes the selected copies to Database.SplitFiles, records
 * the returned group, sets bFilesWereSplit and rebuilds the list from the group's FilesIds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Shows the copies of one file at each agency and splits chosen copies out of the group.
    /// Each split makes a new group, whose index is added to SplitFileIndex.
    /// </summary>
    public partial class EditFileForm : Form
    {
        public bool bFilesWereSplit = false;
        public List<int> SplitFileIndex = new List<int>();

        Database DB;
        int FileIndex;

        public EditFileForm()
        {
            InitializeComponent();
        }

        public void Init(Database DB, int FileIndex)
        {
            this.DB = DB;
            this.FileIndex = FileIndex;
            FillCopies();
        }

        void FillCopies()
        {
            lstCopies.Items.Clear();
            foreach (int CopyIndex in DB.FileUniqueList[FileIndex].FilesIds)
            {
                Database.FileInfo Info = DB.FileInfoArray[CopyIndex];
                ListViewItem Item = new ListViewItem(Database.AgencyNames[(int)Info.Agency]);
                Item.SubItems.Add(Info.Type.ToString());
                Item.SubItems.Add(Info.Status.ToString());
                Item.SubItems.Add(Info.UploadDate.ToShortDateString());
                Item.SubItems.Add(Info.Title);
                // Keeps the FileInfoArray index on the row so that the selection and split
                // handlers recover the copy without searching.
                Item.Tag = CopyIndex;
                lstCopies.Items.Add(Item);
            }
            if (lstCopies.Items.Count > 0)
            {
                lstCopies.Items[0].Selected = true;
            }
            // Called directly because an empty group selects nothing; in that case it only
            // disables Split and leaves the previous details in place.
            ShowSelectedCopy();
        }

        void ShowSelectedCopy()
        {
            // With 3 copies, selecting 1 or 2 enables Split, while selecting 0 or 3 disables it,
            // so at least one copy always stays unselected.
            btnSplit.Enabled = lstCopies.SelectedItems.Count > 0 && lstCopies.SelectedItems.Count < lstCopies.Items.Count;
            if (lstCopies.SelectedItems.Count == 0)
            {
                return;
            }
            // With several rows selected, the details show only the first selected copy.
            int CopyIndex = (int)lstCopies.SelectedItems[0].Tag;
            txtTitle.Text = DB.FileInfoArray[CopyIndex].Title;
            txtDescription.Text = DB.FileInfoArray[CopyIndex].Description;
            lnkFile.Text = DB.GetFileLink(CopyIndex);
            picThumbnail.Image = DB.GetThumbnailSync(CopyIndex);
        }

        private void lstCopies_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelectedCopy();
        }

        private void btnSplit_Click(object sender, EventArgs e)
        {
            int[] FilesToSplit = new int[lstCopies.SelectedItems.Count];
            for (int i = 0; i < FilesToSplit.Length; i++)
            {
                FilesToSplit[i] = (int)lstCopies.SelectedItems[i].Tag;
            }
            SplitFileIndex.Add(DB.SplitFiles(FileIndex, FilesToSplit));
            bFilesWereSplit = true;
            FillCopies();
        }

        private void lnkFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(lnkFile.Text);
            }
            catch (Exception ex)
            {
                // A failure to open the link is shown to the user instead of propagating.
                MessageBox.Show("The web browser could not be started (" + ex.Message + ").", "Edit File");
            }
        }
    }
}
