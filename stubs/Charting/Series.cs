// Stand-in for the charting library (System.Windows.Forms.DataVisualization.Charting), whose Mono
// build is an empty shell: series and their data points.

namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Series and points hold only what the painting code reads. A series' ChartArea and Legend
    /// names and its SmartLabelStyle are kept but never read. LabelText replaces only #VAL and
    /// #VAL{format}, unlike the library, whose labels also take keywords such as #VALX, #PERCENT
    /// and #AXISLABEL.
    /// </summary>
    public class Series
    {
        public string Name = "";
        public string ChartArea = "";
        public string Legend = "";
        public SeriesChartType ChartType = SeriesChartType.Column;
        public string Label = "";
        public bool IsValueShownAsLabel;
        public int BorderWidth = 1;
        public MarkerStyle MarkerStyle = MarkerStyle.None;
        public SmartLabelStyle SmartLabelStyle = new SmartLabelStyle();
        public DataPointCollection Points;

        public Series() { Points = new DataPointCollection(this); }
        public Series(string name) : this() { Name = name; }
    }

    public class SmartLabelStyle
    {
        public LabelOutsidePlotAreaStyle AllowOutsidePlotArea = LabelOutsidePlotAreaStyle.Partial;
    }

    public class DataPoint
    {
        public double XValue;
        public double[] YValues = { 0 };
        public string AxisLabel = "";
        public string LegendText = "";
        public GradientStyle BackGradientStyle = GradientStyle.None;
        public int MarkerSize = 5;
        internal Series Series;
        internal double Position, Bottom, Top;
        string label;
        bool? bValueShownAsLabel;
        readonly Dictionary<string, string> customProperties = new Dictionary<string, string>();

        public DataPoint(double xValue, double yValue) { XValue = xValue; YValues = new[] { yValue }; }

        /// <summary>Label format; unset, it is the series' Label.</summary>
        public string Label
        {
            get { return label ?? (Series != null ? Series.Label : ""); }
            set { label = value; }
        }

        /// <summary>Unset, it is the series' IsValueShownAsLabel.</summary>
        public bool IsValueShownAsLabel
        {
            get { return bValueShownAsLabel ?? (Series != null && Series.IsValueShownAsLabel); }
            set { bValueShownAsLabel = value; }
        }

        /// <summary>Custom properties by name, e.g. "PieLabelStyle".</summary>
        public string this[string name]
        {
            get { string v; return customProperties.TryGetValue(name, out v) ? v : ""; }
            set { customProperties[name] = value; }
        }

        /// <summary>
        /// The text shown beside the point: the Label with each #VAL or #VAL{format} replaced by
        /// the Y value, or the plain value when only IsValueShownAsLabel is set; else null.
        /// </summary>
        internal string LabelText()
        {
            string format = Label;
            if (string.IsNullOrEmpty(format))
                return IsValueShownAsLabel ? YValues[0].ToString(CultureInfo.CurrentCulture) : null;
            return Regex.Replace(format, @"#VAL(\{([^}]*)\})?", m =>
            {
                string f = m.Groups[2].Value;
                if (f.StartsWith("D", StringComparison.OrdinalIgnoreCase))
                    return ((long)Math.Round(YValues[0])).ToString(f);
                return YValues[0].ToString(f);
            });
        }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        readonly Series series;

        internal DataPointCollection(Series Series) : base(null) { series = Series; }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        public int AddY(double yValue)
        {
            Add(new DataPoint(0, yValue));
            return Count - 1;
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            item.Series = series;
            base.InsertItem(index, item);
        }
    }
}
