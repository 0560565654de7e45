/*
 * For the selected file groups, works on every member whose agency is Adobe Stock. The Load
 * handler reports how many there are, and Start runs LogicAdobeStockKW over each one and shows the
 * collected log. Prices are sent only when at least one spin box is not -1, and only after a
 * successful login; the keyword step needs no login.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Owner tool: for the Adobe Stock copies of the selected files, ranks their keywords by sales
    /// (logging potential keywords) and sets the two prices on the Adobe Stock site (-1 leaves a
    /// price as it is).
    /// </summary>
    public partial class SyncFTKWForm : Form
    {
        public Database DB;
        public List<int> Files;
        public Logic Logic;
        public FlickerFreeListView LstPortfolio;

        public SyncFTKWForm()
        {
            InitializeComponent();
        }

        private void SyncFTKWForm_Load(object sender, EventArgs e)
        {
            lblFiles.Text = GetAdobeFiles().Count + " Adobe Stock file(s) selected";
        }

        /// <summary>
        /// Recomputed from Files on each call, so the label and the Start run see the same
        /// selection.
        /// </summary>
        private List<int> GetAdobeFiles()
        {
            List<int> AdobeFiles = new List<int>();
            foreach (int Unique in Files)
                foreach (int FileIndex in DB.FileUniqueList[Unique].FilesIds)
                    if (DB.FileInfoArray[FileIndex].Agency == Database.AgencyType.AdobeStock)
                        AdobeFiles.Add(FileIndex);
            return AdobeFiles;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            ErrorLogger Log = new ErrorLogger();
            LogicAdobeStockKW KW = new LogicAdobeStockKW(DB, Log, null);
            int SmallPrice = (int)numSmallPrice.Value;
            int ExtendedPrice = (int)numExtendedPrice.Value;
            // For example, -1 and 25 give true, so LogIn runs and ProcessFilePrice receives -1 for
            // the small price. With -1 and -1, both the login and the price step are skipped.
            bool bSetPrices = SmallPrice != -1 || ExtendedPrice != -1;

            Cursor = Cursors.WaitCursor;
            if (DB.Cookies == null)
                DB.Cookies = new System.Net.CookieContainer();
            if (!bSetPrices || KW.LogIn())
            {
                foreach (int FileIndex in GetAdobeFiles())
                {
                    Log.AddLog("File " + DB.FileInfoArray[FileIndex].FileId);
                    KW.ProcessFile(FileIndex);
                    if (bSetPrices)
                        KW.ProcessFilePrice(FileIndex, SmallPrice, ExtendedPrice);
                }
            }
            Cursor = Cursors.Default;
            txtLog.Text = Log.GetAllMessages();
        }
    }
}
