namespace CyteVia
{
    partial class AddFileSetForm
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
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblKeywords = new System.Windows.Forms.Label();
            this.txtKeywords = new System.Windows.Forms.TextBox();
            this.cbOverrideBudget = new System.Windows.Forms.CheckBox();
            this.lblBudget = new System.Windows.Forms.Label();
            this.numBudget = new System.Windows.Forms.NumericUpDown();
            this.lblHoursSpent = new System.Windows.Forms.Label();
            this.numHoursSpent = new System.Windows.Forms.NumericUpDown();
            this.cbEstimateRevenue = new System.Windows.Forms.CheckBox();
            this.lblRevenueEstimate = new System.Windows.Forms.Label();
            this.numRevenueEstimate = new System.Windows.Forms.NumericUpDown();
            this.lblRevenueDecrease = new System.Windows.Forms.Label();
            this.numRevenueDecrease = new System.Windows.Forms.NumericUpDown();
            this.grpAction = new System.Windows.Forms.GroupBox();
            this.rbAddFiles = new System.Windows.Forms.RadioButton();
            this.rbRemoveFiles = new System.Windows.Forms.RadioButton();
            this.lblFiles = new System.Windows.Forms.Label();
            this.lstFiles = new System.Windows.Forms.ListView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numBudget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoursSpent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRevenueEstimate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRevenueDecrease)).BeginInit();
            this.grpAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(12, 29);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(248, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblKeywords
            // 
            this.lblKeywords.AutoSize = true;
            this.lblKeywords.Location = new System.Drawing.Point(12, 58);
            this.lblKeywords.Name = "lblKeywords";
            this.lblKeywords.Text = "Keywords";
            // 
            // txtKeywords
            // 
            this.txtKeywords.Location = new System.Drawing.Point(12, 75);
            this.txtKeywords.Multiline = true;
            this.txtKeywords.Name = "txtKeywords";
            this.txtKeywords.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtKeywords.Size = new System.Drawing.Size(248, 60);
            this.txtKeywords.TabIndex = 1;
            // 
            // cbOverrideBudget
            // 
            this.cbOverrideBudget.AutoSize = true;
            this.cbOverrideBudget.Location = new System.Drawing.Point(12, 148);
            this.cbOverrideBudget.Name = "cbOverrideBudget";
            this.cbOverrideBudget.TabIndex = 2;
            this.cbOverrideBudget.Text = "Override budget";
            // 
            // lblBudget
            // 
            this.lblBudget.AutoSize = true;
            this.lblBudget.Location = new System.Drawing.Point(12, 178);
            this.lblBudget.Name = "lblBudget";
            this.lblBudget.Text = "Budget";
            // 
            // numBudget
            // 
            this.numBudget.DecimalPlaces = 2;
            this.numBudget.Location = new System.Drawing.Point(150, 176);
            this.numBudget.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numBudget.Name = "numBudget";
            this.numBudget.Size = new System.Drawing.Size(110, 20);
            this.numBudget.TabIndex = 3;
            // 
            // lblHoursSpent
            // 
            this.lblHoursSpent.AutoSize = true;
            this.lblHoursSpent.Location = new System.Drawing.Point(12, 204);
            this.lblHoursSpent.Name = "lblHoursSpent";
            this.lblHoursSpent.Text = "Hours spent";
            // 
            // numHoursSpent
            // 
            this.numHoursSpent.DecimalPlaces = 1;
            this.numHoursSpent.Location = new System.Drawing.Point(150, 202);
            this.numHoursSpent.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numHoursSpent.Name = "numHoursSpent";
            this.numHoursSpent.Size = new System.Drawing.Size(110, 20);
            this.numHoursSpent.TabIndex = 4;
            // 
            // cbEstimateRevenue
            // 
            this.cbEstimateRevenue.AutoSize = true;
            this.cbEstimateRevenue.Location = new System.Drawing.Point(12, 236);
            this.cbEstimateRevenue.Name = "cbEstimateRevenue";
            this.cbEstimateRevenue.TabIndex = 5;
            this.cbEstimateRevenue.Text = "Estimate revenue";
            // 
            // lblRevenueEstimate
            // 
            this.lblRevenueEstimate.AutoSize = true;
            this.lblRevenueEstimate.Location = new System.Drawing.Point(12, 266);
            this.lblRevenueEstimate.Name = "lblRevenueEstimate";
            this.lblRevenueEstimate.Text = "Monthly revenue";
            // 
            // numRevenueEstimate
            // 
            this.numRevenueEstimate.DecimalPlaces = 2;
            this.numRevenueEstimate.Location = new System.Drawing.Point(150, 264);
            this.numRevenueEstimate.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numRevenueEstimate.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.numRevenueEstimate.Name = "numRevenueEstimate";
            this.numRevenueEstimate.Size = new System.Drawing.Size(110, 20);
            this.numRevenueEstimate.TabIndex = 6;
            // 
            // lblRevenueDecrease
            // 
            this.lblRevenueDecrease.AutoSize = true;
            this.lblRevenueDecrease.Location = new System.Drawing.Point(12, 292);
            this.lblRevenueDecrease.Name = "lblRevenueDecrease";
            this.lblRevenueDecrease.Text = "Monthly decrease";
            // 
            // numRevenueDecrease
            // 
            this.numRevenueDecrease.DecimalPlaces = 2;
            this.numRevenueDecrease.Location = new System.Drawing.Point(150, 290);
            this.numRevenueDecrease.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numRevenueDecrease.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.numRevenueDecrease.Name = "numRevenueDecrease";
            this.numRevenueDecrease.Size = new System.Drawing.Size(110, 20);
            this.numRevenueDecrease.TabIndex = 7;
            // 
            // grpAction
            // 
            this.grpAction.Controls.Add(this.rbAddFiles);
            this.grpAction.Controls.Add(this.rbRemoveFiles);
            this.grpAction.Location = new System.Drawing.Point(12, 324);
            this.grpAction.Name = "grpAction";
            this.grpAction.Size = new System.Drawing.Size(248, 70);
            this.grpAction.TabIndex = 8;
            this.grpAction.Text = "Selected files";
            this.grpAction.Visible = false;
            // 
            // rbAddFiles
            // 
            this.rbAddFiles.AutoSize = true;
            this.rbAddFiles.Checked = true;
            this.rbAddFiles.Location = new System.Drawing.Point(10, 20);
            this.rbAddFiles.Name = "rbAddFiles";
            this.rbAddFiles.TabIndex = 9;
            this.rbAddFiles.Text = "Add to the set";
            // 
            // rbRemoveFiles
            // 
            this.rbRemoveFiles.CheckedChanged += new System.EventHandler(this.rbRemoveFiles_CheckedChanged);
            this.rbRemoveFiles.AutoSize = true;
            this.rbRemoveFiles.Location = new System.Drawing.Point(10, 44);
            this.rbRemoveFiles.Name = "rbRemoveFiles";
            this.rbRemoveFiles.TabIndex = 10;
            this.rbRemoveFiles.Text = "Remove from the set";
            // 
            // lblFiles
            // 
            this.lblFiles.AutoSize = true;
            this.lblFiles.Location = new System.Drawing.Point(272, 12);
            this.lblFiles.Name = "lblFiles";
            this.lblFiles.Text = "Select the files";
            // 
            // lstFiles
            // 
            this.lstFiles.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lstFiles_DrawItem);
            this.lstFiles.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lstFiles_RetrieveVirtualItem);
            this.lstFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFiles.HideSelection = false;
            this.lstFiles.Location = new System.Drawing.Point(272, 29);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.OwnerDraw = true;
            this.lstFiles.Size = new System.Drawing.Size(476, 484);
            this.lstFiles.TabIndex = 11;
            this.lstFiles.VirtualMode = true;
            // 
            // btnOK
            // 
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(592, 525);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "Create";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(673, 525);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            // 
            // AddFileSetForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblKeywords);
            this.Controls.Add(this.txtKeywords);
            this.Controls.Add(this.cbOverrideBudget);
            this.Controls.Add(this.lblBudget);
            this.Controls.Add(this.numBudget);
            this.Controls.Add(this.lblHoursSpent);
            this.Controls.Add(this.numHoursSpent);
            this.Controls.Add(this.cbEstimateRevenue);
            this.Controls.Add(this.lblRevenueEstimate);
            this.Controls.Add(this.numRevenueEstimate);
            this.Controls.Add(this.lblRevenueDecrease);
            this.Controls.Add(this.numRevenueDecrease);
            this.Controls.Add(this.grpAction);
            this.Controls.Add(this.lblFiles);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "AddFileSetForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New File Set";
            this.Shown += new System.EventHandler(this.AddFileSetForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AddFileSetForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.numBudget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoursSpent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRevenueEstimate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRevenueDecrease)).EndInit();
            this.grpAction.ResumeLayout(false);
            this.grpAction.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblKeywords;
        private System.Windows.Forms.TextBox txtKeywords;
        private System.Windows.Forms.CheckBox cbOverrideBudget;
        private System.Windows.Forms.Label lblBudget;
        private System.Windows.Forms.NumericUpDown numBudget;
        private System.Windows.Forms.Label lblHoursSpent;
        private System.Windows.Forms.NumericUpDown numHoursSpent;
        private System.Windows.Forms.CheckBox cbEstimateRevenue;
        private System.Windows.Forms.Label lblRevenueEstimate;
        private System.Windows.Forms.NumericUpDown numRevenueEstimate;
        private System.Windows.Forms.Label lblRevenueDecrease;
        private System.Windows.Forms.NumericUpDown numRevenueDecrease;
        private System.Windows.Forms.GroupBox grpAction;
        private System.Windows.Forms.RadioButton rbAddFiles;
        private System.Windows.Forms.RadioButton rbRemoveFiles;
        private System.Windows.Forms.Label lblFiles;
        private System.Windows.Forms.ListView lstFiles;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}

