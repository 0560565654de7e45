// Stand-in for the charting library (System.Windows.Forms.DataVisualization.Charting), whose Mono
// build is an empty shell: the Chart control, its collections, legend, title and hit test result.
// It keeps what the program sets and paints it plainly (ChartPaint.cs).

namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    public partial class Chart : Control, ISupportInitialize
    {
        /// <summary>
        /// Keeps the series, areas, legends and titles the program sets on a chart and invalidates
        /// the control whenever one of these collections changes; Stack gives each point its X
        /// place and, for stacked columns, a bottom and top.
        /// </summary>
        public ChartElementCollection<ChartArea> ChartAreas;
        public SeriesCollection Series;
        public ChartElementCollection<Legend> Legends;
        public TitleCollection Titles;

        public Chart()
        {
            ChartAreas = new ChartElementCollection<ChartArea>(() => this);
            Series = new SeriesCollection(this);
            Legends = new ChartElementCollection<Legend>(() => this);
            Titles = new TitleCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Drawing.Color.White;
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Sets each point's place on the X axis and its stacked bottom and top.</summary>
        internal void Stack()
        {
            var positive = new Collections.Generic.Dictionary<double, double>();
            var negative = new Collections.Generic.Dictionary<double, double>();
            foreach (Series s in Series)
            {
                bool bIndexed = true;
                foreach (DataPoint p in s.Points)
                    bIndexed &= p.XValue == 0;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    p.Position = bIndexed ? i + 1 : p.XValue;
                    p.Bottom = 0;
                    p.Top = p.YValues[0];
                    if (s.ChartType == SeriesChartType.StackedColumn)
                    {
                        var sums = p.Top < 0 ? negative : positive;
                        double sum;
                        sums.TryGetValue(p.Position, out sum);
                        p.Bottom = sum;
                        p.Top = sum + p.YValues[0];
                        sums[p.Position] = p.Top;
                    }
                }
            }
        }
    }

    public class ChartElementCollection<T> : Collection<T>
    {
        readonly Func<Chart> owner;

        internal ChartElementCollection(Func<Chart> Owner) { owner = Owner; }

        internal Chart Chart { get { return owner == null ? null : owner(); } }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed(item); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed(item); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed(default(T)); }
        protected override void ClearItems() { base.ClearItems(); Changed(default(T)); }

        void Changed(T item)
        {
            Chart chart = Chart;
            if (chart == null)
                return;
            if (item is ChartArea)
                (item as ChartArea).Chart = chart;
            chart.Invalidate();
        }
    }

    public class SeriesCollection : ChartElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(() => chart) { }

        /// <summary>
        /// Unlike the library, which throws on a second series with the same name, this accepts
        /// duplicates, and FindByName returns the first.
        /// </summary>
        public Series Add(string name)
        {
            var s = new Series(name);
            Add(s);
            return s;
        }

        public Series FindByName(string name)
        {
            foreach (Series s in this)
                if (s.Name == name)
                    return s;
            return null;
        }
    }

    public class TitleCollection : ChartElementCollection<Title>
    {
        internal TitleCollection(Chart chart) : base(() => chart) { }

        public Title Add(string text)
        {
            var t = new Title(text);
            Add(t);
            return t;
        }
    }

    public class Legend
    {
        public string Name = "";
        public bool Enabled = true;
    }

    public class Title
    {
        public string Text = "";

        public Title(string text) { Text = text; }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType = ChartElementType.Nothing;
        public Series Series;
        public int PointIndex = -1;
    }
}
