// Stand-in for the charting library (System.Windows.Forms.DataVisualization.Charting), whose Mono
// build is an empty shell: the chart area and its axes.

namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Drawing;

    /// <summary>
    /// Keeps the chart area and its axes, and scales them itself: UpdateScale fits the X axis to
    /// the points' positions and the Y axis to their stacked bottoms and tops, always taking in
    /// zero. Unlike the library, whose Axes also holds the secondary X2 and Y2 axes, Axes here
    /// holds only AxisX and AxisY. Area3DStyle and Position are kept but never read.
    /// </summary>
    public class ChartArea
    {
        public string Name = "";
        public Axis AxisX = new Axis();
        public Axis AxisY = new Axis();
        public Axis[] Axes;
        public ChartArea3DStyle Area3DStyle = new ChartArea3DStyle();
        public ElementPosition Position = new ElementPosition();
        internal Chart Chart;

        public ChartArea() { Axes = new[] { AxisX, AxisY }; }

        public void RecalculateAxesScale()
        {
            UpdateScale();
            if (Chart != null)
                Chart.Invalidate();
        }

        /// <summary>
        /// Scales the axes whose Minimum or Maximum is NaN to the values of the chart's series.
        /// </summary>
        internal void UpdateScale()
        {
            double xMin = double.MaxValue, xMax = double.MinValue, yMin = 0, yMax = 0;
            bool bColumns = false;
            if (Chart != null)
            {
                Chart.Stack();
                foreach (Series s in Chart.Series)
                {
                    if (s.ChartType == SeriesChartType.Pie)
                        continue;
                    bColumns |= s.ChartType != SeriesChartType.Line;
                    foreach (DataPoint p in s.Points)
                    {
                        xMin = Math.Min(xMin, p.Position);
                        xMax = Math.Max(xMax, p.Position);
                        yMin = Math.Min(yMin, Math.Min(p.Bottom, p.Top));
                        yMax = Math.Max(yMax, Math.Max(p.Bottom, p.Top));
                    }
                }
            }
            if (xMin > xMax)
            {
                xMin = 0;
                xMax = 1;
            }
            else if (bColumns || xMin == xMax)
            {
                xMin -= 1;
                xMax += 1;
            }
            AxisX.Scale(xMin, xMax, false);
            AxisY.Scale(yMin, yMax, true);
        }
    }

    public class Axis
    {
        public double Minimum = double.NaN;
        public double Maximum = double.NaN;
        public double Interval;
        public string Title = "";
        public LabelStyle LabelStyle = new LabelStyle();
        public Grid MajorGrid = new Grid();
        public TickMark MajorTickMark = new TickMark();
        public Color LineColor = Color.Black;
        public ChartDashStyle LineDashStyle = ChartDashStyle.Solid;
        public ChartElementCollection<CustomLabel> CustomLabels = new ChartElementCollection<CustomLabel>(null);

        internal double ScaleMin, ScaleMax = 1, ScaleInterval = 1;

        internal void Scale(double min, double max, bool bRound)
        {
            if (!double.IsNaN(Minimum))
                min = Minimum;
            if (!double.IsNaN(Maximum))
                max = Maximum;
            if (max <= min)
                max = min + 1;
            double step = Math.Pow(10, Math.Floor(Math.Log10((max - min) / 5)));
            if ((max - min) / step > 20)
                step *= 5;
            else if ((max - min) / step > 10)
                step *= 2;
            if (bRound && double.IsNaN(Minimum))
                min = Math.Floor(min / step) * step;
            if (bRound && double.IsNaN(Maximum))
                max = Math.Ceiling(max / step) * step;
            ScaleMin = min;
            ScaleMax = max;
            ScaleInterval = Interval > 0 ? Interval : step;
        }
    }

    public class CustomLabel
    {
        public string Text = "";
        public double FromPosition;
        public double ToPosition;
        public Color ForeColor = Color.Black;
        public string ToolTip = "";
    }

    public class LabelStyle
    {
        public Color ForeColor = Color.Black;
    }

    public class Grid
    {
        public bool Enabled = true;
    }

    public class TickMark
    {
        public bool Enabled = true;
    }

    public class ElementPosition
    {
        public float X, Y, Width, Height;
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D;
    }
}
