using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class ChangeFileTypeForm : Form
    {
        public void SettCounters(int[] Counters)
        {
            throw new NotImplementedException("issue 7");
        }

        public Database.FileInfo.FileType GetNewType()
        {
            throw new NotImplementedException("issue 7");
        }
    }
}
