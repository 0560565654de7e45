using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class ProgressForm : Form
    {
        public void UpdateStats(Logic InLogic, MainForm InMainForm)
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
