using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Owner tool: each selected file's keywords ranked by their sales on similar files, and the
    /// keywords that sold well on similar files but are missing on this one.
    /// </summary>
    public partial class SuggestKeywordsForm : Form
    {
        public Database DB;
        public List<int> Files;

        public SuggestKeywordsForm()
        {
            InitializeComponent();
        }

        private void SuggestKeywordsForm_Load(object sender, EventArgs e)
        {
            LogicAdobeStockKW KW = new LogicAdobeStockKW(DB, null, null);
            StringBuilder Text = new StringBuilder();
            foreach (int Unique in Files)
            {
                int FileIndex = DB.FileUniqueList[Unique].FilesIds[0];
                ErrorLogger Log = new ErrorLogger();
                KW.ErrorLog = Log;
                Text.AppendLine(DB.FileInfoArray[FileIndex].Title);
                List<Tuple<int, float>> Keywords = KW.SortKeywords(FileIndex);
                if (Keywords != null)
                    foreach (Tuple<int, float> Keyword in Keywords)
                        Text.AppendLine("  " + DB.FileKeywords[Keyword.Item1].Word + " (" + Keyword.Item2.ToString("0.###") + ")");
                Text.Append(Log.GetAllMessages());
                Text.AppendLine();
            }
            txtKeywords.Text = Text.ToString();
        }
    }
}
