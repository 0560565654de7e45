using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Shown when the account server reports a higher account type than before.
    /// </summary>
    public partial class AccountUpgradeInfoForm : Form
    {
        public AccountUpgradeInfoForm()
        {
            InitializeComponent();
        }

        public void Setup(Image AccountImage)
        {
            picAccount.Image = AccountImage;
            lblInfo.Text = "Your account has been upgraded. Thank you!\n\n" +
                "The lists and statistics now include the files that your new account allows.";
        }
    }
}
