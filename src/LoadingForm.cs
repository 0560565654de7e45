using System;
using System.IO;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Shown while the database is opened or created and the stored account login is tried.
    /// </summary>
    public partial class LoadingForm : Form
    {
        public Logic logic;
        public Analytics analytics;
        public AutoLoginResult LoginResult = AutoLoginResult.NoLoginInfo;
        public string LoginResponse;
        public bool bUpdateInstallation = false;

        public LoadingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the database in the database folder, or makes a new one when there is no file
        /// yet; partner mode opens it read-only. A damaged file is reported and leaves logic
        /// without a database.
        /// </summary>
        public void DoLoad(bool bPartnerMode)
        {
            Show();
            Refresh();

            string FolderPath = Logic.GetFolderPath();
            Directory.CreateDirectory(FolderPath);

            string ErrorMsg;
            Database DB = Database.Load(FolderPath, bPartnerMode, out ErrorMsg);
            bool bNewDatabase = (DB == null && ErrorMsg == null);
            if (bNewDatabase)
            {
                DB = new Database(bPartnerMode);
            }

            logic = new Logic { DB = DB };

            if (DB != null)
            {
                DB.Initialize(FolderPath);
                DB.InitializeCache(FolderPath);
                if (bNewDatabase)
                    DB.UpdateOldestFileUploadDate();
                analytics = new Analytics(DB);

                string Login, Password;
                DB.GetBackendLoginPassword(out Login, out Password);
                if (Login != null && Login.Length > 0)
                {
                    if (Password.Length == 0)
                        Password = Database.PasswordTemp;
                    LoginResult = LogicBase.PostAccountLogin(Login, Password, DB, out LoginResponse);
                }
            }

            Close();

            if (DB == null)
            {
                MessageBox.Show(ErrorMsg, "CyteVia", MessageBoxButtons.OK);
            }
        }
    }
}
