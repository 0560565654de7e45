/*
 * Runs AgencyAPI.FetchStats on a background thread while this form is shown modally, and routes
 * every UI change back to the form's thread through BeginInvoke. The fetch reports lines through
 * ProgressEvent, which gives each agency one list row. When the thread ends, FetchDone shows the
 * logged messages or closes the form. Worker doubles as the busy flag: closing is refused while it
 * is set, and FormClosed hands control back to the main window.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Runs the fetch on a worker thread and shows each agency's progress; the main window stays
    /// disabled until this closes. The messages of the fetch are shown when it ends.
    /// </summary>
    public partial class ProgressForm : Form, IProgressListener
    {
        private MainForm MainWindow;
        private Thread Worker;
        /// <summary>
        /// Maps an agency name to its row index in lsbAgencies, so later reports for the same
        /// agency overwrite that row instead of adding another.
        /// </summary>
        private Dictionary<string, int> AgencyLines = new Dictionary<string, int>();

        public ProgressForm()
        {
            InitializeComponent();
        }

        public void UpdateStats(Logic logic, MainForm mainForm)
        {
            MainWindow = mainForm;
            mainForm.Enabled = false;
            ErrorLogger Log = new ErrorLogger();
            Worker = new Thread(() =>
            {
                try
                {
                    AgencyAPI.FetchStats(logic.DB, Log, this);
                }
                catch (Exception e)
                {
                    Log.AddLog("Fetch failed: " + e.Message);
                }
                // Reached whether or not the fetch threw, so the form always gets its finishing
                // step.
                BeginInvoke((Action)(() => FetchDone(Log.GetAllMessages())));
            });
            // The thread starts only once the form is shown, so the window handle exists for the
            // BeginInvoke calls it makes; ShowDialog then blocks until the form closes.
            Shown += (s, e) => Worker.Start();
            ShowDialog();
        }

        public void ProgressEvent(string Text)
        {
            BeginInvoke((Action)(() =>
            {
                // Text without ": " is a general status. For example, "Agency1: 12 of 40" adds a
                // row for "Agency1" the first time and replaces that row afterwards.
                int Colon = Text.IndexOf(": ");
                if (Colon == -1)
                {
                    lblStatus.Text = Text;
                    return;
                }
                string Agency = Text.Substring(0, Colon);
                if (!AgencyLines.ContainsKey(Agency))
                    AgencyLines[Agency] = lsbAgencies.Items.Add(Text);
                else
                    lsbAgencies.Items[AgencyLines[Agency]] = Text;
            }));
        }

        private void FetchDone(string Messages)
        {
            // Cleared first so that the Close call below is not cancelled by FormClosing.
            Worker = null;
            lblStatus.Text = "Finished";
            btnClose.Enabled = true;
            if (Messages.Length == 0)
                Close();
            else
                txtMessages.Text = Messages;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = Worker != null;
        }

        private void ProgressForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainWindow.UpdateFinished();
        }
    }
}
