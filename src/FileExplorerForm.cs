using System.Windows.Forms;

namespace CyteVia
{
    public partial class FileExplorerForm : Form
    {
        public Database DB;
        public Logic logic;
        public string InitialSearchText;
        public int[] SelectedFileList;
        public long LastRequestThumbnailId;
    }
}
