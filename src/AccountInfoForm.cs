using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class AccountInfoForm : Form
    {
        public void Setup(int FileLimit, Image AccountImage)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
