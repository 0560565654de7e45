using System.Collections.Generic;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class SyncISKWForm : Form
    {
        public Database DB;
        public List<int> Files;
    }
}
