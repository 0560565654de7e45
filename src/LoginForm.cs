/*
 * Collects the account login and password and saves them to the database before trying them. It
 * then posts them with LogicBase.PostAccountLogin and either closes with DialogResult.OK or shows
 * why the login failed. SetLogic must be called before Login is pressed, since the click handler
 * reads logic.DB.
 */
using System;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Asks for the account login and password, stores them and logs in to the account server.
    /// </summary>
    public partial class LoginForm : Form
    {
        /// <summary>
        /// Stays NoLoginInfo if the dialog is cancelled before any attempt.
        /// </summary>
        public AutoLoginResult LoginResult = AutoLoginResult.NoLoginInfo;
        public string Response;

        private Logic logic;

        public LoginForm()
        {
            InitializeComponent();
        }

        public void SetLogic(Logic InLogic)
        {
            logic = InLogic;
        }

        public void SetLoginPassword(string Login, string Password)
        {
            txtLogin.Text = Login ?? "";
            txtPassword.Text = Password ?? "";
        }

        public void InvalidLoginPassword()
        {
            lblMessage.Text = "Invalid login or password.";
        }

        public void ServerNotResponding()
        {
            lblMessage.Text = "The account server is not responding. Please check your Internet connection and try again.";
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            lblMessage.Text = "Logging in...";
            // The post below blocks the UI thread, so the label is repainted now or the message
            // would not appear until the call returns.
            lblMessage.Refresh();

            // The credentials are stored and marked changed even when the login then fails.
            logic.DB.SetBackendLoginPassword(txtLogin.Text, txtPassword.Text);
            logic.DB.SetChangedFlag();

            LoginResult = LogicBase.PostAccountLogin(txtLogin.Text, txtPassword.Text, logic.DB, out Response);
            if (LoginResult == AutoLoginResult.LoggedIn)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (LoginResult == AutoLoginResult.InvalidLoginPassword)
            {
                InvalidLoginPassword();
            }
            else
            {
                ServerNotResponding();
            }
        }
    }
}
