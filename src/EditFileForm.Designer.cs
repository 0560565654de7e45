namespace CyteVia
{
    partial class EditFileForm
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
            this.picThumbnail = new System.Windows.Forms.PictureBox();
            this.lstCopies = new System.Windows.Forms.ListView();
            this.colAgency = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colUploaded = new System.Windows.Forms.ColumnHeader();
            this.colTitle = new System.Windows.Forms.ColumnHeader();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblLink = new System.Windows.Forms.Label();
            this.lnkFile = new System.Windows.Forms.LinkLabel();
            this.btnSplit = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picThumbnail)).BeginInit();
            this.SuspendLayout();
            // 
            // picThumbnail
            // 
            this.picThumbnail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picThumbnail.Location = new System.Drawing.Point(12, 12);
            this.picThumbnail.Name = "picThumbnail";
            this.picThumbnail.Size = new System.Drawing.Size(160, 160);
            this.picThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picThumbnail.TabStop = false;
            // 
            // lstCopies
            // 
            this.lstCopies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAgency,
            this.colType,
            this.colStatus,
            this.colUploaded,
            this.colTitle});
            this.lstCopies.SelectedIndexChanged += new System.EventHandler(this.lstCopies_SelectedIndexChanged);
            this.lstCopies.FullRowSelect = true;
            this.lstCopies.HideSelection = false;
            this.lstCopies.Location = new System.Drawing.Point(184, 12);
            this.lstCopies.Name = "lstCopies";
            this.lstCopies.Size = new System.Drawing.Size(444, 160);
            this.lstCopies.TabIndex = 0;
            this.lstCopies.View = System.Windows.Forms.View.Details;
            // 
            // colAgency
            // 
            this.colAgency.Name = "colAgency";
            this.colAgency.Text = "Agency";
            this.colAgency.Width = 100;
            // 
            // colType
            // 
            this.colType.Name = "colType";
            this.colType.Text = "Type";
            this.colType.Width = 70;
            // 
            // colStatus
            // 
            this.colStatus.Name = "colStatus";
            this.colStatus.Text = "Status";
            this.colStatus.Width = 70;
            // 
            // colUploaded
            // 
            this.colUploaded.Name = "colUploaded";
            this.colUploaded.Text = "Uploaded";
            this.colUploaded.Width = 80;
            // 
            // colTitle
            // 
            this.colTitle.Name = "colTitle";
            this.colTitle.Text = "Title";
            this.colTitle.Width = 120;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 187);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Title";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(100, 184);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.ReadOnly = true;
            this.txtTitle.Size = new System.Drawing.Size(528, 20);
            this.txtTitle.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(12, 213);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(100, 210);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(528, 90);
            this.txtDescription.TabIndex = 2;
            // 
            // lblLink
            // 
            this.lblLink.AutoSize = true;
            this.lblLink.Location = new System.Drawing.Point(12, 310);
            this.lblLink.Name = "lblLink";
            this.lblLink.Text = "Link";
            // 
            // lnkFile
            // 
            this.lnkFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkFile_LinkClicked);
            this.lnkFile.AutoSize = true;
            this.lnkFile.Location = new System.Drawing.Point(100, 310);
            this.lnkFile.Name = "lnkFile";
            this.lnkFile.TabIndex = 3;
            // 
            // btnSplit
            // 
            this.btnSplit.Click += new System.EventHandler(this.btnSplit_Click);
            this.btnSplit.Location = new System.Drawing.Point(12, 345);
            this.btnSplit.Name = "btnSplit";
            this.btnSplit.Size = new System.Drawing.Size(200, 23);
            this.btnSplit.TabIndex = 4;
            this.btnSplit.Text = "Split Selected from Group";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(553, 345);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            // 
            // EditFileForm
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(640, 380);
            this.Controls.Add(this.picThumbnail);
            this.Controls.Add(this.lstCopies);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblLink);
            this.Controls.Add(this.lnkFile);
            this.Controls.Add(this.btnSplit);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditFileForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit File";
            ((System.ComponentModel.ISupportInitialize)(this.picThumbnail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox picThumbnail;
        private System.Windows.Forms.ListView lstCopies;
        private System.Windows.Forms.ColumnHeader colAgency;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colUploaded;
        private System.Windows.Forms.ColumnHeader colTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblLink;
        private System.Windows.Forms.LinkLabel lnkFile;
        private System.Windows.Forms.Button btnSplit;
        private System.Windows.Forms.Button btnClose;
    }
}

