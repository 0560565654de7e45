using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class AccountExpiredInfoForm : Form
    {
        public void Setup(Image AccountImage)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
