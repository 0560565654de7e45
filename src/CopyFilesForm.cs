using System.Collections.Generic;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class CopyFilesForm : Form
    {
        public Database DB;
        public List<int> FilesToCopy;
        public int[] FileSetIndexes;
    }
}
