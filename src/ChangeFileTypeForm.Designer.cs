namespace CyteVia
{
    partial class ChangeFileTypeForm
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
            this.lblCounters = new System.Windows.Forms.Label();
            this.lsbCounters = new System.Windows.Forms.ListBox();
            this.lblNewType = new System.Windows.Forms.Label();
            this.cmbNewType = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCounters
            // 
            this.lblCounters.AutoSize = true;
            this.lblCounters.Location = new System.Drawing.Point(12, 9);
            this.lblCounters.Name = "lblCounters";
            this.lblCounters.Text = "Selected files by type:";
            // 
            // lsbCounters
            // 
            this.lsbCounters.Location = new System.Drawing.Point(12, 28);
            this.lsbCounters.Name = "lsbCounters";
            this.lsbCounters.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lsbCounters.Size = new System.Drawing.Size(230, 108);
            this.lsbCounters.TabIndex = 0;
            // 
            // lblNewType
            // 
            this.lblNewType.AutoSize = true;
            this.lblNewType.Location = new System.Drawing.Point(12, 150);
            this.lblNewType.Name = "lblNewType";
            this.lblNewType.Text = "New type:";
            // 
            // cmbNewType
            // 
            this.cmbNewType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNewType.Location = new System.Drawing.Point(90, 147);
            this.cmbNewType.Name = "cmbNewType";
            this.cmbNewType.Size = new System.Drawing.Size(152, 21);
            this.cmbNewType.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(86, 182);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(167, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // ChangeFileTypeForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(254, 217);
            this.Controls.Add(this.lblCounters);
            this.Controls.Add(this.lsbCounters);
            this.Controls.Add(this.lblNewType);
            this.Controls.Add(this.cmbNewType);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeFileTypeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change File Type";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblCounters;
        private System.Windows.Forms.ListBox lsbCounters;
        private System.Windows.Forms.Label lblNewType;
        private System.Windows.Forms.ComboBox cmbNewType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
