/*
 * Lets the user enter up to five folder paths, stores them in a PortfolioIndex and runs one of
 * four index jobs on the database and the selection handed in by the caller. The index is opened
 * from the program folder when the form loads and is disposed when the form closes. Every button
 * goes through RunJob, which first saves the entered paths into the index and then runs the job
 * synchronously on the UI thread with the form disabled. The form passes itself to each job as the
 * progress listener, so job messages appear in the status label while the job runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Runs the portfolio index jobs on the selected files: scanning the local portfolio folders,
    /// copying the matched originals to a folder, matching database files to local files by their
    /// thumbnails, and matching the selected file sets inside their own folders. The index is kept
    /// in the database folder; progress is shown in the status line.
    /// </summary>
    public partial class CopyFilesForm : Form, IProgressListener
    {
        /// <summary>
        /// The caller must set DB, FilesToCopy and FileSetIndexes before the form is shown, since
        /// the Load handler reads FilesToCopy.Count and FileSetIndexes.Length and the jobs use all
        /// three.
        /// </summary>
        public Database DB;
        public List<int> FilesToCopy;
        public int[] FileSetIndexes;

        /// <summary>
        /// Created in the Load handler and disposed and set to null in FormClosed; the button
        /// handlers rely on it being set in between.
        /// </summary>
        PortfolioIndex Index;

        public CopyFilesForm()
        {
            InitializeComponent();
        }

        private void CopyFilesForm_Load(object sender, EventArgs e)
        {
            Index = new PortfolioIndex(Logic.GetFolderPath());
            // A getter may return null when no path is stored, so the text box gets an empty
            // string instead.
            txtPortfolioPath.Text = Index.GetPortfolioPath() ?? "";
            txtPortfolioPath2.Text = Index.GetPortfolioPath2() ?? "";
            txtPortfolioPath3.Text = Index.GetPortfolioPath3() ?? "";
            txtPortfolioBackPath.Text = Index.GetPortfolioBackPath() ?? "";
            txtDestinationPath.Text = Index.GetDestinationPath() ?? "";
            lblSelection.Text = FilesToCopy.Count.ToString() + " file(s) and " + FileSetIndexes.Length.ToString() + " file set(s) selected";
        }

        private void CopyFilesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Index != null)
            {
                Index.Dispose();
                Index = null;
            }
        }

        void IProgressListener.ProgressEvent(string Text)
        {
            lblProgress.Text = Text;
            // Refresh repaints the label at once, because the job runs on the UI thread and a
            // plain Text change would only show after the job returns.
            lblProgress.Refresh();
        }

        /// <summary>
        /// Every root is scanned, so a folder left empty is the main portfolio folder again.
        /// </summary>
        bool SetPaths()
        {
            if (txtPortfolioPath.Text.Length == 0)
            {
                MessageBox.Show("Please enter the portfolio folder", "Portfolio Index", MessageBoxButtons.OK);
                return false;
            }
            Index.SetPortfolioPath(txtPortfolioPath.Text);
            Index.SetPortfolioPath2(txtPortfolioPath2.Text.Length > 0 ? txtPortfolioPath2.Text : txtPortfolioPath.Text);
            Index.SetPortfolioPath3(txtPortfolioPath3.Text.Length > 0 ? txtPortfolioPath3.Text : txtPortfolioPath.Text);
            Index.SetPortfolioBackPath(txtPortfolioBackPath.Text.Length > 0 ? txtPortfolioBackPath.Text : txtPortfolioPath.Text);
            // The destination is stored even when empty; only the copy button refuses an empty
            // destination.
            Index.SetDestinationPath(txtDestinationPath.Text);
            return true;
        }

        void RunJob(Action Job, string DoneText)
        {
            if (!SetPaths())
                return;
            // Disabling the whole form blocks a second click from starting another job while this
            // one runs; the finally block restores it even when the job throws.
            Cursor = Cursors.WaitCursor;
            Enabled = false;
            try
            {
                Job();
                // Set only when the job returns normally; an exception leaves the last progress
                // text and propagates to the caller.
                lblProgress.Text = DoneText;
            }
            finally
            {
                Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            RunJob(() => Index.ScanPortfolio(this, cbCurrentYearOnly.Checked), "Scan done");
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Checked before RunJob, so with no destination nothing is stored in the index and no
            // job starts.
            if (txtDestinationPath.Text.Length == 0)
            {
                MessageBox.Show("Please enter the destination folder", "File copy", MessageBoxButtons.OK);
                return;
            }
            RunJob(() =>
            {
                // CreateDirectory does nothing when the folder already exists; it runs before
                // CopyFiles so the copies have a target.
                Directory.CreateDirectory(txtDestinationPath.Text);
                Index.CopyFiles(DB, this, FilesToCopy);
                Index.MakeSubIndex();
            }, "Copy done");
        }

        private void btnMatch_Click(object sender, EventArgs e)
        {
            RunJob(() =>
            {
                // The cast truncates the numeric control's decimal value to a whole threshold,
                // e.g. 7.9 becomes 7.
                Index.MatchFilenames(DB, this, FilesToCopy, cbForceMatchAll.Checked, (int)numThreshold.Value, cbDisplayDialog.Checked, cbTryRotation.Checked);
                // Reached only when MatchFilenames returns without throwing.
                DB.SetChangedFlag();
            }, "Matching done");
        }

        private void btnCheckFilesets_Click(object sender, EventArgs e)
        {
            RunJob(() =>
            {
                Index.CheckFilesets(DB, this, FileSetIndexes, cbCurrentYearOnly.Checked);
                DB.SetChangedFlag();
            }, "File sets checked");
        }
    }
}
