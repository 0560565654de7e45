using System;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Shows how many of the selected files have each type and asks for the type they all get.
    /// </summary>
    public partial class ChangeFileTypeForm : Form
    {
        public ChangeFileTypeForm()
        {
            InitializeComponent();
            // Count stands for "any type", so it is not offered as a new type.
            for (int i = 0; i < (int)Database.FileInfo.FileType.Count; i++)
            {
                cmbNewType.Items.Add(((Database.FileInfo.FileType)i).ToString());
            }
            cmbNewType.SelectedIndex = 0;
        }

        /// <summary>
        /// Counters holds one count per file type, indexed by the type.
        /// </summary>
        public void SettCounters(int[] Counters)
        {
            lsbCounters.Items.Clear();
            for (int i = 0; i < Counters.Length; i++)
            {
                lsbCounters.Items.Add(((Database.FileInfo.FileType)i).ToString() + ": " + Counters[i].ToString());
            }
        }

        public Database.FileInfo.FileType GetNewType()
        {
            return (Database.FileInfo.FileType)cmbNewType.SelectedIndex;
        }
    }
}
