using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class MainForm : Form
    {
        private void DoSearch()
        {
            throw new NotImplementedException("issue 9");
        }

        private int GetMonthFilter()
        {
            throw new NotImplementedException("issue 9");
        }

        private int GetYearFilter()
        {
            throw new NotImplementedException("issue 9");
        }

        private void JoinFiles_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        private void SelectAllFiles_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        private void UpdateFilterButtonImage()
        {
            throw new NotImplementedException("issue 9");
        }

        private void UpdateIStockKeywordsListbox()
        {
            throw new NotImplementedException("issue 9");
        }

        private void UpdateCompositesList()
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
