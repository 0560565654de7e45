/*
 * Persists the main window's layout, chart choices and filters by XML-serialising every public
 * field of this class to Settings.xml under the user's application data. SaveSettings writes the
 * whole object and drops any error. LoadSettings reads into a separate instance and copies its
 * fields back by reflection, so a field absent from the file keeps its initializer value. Fields
 * left at -1 mean no value has been stored.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace CyteVia
{
    /// <summary>
    /// Window, chart and filter settings of the main window, kept in Settings.xml in the CyteVia
    /// folder of the user's application data. Sizes and positions never saved read back as -1.
    /// </summary>
    public class SettingsStorage
    {
        public int MainWindow_Left = -1;
        public int MainWindow_Top = -1;
        public int MainWindow_Width = -1;
        public int MainWindow_Height = -1;
        public bool MainWindow_Maximized;
        public bool MainWindow_bFilesetTabActive = true;
        public bool MainWindow_bStatsTabActive = true;
        public int MainWindow_LeftPanelSize = -1;
        public int MainWindow_StatsPanelSize = -1;
        public int MainWindow_AgencyChartPanelSize = -1;
        public int MainWindow_BottomPanelSize = -1;

        public AgencyChartType Chart_AgencyCurrent;
        public FileSetSortMode FileSet_SortMode;
        public PortfolioSortMode SortMode;
        public ChartType Chart_Current;
        public ChartPeriod Chart_Period;
        public CharVisualType Chart_VisualType;
        public bool Chart_bShowNumbers;
        public bool Chart_bPerAgencyStats;

        /// <summary>
        /// Both filter arrays have seven entries, and LoadSettings rejects a stored array of any
        /// other length.
        /// </summary>
        public bool[] FileTypeFilter = new bool[] { true, true, true, true, true, true, true };
        public bool[] AgencyFilter = new bool[] { true, true, true, true, true, true, true };
        public int[] SalesFilter = new int[4];
        public bool bShowUnassignedFiles;
        public int ThumbnailSize = 96;
        public string LastVersion = "";

        static string GetSettingsFileName()
        {
            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CyteVia"), "Settings.xml");
        }

        public void SaveSettings()
        {
            try
            {
                string FileName = GetSettingsFileName();
                // Creates the CyteVia folder on the first save; an existing folder is left as it
                // is.
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                using (StreamWriter Writer = new StreamWriter(FileName))
                {
                    new XmlSerializer(typeof(SettingsStorage)).Serialize(Writer, this);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// A missing or unreadable file leaves the defaults; an array of another length than the
        /// default keeps the default.
        /// </summary>
        public void LoadSettings()
        {
            SettingsStorage Stored;
            try
            {
                using (StreamReader Reader = new StreamReader(GetSettingsFileName()))
                {
                    Stored = (SettingsStorage)new XmlSerializer(typeof(SettingsStorage)).Deserialize(Reader);
                }
            }
            catch (Exception)
            {
                // Returns before any field is touched, so a file that cannot be read in full
                // changes nothing.
                return;
            }

            // Copies field by field. A null value, such as a missing string, is skipped, and an
            // array whose length differs from the current one keeps the current array. For
            // example, a stored AgencyFilter of 5 flags against the 7-entry default is ignored,
            // while a 7-entry one replaces it.
            foreach (FieldInfo Field in typeof(SettingsStorage).GetFields())
            {
                object Value = Field.GetValue(Stored);
                Array Default = Field.GetValue(this) as Array;
                if (Value == null || (Default != null && ((Array)Value).Length != Default.Length))
                    continue;
                Field.SetValue(this, Value);
            }
        }
    }
}
