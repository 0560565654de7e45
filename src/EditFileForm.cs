using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class EditFileForm : Form
    {
        public bool bFilesWereSplit;
        public List<int> SplitFileIndex;

        public void Init(Database InDB, int FileIndex)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
