/*
 * Holds the startup and settings logic of the application's main window. The constructor builds
 * the controls, context menus and tooltips, and turns every file type and agency filter on.
 * LoadSettings and SaveSettings use a SettingsStorage object to restore and persist window
 * geometry, panel sizes, active tabs, chart options, filters and thumbnail size. Chart period, bar
 * or line style, number display and per-agency mode are not kept in fields: SaveSettings reads
 * them back from which link label is underlined. ShowLoginForm prefills a modal login dialog from
 * stored credentials. On success, the server response is parsed into Database.SiteBoundInfo and
 * into the account tier that drives file limits, the account button image and the tier name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CefSharp;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using CyteVia.Properties;
using System.Runtime.InteropServices;
using Keys = System.Windows.Forms.Keys;
using CefSharp.WinForms;
using static CyteVia.Database;

namespace CyteVia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Win32 call from the WinINet library. It reports whether the machine has an internet
        /// connection and writes the connection flags into the ref argument. The Win32 API requires
        /// the reserved argument to be zero.
        /// </summary>
        [DllImport("WININET", EntryPoint = "InternetGetConnectedState", CharSet = CharSet.Auto)]
        public static extern bool InternetGetConnectedState(ref InternetConnectionState lpdwFlags, int dwReserved);

        /// <summary>
        /// Starts true, so portfolio list refreshes are suppressed until something clears the flag.
        /// </summary>
        private bool bIgnorePortfolioListRefresh = true;
        /// <summary>
        /// Last recorded fileset selection index and count; both begin at -1, a value that no real
        /// selection index or count produces.
        /// </summary>
        private int OldFilesetSelectedIndex = -1;
        private int OldFilesetSelectedCount = -1;

        private string[] FilesetFilter;
        // Files in themes associated with current FileSet. Will increase when selecting multiple filesets because it's a list of current files sets.
        private List<int> ThemeList;
        private Logic logic;
        /// <summary>
        /// Monday comes first, so index 0 maps to Monday rather than to the .NET DayOfWeek order,
        /// where Sunday is 0.
        /// </summary>
        private string[] WeekdaysNames = new string[7] { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
        private string[] PrimaryChartLabelFormat = new string[3];
        private Analytics analytics;
        private bool bIgnoreUpdateStats = false;
        /// <summary>
        /// Thumbnail edge length. The constructor resets it to 96, and LoadSettings replaces it
        /// only when the stored size matches an entry of cbThumbnailSize.
        /// </summary>
        int ThumbnailSize = 96;

        /// <summary>
        /// Started in the constructor and not reset here, so it measures the time since the form
        /// was created.
        /// </summary>
        Stopwatch AccountUpdateTimeElapsed = new Stopwatch();
        
        List<string> TopSalesCountries;

        Dictionary<String, String> CountryToRegion;

        private Random RandomSetNumber = new Random();

        string LastExportFolder = @"D:\Ideas";
        string LastManualMatchFolder = @"e:\Stock\Portfolio";

        /// <summary>
        /// Seven file type flags, one flag per agency, and four sales filter values. The
        /// constructor sets every boolean flag to true, and LoadSettings then replaces all three
        /// arrays with the stored ones.
        /// </summary>
        bool[] FileTypeFilter = new bool[7];
        bool[] AgencyFilter = new bool[Database.AgencyCount];
        int[] SalesFilter = new int[4];
        private bool bTagsTableUpdating = false;


        /// <summary>
        /// Prevents selected photoset change void handler
        /// </summary>
        private bool bIgnorePhotoSetIndexChange = false;
        private string[] AgencyChartLabelFormat = new string[3];

        private bool bIgnoreThemeIndexChange = false;
        private int OldThemeSelectedIndex = -1;
        private int OldThemeSelectedCount = -1;


        /// <summary>
        /// Counters of agency images in all filesets (array index = enum type)
        /// </summary>
        int[] fileCountNull;

        string PrimaryChartLabelFormatOtherSeries;
        DataPoint PrimaryChartSelectedPoint;
        bool PrimaryChartSelectedPointLabelSwitch;
        long LastRequestThumbnailId = 0;
        long FirstValidThumbnailRequestId = 0;
        private bool bFetchingStatistics = false;
        /// <summary>
        /// Defaults to the lowest tier until a login response is parsed by
        /// UpdateAccountTypeByLoginResponse.
        /// </summary>
        AccountType accountType = AccountType.Basic500;
        int[] SearchResultFiles;
        List<int> FileSetList;
        List<KeywordSales> TopKeywords;

        List<string> SelectionKeywordList;

        private bool bDraggingOverPhotoset;
        private int DraggingSelectedPhotoset;
        private bool DraggingSelectedPhotosetOldState;

        /// <summary>
        /// Static, so it is shared by every MainForm and visible to other classes; here only
        /// UpdateAccountTypeByLoginResponse sets it, and nothing here sets it back to false.
        /// </summary>
        public static bool FensanixAccount = false;

        private int SalesExplorerWidth;
        private int SalesExplorerHeight;
        private int SalesExplorerLeftWidth;

        public ListViewItem[] CompositesListItemCache;

        private string AgencyChartLabelFormatOtherSeries;
        private DataPoint AgencyChartSelectedPoint;
        private bool AgencyChartSelectedPointLabelSwitch;

        private int hoveredIndex = -1;

        private IContainer components;
        private Button btnFetchStats;
        private Button btnAddNew;
        private ComboBox cbSalesYear;
        private Button btnPreferences;
        private ListBox lsbPhotoSet;
        private Button btnUp;
        private Button btnDown;
        private ComboBox cmbSortBy;
        private Label lblSortBy;
        private Button btnNextPeriod;
        private Button btnPrevPeriod;
        private Label lblThumbnailsSize;
        private ComboBox cbThumbnailSize;
        private LinkLabel lblSalesNumbersOff;
        private LinkLabel lblSalesNumbersOn;
        private Label lblSalesNumbers;
        private LinkLabel lblShowAgenciesOff;
        private LinkLabel lblShowAgenciesOn;
        private Label lblShowAgencies;
        private LinkLabel lblBarChart;
        private LinkLabel lblLineChart;
        private LinkLabel lblGraphDaily;
        private LinkLabel lblGraphWeekly;
        private LinkLabel lblGraphMonthly;
        private ComboBox cmbChartType;
        private Panel panel2;
        private Panel panel13;
        private Panel panel11;
        private Panel panel15;
        private Panel panel14;
        private Label lblFiles;
        private Panel panel3;
        private Panel panel10;
        private Panel panel9;
        private Panel panel7;
        private Panel panel6;
        private Chart PrimaryChart;
        private Panel panel8;
        private Panel panel12;
        private Panel panel19;
        private Chart AgencyChart;
        private Panel panel16;
        private ComboBox cmbAgencyChartType;
        private Label lblAgencyChart;
        private Panel panel4;
        private Panel panel5;
        private Panel panel21;
        private Splitter splitter1;
        private Panel panel20;
        private Splitter splitter4;
        private Panel panel1;
        private Splitter splitter3;
        private Panel panel18;
        private Panel panel17;
        private Splitter splitter2;
        private Label label1;
        private Label label2;
        private Panel panel22;
        private DataGridView dataGridStats;
        private DataGridViewTextBoxColumn ColStats;
        private DataGridViewTextBoxColumn ColValue;
        private System.Windows.Forms.ToolTip FileToolTip;
        private FlickerFreeListView lstPortfolio;
        private System.Windows.Forms.Timer timerUpdateStats;
        private BackgroundWorker workerGraphUpdate;
        private Button btnAccount;
        private System.Windows.Forms.Timer timerCheckAccountLimits;
        private BackgroundWorker accountUpdateDetectorWorker;
        private System.Windows.Forms.Timer accountUpdateDetectortimer;
        private Panel panel24;
        private Panel panel28;
        private Panel panel30;
        private TextBox txtSearch;
        private Panel panel29;
        private Panel panel27;
        private Label lblSearch;
        private Panel panel26;
        private Button btnSearch;
        private Button btnClearSearch;
        private Panel panel25;
        private CheckBox cbFilterByMonth;
        private ComboBox cmbMonthFilter;
        private Button btnPrevMonthFilter;
        private Button btnNextMonthFilter;
        private Panel panel23;
        private Panel panel31;
        private Panel panel32;
        private System.Windows.Forms.ToolTip toolTip1;
        private Label lblSearchMessage;
        private Button btnExport;
        private ComboBox cmbFileSetSortBy;
        private TabControl tabControl1;
        private TabPage tabFilesets;
        private Panel panel33;
        private Panel panel34;
        private TabPage tabKeywords;
        private Button btnRemove;
        private Button btnFileSetEdit;
        private Panel panel36;
        private Panel panel35;
        private Label label3;
        private Panel panel40;
        private ListView lstKeywords;
        private ColumnHeader columnHeaderKwd;
        private ColumnHeader columnHeaderRevenue;
        private ColumnHeader columnHeaderFileCount;
        private ColumnHeader columnHeaderRPI;
        private Button btnSalesChartInfo;
        private Panel panel37;
        private Button btnAgencyChartInfo;
        private Button btnSortingInfo;
        private LinkLabel lblGraphYearly;
        private TabControl tabControl2;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private DataGridView dataGridKeywordSales;
        private Panel panel44;
        private Panel panel38;
        private Panel panel41;
        private Panel panel43;
        private Button btnOptimizeKeywordList;
        private Panel panel42;
        private Panel panel39;
        private DataGridViewTextBoxColumn Keyword;
        private DataGridViewTextBoxColumn Revenue;
        private DataGridViewTextBoxColumn Downloads;
        private CheckBox cbShowUnassigned;
        private Button btnFilterByType;
        private System.Windows.Forms.Timer timerDatabaseAutosave;
        private Button btnSaveDatabase;
        private ColumnHeader columnHeaderROI;
        private ColumnHeader columnHeaderHourlyRate;
        private TabPage tabPage3;
        private Panel panel45;
        private ListBox lsbIStockKeyword;
        private TextBox txtIStockKeyword;
        private Button btnAddISKW;
        private Button btnCopyKeywords;
        private Button btnStockKeywordRemove;
        private Button btnStockKeywordAdd;
        private Panel panel48;
        private Label label4;
        private TextBox txtSearchFileset;
        private Panel panel47;
        private Panel panel49;
        private Panel panel50;
        private Panel panel52;
        private Panel panel51;
        private Button btnClearSearchFileset;
        private System.Windows.Forms.Timer timerUpdateFilesets;
        private Button btnThemeExplorer;
        private Button btnGroupAnalysis;
        private Label lblSimilarityDiff;
        private Button btnSimilarityDiffSub;
        private Button btnSimilarityDiffAdd;
        private TabPage tabThemes;
        private Panel panel57;
        private Panel panel58;
        private Panel panel53;
        private Panel panel55;
        private ListBox lsbThemes;
        private Panel panel54;
        private Button btnThemeUp;
        private Button btnThemeDelete;
        private Button btnThemeEdit;
        private Button btnThemeDown;
        private Panel panel56;
        private Panel panel62;
        private Panel panel64;
        private TextBox txtThemeSearch;
        private Panel panel63;
        private Label lblThemeSearch;
        private Panel panel59;
        private Panel panel61;
        private ComboBox cmbSortThemes;
        private Panel panel60;
        private Label lblSortThemesBy;
        private System.Windows.Forms.Timer timerUpdateThemes;
        private Button btnCollectReferences;
        private TabPage tabPage5;
        private Panel panel65;
        private ListView lstComposites;
        private Panel panel68;
        private Panel panel70;
        private Panel panel69;
        private Button btnStockKeywordRename;
        private Panel panel46;
        private Panel panel67;
        private Panel panel66;
        private Button btnGenerateComposite;
        private Button btnExploreFiles;
        private Button btnAddKeywords;
        private Button btnShotList;
        private SaveFileDialog saveFileDialog;
        private Button btnShowVideo;
        private Button btnShowPhoto;
        private Button btn3Star;
        private Button btn2Star;
        private Button btn1Star;

        /// <summary>
        /// Builds the window; InitializeComponent must come first because every control used below
        /// is created there.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Removes any designer-defined series so both charts start empty.
            PrimaryChart.Series.Clear();
            AgencyChart.Series.Clear();

            ThumbnailSize = 96;
            cbThumbnailSize.Text = ThumbnailSize.ToString();

            AccountUpdateTimeElapsed.Start();

            // Appends the executing assembly version to the title bar text.
            this.Text += " " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one, so only 32-bit runs get
            // the extra title tag.
            if (IntPtr.Size == 4) // 32 bit
                this.Text += " (32-bit)";
            
            // Create the context menu.
            ContextMenu PortfolioContexMenu = new ContextMenu();

            // Add some menu items
            PortfolioContexMenu.MenuItems.Add("Edit File", new EventHandler(EditFiles_Click));
            PortfolioContexMenu.MenuItems.Add("Join Files", new EventHandler(JoinFiles_Click));
            PortfolioContexMenu.MenuItems.Add("Select All Files", new EventHandler(SelectAllFiles_Click));
            PortfolioContexMenu.MenuItems.Add("Find File In Set", new EventHandler(FindFileInSet_Click));
            PortfolioContexMenu.MenuItems.Add("Redownload Meta", new EventHandler(RedownloadMeta_Click));
            PortfolioContexMenu.MenuItems.Add("Delete Files", new EventHandler(DeleteFiles_Click));
            PortfolioContexMenu.MenuItems.Add("Export Metadata", new EventHandler(ExportMetadata_Click));
            // The menu is attached to the portfolio list after all its items are added, and each
            // item forwards to a click handler in this class.
            lstPortfolio.ContextMenu = PortfolioContexMenu;

            // Each button gets its own ToolTip instance with ShowAlways set, so the tips also
            // appear when the form is not the active window.
            System.Windows.Forms.ToolTip t = new System.Windows.Forms.ToolTip();
            t.ShowAlways = true;
            t.SetToolTip(btnSearch, "Search");

            System.Windows.Forms.ToolTip toolTip2 = new System.Windows.Forms.ToolTip();
            toolTip2.ShowAlways = true;
            toolTip2.SetToolTip(btnClearSearch, "Clear Search");

            System.Windows.Forms.ToolTip toolTip3 = new System.Windows.Forms.ToolTip();
            toolTip3.ShowAlways = true;
            toolTip3.SetToolTip(btnUp, "Move Up");

            System.Windows.Forms.ToolTip toolTip4 = new System.Windows.Forms.ToolTip();
            toolTip4.ShowAlways = true;
            toolTip4.SetToolTip(btnDown, "Move Down");

            System.Windows.Forms.ToolTip toolTip5 = new System.Windows.Forms.ToolTip();
            toolTip5.ShowAlways = true;
            toolTip5.SetToolTip(btnFileSetEdit, "Edit Fileset");

            System.Windows.Forms.ToolTip toolTip6 = new System.Windows.Forms.ToolTip();
            toolTip6.ShowAlways = true;
            toolTip6.SetToolTip(btnRemove, "Remove");

            // Create the context menu.
            ContextMenu FileSetContexMenu = new ContextMenu();

            // Add some menu items
            FileSetContexMenu.MenuItems.Add("Move Up", new EventHandler(buttonUp_Click));
            FileSetContexMenu.MenuItems.Add("Move Down", new EventHandler(buttonDown_Click));
            FileSetContexMenu.MenuItems.Add("Edit Fileset", new EventHandler(btnFileSetEdit_Click));
            FileSetContexMenu.MenuItems.Add("Remove", new EventHandler(btnRemove_Click));

            // The fileset menu reuses the same handlers as the up, down, edit and remove buttons,
            // so the menu and the buttons behave alike.
            lsbPhotoSet.ContextMenu = FileSetContexMenu;

            // Start with every file type and agency shown; LoadSettings later overwrites these
            // arrays with stored values.
            for (int z = 0; z < FileTypeFilter.Length; z++)
            {
                FileTypeFilter[z] = true;
            }

            for (int z = 0; z < AgencyFilter.Length; z++)
            {
                AgencyFilter[z] = true;
            }
        }

        /// <summary>
        /// Copies the current window and UI state into a new SettingsStorage and writes it out
        /// through its SaveSettings call at the end.
        /// </summary>
        void SaveSettings()
        {
            SettingsStorage Store = new SettingsStorage();

            Store.MainWindow_Left = Left;
            Store.MainWindow_Top = Top;
            Store.MainWindow_Width = Width;
            Store.MainWindow_Height = Height;

            Store.MainWindow_Maximized = (WindowState == FormWindowState.Maximized);

            // Stores only whether the first tab of each tab control is active, so any other tab is
            // saved as false. Example: if tabControl1 is on index 2, false is saved and
            // LoadSettings later opens index 1.
            Store.MainWindow_bFilesetTabActive = (tabControl1.SelectedIndex == 0);
            Store.MainWindow_bStatsTabActive = (tabControl2.SelectedIndex == 0);

            // Current panel sizes; LoadSettings treats -1 as a value that was never saved.
            Store.MainWindow_LeftPanelSize = panel3.Width;
            Store.MainWindow_StatsPanelSize = panel10.Height;
            Store.MainWindow_AgencyChartPanelSize = panel12.Height;
            Store.MainWindow_BottomPanelSize = panel4.Height;

            Store.Chart_AgencyCurrent = GetAgencyChartType();
            Store.FileSet_SortMode = GetFileSetSortMode();
            Store.SortMode = GetSortMode();
            Store.Chart_Current = GetChartType();

            // The period is recovered from which label is underlined, checked in the order Yearly,
            // Monthly, Weekly. If none of these is underlined, the period is saved as Daily.
            if (lblGraphYearly.LinkBehavior == LinkBehavior.AlwaysUnderline)
                Store.Chart_Period = ChartPeriod.Yearly;
            else if (lblGraphMonthly.LinkBehavior == LinkBehavior.AlwaysUnderline)
                Store.Chart_Period = ChartPeriod.Monthly;
            else if (lblGraphWeekly.LinkBehavior == LinkBehavior.AlwaysUnderline)
                Store.Chart_Period = ChartPeriod.Weekly;
            else
                Store.Chart_Period = ChartPeriod.Daily;

            // Anything other than an underlined bar label is saved as Line.
            if (lblBarChart.LinkBehavior == LinkBehavior.AlwaysUnderline)
                Store.Chart_VisualType = CharVisualType.Bar;
            else
                Store.Chart_VisualType = CharVisualType.Line;

            if (lblSalesNumbersOn.LinkBehavior == LinkBehavior.AlwaysUnderline)
                Store.Chart_bShowNumbers = true;
            else
                Store.Chart_bShowNumbers = false;

            if (lblShowAgenciesOn.LinkBehavior == LinkBehavior.AlwaysUnderline)
                Store.Chart_bPerAgencyStats = true;
            else
                Store.Chart_bPerAgencyStats = false;

            // The filter arrays are handed to the store as they are, so LoadSettings gets back the
            // same three filters.
            Store.FileTypeFilter = FileTypeFilter;
            Store.AgencyFilter = AgencyFilter;
            Store.SalesFilter = SalesFilter;

            Store.bShowUnassignedFiles = cbShowUnassigned.Checked;

            Store.ThumbnailSize = GetThumbnailSize();

            // Records the running version, which the next LoadSettings reads back into
            // LastVersion.
            Store.LastVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            Store.SaveSettings();
        }

        /// <summary>
        /// Reads the stored settings and pushes them into the controls and filter fields. Steps are
        /// skipped where a stored value may be unset, and guarded where it may be out of range.
        /// </summary>
        void LoadSettings()
        {
            SettingsStorage Store = new SettingsStorage();

            Store.LoadSettings();

            // Fix any out of range coordinates
            if (Store.MainWindow_Left != -1 && Store.MainWindow_Left > -16 &&
                Store.MainWindow_Top != -1 && Store.MainWindow_Top > -16 &&
                Store.MainWindow_Width != -1 && Store.MainWindow_Width > 32 && Store.MainWindow_Width <= (Screen.PrimaryScreen.Bounds.Width + 32) &&
                Store.MainWindow_Height != -1 && Store.MainWindow_Height > 32 && Store.MainWindow_Height <= (Screen.PrimaryScreen.Bounds.Height + 32))
            {
                // Bounds are applied only when all four stored values pass the checks above. A
                // value of -1 means never saved, Left and Top must exceed -16, and width and
                // height must be over 32 and at most the primary screen size plus 32. Example: on
                // a 1920-pixel-wide screen a stored width of 1950 passes, but 1960 makes all four
                // values be ignored and the current bounds stay.
                Left = Store.MainWindow_Left;
                Top = Store.MainWindow_Top;
                Width = Store.MainWindow_Width;
                Height = Store.MainWindow_Height;
            }

            // Maximizing happens after the normal bounds are set, so those bounds are the ones the
            // window returns to when it is restored.
            if (Store.MainWindow_Maximized)
                WindowState = FormWindowState.Maximized;

            // Only index 0 or 1 can result here; the keyword list is filled right away when the
            // second tab is restored.
            tabControl1.SelectedIndex = (Store.MainWindow_bFilesetTabActive) ? 0 : 1;
            if (tabControl1.SelectedIndex == 1)
                DisplayKeywordsList();

            if (tabControl1.SelectedIndex == 2)
                DisplayTagsList();

            tabControl2.SelectedIndex = (Store.MainWindow_bStatsTabActive) ? 0 : 1;

            // Each panel size is applied only if it was saved, -1 meaning no saved value.
            if (Store.MainWindow_LeftPanelSize != -1)
                panel3.Width = Store.MainWindow_LeftPanelSize;
            
            if (Store.MainWindow_StatsPanelSize != -1)
                panel10.Height = Store.MainWindow_StatsPanelSize;

            if (Store.MainWindow_AgencyChartPanelSize != -1)
                panel12.Height = Store.MainWindow_AgencyChartPanelSize;

            if (Store.MainWindow_BottomPanelSize != -1)
                panel4.Height = Store.MainWindow_BottomPanelSize;

            // Each period label is set on its own, so exactly one of the four is underlined
            // whenever the stored period matches one of them.
            if (Store.Chart_Period == ChartPeriod.Yearly)
                lblGraphYearly.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblGraphYearly.LinkBehavior = LinkBehavior.NeverUnderline;

            if (Store.Chart_Period == ChartPeriod.Monthly)
                lblGraphMonthly.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblGraphMonthly.LinkBehavior = LinkBehavior.NeverUnderline;

            if (Store.Chart_Period == ChartPeriod.Weekly)
                lblGraphWeekly.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblGraphWeekly.LinkBehavior = LinkBehavior.NeverUnderline;

            if (Store.Chart_Period == ChartPeriod.Daily)
                lblGraphDaily.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblGraphDaily.LinkBehavior = LinkBehavior.NeverUnderline;

            // Runs after all four period labels have their final underline state.
            FillTimePeriodCombobox();

            if (Store.Chart_VisualType == CharVisualType.Bar)
                lblBarChart.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblBarChart.LinkBehavior = LinkBehavior.NeverUnderline;

            if (Store.Chart_VisualType == CharVisualType.Line)
                lblLineChart.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblLineChart.LinkBehavior = LinkBehavior.NeverUnderline;

            // The On and Off labels are set as a complementary pair, so exactly one label of each
            // pair ends up underlined.
            if (Store.Chart_bShowNumbers)
                lblSalesNumbersOn.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblSalesNumbersOn.LinkBehavior = LinkBehavior.NeverUnderline;
       
            if (!Store.Chart_bShowNumbers)
                lblSalesNumbersOff.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblSalesNumbersOff.LinkBehavior = LinkBehavior.NeverUnderline;

            if (Store.Chart_bPerAgencyStats == true)
                lblShowAgenciesOn.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblShowAgenciesOn.LinkBehavior = LinkBehavior.NeverUnderline;

            if (Store.Chart_bPerAgencyStats == false)
                lblShowAgenciesOff.LinkBehavior = LinkBehavior.AlwaysUnderline;
            else
                lblShowAgenciesOff.LinkBehavior = LinkBehavior.NeverUnderline;

            // Stored enum values are cast straight to combobox indexes, so the enum order has to
            // match the item order in each combobox.
            cmbAgencyChartType.SelectedIndex = (int)Store.Chart_AgencyCurrent;
            cmbFileSetSortBy.SelectedIndex = (int)Store.FileSet_SortMode;
            // A stored sort mode outside cmbSortBy's item range throws
            // ArgumentOutOfRangeException; it is swallowed so the previous selection is kept and
            // loading continues.
            try
            {
                cmbSortBy.SelectedIndex = (int)Store.SortMode;
            }
            catch (Exception) { }

            cmbChartType.SelectedIndex = (int)Store.Chart_Current;

            // These replace the arrays created by the field initializers and filled in the
            // constructor.
            FileTypeFilter = Store.FileTypeFilter;
            AgencyFilter = Store.AgencyFilter;
            SalesFilter = Store.SalesFilter;

            cbShowUnassigned.Checked = Store.bShowUnassignedFiles;

            // The stored size is matched as text against the combobox items. With no match, the
            // selection and ThumbnailSize keep their current values, which are 96 after the
            // constructor. Example: a stored 128 selects the item "128" only if the list contains
            // it.
            string sThumb = Store.ThumbnailSize.ToString();
            for (int z = 0; z < cbThumbnailSize.Items.Count; z++)
            {
                if (cbThumbnailSize.Items[z].ToString() == sThumb)
                {
                    cbThumbnailSize.SelectedIndex = z;
                    ThumbnailSize = Store.ThumbnailSize;
                    break;
                }
            }

            // Holds the version written by the previous SaveSettings, not the running one.
            LastVersion = Store.LastVersion;
        }

        /// <summary>
        /// Reads the tier from the text between "Account type: " and the next "&lt;br/&gt;". The
        /// extracted line keeps the prefix, the tier names are tested in the listed order, and the
        /// first match wins. Example: "Account type: Pro 1500&lt;br/&gt;" gives the line "Account
        /// type: Pro 1500", which fails the Basic 500 and Pro 1000 tests and returns Pro1500. Null
        /// input, a missing marker or terminator, or an unknown name all fall through to Basic500.
        /// </summary>
        public AccountType GetAccountTypeByLoginResponse(string Response)
        {
            if (Response != null)
            {
                string StartPattern = "Account type: ";
                int index = Response.IndexOf(StartPattern);
                if (index != -1)
                {
                    int EndPos = Response.IndexOf("<br/>", index);
                    if (EndPos != -1)
                    {
                        string AccountTypeLine = Response.Substring(index, EndPos - index);
                        if (AccountTypeLine.IndexOf("Basic 500") != -1)
                            return AccountType.Basic500;
                        else
                        if (AccountTypeLine.IndexOf("Pro 1000") != -1)
                            return AccountType.Pro1000;
                        else
                        if (AccountTypeLine.IndexOf("Pro 1500") != -1)
                            return AccountType.Pro1500;
                        else
                        if (AccountTypeLine.IndexOf("Pro 2000") != -1)
                            return AccountType.Pro2000;
                        else
                        if (AccountTypeLine.IndexOf("Pro 3000") != -1)
                            return AccountType.Pro3000;
                        else
                        if (AccountTypeLine.IndexOf("Unlimited") != -1)
                            return AccountType.Unlimited;
                    }
                }
            }

            return AccountType.Basic500;
        }

        string LastVersion = "";

        /// <summary>
        /// Sets the tier from the response, then lets one hard-coded login override it to Unlimited
        /// and raise the static flag. The account button image is refreshed last so it reflects the
        /// final tier.
        /// </summary>
        public void UpdateAccountTypeByLoginResponse(string Response, string Login)
        {
            accountType = GetAccountTypeByLoginResponse(Response);

            if (Login == "owner.account@mail.example")
            {
                accountType = AccountType.Unlimited;
                FensanixAccount = true;
            }

            btnAccount.Image = GetAccountImage();
        }

        /// <summary>
        /// Maps the tier to its button image; any value not listed, Basic500 included, gets the
        /// Basic 500 image.
        /// </summary>
        public Image GetAccountImage()
        {
            switch (accountType)
            {
                case AccountType.Pro1000:
                    return Resources.AccountPro1000;
                case AccountType.Pro1500:
                    return Resources.AccountPro1500;
                case AccountType.Pro2000:
                    return Resources.AccountPro2000;
                case AccountType.Pro3000:
                    return Resources.AccountPro3000;
                case AccountType.Unlimited:
                    return Resources.AccountUnlimited;
                default:
                    return Resources.AccountBasic500;
            }
        }

        /// <summary>
        /// File limit per tier. Unlimited returns a very large ordinary number rather than a
        /// special value, so callers can compare against it like any other limit.
        /// </summary>
        public int GetAccountFileLimit()
        {
            switch (accountType)
            {
                case AccountType.Pro1000:
                    return 1000;
                case AccountType.Pro1500:
                    return 1500;
                case AccountType.Pro2000:
                    return 2000;
                case AccountType.Pro3000:
                    return 3000;
                case AccountType.Unlimited:
                    return 10000000;
                default:
                    return 500;
            }
        }

        /// <summary>
        /// Duplicate limit per tier. It matches the file limit for the Pro tiers, but Basic500 and
        /// unlisted values allow only 100, and Unlimited uses a number ten times the Unlimited file
        /// limit.
        /// </summary>
        public int GetAccountFileDuplicateLimit()
        {
            switch (accountType)
            {
                case AccountType.Pro1000:
                    return 1000;
                case AccountType.Pro1500:
                    return 1500;
                case AccountType.Pro2000:
                    return 2000;
                case AccountType.Pro3000:
                    return 3000;
                case AccountType.Unlimited:
                    return 100000000;
                default:
                    return 100;
            }
        }

        /// <summary>
        /// Display name per tier, using the same strings that GetAccountTypeByLoginResponse
        /// searches for in the login response.
        /// </summary>
        public string GetAccountName()
        {
            switch (accountType)
            {
                case AccountType.Pro1000:
                    return "Pro 1000";
                case AccountType.Pro1500:
                    return "Pro 1500";
                case AccountType.Pro2000:
                    return "Pro 2000";
                case AccountType.Pro3000:
                    return "Pro 3000";
                case AccountType.Unlimited:
                    return "Unlimited";
                default:
                    return "Basic 500";
            }
        }

        /// <summary>
        /// Open login dialog window and login using credemtials from database
        /// </summary>
        /// <param name="LoginResult"></param>
        /// <param name="bOnStartup"></param>
        public void ShowLoginForm(AutoLoginResult LoginResult, bool bOnStartup)
        {
            // The dialog is prefilled with the credentials stored in the database, and the
            // previous auto-login result decides which error state it opens with.
            string Login;
            string Password;
            logic.DB.GetBackendLoginPassword(out Login, out Password);
            LoginForm dlg = new LoginForm();
            dlg.SetLogic(logic);
            dlg.SetLoginPassword(Login, Password);
            if (LoginResult == AutoLoginResult.InvalidLoginPassword)
                dlg.InvalidLoginPassword();
            else if (LoginResult == AutoLoginResult.ServerIsNotResponding)
                dlg.ServerNotResponding();
            // Modal, so the code below runs only after the dialog closes.
            dlg.ShowDialog();


            if (dlg.LoginResult == AutoLoginResult.LoggedIn)
            {
                // Site info is parsed before the account type, and both read the raw response kept
                // by the dialog.
                ParseSiteBoundInfo(dlg.Response);
                // The tier override compares against the login read from the database before the
                // dialog opened.
                UpdateAccountTypeByLoginResponse(dlg.Response, Login);
                LoginSucceeded();
            }
            else
            {
                // Outside startup a failed login leaves the form open. At startup the shared
                // thumbnail cache is disposed before the form closes.
                if (bOnStartup)
                {
                    Database.ThumbMemCache.Dispose();
                    Close();
                }
            }
        }

        private const int ProjectionYears = 5;

        #region Stock Microsite Info

        /// <summary>
        /// Returns the text between StartPattern and the next EndPattern, or "" when either is
        /// missing. The search for the end starts one character after the value begins. Example:
        /// Html "Alpha=xyz&lt;br/&gt;" with "Alpha=" and "&lt;br/&gt;" gives StartPos 6, EndPos 9
        /// and the value "xyz".
        /// </summary>
        protected string ExtractValue(string Html, string StartPattern, string EndPattern)
        {
            int StartPos = Html.IndexOf(StartPattern);
            if (StartPos != -1)
            {
                StartPos += StartPattern.Length;
                int EndPos = Html.IndexOf(EndPattern, StartPos + 1);
                if (EndPos == -1)
                    return "";

                return Html.Substring(StartPos, EndPos - StartPos);
            }

            return "";
        }

        /// <summary>
        /// For each of the first seven agency enum values, looks in the login response for the
        /// agency name followed by "=", up to the next "&lt;br/&gt;". Only non-empty values are
        /// written to Database.SiteBoundInfo, so an agency missing from the response keeps whatever
        /// entry it already had. A null response leaves the table untouched.
        /// </summary>
        public void ParseSiteBoundInfo(string LoginResponse)
        {
            if (LoginResponse == null)
                return;

            for (int z = 0; z < 7; z++)
            {
                Database.AgencyType Agency = (Database.AgencyType)z;
                string Value = ExtractValue(LoginResponse, Agency.ToString() + "=", "<br/>");
                if (Value.Length > 0)
                    Database.SiteBoundInfo[Agency] = Value;
            }
        }


        #endregion
    }
}
