namespace CyteVia
{
    partial class MainForm
    {
        /// <summary>
        /// Disposes the components container along with the form.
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.btnFetchStats = new System.Windows.Forms.Button();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.cbSalesYear = new System.Windows.Forms.ComboBox();
            this.btnPreferences = new System.Windows.Forms.Button();
            this.lsbPhotoSet = new System.Windows.Forms.ListBox();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.cmbSortBy = new System.Windows.Forms.ComboBox();
            this.lblSortBy = new System.Windows.Forms.Label();
            this.btnNextPeriod = new System.Windows.Forms.Button();
            this.btnPrevPeriod = new System.Windows.Forms.Button();
            this.lblThumbnailsSize = new System.Windows.Forms.Label();
            this.cbThumbnailSize = new System.Windows.Forms.ComboBox();
            this.lblSalesNumbersOff = new System.Windows.Forms.LinkLabel();
            this.lblSalesNumbersOn = new System.Windows.Forms.LinkLabel();
            this.lblSalesNumbers = new System.Windows.Forms.Label();
            this.lblShowAgenciesOff = new System.Windows.Forms.LinkLabel();
            this.lblShowAgenciesOn = new System.Windows.Forms.LinkLabel();
            this.lblShowAgencies = new System.Windows.Forms.Label();
            this.lblBarChart = new System.Windows.Forms.LinkLabel();
            this.lblLineChart = new System.Windows.Forms.LinkLabel();
            this.lblGraphDaily = new System.Windows.Forms.LinkLabel();
            this.lblGraphWeekly = new System.Windows.Forms.LinkLabel();
            this.lblGraphMonthly = new System.Windows.Forms.LinkLabel();
            this.cmbChartType = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.lblFiles = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.PrimaryChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel19 = new System.Windows.Forms.Panel();
            this.AgencyChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panel16 = new System.Windows.Forms.Panel();
            this.cmbAgencyChartType = new System.Windows.Forms.ComboBox();
            this.lblAgencyChart = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel21 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel20 = new System.Windows.Forms.Panel();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.panel18 = new System.Windows.Forms.Panel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel22 = new System.Windows.Forms.Panel();
            this.dataGridStats = new System.Windows.Forms.DataGridView();
            this.ColStats = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lstPortfolio = new CyteVia.FlickerFreeListView();
            this.timerUpdateStats = new System.Windows.Forms.Timer(this.components);
            this.workerGraphUpdate = new System.ComponentModel.BackgroundWorker();
            this.btnAccount = new System.Windows.Forms.Button();
            this.timerCheckAccountLimits = new System.Windows.Forms.Timer(this.components);
            this.accountUpdateDetectorWorker = new System.ComponentModel.BackgroundWorker();
            this.accountUpdateDetectortimer = new System.Windows.Forms.Timer(this.components);
            this.panel24 = new System.Windows.Forms.Panel();
            this.panel28 = new System.Windows.Forms.Panel();
            this.panel30 = new System.Windows.Forms.Panel();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.panel29 = new System.Windows.Forms.Panel();
            this.panel27 = new System.Windows.Forms.Panel();
            this.lblSearch = new System.Windows.Forms.Label();
            this.panel26 = new System.Windows.Forms.Panel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClearSearch = new System.Windows.Forms.Button();
            this.panel25 = new System.Windows.Forms.Panel();
            this.cbFilterByMonth = new System.Windows.Forms.CheckBox();
            this.cmbMonthFilter = new System.Windows.Forms.ComboBox();
            this.btnPrevMonthFilter = new System.Windows.Forms.Button();
            this.btnNextMonthFilter = new System.Windows.Forms.Button();
            this.panel23 = new System.Windows.Forms.Panel();
            this.panel31 = new System.Windows.Forms.Panel();
            this.panel32 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblSearchMessage = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.cmbFileSetSortBy = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabFilesets = new System.Windows.Forms.TabPage();
            this.panel33 = new System.Windows.Forms.Panel();
            this.panel34 = new System.Windows.Forms.Panel();
            this.tabKeywords = new System.Windows.Forms.TabPage();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnFileSetEdit = new System.Windows.Forms.Button();
            this.panel36 = new System.Windows.Forms.Panel();
            this.panel35 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel40 = new System.Windows.Forms.Panel();
            this.lstKeywords = new System.Windows.Forms.ListView();
            this.columnHeaderKwd = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRevenue = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFileCount = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRPI = new System.Windows.Forms.ColumnHeader();
            this.btnSalesChartInfo = new System.Windows.Forms.Button();
            this.panel37 = new System.Windows.Forms.Panel();
            this.btnAgencyChartInfo = new System.Windows.Forms.Button();
            this.btnSortingInfo = new System.Windows.Forms.Button();
            this.lblGraphYearly = new System.Windows.Forms.LinkLabel();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGridKeywordSales = new System.Windows.Forms.DataGridView();
            this.panel44 = new System.Windows.Forms.Panel();
            this.panel38 = new System.Windows.Forms.Panel();
            this.panel41 = new System.Windows.Forms.Panel();
            this.panel43 = new System.Windows.Forms.Panel();
            this.btnOptimizeKeywordList = new System.Windows.Forms.Button();
            this.panel42 = new System.Windows.Forms.Panel();
            this.panel39 = new System.Windows.Forms.Panel();
            this.Keyword = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Revenue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Downloads = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbShowUnassigned = new System.Windows.Forms.CheckBox();
            this.btnFilterByType = new System.Windows.Forms.Button();
            this.timerDatabaseAutosave = new System.Windows.Forms.Timer(this.components);
            this.btnSaveDatabase = new System.Windows.Forms.Button();
            this.columnHeaderROI = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderHourlyRate = new System.Windows.Forms.ColumnHeader();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel45 = new System.Windows.Forms.Panel();
            this.lsbIStockKeyword = new System.Windows.Forms.ListBox();
            this.txtIStockKeyword = new System.Windows.Forms.TextBox();
            this.btnAddISKW = new System.Windows.Forms.Button();
            this.btnCopyKeywords = new System.Windows.Forms.Button();
            this.btnStockKeywordRemove = new System.Windows.Forms.Button();
            this.btnStockKeywordAdd = new System.Windows.Forms.Button();
            this.panel48 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSearchFileset = new System.Windows.Forms.TextBox();
            this.panel47 = new System.Windows.Forms.Panel();
            this.panel49 = new System.Windows.Forms.Panel();
            this.panel50 = new System.Windows.Forms.Panel();
            this.panel52 = new System.Windows.Forms.Panel();
            this.panel51 = new System.Windows.Forms.Panel();
            this.btnClearSearchFileset = new System.Windows.Forms.Button();
            this.timerUpdateFilesets = new System.Windows.Forms.Timer(this.components);
            this.btnThemeExplorer = new System.Windows.Forms.Button();
            this.btnGroupAnalysis = new System.Windows.Forms.Button();
            this.lblSimilarityDiff = new System.Windows.Forms.Label();
            this.btnSimilarityDiffSub = new System.Windows.Forms.Button();
            this.btnSimilarityDiffAdd = new System.Windows.Forms.Button();
            this.tabThemes = new System.Windows.Forms.TabPage();
            this.panel57 = new System.Windows.Forms.Panel();
            this.panel58 = new System.Windows.Forms.Panel();
            this.panel53 = new System.Windows.Forms.Panel();
            this.panel55 = new System.Windows.Forms.Panel();
            this.lsbThemes = new System.Windows.Forms.ListBox();
            this.panel54 = new System.Windows.Forms.Panel();
            this.btnThemeUp = new System.Windows.Forms.Button();
            this.btnThemeDelete = new System.Windows.Forms.Button();
            this.btnThemeEdit = new System.Windows.Forms.Button();
            this.btnThemeDown = new System.Windows.Forms.Button();
            this.panel56 = new System.Windows.Forms.Panel();
            this.panel62 = new System.Windows.Forms.Panel();
            this.panel64 = new System.Windows.Forms.Panel();
            this.txtThemeSearch = new System.Windows.Forms.TextBox();
            this.panel63 = new System.Windows.Forms.Panel();
            this.lblThemeSearch = new System.Windows.Forms.Label();
            this.panel59 = new System.Windows.Forms.Panel();
            this.panel61 = new System.Windows.Forms.Panel();
            this.cmbSortThemes = new System.Windows.Forms.ComboBox();
            this.panel60 = new System.Windows.Forms.Panel();
            this.lblSortThemesBy = new System.Windows.Forms.Label();
            this.timerUpdateThemes = new System.Windows.Forms.Timer(this.components);
            this.btnCollectReferences = new System.Windows.Forms.Button();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.panel65 = new System.Windows.Forms.Panel();
            this.lstComposites = new System.Windows.Forms.ListView();
            this.panel68 = new System.Windows.Forms.Panel();
            this.panel70 = new System.Windows.Forms.Panel();
            this.panel69 = new System.Windows.Forms.Panel();
            this.btnStockKeywordRename = new System.Windows.Forms.Button();
            this.panel46 = new System.Windows.Forms.Panel();
            this.panel67 = new System.Windows.Forms.Panel();
            this.panel66 = new System.Windows.Forms.Panel();
            this.btnGenerateComposite = new System.Windows.Forms.Button();
            this.btnExploreFiles = new System.Windows.Forms.Button();
            this.btnAddKeywords = new System.Windows.Forms.Button();
            this.btnShotList = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.btnShowVideo = new System.Windows.Forms.Button();
            this.btnShowPhoto = new System.Windows.Forms.Button();
            this.btn3Star = new System.Windows.Forms.Button();
            this.btn2Star = new System.Windows.Forms.Button();
            this.btn1Star = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel19.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel21.SuspendLayout();
            this.panel20.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel18.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel22.SuspendLayout();
            this.panel24.SuspendLayout();
            this.panel28.SuspendLayout();
            this.panel30.SuspendLayout();
            this.panel29.SuspendLayout();
            this.panel27.SuspendLayout();
            this.panel26.SuspendLayout();
            this.panel25.SuspendLayout();
            this.panel23.SuspendLayout();
            this.panel31.SuspendLayout();
            this.panel32.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabFilesets.SuspendLayout();
            this.panel33.SuspendLayout();
            this.panel34.SuspendLayout();
            this.tabKeywords.SuspendLayout();
            this.panel36.SuspendLayout();
            this.panel35.SuspendLayout();
            this.panel40.SuspendLayout();
            this.panel37.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel38.SuspendLayout();
            this.panel41.SuspendLayout();
            this.panel42.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel45.SuspendLayout();
            this.panel48.SuspendLayout();
            this.panel47.SuspendLayout();
            this.panel49.SuspendLayout();
            this.panel50.SuspendLayout();
            this.panel52.SuspendLayout();
            this.panel51.SuspendLayout();
            this.tabThemes.SuspendLayout();
            this.panel57.SuspendLayout();
            this.panel58.SuspendLayout();
            this.panel53.SuspendLayout();
            this.panel55.SuspendLayout();
            this.panel54.SuspendLayout();
            this.panel56.SuspendLayout();
            this.panel62.SuspendLayout();
            this.panel63.SuspendLayout();
            this.panel59.SuspendLayout();
            this.panel60.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.panel65.SuspendLayout();
            this.panel68.SuspendLayout();
            this.panel70.SuspendLayout();
            this.panel69.SuspendLayout();
            this.panel46.SuspendLayout();
            this.panel66.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PrimaryChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AgencyChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridStats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridKeywordSales)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel15);
            this.panel2.Controls.Add(this.panel14);
            this.panel2.Controls.Add(this.panel13);
            this.panel2.Controls.Add(this.panel11);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Size = new System.Drawing.Size(1280, 44);
            this.panel2.Name = "panel2";
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.btnExploreFiles);
            this.panel15.Controls.Add(this.btnThemeExplorer);
            this.panel15.Controls.Add(this.btnGroupAnalysis);
            this.panel15.Controls.Add(this.btnCollectReferences);
            this.panel15.Controls.Add(this.btnAddKeywords);
            this.panel15.Controls.Add(this.btnShotList);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel15.Name = "panel15";
            // 
            // btnExploreFiles
            // 
            this.btnExploreFiles.Location = new System.Drawing.Point(4, 8);
            this.btnExploreFiles.Size = new System.Drawing.Size(110, 28);
            this.btnExploreFiles.Text = "Explore Files";
            this.btnExploreFiles.UseVisualStyleBackColor = true;
            this.btnExploreFiles.Visible = false;
            this.btnExploreFiles.Name = "btnExploreFiles";
            this.btnExploreFiles.Click += new System.EventHandler(this.ExploreFiles_Click);
            // 
            // btnThemeExplorer
            // 
            this.btnThemeExplorer.Location = new System.Drawing.Point(118, 8);
            this.btnThemeExplorer.Size = new System.Drawing.Size(110, 28);
            this.btnThemeExplorer.Text = "Theme Explorer";
            this.btnThemeExplorer.UseVisualStyleBackColor = true;
            this.btnThemeExplorer.Visible = false;
            this.btnThemeExplorer.Name = "btnThemeExplorer";
            // 
            // btnGroupAnalysis
            // 
            this.btnGroupAnalysis.Location = new System.Drawing.Point(232, 8);
            this.btnGroupAnalysis.Size = new System.Drawing.Size(110, 28);
            this.btnGroupAnalysis.Text = "Group Analysis";
            this.btnGroupAnalysis.UseVisualStyleBackColor = true;
            this.btnGroupAnalysis.Visible = false;
            this.btnGroupAnalysis.Name = "btnGroupAnalysis";
            // 
            // btnCollectReferences
            // 
            this.btnCollectReferences.Location = new System.Drawing.Point(346, 8);
            this.btnCollectReferences.Size = new System.Drawing.Size(110, 28);
            this.btnCollectReferences.Text = "Collect References";
            this.btnCollectReferences.UseVisualStyleBackColor = true;
            this.btnCollectReferences.Visible = false;
            this.btnCollectReferences.Name = "btnCollectReferences";
            // 
            // btnAddKeywords
            // 
            this.btnAddKeywords.Location = new System.Drawing.Point(460, 8);
            this.btnAddKeywords.Size = new System.Drawing.Size(110, 28);
            this.btnAddKeywords.Text = "Add Keywords";
            this.btnAddKeywords.UseVisualStyleBackColor = true;
            this.btnAddKeywords.Visible = false;
            this.btnAddKeywords.Name = "btnAddKeywords";
            // 
            // btnShotList
            // 
            this.btnShotList.Location = new System.Drawing.Point(574, 8);
            this.btnShotList.Size = new System.Drawing.Size(110, 28);
            this.btnShotList.Text = "Shot List";
            this.btnShotList.UseVisualStyleBackColor = true;
            this.btnShotList.Visible = false;
            this.btnShotList.Name = "btnShotList";
            // 
            // panel14
            // 
            this.panel14.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel14.Size = new System.Drawing.Size(8, 44);
            this.panel14.Name = "panel14";
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.btnAccount);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel13.Size = new System.Drawing.Size(130, 44);
            this.panel13.Name = "panel13";
            // 
            // btnAccount
            // 
            this.btnAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAccount.UseVisualStyleBackColor = true;
            this.btnAccount.Name = "btnAccount";
            this.btnAccount.Click += new System.EventHandler(this.btnAccount_Click);
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.btnFetchStats);
            this.panel11.Controls.Add(this.btnPreferences);
            this.panel11.Controls.Add(this.btnSaveDatabase);
            this.panel11.Controls.Add(this.btnExport);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel11.Size = new System.Drawing.Size(430, 44);
            this.panel11.Name = "panel11";
            // 
            // btnFetchStats
            // 
            this.btnFetchStats.Location = new System.Drawing.Point(8, 8);
            this.btnFetchStats.Size = new System.Drawing.Size(100, 28);
            this.btnFetchStats.Text = "Fetch Stats";
            this.btnFetchStats.UseVisualStyleBackColor = true;
            this.btnFetchStats.Name = "btnFetchStats";
            this.btnFetchStats.Click += new System.EventHandler(this.btnFetchStats_Click);
            // 
            // btnPreferences
            // 
            this.btnPreferences.Location = new System.Drawing.Point(114, 8);
            this.btnPreferences.Size = new System.Drawing.Size(100, 28);
            this.btnPreferences.Text = "Preferences";
            this.btnPreferences.UseVisualStyleBackColor = true;
            this.btnPreferences.Name = "btnPreferences";
            this.btnPreferences.Click += new System.EventHandler(this.btnPreferences_Click);
            // 
            // btnSaveDatabase
            // 
            this.btnSaveDatabase.Location = new System.Drawing.Point(220, 8);
            this.btnSaveDatabase.Size = new System.Drawing.Size(110, 28);
            this.btnSaveDatabase.Text = "Save Database";
            this.btnSaveDatabase.UseVisualStyleBackColor = true;
            this.btnSaveDatabase.Name = "btnSaveDatabase";
            this.btnSaveDatabase.Click += new System.EventHandler(this.btnSaveDB_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(336, 8);
            this.btnExport.Size = new System.Drawing.Size(80, 28);
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Name = "btnExport";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Size = new System.Drawing.Size(1100, 250);
            this.panel4.Name = "panel4";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.PrimaryChart);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Name = "panel7";
            this.panel7.Paint += new System.Windows.Forms.PaintEventHandler(this.panel7_Paint);
            // 
            // PrimaryChart
            // 
            chartArea1.Name = "ChartArea1";
            this.PrimaryChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.PrimaryChart.Legends.Add(legend1);
            this.PrimaryChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrimaryChart.Text = "Sales";
            this.PrimaryChart.Name = "PrimaryChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.PrimaryChart.Series.Add(series1);
            this.PrimaryChart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PrimaryChart_MouseMove);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel18);
            this.panel6.Controls.Add(this.panel8);
            this.panel6.Controls.Add(this.panel17);
            this.panel6.Controls.Add(this.panel9);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Size = new System.Drawing.Size(1280, 32);
            this.panel6.Name = "panel6";
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.btnPrevPeriod);
            this.panel18.Controls.Add(this.cbSalesYear);
            this.panel18.Controls.Add(this.btnNextPeriod);
            this.panel18.Controls.Add(this.btnSalesChartInfo);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel18.Name = "panel18";
            // 
            // btnPrevPeriod
            // 
            this.btnPrevPeriod.Location = new System.Drawing.Point(2, 4);
            this.btnPrevPeriod.Size = new System.Drawing.Size(28, 24);
            this.btnPrevPeriod.Text = "<";
            this.btnPrevPeriod.UseVisualStyleBackColor = true;
            this.btnPrevPeriod.Name = "btnPrevPeriod";
            this.btnPrevPeriod.Click += new System.EventHandler(this.btnPrevPeriod_Click);
            // 
            // cbSalesYear
            // 
            this.cbSalesYear.FormattingEnabled = true;
            this.cbSalesYear.Location = new System.Drawing.Point(34, 5);
            this.cbSalesYear.Size = new System.Drawing.Size(100, 21);
            this.cbSalesYear.Name = "cbSalesYear";
            this.cbSalesYear.TextChanged += new System.EventHandler(this.cbSalesYear_TextChanged);
            // 
            // btnNextPeriod
            // 
            this.btnNextPeriod.Location = new System.Drawing.Point(138, 4);
            this.btnNextPeriod.Size = new System.Drawing.Size(28, 24);
            this.btnNextPeriod.Text = ">";
            this.btnNextPeriod.UseVisualStyleBackColor = true;
            this.btnNextPeriod.Name = "btnNextPeriod";
            this.btnNextPeriod.Click += new System.EventHandler(this.btnNextPeriod_Click);
            // 
            // btnSalesChartInfo
            // 
            this.btnSalesChartInfo.Location = new System.Drawing.Point(172, 4);
            this.btnSalesChartInfo.Size = new System.Drawing.Size(24, 24);
            this.btnSalesChartInfo.Text = "?";
            this.btnSalesChartInfo.UseVisualStyleBackColor = true;
            this.btnSalesChartInfo.Name = "btnSalesChartInfo";
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.label2);
            this.panel8.Controls.Add(this.lblBarChart);
            this.panel8.Controls.Add(this.lblLineChart);
            this.panel8.Controls.Add(this.lblSalesNumbers);
            this.panel8.Controls.Add(this.lblSalesNumbersOn);
            this.panel8.Controls.Add(this.lblSalesNumbersOff);
            this.panel8.Controls.Add(this.lblShowAgencies);
            this.panel8.Controls.Add(this.lblShowAgenciesOn);
            this.panel8.Controls.Add(this.lblShowAgenciesOff);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel8.Size = new System.Drawing.Size(400, 32);
            this.panel8.Name = "panel8";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 7);
            this.label2.Text = "Style:";
            this.label2.Name = "label2";
            // 
            // lblBarChart
            // 
            this.lblBarChart.AutoSize = true;
            this.lblBarChart.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblBarChart.Location = new System.Drawing.Point(40, 7);
            this.lblBarChart.Text = "Bar";
            this.lblBarChart.Name = "lblBarChart";
            this.lblBarChart.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblBarChart_LinkClicked);
            // 
            // lblLineChart
            // 
            this.lblLineChart.AutoSize = true;
            this.lblLineChart.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblLineChart.Location = new System.Drawing.Point(70, 7);
            this.lblLineChart.Text = "Line";
            this.lblLineChart.Name = "lblLineChart";
            this.lblLineChart.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLineChart_LinkClicked);
            // 
            // lblSalesNumbers
            // 
            this.lblSalesNumbers.AutoSize = true;
            this.lblSalesNumbers.Location = new System.Drawing.Point(112, 7);
            this.lblSalesNumbers.Text = "Numbers:";
            this.lblSalesNumbers.Name = "lblSalesNumbers";
            // 
            // lblSalesNumbersOn
            // 
            this.lblSalesNumbersOn.AutoSize = true;
            this.lblSalesNumbersOn.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblSalesNumbersOn.Location = new System.Drawing.Point(166, 7);
            this.lblSalesNumbersOn.Text = "On";
            this.lblSalesNumbersOn.Name = "lblSalesNumbersOn";
            this.lblSalesNumbersOn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSalesNumbersOn_LinkClicked);
            // 
            // lblSalesNumbersOff
            // 
            this.lblSalesNumbersOff.AutoSize = true;
            this.lblSalesNumbersOff.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblSalesNumbersOff.Location = new System.Drawing.Point(190, 7);
            this.lblSalesNumbersOff.Text = "Off";
            this.lblSalesNumbersOff.Name = "lblSalesNumbersOff";
            this.lblSalesNumbersOff.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSalesNumbersOff_LinkClicked);
            // 
            // lblShowAgencies
            // 
            this.lblShowAgencies.AutoSize = true;
            this.lblShowAgencies.Location = new System.Drawing.Point(234, 7);
            this.lblShowAgencies.Text = "Per agency:";
            this.lblShowAgencies.Name = "lblShowAgencies";
            // 
            // lblShowAgenciesOn
            // 
            this.lblShowAgenciesOn.AutoSize = true;
            this.lblShowAgenciesOn.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblShowAgenciesOn.Location = new System.Drawing.Point(300, 7);
            this.lblShowAgenciesOn.Text = "On";
            this.lblShowAgenciesOn.Name = "lblShowAgenciesOn";
            this.lblShowAgenciesOn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblShowAgenciesOn_LinkClicked);
            // 
            // lblShowAgenciesOff
            // 
            this.lblShowAgenciesOff.AutoSize = true;
            this.lblShowAgenciesOff.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblShowAgenciesOff.Location = new System.Drawing.Point(324, 7);
            this.lblShowAgenciesOff.Text = "Off";
            this.lblShowAgenciesOff.Name = "lblShowAgenciesOff";
            this.lblShowAgenciesOff.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblShowAgenciesOff_LinkClicked);
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.lblGraphYearly);
            this.panel17.Controls.Add(this.lblGraphMonthly);
            this.panel17.Controls.Add(this.lblGraphWeekly);
            this.panel17.Controls.Add(this.lblGraphDaily);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel17.Size = new System.Drawing.Size(250, 32);
            this.panel17.Name = "panel17";
            // 
            // lblGraphYearly
            // 
            this.lblGraphYearly.AutoSize = true;
            this.lblGraphYearly.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblGraphYearly.Location = new System.Drawing.Point(4, 7);
            this.lblGraphYearly.Text = "Yearly";
            this.lblGraphYearly.Name = "lblGraphYearly";
            this.lblGraphYearly.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblGraphYearly_LinkClicked);
            // 
            // lblGraphMonthly
            // 
            this.lblGraphMonthly.AutoSize = true;
            this.lblGraphMonthly.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lblGraphMonthly.Location = new System.Drawing.Point(58, 7);
            this.lblGraphMonthly.Text = "Monthly";
            this.lblGraphMonthly.Name = "lblGraphMonthly";
            this.lblGraphMonthly.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblGraphMonthly_LinkClicked);
            // 
            // lblGraphWeekly
            // 
            this.lblGraphWeekly.AutoSize = true;
            this.lblGraphWeekly.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblGraphWeekly.Location = new System.Drawing.Point(122, 7);
            this.lblGraphWeekly.Text = "Weekly";
            this.lblGraphWeekly.Name = "lblGraphWeekly";
            this.lblGraphWeekly.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblGraphWeekly_LinkClicked);
            // 
            // lblGraphDaily
            // 
            this.lblGraphDaily.AutoSize = true;
            this.lblGraphDaily.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblGraphDaily.Location = new System.Drawing.Point(182, 7);
            this.lblGraphDaily.Text = "Daily";
            this.lblGraphDaily.Name = "lblGraphDaily";
            this.lblGraphDaily.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblGraphDaily_LinkClicked);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.label1);
            this.panel9.Controls.Add(this.cmbChartType);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel9.Size = new System.Drawing.Size(230, 32);
            this.panel9.Name = "panel9";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 8);
            this.label1.Text = "Chart:";
            this.label1.Name = "label1";
            // 
            // cmbChartType
            // 
            this.cmbChartType.Items.AddRange(new object[] {
            "Earnings",
            "Earnings and File Count",
            "Earnings Split",
            "Downloads",
            "Earnings Dynamics",
            "Downloads Dynamics",
            "Revenue per Image",
            "Revenue per Download"});
            this.cmbChartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChartType.FormattingEnabled = true;
            this.cmbChartType.Location = new System.Drawing.Point(46, 5);
            this.cmbChartType.Size = new System.Drawing.Size(176, 21);
            this.cmbChartType.Name = "cmbChartType";
            this.cmbChartType.SelectedIndexChanged += new System.EventHandler(this.cmbChartType_SelectedIndexChanged);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Size = new System.Drawing.Size(1280, 4);
            this.splitter2.TabStop = false;
            this.splitter2.Name = "splitter2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabControl1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Size = new System.Drawing.Size(260, 420);
            this.panel3.Name = "panel3";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabFilesets);
            this.tabControl1.Controls.Add(this.tabKeywords);
            this.tabControl1.Controls.Add(this.tabThemes);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(260, 420);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabFilesets
            // 
            this.tabFilesets.Controls.Add(this.panel36);
            this.tabFilesets.Controls.Add(this.panel35);
            this.tabFilesets.Controls.Add(this.panel34);
            this.tabFilesets.Controls.Add(this.panel33);
            this.tabFilesets.Location = new System.Drawing.Point(4, 22);
            this.tabFilesets.Size = new System.Drawing.Size(252, 394);
            this.tabFilesets.Text = "File Sets";
            this.tabFilesets.UseVisualStyleBackColor = true;
            this.tabFilesets.Name = "tabFilesets";
            // 
            // panel36
            // 
            this.panel36.Controls.Add(this.lsbPhotoSet);
            this.panel36.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel36.Size = new System.Drawing.Size(252, 304);
            this.panel36.Name = "panel36";
            // 
            // lsbPhotoSet
            // 
            this.lsbPhotoSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsbPhotoSet.FormattingEnabled = true;
            this.lsbPhotoSet.IntegralHeight = false;
            this.lsbPhotoSet.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lsbPhotoSet.Size = new System.Drawing.Size(252, 304);
            this.lsbPhotoSet.Name = "lsbPhotoSet";
            this.lsbPhotoSet.SelectedIndexChanged += new System.EventHandler(this.lsbPhotoSet_SelectedIndexChanged);
            // 
            // panel35
            // 
            this.panel35.Controls.Add(this.btnAddNew);
            this.panel35.Controls.Add(this.btnFileSetEdit);
            this.panel35.Controls.Add(this.btnRemove);
            this.panel35.Controls.Add(this.btnUp);
            this.panel35.Controls.Add(this.btnDown);
            this.panel35.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel35.Size = new System.Drawing.Size(262, 34);
            this.panel35.Name = "panel35";
            // 
            // btnAddNew
            // 
            this.btnAddNew.Location = new System.Drawing.Point(2, 4);
            this.btnAddNew.Size = new System.Drawing.Size(46, 26);
            this.btnAddNew.Text = "New";
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            // 
            // btnFileSetEdit
            // 
            this.btnFileSetEdit.Enabled = false;
            this.btnFileSetEdit.Location = new System.Drawing.Point(50, 4);
            this.btnFileSetEdit.Size = new System.Drawing.Size(46, 26);
            this.btnFileSetEdit.Text = "Edit";
            this.btnFileSetEdit.UseVisualStyleBackColor = true;
            this.btnFileSetEdit.Name = "btnFileSetEdit";
            this.btnFileSetEdit.Click += new System.EventHandler(this.btnFileSetEdit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(98, 4);
            this.btnRemove.Size = new System.Drawing.Size(58, 26);
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.Enabled = false;
            this.btnUp.Location = new System.Drawing.Point(158, 4);
            this.btnUp.Size = new System.Drawing.Size(40, 26);
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Name = "btnUp";
            this.btnUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Enabled = false;
            this.btnDown.Location = new System.Drawing.Point(200, 4);
            this.btnDown.Size = new System.Drawing.Size(48, 26);
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Name = "btnDown";
            this.btnDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // panel34
            // 
            this.panel34.Controls.Add(this.panel52);
            this.panel34.Controls.Add(this.panel51);
            this.panel34.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel34.Size = new System.Drawing.Size(262, 28);
            this.panel34.Name = "panel34";
            // 
            // panel52
            // 
            this.panel52.Controls.Add(this.cmbFileSetSortBy);
            this.panel52.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel52.Padding = new System.Windows.Forms.Padding(0, 4, 4, 0);
            this.panel52.Name = "panel52";
            // 
            // cmbFileSetSortBy
            // 
            this.cmbFileSetSortBy.Items.AddRange(new object[] {
            "Name",
            "Custom Order",
            "File Count",
            "ROI",
            "RPI",
            "Revenue",
            "Revenue Estimate"});
            this.cmbFileSetSortBy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbFileSetSortBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileSetSortBy.FormattingEnabled = true;
            this.cmbFileSetSortBy.Location = new System.Drawing.Point(0, 4);
            this.cmbFileSetSortBy.Size = new System.Drawing.Size(214, 21);
            this.cmbFileSetSortBy.Name = "cmbFileSetSortBy";
            this.cmbFileSetSortBy.SelectedIndexChanged += new System.EventHandler(this.cmbFileSetSortBy_SelectedIndexChanged);
            // 
            // panel51
            // 
            this.panel51.Controls.Add(this.label3);
            this.panel51.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel51.Size = new System.Drawing.Size(44, 28);
            this.panel51.Name = "panel51";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 7);
            this.label3.Text = "Sort:";
            this.label3.Name = "label3";
            // 
            // panel33
            // 
            this.panel33.Controls.Add(this.panel50);
            this.panel33.Controls.Add(this.panel49);
            this.panel33.Controls.Add(this.panel48);
            this.panel33.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel33.Size = new System.Drawing.Size(262, 28);
            this.panel33.Name = "panel33";
            // 
            // panel50
            // 
            this.panel50.Controls.Add(this.txtSearchFileset);
            this.panel50.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel50.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.panel50.Name = "panel50";
            // 
            // txtSearchFileset
            // 
            this.txtSearchFileset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSearchFileset.Name = "txtSearchFileset";
            this.txtSearchFileset.TextChanged += new System.EventHandler(this.txtSearchFileset_TextChanged);
            // 
            // panel49
            // 
            this.panel49.Controls.Add(this.btnClearSearchFileset);
            this.panel49.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel49.Size = new System.Drawing.Size(28, 28);
            this.panel49.Name = "panel49";
            // 
            // btnClearSearchFileset
            // 
            this.btnClearSearchFileset.Location = new System.Drawing.Point(2, 3);
            this.btnClearSearchFileset.Size = new System.Drawing.Size(24, 22);
            this.btnClearSearchFileset.Text = "x";
            this.btnClearSearchFileset.UseVisualStyleBackColor = true;
            this.btnClearSearchFileset.Name = "btnClearSearchFileset";
            this.btnClearSearchFileset.Click += new System.EventHandler(this.btnClearSearchFileset_Click);
            // 
            // panel48
            // 
            this.panel48.Controls.Add(this.label4);
            this.panel48.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel48.Size = new System.Drawing.Size(44, 28);
            this.panel48.Name = "panel48";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 7);
            this.label4.Text = "Find:";
            this.label4.Name = "label4";
            // 
            // tabKeywords
            // 
            this.tabKeywords.Controls.Add(this.panel40);
            this.tabKeywords.Controls.Add(this.panel37);
            this.tabKeywords.Location = new System.Drawing.Point(4, 22);
            this.tabKeywords.Size = new System.Drawing.Size(252, 394);
            this.tabKeywords.Text = "Keywords";
            this.tabKeywords.UseVisualStyleBackColor = true;
            this.tabKeywords.Name = "tabKeywords";
            // 
            // panel40
            // 
            this.panel40.Controls.Add(this.lstKeywords);
            this.panel40.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel40.Name = "panel40";
            // 
            // lstKeywords
            // 
            this.lstKeywords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderKwd,
            this.columnHeaderRevenue,
            this.columnHeaderFileCount,
            this.columnHeaderRPI,
            this.columnHeaderROI,
            this.columnHeaderHourlyRate});
            this.lstKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstKeywords.FullRowSelect = true;
            this.lstKeywords.HideSelection = false;
            this.lstKeywords.UseCompatibleStateImageBehavior = false;
            this.lstKeywords.View = System.Windows.Forms.View.Details;
            this.lstKeywords.Name = "lstKeywords";
            this.lstKeywords.SelectedIndexChanged += new System.EventHandler(this.lstPortfolio_SelectedIndexChanged);
            // 
            // panel37
            // 
            this.panel37.Controls.Add(this.panel43);
            this.panel37.Controls.Add(this.panel42);
            this.panel37.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel37.Size = new System.Drawing.Size(262, 34);
            this.panel37.Name = "panel37";
            // 
            // panel43
            // 
            this.panel43.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel43.Name = "panel43";
            // 
            // panel42
            // 
            this.panel42.Controls.Add(this.btnOptimizeKeywordList);
            this.panel42.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel42.Size = new System.Drawing.Size(120, 34);
            this.panel42.Name = "panel42";
            // 
            // btnOptimizeKeywordList
            // 
            this.btnOptimizeKeywordList.Location = new System.Drawing.Point(2, 4);
            this.btnOptimizeKeywordList.Size = new System.Drawing.Size(80, 26);
            this.btnOptimizeKeywordList.Text = "Optimize";
            this.btnOptimizeKeywordList.UseVisualStyleBackColor = true;
            this.btnOptimizeKeywordList.Name = "btnOptimizeKeywordList";
            // 
            // tabThemes
            // 
            this.tabThemes.Controls.Add(this.panel56);
            this.tabThemes.Controls.Add(this.panel55);
            this.tabThemes.Controls.Add(this.panel54);
            this.tabThemes.Controls.Add(this.panel53);
            this.tabThemes.Location = new System.Drawing.Point(4, 22);
            this.tabThemes.Size = new System.Drawing.Size(252, 394);
            this.tabThemes.Text = "Themes";
            this.tabThemes.UseVisualStyleBackColor = true;
            this.tabThemes.Name = "tabThemes";
            // 
            // panel56
            // 
            this.panel56.Controls.Add(this.lsbThemes);
            this.panel56.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel56.Name = "panel56";
            // 
            // lsbThemes
            // 
            this.lsbThemes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsbThemes.FormattingEnabled = true;
            this.lsbThemes.IntegralHeight = false;
            this.lsbThemes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lsbThemes.Name = "lsbThemes";
            // 
            // panel55
            // 
            this.panel55.Controls.Add(this.panel58);
            this.panel55.Controls.Add(this.panel57);
            this.panel55.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel55.Size = new System.Drawing.Size(262, 34);
            this.panel55.Name = "panel55";
            // 
            // panel58
            // 
            this.panel58.Controls.Add(this.btnThemeEdit);
            this.panel58.Controls.Add(this.btnThemeDelete);
            this.panel58.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel58.Size = new System.Drawing.Size(126, 34);
            this.panel58.Name = "panel58";
            // 
            // btnThemeEdit
            // 
            this.btnThemeEdit.Location = new System.Drawing.Point(2, 4);
            this.btnThemeEdit.Size = new System.Drawing.Size(58, 26);
            this.btnThemeEdit.Text = "Edit";
            this.btnThemeEdit.UseVisualStyleBackColor = true;
            this.btnThemeEdit.Name = "btnThemeEdit";
            // 
            // btnThemeDelete
            // 
            this.btnThemeDelete.Location = new System.Drawing.Point(64, 4);
            this.btnThemeDelete.Size = new System.Drawing.Size(58, 26);
            this.btnThemeDelete.Text = "Delete";
            this.btnThemeDelete.UseVisualStyleBackColor = true;
            this.btnThemeDelete.Name = "btnThemeDelete";
            // 
            // panel57
            // 
            this.panel57.Controls.Add(this.btnThemeUp);
            this.panel57.Controls.Add(this.btnThemeDown);
            this.panel57.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel57.Size = new System.Drawing.Size(126, 34);
            this.panel57.Name = "panel57";
            // 
            // btnThemeUp
            // 
            this.btnThemeUp.Location = new System.Drawing.Point(2, 4);
            this.btnThemeUp.Size = new System.Drawing.Size(58, 26);
            this.btnThemeUp.Text = "Up";
            this.btnThemeUp.UseVisualStyleBackColor = true;
            this.btnThemeUp.Name = "btnThemeUp";
            // 
            // btnThemeDown
            // 
            this.btnThemeDown.Location = new System.Drawing.Point(64, 4);
            this.btnThemeDown.Size = new System.Drawing.Size(58, 26);
            this.btnThemeDown.Text = "Down";
            this.btnThemeDown.UseVisualStyleBackColor = true;
            this.btnThemeDown.Name = "btnThemeDown";
            // 
            // panel54
            // 
            this.panel54.Controls.Add(this.panel60);
            this.panel54.Controls.Add(this.panel61);
            this.panel54.Controls.Add(this.panel59);
            this.panel54.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel54.Size = new System.Drawing.Size(262, 28);
            this.panel54.Name = "panel54";
            // 
            // panel60
            // 
            this.panel60.Controls.Add(this.cmbSortThemes);
            this.panel60.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel60.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.panel60.Name = "panel60";
            // 
            // cmbSortThemes
            // 
            this.cmbSortThemes.Items.AddRange(new object[] {
            "Name",
            "Custom Order",
            "Revenue"});
            this.cmbSortThemes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbSortThemes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSortThemes.FormattingEnabled = true;
            this.cmbSortThemes.Location = new System.Drawing.Point(0, 4);
            this.cmbSortThemes.Size = new System.Drawing.Size(210, 21);
            this.cmbSortThemes.Name = "cmbSortThemes";
            this.cmbSortThemes.SelectedIndex = 0;
            this.cmbSortThemes.SelectedIndexChanged += new System.EventHandler(this.txtThemeSearch_TextChanged);
            // 
            // panel61
            // 
            this.panel61.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel61.Size = new System.Drawing.Size(4, 28);
            this.panel61.Name = "panel61";
            // 
            // panel59
            // 
            this.panel59.Controls.Add(this.lblSortThemesBy);
            this.panel59.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel59.Size = new System.Drawing.Size(44, 28);
            this.panel59.Name = "panel59";
            // 
            // lblSortThemesBy
            // 
            this.lblSortThemesBy.AutoSize = true;
            this.lblSortThemesBy.Location = new System.Drawing.Point(4, 7);
            this.lblSortThemesBy.Text = "Sort:";
            this.lblSortThemesBy.Name = "lblSortThemesBy";
            // 
            // panel53
            // 
            this.panel53.Controls.Add(this.panel63);
            this.panel53.Controls.Add(this.panel64);
            this.panel53.Controls.Add(this.panel62);
            this.panel53.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel53.Size = new System.Drawing.Size(262, 28);
            this.panel53.Name = "panel53";
            // 
            // panel63
            // 
            this.panel63.Controls.Add(this.txtThemeSearch);
            this.panel63.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel63.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.panel63.Name = "panel63";
            // 
            // txtThemeSearch
            // 
            this.txtThemeSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtThemeSearch.Name = "txtThemeSearch";
            this.txtThemeSearch.TextChanged += new System.EventHandler(this.txtThemeSearch_TextChanged);
            // 
            // panel64
            // 
            this.panel64.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel64.Size = new System.Drawing.Size(4, 28);
            this.panel64.Name = "panel64";
            // 
            // panel62
            // 
            this.panel62.Controls.Add(this.lblThemeSearch);
            this.panel62.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel62.Size = new System.Drawing.Size(44, 28);
            this.panel62.Name = "panel62";
            // 
            // lblThemeSearch
            // 
            this.lblThemeSearch.AutoSize = true;
            this.lblThemeSearch.Location = new System.Drawing.Point(4, 7);
            this.lblThemeSearch.Text = "Find:";
            this.lblThemeSearch.Name = "lblThemeSearch";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitter1.Size = new System.Drawing.Size(4, 472);
            this.splitter1.TabStop = false;
            this.splitter1.Name = "splitter1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel12);
            this.panel1.Controls.Add(this.splitter3);
            this.panel1.Controls.Add(this.panel10);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Size = new System.Drawing.Size(330, 420);
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.panel19);
            this.panel12.Controls.Add(this.panel16);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel12.Name = "panel12";
            this.panel12.Paint += new System.Windows.Forms.PaintEventHandler(this.panel12_Paint);
            // 
            // panel19
            // 
            this.panel19.Controls.Add(this.AgencyChart);
            this.panel19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel19.Name = "panel19";
            // 
            // AgencyChart
            // 
            chartArea2.Name = "ChartArea1";
            this.AgencyChart.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this.AgencyChart.Legends.Add(legend2);
            this.AgencyChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AgencyChart.Text = "Breakdown";
            this.AgencyChart.Name = "AgencyChart";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this.AgencyChart.Series.Add(series2);
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.panel20);
            this.panel16.Controls.Add(this.cmbAgencyChartType);
            this.panel16.Controls.Add(this.btnAgencyChartInfo);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel16.Size = new System.Drawing.Size(360, 32);
            this.panel16.Name = "panel16";
            // 
            // panel20
            // 
            this.panel20.Controls.Add(this.lblAgencyChart);
            this.panel20.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel20.Size = new System.Drawing.Size(70, 32);
            this.panel20.Name = "panel20";
            // 
            // lblAgencyChart
            // 
            this.lblAgencyChart.AutoSize = true;
            this.lblAgencyChart.Location = new System.Drawing.Point(4, 7);
            this.lblAgencyChart.Text = "Breakdown:";
            this.lblAgencyChart.Name = "lblAgencyChart";
            // 
            // cmbAgencyChartType
            // 
            this.cmbAgencyChartType.Items.AddRange(new object[] {
            "Earnings",
            "Earnings Split",
            "Downloads",
            "File Count",
            "Earnings by File Type",
            "Sales by Country",
            "Sales by Region",
            "Revenue per Image",
            "Revenue per Download",
            "Sell-Through Rate"});
            this.cmbAgencyChartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAgencyChartType.FormattingEnabled = true;
            this.cmbAgencyChartType.Location = new System.Drawing.Point(74, 5);
            this.cmbAgencyChartType.Size = new System.Drawing.Size(200, 21);
            this.cmbAgencyChartType.Name = "cmbAgencyChartType";
            this.cmbAgencyChartType.SelectedIndexChanged += new System.EventHandler(this.cmbAgencyChartType_SelectedIndexChanged);
            // 
            // btnAgencyChartInfo
            // 
            this.btnAgencyChartInfo.Location = new System.Drawing.Point(280, 4);
            this.btnAgencyChartInfo.Size = new System.Drawing.Size(24, 24);
            this.btnAgencyChartInfo.Text = "?";
            this.btnAgencyChartInfo.UseVisualStyleBackColor = true;
            this.btnAgencyChartInfo.Name = "btnAgencyChartInfo";
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Size = new System.Drawing.Size(360, 4);
            this.splitter3.TabStop = false;
            this.splitter3.Name = "splitter3";
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.tabControl2);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel10.Size = new System.Drawing.Size(360, 250);
            this.panel10.Name = "panel10";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage1);
            this.tabControl2.Controls.Add(this.tabPage2);
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Controls.Add(this.tabPage5);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.lstPortfolio_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel38);
            this.tabPage1.Controls.Add(this.panel39);
            this.tabPage1.Text = "Statistics";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Name = "tabPage1";
            // 
            // panel38
            // 
            this.panel38.Controls.Add(this.dataGridStats);
            this.panel38.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel38.Name = "panel38";
            // 
            // dataGridStats
            // 
            this.dataGridStats.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColStats,
            this.ColValue});
            this.dataGridStats.AllowUserToAddRows = false;
            this.dataGridStats.AllowUserToDeleteRows = false;
            this.dataGridStats.AllowUserToResizeRows = false;
            this.dataGridStats.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridStats.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridStats.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridStats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridStats.ReadOnly = true;
            this.dataGridStats.RowHeadersVisible = false;
            this.dataGridStats.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridStats.Name = "dataGridStats";
            // 
            // panel39
            // 
            this.panel39.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel39.Size = new System.Drawing.Size(352, 2);
            this.panel39.Name = "panel39";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel41);
            this.tabPage2.Controls.Add(this.panel44);
            this.tabPage2.Text = "Keyword Sales";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Name = "tabPage2";
            // 
            // panel41
            // 
            this.panel41.Controls.Add(this.dataGridKeywordSales);
            this.panel41.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel41.Name = "panel41";
            // 
            // dataGridKeywordSales
            // 
            this.dataGridKeywordSales.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Keyword,
            this.Revenue,
            this.Downloads});
            this.dataGridKeywordSales.AllowUserToAddRows = false;
            this.dataGridKeywordSales.AllowUserToDeleteRows = false;
            this.dataGridKeywordSales.AllowUserToResizeRows = false;
            this.dataGridKeywordSales.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridKeywordSales.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridKeywordSales.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridKeywordSales.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridKeywordSales.ReadOnly = true;
            this.dataGridKeywordSales.RowHeadersVisible = false;
            this.dataGridKeywordSales.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridKeywordSales.Name = "dataGridKeywordSales";
            // 
            // panel44
            // 
            this.panel44.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel44.Size = new System.Drawing.Size(352, 2);
            this.panel44.Name = "panel44";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel45);
            this.tabPage3.Controls.Add(this.panel47);
            this.tabPage3.Controls.Add(this.panel46);
            this.tabPage3.Text = "iStock Keywords";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.tabPage3.Name = "tabPage3";
            // 
            // panel45
            // 
            this.panel45.Controls.Add(this.lsbIStockKeyword);
            this.panel45.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel45.Name = "panel45";
            // 
            // lsbIStockKeyword
            // 
            this.lsbIStockKeyword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsbIStockKeyword.FormattingEnabled = true;
            this.lsbIStockKeyword.IntegralHeight = false;
            this.lsbIStockKeyword.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lsbIStockKeyword.Name = "lsbIStockKeyword";
            // 
            // panel47
            // 
            this.panel47.Controls.Add(this.panel70);
            this.panel47.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel47.Size = new System.Drawing.Size(352, 34);
            this.panel47.Name = "panel47";
            // 
            // panel70
            // 
            this.panel70.Controls.Add(this.btnStockKeywordAdd);
            this.panel70.Controls.Add(this.btnStockKeywordRemove);
            this.panel70.Controls.Add(this.btnStockKeywordRename);
            this.panel70.Controls.Add(this.btnCopyKeywords);
            this.panel70.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel70.Name = "panel70";
            // 
            // btnStockKeywordAdd
            // 
            this.btnStockKeywordAdd.Location = new System.Drawing.Point(2, 4);
            this.btnStockKeywordAdd.Size = new System.Drawing.Size(60, 26);
            this.btnStockKeywordAdd.Text = "Add";
            this.btnStockKeywordAdd.UseVisualStyleBackColor = true;
            this.btnStockKeywordAdd.Name = "btnStockKeywordAdd";
            // 
            // btnStockKeywordRemove
            // 
            this.btnStockKeywordRemove.Location = new System.Drawing.Point(64, 4);
            this.btnStockKeywordRemove.Size = new System.Drawing.Size(66, 26);
            this.btnStockKeywordRemove.Text = "Remove";
            this.btnStockKeywordRemove.UseVisualStyleBackColor = true;
            this.btnStockKeywordRemove.Name = "btnStockKeywordRemove";
            // 
            // btnStockKeywordRename
            // 
            this.btnStockKeywordRename.Location = new System.Drawing.Point(132, 4);
            this.btnStockKeywordRename.Size = new System.Drawing.Size(66, 26);
            this.btnStockKeywordRename.Text = "Rename";
            this.btnStockKeywordRename.UseVisualStyleBackColor = true;
            this.btnStockKeywordRename.Name = "btnStockKeywordRename";
            // 
            // btnCopyKeywords
            // 
            this.btnCopyKeywords.Location = new System.Drawing.Point(200, 4);
            this.btnCopyKeywords.Size = new System.Drawing.Size(60, 26);
            this.btnCopyKeywords.Text = "Copy";
            this.btnCopyKeywords.UseVisualStyleBackColor = true;
            this.btnCopyKeywords.Name = "btnCopyKeywords";
            // 
            // panel46
            // 
            this.panel46.Controls.Add(this.panel69);
            this.panel46.Controls.Add(this.panel68);
            this.panel46.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel46.Size = new System.Drawing.Size(352, 28);
            this.panel46.Name = "panel46";
            // 
            // panel69
            // 
            this.panel69.Controls.Add(this.txtIStockKeyword);
            this.panel69.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel69.Padding = new System.Windows.Forms.Padding(2, 4, 0, 0);
            this.panel69.Name = "panel69";
            // 
            // txtIStockKeyword
            // 
            this.txtIStockKeyword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtIStockKeyword.Name = "txtIStockKeyword";
            // 
            // panel68
            // 
            this.panel68.Controls.Add(this.btnAddISKW);
            this.panel68.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel68.Size = new System.Drawing.Size(60, 28);
            this.panel68.Name = "panel68";
            // 
            // btnAddISKW
            // 
            this.btnAddISKW.Location = new System.Drawing.Point(2, 2);
            this.btnAddISKW.Size = new System.Drawing.Size(54, 24);
            this.btnAddISKW.Text = "Add";
            this.btnAddISKW.UseVisualStyleBackColor = true;
            this.btnAddISKW.Name = "btnAddISKW";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.panel65);
            this.tabPage5.Controls.Add(this.panel66);
            this.tabPage5.Controls.Add(this.panel67);
            this.tabPage5.Text = "Composites";
            this.tabPage5.UseVisualStyleBackColor = true;
            this.tabPage5.Name = "tabPage5";
            // 
            // panel65
            // 
            this.panel65.Controls.Add(this.lstComposites);
            this.panel65.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel65.Name = "panel65";
            // 
            // lstComposites
            // 
            this.lstComposites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstComposites.HideSelection = false;
            this.lstComposites.UseCompatibleStateImageBehavior = false;
            this.lstComposites.View = System.Windows.Forms.View.List;
            this.lstComposites.Name = "lstComposites";
            // 
            // panel66
            // 
            this.panel66.Controls.Add(this.btnGenerateComposite);
            this.panel66.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel66.Size = new System.Drawing.Size(352, 34);
            this.panel66.Name = "panel66";
            // 
            // btnGenerateComposite
            // 
            this.btnGenerateComposite.Location = new System.Drawing.Point(2, 4);
            this.btnGenerateComposite.Size = new System.Drawing.Size(140, 26);
            this.btnGenerateComposite.Text = "Generate Composite";
            this.btnGenerateComposite.UseVisualStyleBackColor = true;
            this.btnGenerateComposite.Visible = false;
            this.btnGenerateComposite.Name = "btnGenerateComposite";
            // 
            // panel67
            // 
            this.panel67.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel67.Size = new System.Drawing.Size(352, 2);
            this.panel67.Name = "panel67";
            // 
            // splitter4
            // 
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter4.Size = new System.Drawing.Size(4, 472);
            this.splitter4.TabStop = false;
            this.splitter4.Name = "splitter4";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel30);
            this.panel5.Controls.Add(this.panel22);
            this.panel5.Controls.Add(this.panel25);
            this.panel5.Controls.Add(this.panel24);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Name = "panel5";
            // 
            // panel30
            // 
            this.panel30.Controls.Add(this.lblSearchMessage);
            this.panel30.Controls.Add(this.lstPortfolio);
            this.panel30.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel30.Name = "panel30";
            // 
            // lblSearchMessage
            // 
            this.lblSearchMessage.AutoSize = true;
            this.lblSearchMessage.Location = new System.Drawing.Point(200, 200);
            this.lblSearchMessage.Text = "No files found";
            this.lblSearchMessage.Visible = false;
            this.lblSearchMessage.Name = "lblSearchMessage";
            // 
            // lstPortfolio
            // 
            this.lstPortfolio.BackColor = System.Drawing.SystemColors.Window;
            this.lstPortfolio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstPortfolio.HideSelection = false;
            this.lstPortfolio.OwnerDraw = true;
            this.lstPortfolio.ShowItemToolTips = true;
            this.lstPortfolio.UseCompatibleStateImageBehavior = false;
            this.lstPortfolio.View = System.Windows.Forms.View.LargeIcon;
            this.lstPortfolio.VirtualMode = true;
            this.lstPortfolio.Name = "lstPortfolio";
            this.lstPortfolio.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lstPortfolio_DrawItem);
            this.lstPortfolio.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lstPortfolio_DrawSubItem);
            this.lstPortfolio.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lstPortfolio_ItemMouseHover);
            this.lstPortfolio.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstPortfolio_ItemSelectionChanged);
            this.lstPortfolio.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lstPortfolio_RetrieveVirtualItem);
            this.lstPortfolio.SelectedIndexChanged += new System.EventHandler(this.lstPortfolio_SelectedIndexChanged);
            this.lstPortfolio.DoubleClick += new System.EventHandler(this.lstPortfolio_DoubleClick);
            this.lstPortfolio.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstPortfolio_MouseDoubleClick);
            this.lstPortfolio.MouseHover += new System.EventHandler(this.lstPortfolio_MouseHover);
            // 
            // panel22
            // 
            this.panel22.Controls.Add(this.panel21);
            this.panel22.Controls.Add(this.panel29);
            this.panel22.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel22.Size = new System.Drawing.Size(640, 32);
            this.panel22.Name = "panel22";
            // 
            // panel21
            // 
            this.panel21.Controls.Add(this.btn1Star);
            this.panel21.Controls.Add(this.btn2Star);
            this.panel21.Controls.Add(this.btn3Star);
            this.panel21.Controls.Add(this.btnShowPhoto);
            this.panel21.Controls.Add(this.btnShowVideo);
            this.panel21.Controls.Add(this.lblSimilarityDiff);
            this.panel21.Controls.Add(this.btnSimilarityDiffSub);
            this.panel21.Controls.Add(this.btnSimilarityDiffAdd);
            this.panel21.Controls.Add(this.lblFiles);
            this.panel21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel21.Name = "panel21";
            // 
            // btn1Star
            // 
            this.btn1Star.Location = new System.Drawing.Point(4, 4);
            this.btn1Star.Size = new System.Drawing.Size(34, 24);
            this.btn1Star.Text = "1*";
            this.btn1Star.UseVisualStyleBackColor = true;
            this.btn1Star.Visible = false;
            this.btn1Star.Name = "btn1Star";
            // 
            // btn2Star
            // 
            this.btn2Star.Location = new System.Drawing.Point(40, 4);
            this.btn2Star.Size = new System.Drawing.Size(34, 24);
            this.btn2Star.Text = "2*";
            this.btn2Star.UseVisualStyleBackColor = true;
            this.btn2Star.Visible = false;
            this.btn2Star.Name = "btn2Star";
            // 
            // btn3Star
            // 
            this.btn3Star.Location = new System.Drawing.Point(76, 4);
            this.btn3Star.Size = new System.Drawing.Size(34, 24);
            this.btn3Star.Text = "3*";
            this.btn3Star.UseVisualStyleBackColor = true;
            this.btn3Star.Visible = false;
            this.btn3Star.Name = "btn3Star";
            // 
            // btnShowPhoto
            // 
            this.btnShowPhoto.Location = new System.Drawing.Point(112, 4);
            this.btnShowPhoto.Size = new System.Drawing.Size(50, 24);
            this.btnShowPhoto.Text = "Photo";
            this.btnShowPhoto.UseVisualStyleBackColor = true;
            this.btnShowPhoto.Visible = false;
            this.btnShowPhoto.Name = "btnShowPhoto";
            // 
            // btnShowVideo
            // 
            this.btnShowVideo.Location = new System.Drawing.Point(164, 4);
            this.btnShowVideo.Size = new System.Drawing.Size(50, 24);
            this.btnShowVideo.Text = "Video";
            this.btnShowVideo.UseVisualStyleBackColor = true;
            this.btnShowVideo.Visible = false;
            this.btnShowVideo.Name = "btnShowVideo";
            // 
            // lblSimilarityDiff
            // 
            this.lblSimilarityDiff.AutoSize = true;
            this.lblSimilarityDiff.Location = new System.Drawing.Point(222, 8);
            this.lblSimilarityDiff.Text = "Similarity:";
            this.lblSimilarityDiff.Name = "lblSimilarityDiff";
            // 
            // btnSimilarityDiffSub
            // 
            this.btnSimilarityDiffSub.Location = new System.Drawing.Point(286, 4);
            this.btnSimilarityDiffSub.Size = new System.Drawing.Size(24, 24);
            this.btnSimilarityDiffSub.Text = "-";
            this.btnSimilarityDiffSub.UseVisualStyleBackColor = true;
            this.btnSimilarityDiffSub.Name = "btnSimilarityDiffSub";
            // 
            // btnSimilarityDiffAdd
            // 
            this.btnSimilarityDiffAdd.Location = new System.Drawing.Point(312, 4);
            this.btnSimilarityDiffAdd.Size = new System.Drawing.Size(24, 24);
            this.btnSimilarityDiffAdd.Text = "+";
            this.btnSimilarityDiffAdd.UseVisualStyleBackColor = true;
            this.btnSimilarityDiffAdd.Name = "btnSimilarityDiffAdd";
            // 
            // lblFiles
            // 
            this.lblFiles.AutoSize = true;
            this.lblFiles.Location = new System.Drawing.Point(346, 8);
            this.lblFiles.Text = "Portfolio";
            this.lblFiles.Name = "lblFiles";
            // 
            // panel29
            // 
            this.panel29.Controls.Add(this.cbFilterByMonth);
            this.panel29.Controls.Add(this.btnPrevMonthFilter);
            this.panel29.Controls.Add(this.cmbMonthFilter);
            this.panel29.Controls.Add(this.btnNextMonthFilter);
            this.panel29.Controls.Add(this.cbShowUnassigned);
            this.panel29.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel29.Size = new System.Drawing.Size(420, 32);
            this.panel29.Name = "panel29";
            // 
            // cbFilterByMonth
            // 
            this.cbFilterByMonth.AutoSize = true;
            this.cbFilterByMonth.Location = new System.Drawing.Point(4, 8);
            this.cbFilterByMonth.Text = "Uploaded in";
            this.cbFilterByMonth.UseVisualStyleBackColor = true;
            this.cbFilterByMonth.Name = "cbFilterByMonth";
            this.cbFilterByMonth.CheckedChanged += new System.EventHandler(this.cmbSortBy_SelectedIndexChanged);
            // 
            // btnPrevMonthFilter
            // 
            this.btnPrevMonthFilter.Location = new System.Drawing.Point(96, 4);
            this.btnPrevMonthFilter.Size = new System.Drawing.Size(28, 24);
            this.btnPrevMonthFilter.Text = "<";
            this.btnPrevMonthFilter.UseVisualStyleBackColor = true;
            this.btnPrevMonthFilter.Name = "btnPrevMonthFilter";
            this.btnPrevMonthFilter.Click += new System.EventHandler(this.btnPrevMonthFilter_Click);
            // 
            // cmbMonthFilter
            // 
            this.cmbMonthFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMonthFilter.FormattingEnabled = true;
            this.cmbMonthFilter.Location = new System.Drawing.Point(128, 6);
            this.cmbMonthFilter.Size = new System.Drawing.Size(130, 21);
            this.cmbMonthFilter.Name = "cmbMonthFilter";
            this.cmbMonthFilter.SelectedIndexChanged += new System.EventHandler(this.cmbSortBy_SelectedIndexChanged);
            // 
            // btnNextMonthFilter
            // 
            this.btnNextMonthFilter.Location = new System.Drawing.Point(262, 4);
            this.btnNextMonthFilter.Size = new System.Drawing.Size(28, 24);
            this.btnNextMonthFilter.Text = ">";
            this.btnNextMonthFilter.UseVisualStyleBackColor = true;
            this.btnNextMonthFilter.Name = "btnNextMonthFilter";
            this.btnNextMonthFilter.Click += new System.EventHandler(this.btnNextMonthFilter_Click);
            // 
            // cbShowUnassigned
            // 
            this.cbShowUnassigned.AutoSize = true;
            this.cbShowUnassigned.Location = new System.Drawing.Point(300, 8);
            this.cbShowUnassigned.Text = "Unassigned only";
            this.cbShowUnassigned.UseVisualStyleBackColor = true;
            this.cbShowUnassigned.Name = "cbShowUnassigned";
            this.cbShowUnassigned.CheckedChanged += new System.EventHandler(this.cmbSortBy_SelectedIndexChanged);
            // 
            // panel25
            // 
            this.panel25.Controls.Add(this.panel23);
            this.panel25.Controls.Add(this.panel32);
            this.panel25.Controls.Add(this.panel31);
            this.panel25.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel25.Size = new System.Drawing.Size(640, 32);
            this.panel25.Name = "panel25";
            // 
            // panel23
            // 
            this.panel23.Controls.Add(this.btnFilterByType);
            this.panel23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel23.Name = "panel23";
            // 
            // btnFilterByType
            // 
            this.btnFilterByType.Location = new System.Drawing.Point(4, 4);
            this.btnFilterByType.Size = new System.Drawing.Size(70, 24);
            this.btnFilterByType.Text = "Filter";
            this.btnFilterByType.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFilterByType.UseVisualStyleBackColor = true;
            this.btnFilterByType.Name = "btnFilterByType";
            // 
            // panel32
            // 
            this.panel32.Controls.Add(this.lblThumbnailsSize);
            this.panel32.Controls.Add(this.cbThumbnailSize);
            this.panel32.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel32.Size = new System.Drawing.Size(120, 32);
            this.panel32.Name = "panel32";
            // 
            // lblThumbnailsSize
            // 
            this.lblThumbnailsSize.AutoSize = true;
            this.lblThumbnailsSize.Location = new System.Drawing.Point(4, 8);
            this.lblThumbnailsSize.Text = "Size:";
            this.lblThumbnailsSize.Name = "lblThumbnailsSize";
            // 
            // cbThumbnailSize
            // 
            this.cbThumbnailSize.Items.AddRange(new object[] {
            "32",
            "48",
            "64",
            "96",
            "128",
            "160",
            "200"});
            this.cbThumbnailSize.FormattingEnabled = true;
            this.cbThumbnailSize.Location = new System.Drawing.Point(42, 6);
            this.cbThumbnailSize.Size = new System.Drawing.Size(70, 21);
            this.cbThumbnailSize.Name = "cbThumbnailSize";
            this.cbThumbnailSize.SelectedIndexChanged += new System.EventHandler(this.cbThumbnailSize_SelectedIndexChanged);
            this.cbThumbnailSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbThumbnailSize_KeyDown);
            // 
            // panel31
            // 
            this.panel31.Controls.Add(this.lblSortBy);
            this.panel31.Controls.Add(this.cmbSortBy);
            this.panel31.Controls.Add(this.btnSortingInfo);
            this.panel31.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel31.Size = new System.Drawing.Size(250, 32);
            this.panel31.Name = "panel31";
            // 
            // lblSortBy
            // 
            this.lblSortBy.AutoSize = true;
            this.lblSortBy.Location = new System.Drawing.Point(4, 8);
            this.lblSortBy.Text = "Sort by:";
            this.lblSortBy.Name = "lblSortBy";
            this.lblSortBy.Click += new System.EventHandler(this.lblSortBy_Click);
            // 
            // cmbSortBy
            // 
            this.cmbSortBy.Items.AddRange(new object[] {
            "Upload Date",
            "ID",
            "Similarity",
            "Revenue",
            "Revenue (Last Month)",
            "Downloads",
            "Downloads (Last Month)",
            "ROI",
            "Estimated Hourly Rate",
            "Estimated Revenue",
            "Duplicates",
            "iStock Upload",
            "Shutterstock Upload",
            "Adobe Stock Upload",
            "Dreamstime Upload",
            "123RF Upload",
            "Depositphotos Upload",
            "Bigstock Upload",
            "Downloads/Views",
            "Filename",
            "Shot Number",
            "Group by Shot",
            "Similarity and Filename",
            "Adobe Stock Relative",
            "Subset Hourly Rate",
            "Keyword Relevancy"});
            this.cmbSortBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSortBy.FormattingEnabled = true;
            this.cmbSortBy.Location = new System.Drawing.Point(56, 6);
            this.cmbSortBy.Size = new System.Drawing.Size(160, 21);
            this.cmbSortBy.Name = "cmbSortBy";
            this.cmbSortBy.SelectedIndexChanged += new System.EventHandler(this.cmbSortBy_SelectedIndexChanged);
            // 
            // btnSortingInfo
            // 
            this.btnSortingInfo.Location = new System.Drawing.Point(220, 4);
            this.btnSortingInfo.Size = new System.Drawing.Size(24, 24);
            this.btnSortingInfo.Text = "?";
            this.btnSortingInfo.UseVisualStyleBackColor = true;
            this.btnSortingInfo.Name = "btnSortingInfo";
            // 
            // panel24
            // 
            this.panel24.Controls.Add(this.panel27);
            this.panel24.Controls.Add(this.panel28);
            this.panel24.Controls.Add(this.panel26);
            this.panel24.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel24.Size = new System.Drawing.Size(640, 32);
            this.panel24.Name = "panel24";
            // 
            // panel27
            // 
            this.panel27.Controls.Add(this.txtSearch);
            this.panel27.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel27.Padding = new System.Windows.Forms.Padding(0, 6, 4, 0);
            this.panel27.Name = "panel27";
            // 
            // txtSearch
            // 
            this.txtSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // panel28
            // 
            this.panel28.Controls.Add(this.btnSearch);
            this.panel28.Controls.Add(this.btnClearSearch);
            this.panel28.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel28.Size = new System.Drawing.Size(136, 32);
            this.panel28.Name = "panel28";
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(4, 4);
            this.btnSearch.Size = new System.Drawing.Size(62, 24);
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClearSearch
            // 
            this.btnClearSearch.Location = new System.Drawing.Point(70, 4);
            this.btnClearSearch.Size = new System.Drawing.Size(62, 24);
            this.btnClearSearch.Text = "Clear";
            this.btnClearSearch.UseVisualStyleBackColor = true;
            this.btnClearSearch.Name = "btnClearSearch";
            this.btnClearSearch.Click += new System.EventHandler(this.btnClearSearch_Click);
            // 
            // panel26
            // 
            this.panel26.Controls.Add(this.lblSearch);
            this.panel26.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel26.Size = new System.Drawing.Size(56, 32);
            this.panel26.Name = "panel26";
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(4, 8);
            this.lblSearch.Text = "Search:";
            this.lblSearch.Name = "lblSearch";
            // 
            // columnHeaderKwd
            // 
            this.columnHeaderKwd.Text = "Keyword";
            this.columnHeaderKwd.Width = 90;
            // 
            // columnHeaderRevenue
            // 
            this.columnHeaderRevenue.Text = "Revenue";
            this.columnHeaderRevenue.Width = 60;
            // 
            // columnHeaderFileCount
            // 
            this.columnHeaderFileCount.Text = "Files";
            this.columnHeaderFileCount.Width = 44;
            // 
            // columnHeaderRPI
            // 
            this.columnHeaderRPI.Text = "RPI";
            this.columnHeaderRPI.Width = 44;
            // 
            // columnHeaderROI
            // 
            this.columnHeaderROI.Text = "Est. ROI";
            this.columnHeaderROI.Width = 60;
            // 
            // columnHeaderHourlyRate
            // 
            this.columnHeaderHourlyRate.Text = "Est. Hourly Rate";
            this.columnHeaderHourlyRate.Width = 90;
            // 
            // ColStats
            // 
            this.ColStats.HeaderText = "Statistic";
            this.ColStats.ReadOnly = true;
            this.ColStats.Name = "ColStats";
            // 
            // ColValue
            // 
            this.ColValue.HeaderText = "Value";
            this.ColValue.ReadOnly = true;
            this.ColValue.Name = "ColValue";
            // 
            // Keyword
            // 
            this.Keyword.HeaderText = "Keyword";
            this.Keyword.ReadOnly = true;
            this.Keyword.Name = "Keyword";
            // 
            // Revenue
            // 
            this.Revenue.HeaderText = "Revenue";
            this.Revenue.ReadOnly = true;
            this.Revenue.Name = "Revenue";
            // 
            // Downloads
            // 
            this.Downloads.HeaderText = "Downloads";
            this.Downloads.ReadOnly = true;
            this.Downloads.Name = "Downloads";
            // 
            // FileToolTip
            // 
            this.FileToolTip.OwnerDraw = true;
            this.FileToolTip.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.FileToolTip_Draw);
            this.FileToolTip.Popup += new System.Windows.Forms.PopupEventHandler(this.FileToolTip_Popup);
            // 
            // toolTip1
            // 
            // 
            // timerUpdateStats
            // 
            this.timerUpdateStats.Interval = 200;
            this.timerUpdateStats.Tick += new System.EventHandler(this.timerUpdateStats_Tick);
            // 
            // timerCheckAccountLimits
            // 
            this.timerCheckAccountLimits.Interval = 1000;
            this.timerCheckAccountLimits.Tick += new System.EventHandler(this.timerCheckAccountLimits_Tick);
            // 
            // accountUpdateDetectortimer
            // 
            this.accountUpdateDetectortimer.Enabled = true;
            this.accountUpdateDetectortimer.Interval = 600000;
            this.accountUpdateDetectortimer.Tick += new System.EventHandler(this.accountUpdateDetectortimer_Tick);
            // 
            // timerDatabaseAutosave
            // 
            this.timerDatabaseAutosave.Enabled = true;
            this.timerDatabaseAutosave.Interval = 300000;
            this.timerDatabaseAutosave.Tick += new System.EventHandler(this.timerDatabaseAutosave_Tick);
            // 
            // timerUpdateFilesets
            // 
            this.timerUpdateFilesets.Interval = 500;
            this.timerUpdateFilesets.Tick += new System.EventHandler(this.timerUpdateFilesets_Tick);
            // 
            // timerUpdateThemes
            // 
            this.timerUpdateThemes.Interval = 500;
            // 
            // workerGraphUpdate
            // 
            this.workerGraphUpdate.WorkerSupportsCancellation = true;
            this.workerGraphUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.workerGraphUpdate_DoWork);
            this.workerGraphUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workerGraphUpdate_RunWorkerCompleted);
            // 
            // accountUpdateDetectorWorker
            // 
            this.accountUpdateDetectorWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.accountUpdateDetectorWorker_DoWork);
            this.accountUpdateDetectorWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.accountUpdateDetectorWorker_RunWorkerCompleted);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "jpg";
            this.saveFileDialog.Filter = "JPEG image|*.jpg";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 720);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.splitter4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel2);
            this.MinimumSize = new System.Drawing.Size(800, 560);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CyteVia";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.PrimaryChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AgencyChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridStats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridKeywordSales)).EndInit();
            this.panel66.ResumeLayout(false);
            this.panel46.ResumeLayout(false);
            this.panel69.ResumeLayout(false);
            this.panel70.ResumeLayout(false);
            this.panel68.ResumeLayout(false);
            this.panel65.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.panel60.ResumeLayout(false);
            this.panel59.ResumeLayout(false);
            this.panel59.PerformLayout();
            this.panel63.ResumeLayout(false);
            this.panel62.ResumeLayout(false);
            this.panel62.PerformLayout();
            this.panel56.ResumeLayout(false);
            this.panel54.ResumeLayout(false);
            this.panel55.ResumeLayout(false);
            this.panel53.ResumeLayout(false);
            this.panel58.ResumeLayout(false);
            this.panel57.ResumeLayout(false);
            this.tabThemes.ResumeLayout(false);
            this.panel51.ResumeLayout(false);
            this.panel51.PerformLayout();
            this.panel52.ResumeLayout(false);
            this.panel50.ResumeLayout(false);
            this.panel49.ResumeLayout(false);
            this.panel47.ResumeLayout(false);
            this.panel48.ResumeLayout(false);
            this.panel48.PerformLayout();
            this.panel45.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel42.ResumeLayout(false);
            this.panel41.ResumeLayout(false);
            this.panel38.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.panel37.ResumeLayout(false);
            this.panel40.ResumeLayout(false);
            this.panel35.ResumeLayout(false);
            this.panel36.ResumeLayout(false);
            this.tabKeywords.ResumeLayout(false);
            this.panel34.ResumeLayout(false);
            this.panel33.ResumeLayout(false);
            this.tabFilesets.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.panel32.ResumeLayout(false);
            this.panel32.PerformLayout();
            this.panel31.ResumeLayout(false);
            this.panel31.PerformLayout();
            this.panel23.ResumeLayout(false);
            this.panel25.ResumeLayout(false);
            this.panel26.ResumeLayout(false);
            this.panel26.PerformLayout();
            this.panel27.ResumeLayout(false);
            this.panel29.ResumeLayout(false);
            this.panel29.PerformLayout();
            this.panel30.ResumeLayout(false);
            this.panel30.PerformLayout();
            this.panel28.ResumeLayout(false);
            this.panel24.ResumeLayout(false);
            this.panel22.ResumeLayout(false);
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel20.ResumeLayout(false);
            this.panel20.PerformLayout();
            this.panel21.ResumeLayout(false);
            this.panel21.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel16.ResumeLayout(false);
            this.panel19.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
