/*
 * Reads the stored backend login to word its label, shows itself modally, and once shown asks the
 * shell to open the account page address, then closes itself. SetLogic must come before DoOpen,
 * which reads the database through it.
 */
using System;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// A small window shown while the account page of the vendor site is opened in the web
    /// browser.
    /// </summary>
    public partial class OpeningAccountForm : Form
    {
        public const string AccountPageUrl = "https://www.vendor.example/login.php";

        Logic logic;

        public OpeningAccountForm()
        {
            InitializeComponent();
        }

        public void SetLogic(Logic logic)
        {
            this.logic = logic;
        }

        public void DoOpen()
        {
            string Login;
            string Password;
            logic.DB.GetBackendLoginPassword(out Login, out Password);
            // A null or empty login keeps the designer's generic text.
            if (Login != null && Login.Length > 0)
            {
                lblInfo.Text = "Opening the account page of " + Login + " in your web browser...";
            }
            ShowDialog();
        }

        private void OpeningAccountForm_Shown(object sender, EventArgs e)
        {
            // Paints the label before Process.Start holds the UI thread.
            Refresh();
            Application.DoEvents();
            try
            {
                System.Diagnostics.Process.Start(AccountPageUrl);
            }
            catch (Exception ex)
            {
                // On failure the message gives the address to open by hand.
                MessageBox.Show("The web browser could not be started (" + ex.Message + ").\n\nPlease open " + AccountPageUrl + " yourself.", "Account Page");
            }
            // Closing here ends the ShowDialog call in DoOpen whether or not the browser started.
            Close();
        }
    }
}
