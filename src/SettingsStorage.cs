using System;

namespace CyteVia
{
    /// <summary>
    /// The main window's settings between runs. Sizes and positions are -1 when unset.
    /// </summary>
    public class SettingsStorage
    {
        public int MainWindow_Left;
        public int MainWindow_Top;
        public int MainWindow_Width;
        public int MainWindow_Height;
        public bool MainWindow_Maximized;
        public bool MainWindow_bFilesetTabActive;
        public bool MainWindow_bStatsTabActive;
        public int MainWindow_LeftPanelSize;
        public int MainWindow_StatsPanelSize;
        public int MainWindow_AgencyChartPanelSize;
        public int MainWindow_BottomPanelSize;
        public AgencyChartType Chart_AgencyCurrent;
        public FileSetSortMode FileSet_SortMode;
        public PortfolioSortMode SortMode;
        public ChartType Chart_Current;
        public ChartPeriod Chart_Period;
        public CharVisualType Chart_VisualType;
        public bool Chart_bShowNumbers;
        public bool Chart_bPerAgencyStats;
        public bool[] FileTypeFilter;
        public bool[] AgencyFilter;
        public int[] SalesFilter;
        public bool bShowUnassignedFiles;
        public int ThumbnailSize;
        public string LastVersion;

        public void SaveSettings()
        {
            throw new NotImplementedException("issue 5");
        }

        public void LoadSettings()
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
