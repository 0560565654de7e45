using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Shown when more files are online than the account allows. OK asks for the account page.
    /// </summary>
    public partial class AccountInfoForm : Form
    {
        public AccountInfoForm()
        {
            InitializeComponent();
        }

        public void Setup(int FileLimit, Image AccountImage)
        {
            picAccount.Image = AccountImage;
            lblInfo.Text = "You have more files online than your account allows (" + FileLimit.ToString() + " files).\n\n" +
                "The lists and statistics include only " + FileLimit.ToString() + " of your files. Upgrade your account to include all of them.";
        }
    }
}
