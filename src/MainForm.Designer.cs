namespace CyteVia
{
    partial class MainForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PrimaryChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.AgencyChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
        }

        #endregion
    }
}
