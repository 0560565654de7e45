/*
 * Collects the program's settings in a modal dialog: the caller pushes values in through the Set
 * methods and public fields before showing it, and reads them back through the Get methods and
 * fields after it closes with OK. On load it fills the credit-rate grid, growing CreditRate so
 * there is a row for every year up to the current one. The OK handler validates a copy of the
 * rates and the other entries. Only when nothing is wrong does it store the copy, the credit type,
 * whether any login row differs from what it was given, and the checked force-download agencies.
 * Login rows are addressed by index, and LoginAgencies, LoginBoxes, PasswordBoxes and both Initial
 * arrays share one row order.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Agency logins, Adobe Stock credit rates, fetch options, thread count, database folder and
    /// per-agency forced downloads. OK keeps the entries; Retry asks for the account login and
    /// Ignore for the account page.
    /// </summary>
    public partial class PreferencesForm : Form
    {
        /// <summary>
        /// Moved to and from the combo box by casting its selected index, so the enum values must
        /// follow the order of the combo items.
        /// </summary>
        public Database.AdobeStockCreditType CreditType;
        /// <summary>
        /// One entry per year starting at Database.FirstAdobeStockYear; Load may lengthen it, and
        /// OK replaces it only after every rate parses.
        /// </summary>
        public Database.ExchangeRate[] CreditRate;
        /// <summary>
        /// Indexed by AgencyType; OK only ever sets entries to true, so an unchecked agency keeps
        /// whatever value the field already held.
        /// </summary>
        public bool[] bForceUpdateFiles = new bool[(int)Database.AgencyType.AgencyCount];
        public bool[] bForceUpdateSales = new bool[(int)Database.AgencyType.AgencyCount];
        /// <summary>
        /// Recomputed from scratch on each accepted OK.
        /// </summary>
        public bool bLoginChanged = false;

        // The agencies whose logins are kept here, in the order of the login rows.
        static readonly Database.AgencyType[] LoginAgencies = { Database.AgencyType.Shutterstock, Database.AgencyType.Dreamstime, Database.AgencyType.A123RF, Database.AgencyType.Depositphotos, Database.AgencyType.Bigstock };
        TextBox[] LoginBoxes;
        TextBox[] PasswordBoxes;
        /// <summary>
        /// Values handed to SetLoginPassword, compared in OK to detect edits; a row never set stays
        /// empty, so typing anything into it counts as a change.
        /// </summary>
        string[] InitialLogins = { "", "", "", "", "" };
        string[] InitialPasswords = { "", "", "", "", "" };

        public PreferencesForm()
        {
            InitializeComponent();
            // Must list the boxes in the same order as LoginAgencies, because CheckEntries names
            // the agency of a faulty row by this index.
            LoginBoxes = new TextBox[] { txtShutterstockLogin, txtDreamstimeLogin, txt123RFLogin, txtDepositphotosLogin, txtBigstockLogin };
            PasswordBoxes = new TextBox[] { txtShutterstockPassword, txtDreamstimePassword, txt123RFPassword, txtDepositphotosPassword, txtBigstockPassword };
        }

        void SetLoginPassword(int Row, string Login, string Password, bool bSiteBound)
        {
            // A null login or password becomes "", so an empty box later compares equal to it and
            // is not reported as a change.
            InitialLogins[Row] = Login ?? "";
            InitialPasswords[Row] = Password ?? "";
            LoginBoxes[Row].Text = InitialLogins[Row];
            PasswordBoxes[Row].Text = InitialPasswords[Row];
            // A login bound to the account by the account server is shown but cannot be changed.
            LoginBoxes[Row].ReadOnly = bSiteBound;
        }

        void GetLoginPassword(int Row, out string Login, out string Password)
        {
            // The login is trimmed, but the password is returned exactly as typed, spaces
            // included.
            Login = LoginBoxes[Row].Text.Trim();
            Password = PasswordBoxes[Row].Text;
        }

        public void SetShutterstockLoginPassword(string Login, string Password, bool bSiteBound)
        {
            // Row indexes follow LoginAgencies: 0 Shutterstock, 1 Dreamstime, 2 123RF, 3
            // Depositphotos, 4 Bigstock.
            SetLoginPassword(0, Login, Password, bSiteBound);
        }

        public void SetDreamstimeLoginPassword(string Login, string Password, bool bSiteBound)
        {
            SetLoginPassword(1, Login, Password, bSiteBound);
        }

        public void Set123RFLoginPassword(string Login, string Password, bool bSiteBound)
        {
            SetLoginPassword(2, Login, Password, bSiteBound);
        }

        public void SetDepositphotosLoginPassword(string Login, string Password, bool bSiteBound)
        {
            SetLoginPassword(3, Login, Password, bSiteBound);
        }

        public void SetBigstockLoginPassword(string Login, string Password, bool bSiteBound)
        {
            SetLoginPassword(4, Login, Password, bSiteBound);
        }

        public void GetShutterstockLoginPassword(out string Login, out string Password)
        {
            GetLoginPassword(0, out Login, out Password);
        }

        public void GetDreamstimeLoginPassword(out string Login, out string Password)
        {
            GetLoginPassword(1, out Login, out Password);
        }

        public void Get123RFLoginPassword(out string Login, out string Password)
        {
            GetLoginPassword(2, out Login, out Password);
        }

        public void GetDepositphotosLoginPassword(out string Login, out string Password)
        {
            GetLoginPassword(3, out Login, out Password);
        }

        public void GetBigstockLoginPassword(out string Login, out string Password)
        {
            GetLoginPassword(4, out Login, out Password);
        }

        public void SetIStockUpdateKeywords(bool b)
        {
            cbIStockUpdateKeywords.Checked = b;
        }

        public bool GetIStockUpdateKeywords()
        {
            return cbIStockUpdateKeywords.Checked;
        }

        public void SetShutterstockUpdateKeywordDownloads(bool b)
        {
            cbShutterstockUpdateKeywordDownloads.Checked = b;
        }

        public bool GetShutterstockUpdateKeywordDownloads()
        {
            return cbShutterstockUpdateKeywordDownloads.Checked;
        }

        public void SetLoginName(string Login)
        {
            lblAccount.Text = "Account: " + Login;
        }

        public void SetThreadCount(int n)
        {
            // Clamping keeps a stored value outside the control's range from throwing, since
            // NumericUpDown rejects a Value beyond Minimum or Maximum.
            numThreadCount.Value = Math.Max(numThreadCount.Minimum, Math.Min(numThreadCount.Maximum, n));
        }

        public int GetThreadCount()
        {
            return (int)numThreadCount.Value;
        }

        /// <summary>
        /// Lists for download again the agencies with a stored login: only these are fetched, and
        /// the caller clears the processed flags of their login records.
        /// </summary>
        public void SetDatabase(Database DB)
        {
            // Clearing first lets this run again without listing an agency twice.
            clbForceUpdateFiles.Items.Clear();
            clbForceUpdateSales.Items.Clear();
            if (DB.LoginInfo != null)
            {
                foreach (Database.AgencyLoginInfo Info in DB.LoginInfo)
                {
                    // Records with a null or empty login are skipped, so only logged-in agencies
                    // can be forced.
                    if (Info.Login != null && Info.Login.Length > 0)
                    {
                        // Each list gets its own AgencyItem, whose ToString supplies the name
                        // shown in the list.
                        clbForceUpdateFiles.Items.Add(new AgencyItem(Info.Agency));
                        clbForceUpdateSales.Items.Add(new AgencyItem(Info.Agency));
                    }
                }
            }
        }

        public void SetDatabaseFolder(string Folder)
        {
            txtDatabaseFolder.Text = Folder;
        }

        public string GetDatabaseFolder()
        {
            string Folder = txtDatabaseFolder.Text.Trim();
            // For example, "C:\Data" comes back as "C:\Data\", while a folder already ending in
            // either separator, or an empty entry, is returned as is.
            if (Folder.Length > 0 && Folder[Folder.Length - 1] != Path.DirectorySeparatorChar && Folder[Folder.Length - 1] != Path.AltDirectorySeparatorChar)
            {
                Folder += Path.DirectorySeparatorChar;
            }
            return Folder;
        }

        /// <summary>
        /// Wraps an agency so a CheckedListBox shows its name while OK can still read the enum
        /// value to index the force flags.
        /// </summary>
        class AgencyItem
        {
            public Database.AgencyType Agency;

            public AgencyItem(Database.AgencyType Agency)
            {
                this.Agency = Agency;
            }

            public override string ToString()
            {
                return Database.AgencyNames[(int)Agency];
            }
        }

        private void PreferencesForm_Load(object sender, EventArgs e)
        {
            cmbCreditType.SelectedIndex = (int)CreditType;
            gridCreditRate.Rows.Clear();
            // The rates are indexed by year from the first Adobe Stock year, so every year up to
            // this one gets a row; a new year starts with the rate of the year before.
            int Years = DateTime.Now.Year - Database.FirstAdobeStockYear + 1;
            if (CreditRate == null || CreditRate.Length < Years)
            {
                int Known = CreditRate == null ? 0 : CreditRate.Length;
                // Array.Resize on a null array creates a new one; an array longer than Years is
                // left as is and all its rows are shown.
                Array.Resize(ref CreditRate, Years);
                for (int i = Known; i < Years; i++)
                {
                    CreditRate[i].Year = Database.FirstAdobeStockYear + i;
                    // With no earlier entry, the very first year starts at a rate of 1.
                    CreditRate[i].Rate = i > 0 ? CreditRate[i - 1].Rate : 1;
                }
            }
            // Grid rows are added in array order, which CheckEntries relies on to pair grid row i
            // with rate i.
            foreach (Database.ExchangeRate Rate in CreditRate)
            {
                gridCreditRate.Rows.Add(Rate.Year.ToString(), Rate.Rate.ToString());
            }
        }

        /// <summary>
        /// Returns what is wrong with the entries, or null when they can be kept.
        /// </summary>
        string CheckEntries(Database.ExchangeRate[] Rates)
        {
            // A password without a login is refused, while a login with an empty password is
            // accepted.
            for (int i = 0; i < LoginBoxes.Length; i++)
            {
                if (LoginBoxes[i].Text.Trim().Length == 0 && PasswordBoxes[i].Text.Length > 0)
                {
                    return "Please enter your " + Database.AgencyNames[(int)LoginAgencies[i]] + " login, or clear its password.";
                }
            }
            for (int i = 0; i < Rates.Length; i++)
            {
                // The parse writes straight into Rates[i]; an empty cell gives "" and fails, a
                // negative rate is refused, and zero is allowed.
                if (!float.TryParse(Convert.ToString(gridCreditRate.Rows[i].Cells[1].Value), out Rates[i].Rate) || Rates[i].Rate < 0)
                {
                    return "Please enter a number for the Adobe Stock credit rate of " + Rates[i].Year.ToString() + ".";
                }
            }
            if (txtDatabaseFolder.Text.Trim().Length == 0)
            {
                return "Please choose a database folder.";
            }
            return null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Checking a copy leaves CreditRate untouched when a rate fails part way; if
            // CreditRate was null, an empty array is checked and null is stored back.
            Database.ExchangeRate[] Rates = CreditRate == null ? null : (Database.ExchangeRate[])CreditRate.Clone();
            string Error = CheckEntries(Rates ?? new Database.ExchangeRate[0]);
            if (Error != null)
            {
                MessageBox.Show(Error, "Preferences", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returning without setting DialogResult keeps the dialog open so the entry can be
                // corrected.
                return;
            }

            CreditType = (Database.AdobeStockCreditType)cmbCreditType.SelectedIndex;
            CreditRate = Rates;

            bLoginChanged = false;
            for (int i = 0; i < LoginBoxes.Length; i++)
            {
                // Any row whose trimmed login or exact password differs from its initial value
                // marks the logins as changed.
                if (LoginBoxes[i].Text.Trim() != InitialLogins[i] || PasswordBoxes[i].Text != InitialPasswords[i])
                {
                    bLoginChanged = true;
                }
            }

            foreach (AgencyItem Item in clbForceUpdateFiles.CheckedItems)
            {
                bForceUpdateFiles[(int)Item.Agency] = true;
            }
            foreach (AgencyItem Item in clbForceUpdateSales.CheckedItems)
            {
                bForceUpdateSales[(int)Item.Agency] = true;
            }

            // Setting DialogResult closes the modal dialog and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog Dialog = new FolderBrowserDialog();
            // The browser opens at the folder currently typed, and the text changes only when a
            // folder is accepted.
            Dialog.SelectedPath = txtDatabaseFolder.Text;
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                txtDatabaseFolder.Text = Dialog.SelectedPath;
            }
        }
    }
}
