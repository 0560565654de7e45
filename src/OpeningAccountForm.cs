using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class OpeningAccountForm : Form
    {
        public void SetLogic(Logic InLogic)
        {
            throw new NotImplementedException("issue 6");
        }

        public void DoOpen()
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
