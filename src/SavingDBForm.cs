using System;
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// A small window shown while the database is written to the database folder. Errors are left
    /// in the database's bDatabaseSaveError and DatabaseSaveErrorMsg for the caller.
    /// </summary>
    public partial class SavingDBForm : Form
    {
        Logic logic;

        public SavingDBForm()
        {
            InitializeComponent();
        }

        public void SetLogic(Logic logic)
        {
            this.logic = logic;
        }

        public void DoSave()
        {
            ShowDialog();
        }

        private void SavingDBForm_Shown(object sender, EventArgs e)
        {
            Refresh();
            Application.DoEvents();
            logic.DB.Save(Database.CurFolderPath);
            Close();
        }
    }
}
