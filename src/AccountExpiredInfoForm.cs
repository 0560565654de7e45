using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Shown when the account server reports a lower account type than before. OK asks for the
    /// account page.
    /// </summary>
    public partial class AccountExpiredInfoForm : Form
    {
        public AccountExpiredInfoForm()
        {
            InitializeComponent();
        }

        public void Setup(Image AccountImage)
        {
            picAccount.Image = AccountImage;
            lblInfo.Text = "Your account subscription has expired.\n\n" +
                "The lists and statistics now include only the files that your current account allows. Renew your account to include all of them.";
        }
    }
}
