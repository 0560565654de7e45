using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class SavingDBForm : Form
    {
        public void SetLogic(Logic InLogic)
        {
            throw new NotImplementedException("issue 6");
        }

        public void DoSave()
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
