using System.Windows.Forms;

namespace CyteVia
{
    public partial class ExportIdeasForm : Form
    {
        public Database DB;
        public Logic logic;
        public int[] SelectedFileList;
    }
}
