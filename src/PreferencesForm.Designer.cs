namespace CyteVia
{
    partial class PreferencesForm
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
            this.grpLogins = new System.Windows.Forms.GroupBox();
            this.lblLoginHeader = new System.Windows.Forms.Label();
            this.lblPasswordHeader = new System.Windows.Forms.Label();
            this.lblShutterstock = new System.Windows.Forms.Label();
            this.txtShutterstockLogin = new System.Windows.Forms.TextBox();
            this.txtShutterstockPassword = new System.Windows.Forms.TextBox();
            this.lblDreamstime = new System.Windows.Forms.Label();
            this.txtDreamstimeLogin = new System.Windows.Forms.TextBox();
            this.txtDreamstimePassword = new System.Windows.Forms.TextBox();
            this.lbl123RF = new System.Windows.Forms.Label();
            this.txt123RFLogin = new System.Windows.Forms.TextBox();
            this.txt123RFPassword = new System.Windows.Forms.TextBox();
            this.lblDepositphotos = new System.Windows.Forms.Label();
            this.txtDepositphotosLogin = new System.Windows.Forms.TextBox();
            this.txtDepositphotosPassword = new System.Windows.Forms.TextBox();
            this.lblBigstock = new System.Windows.Forms.Label();
            this.txtBigstockLogin = new System.Windows.Forms.TextBox();
            this.txtBigstockPassword = new System.Windows.Forms.TextBox();
            this.grpForceUpdate = new System.Windows.Forms.GroupBox();
            this.lblForceUpdateFiles = new System.Windows.Forms.Label();
            this.clbForceUpdateFiles = new System.Windows.Forms.CheckedListBox();
            this.lblForceUpdateSales = new System.Windows.Forms.Label();
            this.clbForceUpdateSales = new System.Windows.Forms.CheckedListBox();
            this.grpAdobeStock = new System.Windows.Forms.GroupBox();
            this.cmbCreditType = new System.Windows.Forms.ComboBox();
            this.gridCreditRate = new System.Windows.Forms.DataGridView();
            this.colYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.cbIStockUpdateKeywords = new System.Windows.Forms.CheckBox();
            this.cbShutterstockUpdateKeywordDownloads = new System.Windows.Forms.CheckBox();
            this.lblThreadCount = new System.Windows.Forms.Label();
            this.numThreadCount = new System.Windows.Forms.NumericUpDown();
            this.lblDatabaseFolder = new System.Windows.Forms.Label();
            this.txtDatabaseFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblAccount = new System.Windows.Forms.Label();
            this.btnChangeAccount = new System.Windows.Forms.Button();
            this.btnAccountPage = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridCreditRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThreadCount)).BeginInit();
            this.grpLogins.SuspendLayout();
            this.grpForceUpdate.SuspendLayout();
            this.grpAdobeStock.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpLogins
            // 
            this.grpLogins.Controls.Add(this.lblLoginHeader);
            this.grpLogins.Controls.Add(this.lblPasswordHeader);
            this.grpLogins.Controls.Add(this.lblShutterstock);
            this.grpLogins.Controls.Add(this.txtShutterstockLogin);
            this.grpLogins.Controls.Add(this.txtShutterstockPassword);
            this.grpLogins.Controls.Add(this.lblDreamstime);
            this.grpLogins.Controls.Add(this.txtDreamstimeLogin);
            this.grpLogins.Controls.Add(this.txtDreamstimePassword);
            this.grpLogins.Controls.Add(this.lbl123RF);
            this.grpLogins.Controls.Add(this.txt123RFLogin);
            this.grpLogins.Controls.Add(this.txt123RFPassword);
            this.grpLogins.Controls.Add(this.lblDepositphotos);
            this.grpLogins.Controls.Add(this.txtDepositphotosLogin);
            this.grpLogins.Controls.Add(this.txtDepositphotosPassword);
            this.grpLogins.Controls.Add(this.lblBigstock);
            this.grpLogins.Controls.Add(this.txtBigstockLogin);
            this.grpLogins.Controls.Add(this.txtBigstockPassword);
            this.grpLogins.Location = new System.Drawing.Point(12, 12);
            this.grpLogins.Name = "grpLogins";
            this.grpLogins.Size = new System.Drawing.Size(536, 182);
            this.grpLogins.TabIndex = 0;
            this.grpLogins.Text = "Agency logins";
            // 
            // lblLoginHeader
            // 
            this.lblLoginHeader.AutoSize = true;
            this.lblLoginHeader.Location = new System.Drawing.Point(120, 20);
            this.lblLoginHeader.Name = "lblLoginHeader";
            this.lblLoginHeader.Text = "Login";
            // 
            // lblPasswordHeader
            // 
            this.lblPasswordHeader.AutoSize = true;
            this.lblPasswordHeader.Location = new System.Drawing.Point(326, 20);
            this.lblPasswordHeader.Name = "lblPasswordHeader";
            this.lblPasswordHeader.Text = "Password";
            // 
            // lblShutterstock
            // 
            this.lblShutterstock.AutoSize = true;
            this.lblShutterstock.Location = new System.Drawing.Point(10, 43);
            this.lblShutterstock.Name = "lblShutterstock";
            this.lblShutterstock.Text = "Shutterstock";
            // 
            // txtShutterstockLogin
            // 
            this.txtShutterstockLogin.Location = new System.Drawing.Point(120, 40);
            this.txtShutterstockLogin.Name = "txtShutterstockLogin";
            this.txtShutterstockLogin.Size = new System.Drawing.Size(200, 20);
            this.txtShutterstockLogin.TabIndex = 1;
            // 
            // txtShutterstockPassword
            // 
            this.txtShutterstockPassword.Location = new System.Drawing.Point(326, 40);
            this.txtShutterstockPassword.Name = "txtShutterstockPassword";
            this.txtShutterstockPassword.Size = new System.Drawing.Size(200, 20);
            this.txtShutterstockPassword.TabIndex = 2;
            this.txtShutterstockPassword.UseSystemPasswordChar = true;
            // 
            // lblDreamstime
            // 
            this.lblDreamstime.AutoSize = true;
            this.lblDreamstime.Location = new System.Drawing.Point(10, 71);
            this.lblDreamstime.Name = "lblDreamstime";
            this.lblDreamstime.Text = "Dreamstime";
            // 
            // txtDreamstimeLogin
            // 
            this.txtDreamstimeLogin.Location = new System.Drawing.Point(120, 68);
            this.txtDreamstimeLogin.Name = "txtDreamstimeLogin";
            this.txtDreamstimeLogin.Size = new System.Drawing.Size(200, 20);
            this.txtDreamstimeLogin.TabIndex = 3;
            // 
            // txtDreamstimePassword
            // 
            this.txtDreamstimePassword.Location = new System.Drawing.Point(326, 68);
            this.txtDreamstimePassword.Name = "txtDreamstimePassword";
            this.txtDreamstimePassword.Size = new System.Drawing.Size(200, 20);
            this.txtDreamstimePassword.TabIndex = 4;
            this.txtDreamstimePassword.UseSystemPasswordChar = true;
            // 
            // lbl123RF
            // 
            this.lbl123RF.AutoSize = true;
            this.lbl123RF.Location = new System.Drawing.Point(10, 99);
            this.lbl123RF.Name = "lbl123RF";
            this.lbl123RF.Text = "123RF";
            // 
            // txt123RFLogin
            // 
            this.txt123RFLogin.Location = new System.Drawing.Point(120, 96);
            this.txt123RFLogin.Name = "txt123RFLogin";
            this.txt123RFLogin.Size = new System.Drawing.Size(200, 20);
            this.txt123RFLogin.TabIndex = 5;
            // 
            // txt123RFPassword
            // 
            this.txt123RFPassword.Location = new System.Drawing.Point(326, 96);
            this.txt123RFPassword.Name = "txt123RFPassword";
            this.txt123RFPassword.Size = new System.Drawing.Size(200, 20);
            this.txt123RFPassword.TabIndex = 6;
            this.txt123RFPassword.UseSystemPasswordChar = true;
            // 
            // lblDepositphotos
            // 
            this.lblDepositphotos.AutoSize = true;
            this.lblDepositphotos.Location = new System.Drawing.Point(10, 127);
            this.lblDepositphotos.Name = "lblDepositphotos";
            this.lblDepositphotos.Text = "Depositphotos";
            // 
            // txtDepositphotosLogin
            // 
            this.txtDepositphotosLogin.Location = new System.Drawing.Point(120, 124);
            this.txtDepositphotosLogin.Name = "txtDepositphotosLogin";
            this.txtDepositphotosLogin.Size = new System.Drawing.Size(200, 20);
            this.txtDepositphotosLogin.TabIndex = 7;
            // 
            // txtDepositphotosPassword
            // 
            this.txtDepositphotosPassword.Location = new System.Drawing.Point(326, 124);
            this.txtDepositphotosPassword.Name = "txtDepositphotosPassword";
            this.txtDepositphotosPassword.Size = new System.Drawing.Size(200, 20);
            this.txtDepositphotosPassword.TabIndex = 8;
            this.txtDepositphotosPassword.UseSystemPasswordChar = true;
            // 
            // lblBigstock
            // 
            this.lblBigstock.AutoSize = true;
            this.lblBigstock.Location = new System.Drawing.Point(10, 155);
            this.lblBigstock.Name = "lblBigstock";
            this.lblBigstock.Text = "Bigstock";
            // 
            // txtBigstockLogin
            // 
            this.txtBigstockLogin.Location = new System.Drawing.Point(120, 152);
            this.txtBigstockLogin.Name = "txtBigstockLogin";
            this.txtBigstockLogin.Size = new System.Drawing.Size(200, 20);
            this.txtBigstockLogin.TabIndex = 9;
            // 
            // txtBigstockPassword
            // 
            this.txtBigstockPassword.Location = new System.Drawing.Point(326, 152);
            this.txtBigstockPassword.Name = "txtBigstockPassword";
            this.txtBigstockPassword.Size = new System.Drawing.Size(200, 20);
            this.txtBigstockPassword.TabIndex = 10;
            this.txtBigstockPassword.UseSystemPasswordChar = true;
            // 
            // grpForceUpdate
            // 
            this.grpForceUpdate.Controls.Add(this.lblForceUpdateFiles);
            this.grpForceUpdate.Controls.Add(this.clbForceUpdateFiles);
            this.grpForceUpdate.Controls.Add(this.lblForceUpdateSales);
            this.grpForceUpdate.Controls.Add(this.clbForceUpdateSales);
            this.grpForceUpdate.Location = new System.Drawing.Point(12, 200);
            this.grpForceUpdate.Name = "grpForceUpdate";
            this.grpForceUpdate.Size = new System.Drawing.Size(536, 132);
            this.grpForceUpdate.TabIndex = 11;
            this.grpForceUpdate.Text = "Download again on the next fetch";
            // 
            // lblForceUpdateFiles
            // 
            this.lblForceUpdateFiles.AutoSize = true;
            this.lblForceUpdateFiles.Location = new System.Drawing.Point(10, 20);
            this.lblForceUpdateFiles.Name = "lblForceUpdateFiles";
            this.lblForceUpdateFiles.Text = "Files";
            // 
            // clbForceUpdateFiles
            // 
            this.clbForceUpdateFiles.CheckOnClick = true;
            this.clbForceUpdateFiles.Location = new System.Drawing.Point(10, 38);
            this.clbForceUpdateFiles.Name = "clbForceUpdateFiles";
            this.clbForceUpdateFiles.Size = new System.Drawing.Size(250, 84);
            this.clbForceUpdateFiles.TabIndex = 12;
            // 
            // lblForceUpdateSales
            // 
            this.lblForceUpdateSales.AutoSize = true;
            this.lblForceUpdateSales.Location = new System.Drawing.Point(276, 20);
            this.lblForceUpdateSales.Name = "lblForceUpdateSales";
            this.lblForceUpdateSales.Text = "Sales";
            // 
            // clbForceUpdateSales
            // 
            this.clbForceUpdateSales.CheckOnClick = true;
            this.clbForceUpdateSales.Location = new System.Drawing.Point(276, 38);
            this.clbForceUpdateSales.Name = "clbForceUpdateSales";
            this.clbForceUpdateSales.Size = new System.Drawing.Size(250, 84);
            this.clbForceUpdateSales.TabIndex = 13;
            // 
            // grpAdobeStock
            // 
            this.grpAdobeStock.Controls.Add(this.cmbCreditType);
            this.grpAdobeStock.Controls.Add(this.gridCreditRate);
            this.grpAdobeStock.Location = new System.Drawing.Point(12, 338);
            this.grpAdobeStock.Name = "grpAdobeStock";
            this.grpAdobeStock.Size = new System.Drawing.Size(260, 176);
            this.grpAdobeStock.TabIndex = 14;
            this.grpAdobeStock.Text = "Adobe Stock credits";
            // 
            // cmbCreditType
            // 
            this.cmbCreditType.Items.AddRange(new object[] {
            "Credit in USD",
            "Credit in EUR",
            "Custom rate"});
            this.cmbCreditType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCreditType.Location = new System.Drawing.Point(10, 20);
            this.cmbCreditType.Name = "cmbCreditType";
            this.cmbCreditType.Size = new System.Drawing.Size(240, 21);
            this.cmbCreditType.TabIndex = 15;
            // 
            // gridCreditRate
            // 
            this.gridCreditRate.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colYear,
            this.colRate});
            this.gridCreditRate.AllowUserToAddRows = false;
            this.gridCreditRate.AllowUserToDeleteRows = false;
            this.gridCreditRate.Location = new System.Drawing.Point(10, 48);
            this.gridCreditRate.Name = "gridCreditRate";
            this.gridCreditRate.RowHeadersVisible = false;
            this.gridCreditRate.Size = new System.Drawing.Size(240, 118);
            this.gridCreditRate.TabIndex = 16;
            // 
            // colYear
            // 
            this.colYear.HeaderText = "Year";
            this.colYear.Name = "colYear";
            this.colYear.ReadOnly = true;
            // 
            // colRate
            // 
            this.colRate.HeaderText = "USD per credit";
            this.colRate.Name = "colRate";
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.cbIStockUpdateKeywords);
            this.grpOptions.Controls.Add(this.cbShutterstockUpdateKeywordDownloads);
            this.grpOptions.Controls.Add(this.lblThreadCount);
            this.grpOptions.Controls.Add(this.numThreadCount);
            this.grpOptions.Controls.Add(this.lblDatabaseFolder);
            this.grpOptions.Controls.Add(this.txtDatabaseFolder);
            this.grpOptions.Controls.Add(this.btnBrowse);
            this.grpOptions.Location = new System.Drawing.Point(284, 338);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(264, 176);
            this.grpOptions.TabIndex = 17;
            this.grpOptions.Text = "Options";
            // 
            // cbIStockUpdateKeywords
            // 
            this.cbIStockUpdateKeywords.AutoSize = true;
            this.cbIStockUpdateKeywords.Location = new System.Drawing.Point(10, 20);
            this.cbIStockUpdateKeywords.Name = "cbIStockUpdateKeywords";
            this.cbIStockUpdateKeywords.TabIndex = 18;
            this.cbIStockUpdateKeywords.Text = "Download iStock keywords";
            // 
            // cbShutterstockUpdateKeywordDownloads
            // 
            this.cbShutterstockUpdateKeywordDownloads.AutoSize = true;
            this.cbShutterstockUpdateKeywordDownloads.Location = new System.Drawing.Point(10, 44);
            this.cbShutterstockUpdateKeywordDownloads.Name = "cbShutterstockUpdateKeywordDownloads";
            this.cbShutterstockUpdateKeywordDownloads.TabIndex = 19;
            this.cbShutterstockUpdateKeywordDownloads.Text = "Download Shutterstock keyword sales";
            // 
            // lblThreadCount
            // 
            this.lblThreadCount.AutoSize = true;
            this.lblThreadCount.Location = new System.Drawing.Point(10, 73);
            this.lblThreadCount.Name = "lblThreadCount";
            this.lblThreadCount.Text = "Download threads";
            // 
            // numThreadCount
            // 
            this.numThreadCount.Location = new System.Drawing.Point(150, 70);
            this.numThreadCount.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numThreadCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numThreadCount.Name = "numThreadCount";
            this.numThreadCount.Size = new System.Drawing.Size(60, 20);
            this.numThreadCount.TabIndex = 20;
            // 
            // lblDatabaseFolder
            // 
            this.lblDatabaseFolder.AutoSize = true;
            this.lblDatabaseFolder.Location = new System.Drawing.Point(10, 100);
            this.lblDatabaseFolder.Name = "lblDatabaseFolder";
            this.lblDatabaseFolder.Text = "Database folder (used from the next start)";
            // 
            // txtDatabaseFolder
            // 
            this.txtDatabaseFolder.Location = new System.Drawing.Point(10, 118);
            this.txtDatabaseFolder.Name = "txtDatabaseFolder";
            this.txtDatabaseFolder.Size = new System.Drawing.Size(190, 20);
            this.txtDatabaseFolder.TabIndex = 21;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnBrowse.Location = new System.Drawing.Point(204, 116);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(50, 23);
            this.btnBrowse.TabIndex = 22;
            this.btnBrowse.Text = "...";
            // 
            // lblAccount
            // 
            this.lblAccount.AutoSize = true;
            this.lblAccount.Location = new System.Drawing.Point(12, 528);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Text = "Account:";
            // 
            // btnChangeAccount
            // 
            this.btnChangeAccount.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnChangeAccount.Location = new System.Drawing.Point(268, 523);
            this.btnChangeAccount.Name = "btnChangeAccount";
            this.btnChangeAccount.Size = new System.Drawing.Size(136, 23);
            this.btnChangeAccount.TabIndex = 23;
            this.btnChangeAccount.Text = "Log In to Account...";
            // 
            // btnAccountPage
            // 
            this.btnAccountPage.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnAccountPage.Location = new System.Drawing.Point(412, 523);
            this.btnAccountPage.Name = "btnAccountPage";
            this.btnAccountPage.Size = new System.Drawing.Size(136, 23);
            this.btnAccountPage.TabIndex = 24;
            this.btnAccountPage.Text = "Account Page...";
            // 
            // btnOK
            // 
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.Location = new System.Drawing.Point(392, 560);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 25;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(473, 560);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Text = "Cancel";
            // 
            // PreferencesForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(560, 595);
            this.Controls.Add(this.grpLogins);
            this.Controls.Add(this.grpForceUpdate);
            this.Controls.Add(this.grpAdobeStock);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.lblAccount);
            this.Controls.Add(this.btnChangeAccount);
            this.Controls.Add(this.btnAccountPage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preferences";
            this.Load += new System.EventHandler(this.PreferencesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridCreditRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThreadCount)).EndInit();
            this.grpLogins.ResumeLayout(false);
            this.grpLogins.PerformLayout();
            this.grpForceUpdate.ResumeLayout(false);
            this.grpForceUpdate.PerformLayout();
            this.grpAdobeStock.ResumeLayout(false);
            this.grpAdobeStock.PerformLayout();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox grpLogins;
        private System.Windows.Forms.Label lblLoginHeader;
        private System.Windows.Forms.Label lblPasswordHeader;
        private System.Windows.Forms.Label lblShutterstock;
        private System.Windows.Forms.TextBox txtShutterstockLogin;
        private System.Windows.Forms.TextBox txtShutterstockPassword;
        private System.Windows.Forms.Label lblDreamstime;
        private System.Windows.Forms.TextBox txtDreamstimeLogin;
        private System.Windows.Forms.TextBox txtDreamstimePassword;
        private System.Windows.Forms.Label lbl123RF;
        private System.Windows.Forms.TextBox txt123RFLogin;
        private System.Windows.Forms.TextBox txt123RFPassword;
        private System.Windows.Forms.Label lblDepositphotos;
        private System.Windows.Forms.TextBox txtDepositphotosLogin;
        private System.Windows.Forms.TextBox txtDepositphotosPassword;
        private System.Windows.Forms.Label lblBigstock;
        private System.Windows.Forms.TextBox txtBigstockLogin;
        private System.Windows.Forms.TextBox txtBigstockPassword;
        private System.Windows.Forms.GroupBox grpForceUpdate;
        private System.Windows.Forms.Label lblForceUpdateFiles;
        private System.Windows.Forms.CheckedListBox clbForceUpdateFiles;
        private System.Windows.Forms.Label lblForceUpdateSales;
        private System.Windows.Forms.CheckedListBox clbForceUpdateSales;
        private System.Windows.Forms.GroupBox grpAdobeStock;
        private System.Windows.Forms.ComboBox cmbCreditType;
        private System.Windows.Forms.DataGridView gridCreditRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colYear;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRate;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.CheckBox cbIStockUpdateKeywords;
        private System.Windows.Forms.CheckBox cbShutterstockUpdateKeywordDownloads;
        private System.Windows.Forms.Label lblThreadCount;
        private System.Windows.Forms.NumericUpDown numThreadCount;
        private System.Windows.Forms.Label lblDatabaseFolder;
        private System.Windows.Forms.TextBox txtDatabaseFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.Button btnChangeAccount;
        private System.Windows.Forms.Button btnAccountPage;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}

