using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class UpdateResultForm : Form
    {
        public void SetVersion(string Version)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetLastVersion(string Version)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
