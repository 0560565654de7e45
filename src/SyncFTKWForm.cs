using System.Collections.Generic;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class SyncFTKWForm : Form
    {
        public Database DB;
        public List<int> Files;
        public Logic Logic;
        public FlickerFreeListView LstPortfolio;
    }
}
