namespace CyteVia
{
    partial class CopyFilesForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblPortfolioPath = new System.Windows.Forms.Label();
            this.txtPortfolioPath = new System.Windows.Forms.TextBox();
            this.lblPortfolioPath2 = new System.Windows.Forms.Label();
            this.txtPortfolioPath2 = new System.Windows.Forms.TextBox();
            this.lblPortfolioPath3 = new System.Windows.Forms.Label();
            this.txtPortfolioPath3 = new System.Windows.Forms.TextBox();
            this.lblPortfolioBackPath = new System.Windows.Forms.Label();
            this.txtPortfolioBackPath = new System.Windows.Forms.TextBox();
            this.lblDestinationPath = new System.Windows.Forms.Label();
            this.txtDestinationPath = new System.Windows.Forms.TextBox();
            this.cbCurrentYearOnly = new System.Windows.Forms.CheckBox();
            this.cbForceMatchAll = new System.Windows.Forms.CheckBox();
            this.cbDisplayDialog = new System.Windows.Forms.CheckBox();
            this.cbTryRotation = new System.Windows.Forms.CheckBox();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.numThreshold = new System.Windows.Forms.NumericUpDown();
            this.lblSelection = new System.Windows.Forms.Label();
            this.btnScan = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnMatch = new System.Windows.Forms.Button();
            this.btnCheckFilesets = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblProgress = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPortfolioPath
            // 
            this.lblPortfolioPath.AutoSize = true;
            this.lblPortfolioPath.Location = new System.Drawing.Point(12, 15);
            this.lblPortfolioPath.Name = "lblPortfolioPath";
            this.lblPortfolioPath.Text = "Portfolio folder:";
            // 
            // txtPortfolioPath
            // 
            this.txtPortfolioPath.Location = new System.Drawing.Point(150, 12);
            this.txtPortfolioPath.Name = "txtPortfolioPath";
            this.txtPortfolioPath.Size = new System.Drawing.Size(400, 20);
            this.txtPortfolioPath.TabIndex = 0;
            // 
            // lblPortfolioPath2
            // 
            this.lblPortfolioPath2.AutoSize = true;
            this.lblPortfolioPath2.Location = new System.Drawing.Point(12, 41);
            this.lblPortfolioPath2.Name = "lblPortfolioPath2";
            this.lblPortfolioPath2.Text = "Portfolio folder 2:";
            // 
            // txtPortfolioPath2
            // 
            this.txtPortfolioPath2.Location = new System.Drawing.Point(150, 38);
            this.txtPortfolioPath2.Name = "txtPortfolioPath2";
            this.txtPortfolioPath2.Size = new System.Drawing.Size(400, 20);
            this.txtPortfolioPath2.TabIndex = 1;
            // 
            // lblPortfolioPath3
            // 
            this.lblPortfolioPath3.AutoSize = true;
            this.lblPortfolioPath3.Location = new System.Drawing.Point(12, 67);
            this.lblPortfolioPath3.Name = "lblPortfolioPath3";
            this.lblPortfolioPath3.Text = "Portfolio folder 3:";
            // 
            // txtPortfolioPath3
            // 
            this.txtPortfolioPath3.Location = new System.Drawing.Point(150, 64);
            this.txtPortfolioPath3.Name = "txtPortfolioPath3";
            this.txtPortfolioPath3.Size = new System.Drawing.Size(400, 20);
            this.txtPortfolioPath3.TabIndex = 2;
            // 
            // lblPortfolioBackPath
            // 
            this.lblPortfolioBackPath.AutoSize = true;
            this.lblPortfolioBackPath.Location = new System.Drawing.Point(12, 93);
            this.lblPortfolioBackPath.Name = "lblPortfolioBackPath";
            this.lblPortfolioBackPath.Text = "Portfolio backup folder:";
            // 
            // txtPortfolioBackPath
            // 
            this.txtPortfolioBackPath.Location = new System.Drawing.Point(150, 90);
            this.txtPortfolioBackPath.Name = "txtPortfolioBackPath";
            this.txtPortfolioBackPath.Size = new System.Drawing.Size(400, 20);
            this.txtPortfolioBackPath.TabIndex = 3;
            // 
            // lblDestinationPath
            // 
            this.lblDestinationPath.AutoSize = true;
            this.lblDestinationPath.Location = new System.Drawing.Point(12, 119);
            this.lblDestinationPath.Name = "lblDestinationPath";
            this.lblDestinationPath.Text = "Destination folder:";
            // 
            // txtDestinationPath
            // 
            this.txtDestinationPath.Location = new System.Drawing.Point(150, 116);
            this.txtDestinationPath.Name = "txtDestinationPath";
            this.txtDestinationPath.Size = new System.Drawing.Size(400, 20);
            this.txtDestinationPath.TabIndex = 4;
            // 
            // cbCurrentYearOnly
            // 
            this.cbCurrentYearOnly.AutoSize = true;
            this.cbCurrentYearOnly.Location = new System.Drawing.Point(150, 146);
            this.cbCurrentYearOnly.Name = "cbCurrentYearOnly";
            this.cbCurrentYearOnly.TabIndex = 5;
            this.cbCurrentYearOnly.Text = "Scan only folders of the current year";
            // 
            // cbForceMatchAll
            // 
            this.cbForceMatchAll.AutoSize = true;
            this.cbForceMatchAll.Location = new System.Drawing.Point(150, 169);
            this.cbForceMatchAll.Name = "cbForceMatchAll";
            this.cbForceMatchAll.TabIndex = 6;
            this.cbForceMatchAll.Text = "Match files already matched again";
            // 
            // cbDisplayDialog
            // 
            this.cbDisplayDialog.AutoSize = true;
            this.cbDisplayDialog.Location = new System.Drawing.Point(150, 192);
            this.cbDisplayDialog.Name = "cbDisplayDialog";
            this.cbDisplayDialog.TabIndex = 7;
            this.cbDisplayDialog.Text = "Ask when no file matches";
            // 
            // cbTryRotation
            // 
            this.cbTryRotation.AutoSize = true;
            this.cbTryRotation.Location = new System.Drawing.Point(150, 215);
            this.cbTryRotation.Name = "cbTryRotation";
            this.cbTryRotation.TabIndex = 8;
            this.cbTryRotation.Text = "Try rotated thumbnails";
            // 
            // lblThreshold
            // 
            this.lblThreshold.AutoSize = true;
            this.lblThreshold.Location = new System.Drawing.Point(12, 241);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Text = "Match threshold:";
            // 
            // numThreshold
            // 
            this.numThreshold.Location = new System.Drawing.Point(150, 238);
            this.numThreshold.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numThreshold.Name = "numThreshold";
            this.numThreshold.Size = new System.Drawing.Size(60, 20);
            this.numThreshold.TabIndex = 9;
            this.numThreshold.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // lblSelection
            // 
            this.lblSelection.AutoSize = true;
            this.lblSelection.Location = new System.Drawing.Point(12, 268);
            this.lblSelection.Name = "lblSelection";
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(12, 290);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(100, 23);
            this.btnScan.TabIndex = 10;
            this.btnScan.Text = "Scan Portfolio";
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(120, 290);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(100, 23);
            this.btnCopy.TabIndex = 11;
            this.btnCopy.Text = "Copy Files";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnMatch
            // 
            this.btnMatch.Location = new System.Drawing.Point(228, 290);
            this.btnMatch.Name = "btnMatch";
            this.btnMatch.Size = new System.Drawing.Size(100, 23);
            this.btnMatch.TabIndex = 12;
            this.btnMatch.Text = "Match Filenames";
            this.btnMatch.Click += new System.EventHandler(this.btnMatch_Click);
            // 
            // btnCheckFilesets
            // 
            this.btnCheckFilesets.Location = new System.Drawing.Point(336, 290);
            this.btnCheckFilesets.Name = "btnCheckFilesets";
            this.btnCheckFilesets.Size = new System.Drawing.Size(100, 23);
            this.btnCheckFilesets.TabIndex = 13;
            this.btnCheckFilesets.Text = "Check Filesets";
            this.btnCheckFilesets.Click += new System.EventHandler(this.btnCheckFilesets_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(444, 290);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 23);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "Close";
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoEllipsis = true;
            this.lblProgress.Location = new System.Drawing.Point(12, 322);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(538, 20);
            // 
            // CopyFilesForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(562, 352);
            this.Controls.Add(this.lblPortfolioPath);
            this.Controls.Add(this.txtPortfolioPath);
            this.Controls.Add(this.lblPortfolioPath2);
            this.Controls.Add(this.txtPortfolioPath2);
            this.Controls.Add(this.lblPortfolioPath3);
            this.Controls.Add(this.txtPortfolioPath3);
            this.Controls.Add(this.lblPortfolioBackPath);
            this.Controls.Add(this.txtPortfolioBackPath);
            this.Controls.Add(this.lblDestinationPath);
            this.Controls.Add(this.txtDestinationPath);
            this.Controls.Add(this.cbCurrentYearOnly);
            this.Controls.Add(this.cbForceMatchAll);
            this.Controls.Add(this.cbDisplayDialog);
            this.Controls.Add(this.cbTryRotation);
            this.Controls.Add(this.lblThreshold);
            this.Controls.Add(this.numThreshold);
            this.Controls.Add(this.lblSelection);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnMatch);
            this.Controls.Add(this.btnCheckFilesets);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyFilesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Portfolio Index";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CopyFilesForm_FormClosed);
            this.Load += new System.EventHandler(this.CopyFilesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblPortfolioPath;
        private System.Windows.Forms.TextBox txtPortfolioPath;
        private System.Windows.Forms.Label lblPortfolioPath2;
        private System.Windows.Forms.TextBox txtPortfolioPath2;
        private System.Windows.Forms.Label lblPortfolioPath3;
        private System.Windows.Forms.TextBox txtPortfolioPath3;
        private System.Windows.Forms.Label lblPortfolioBackPath;
        private System.Windows.Forms.TextBox txtPortfolioBackPath;
        private System.Windows.Forms.Label lblDestinationPath;
        private System.Windows.Forms.TextBox txtDestinationPath;
        private System.Windows.Forms.CheckBox cbCurrentYearOnly;
        private System.Windows.Forms.CheckBox cbForceMatchAll;
        private System.Windows.Forms.CheckBox cbDisplayDialog;
        private System.Windows.Forms.CheckBox cbTryRotation;
        private System.Windows.Forms.Label lblThreshold;
        private System.Windows.Forms.NumericUpDown numThreshold;
        private System.Windows.Forms.Label lblSelection;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnMatch;
        private System.Windows.Forms.Button btnCheckFilesets;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblProgress;
    }
}
