namespace CyteVia
{
    partial class SyncFTKWForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblFiles = new System.Windows.Forms.Label();
            this.lblSmallPrice = new System.Windows.Forms.Label();
            this.numSmallPrice = new System.Windows.Forms.NumericUpDown();
            this.lblExtendedPrice = new System.Windows.Forms.Label();
            this.numExtendedPrice = new System.Windows.Forms.NumericUpDown();
            this.btnStart = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numSmallPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numExtendedPrice)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFiles
            // 
            this.lblFiles.Location = new System.Drawing.Point(12, 9);
            this.lblFiles.Name = "lblFiles";
            this.lblFiles.Size = new System.Drawing.Size(400, 20);
            // 
            // lblSmallPrice
            // 
            this.lblSmallPrice.Location = new System.Drawing.Point(12, 38);
            this.lblSmallPrice.Name = "lblSmallPrice";
            this.lblSmallPrice.Size = new System.Drawing.Size(200, 20);
            this.lblSmallPrice.Text = "Small price (-1 = unchanged)";
            // 
            // numSmallPrice
            // 
            this.numSmallPrice.Location = new System.Drawing.Point(220, 36);
            this.numSmallPrice.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numSmallPrice.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numSmallPrice.Name = "numSmallPrice";
            this.numSmallPrice.Size = new System.Drawing.Size(80, 20);
            this.numSmallPrice.Value = new decimal(new int[] { 1, 0, 0, -2147483648 });
            // 
            // lblExtendedPrice
            // 
            this.lblExtendedPrice.Location = new System.Drawing.Point(12, 64);
            this.lblExtendedPrice.Name = "lblExtendedPrice";
            this.lblExtendedPrice.Size = new System.Drawing.Size(200, 20);
            this.lblExtendedPrice.Text = "Extended price (-1 = unchanged)";
            // 
            // numExtendedPrice
            // 
            this.numExtendedPrice.Location = new System.Drawing.Point(220, 62);
            this.numExtendedPrice.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numExtendedPrice.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numExtendedPrice.Name = "numExtendedPrice";
            this.numExtendedPrice.Size = new System.Drawing.Size(80, 20);
            this.numExtendedPrice.Value = new decimal(new int[] { 1, 0, 0, -2147483648 });
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(337, 60);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(12, 92);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(400, 200);
            // 
            // SyncFTKWForm
            // 
            this.ClientSize = new System.Drawing.Size(424, 304);
            this.Controls.Add(this.lblFiles);
            this.Controls.Add(this.lblSmallPrice);
            this.Controls.Add(this.numSmallPrice);
            this.Controls.Add(this.lblExtendedPrice);
            this.Controls.Add(this.numExtendedPrice);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.txtLog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncFTKWForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sync Fotolia Keywords";
            this.Load += new System.EventHandler(this.SyncFTKWForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numSmallPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numExtendedPrice)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblFiles;
        private System.Windows.Forms.Label lblSmallPrice;
        private System.Windows.Forms.NumericUpDown numSmallPrice;
        private System.Windows.Forms.Label lblExtendedPrice;
        private System.Windows.Forms.NumericUpDown numExtendedPrice;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.TextBox txtLog;
    }
}
