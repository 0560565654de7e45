// Stand-in for the charting library (System.Windows.Forms.DataVisualization.Charting), whose Mono
// build is an empty shell: the plain layout that OnPaint draws and HitTest searches.

namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public partial class Chart
    {
        /// <summary>
        /// Draws and hit-tests a plain two-dimensional layout that Arrange works out again from the
        /// current size on every paint and every HitTest call. Titles go on top and the legend on
        /// the right. The rest shows either the first pie series alone or the columns, bars,
        /// stacked columns and lines placed on ChartAreas[0]. Unlike the library, only that first
        /// area and Legends[0] are used, a pie series hides every other series, and 3D styles and
        /// smart labels are not drawn.
        /// </summary>
        static readonly Color[] Palette = {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105),
            Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75),
            Color.FromArgb(0, 92, 219) };

        /// <summary>One point as drawn: its column, bar or marker box, or its pie slice.</summary>
        class Shape
        {
            public Series Series;
            public int Index;
            public Color Color;
            public RectangleF Box;
            public float Start, Sweep;
        }

        struct Tick
        {
            public double Pos;
            public string Text;
            public Color Color;
            public Tick(double pos, string text, Color color) { Pos = pos; Text = text; Color = color; }
        }

        /// <summary>Where each part of the chart lies at the present size.</summary>
        class Geometry
        {
            public List<Shape> Shapes = new List<Shape>();
            public List<KeyValuePair<string, Color>> LegendItems = new List<KeyValuePair<string, Color>>();
            public List<Tick> CategoryTicks, ValueTicks;
            public Rectangle Legend, Plot;
            public int TitleTop, ValueLabelWidth;
            public Series Pie;
            public ChartArea Area;
            public bool bHorizontal;
        }

        /// <summary>
        /// Unlike the library, this gives only DataPoint or whatever a new HitTestResult holds. A
        /// point's label is never reported as DataPointLabel, and axes, legend and titles give no
        /// hit.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            var result = new HitTestResult();
            Geometry l = Arrange();
            for (int i = l.Shapes.Count - 1; i >= 0; i--)
            {
                Shape s = l.Shapes[i];
                if (l.Pie != null ? InSlice(s, x, y) : l.Plot.Contains(x, y) && s.Box.Contains(x, y))
                {
                    result.ChartElementType = ChartElementType.DataPoint;
                    result.Series = s.Series;
                    result.PointIndex = s.Index;
                    break;
                }
            }
            return result;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Invalidate();
        }

        static bool InSlice(Shape s, int x, int y)
        {
            float r = s.Box.Width / 2;
            double dx = x - s.Box.X - r, dy = y - s.Box.Y - r;
            double angle = Math.Atan2(dy, dx) * 180 / Math.PI - s.Start;
            return dx * dx + dy * dy <= r * r && (angle % 360 + 360) % 360 < s.Sweep;
        }

        Geometry Arrange()
        {
            var l = new Geometry();
            Rectangle r = ClientRectangle;
            r.Inflate(-4, -4);
            int lh = Font.Height;
            l.TitleTop = r.Top;
            r.Y += Titles.Count * (lh + 2);
            r.Height -= Titles.Count * (lh + 2);
            foreach (Series s in Series)
            {
                if (s.ChartType == SeriesChartType.Pie)
                {
                    l.Pie = s;
                    break;
                }
            }
            if (l.Pie != null)
            {
                for (int i = 0; i < l.Pie.Points.Count; i++)
                {
                    DataPoint p = l.Pie.Points[i];
                    l.LegendItems.Add(new KeyValuePair<string, Color>(p.LegendText != "" ? p.LegendText : p.AxisLabel, Palette[i % Palette.Length]));
                }
            }
            else
            {
                for (int i = 0; i < Series.Count; i++)
                    l.LegendItems.Add(new KeyValuePair<string, Color>(Series[i].Name, Palette[i % Palette.Length]));
            }
            if (Legends.Count == 0 || !Legends[0].Enabled)
                l.LegendItems.Clear();
            if (l.LegendItems.Count > 0)
            {
                int w = 0;
                foreach (var item in l.LegendItems)
                    w = Math.Max(w, TextRenderer.MeasureText(item.Key, Font).Width);
                w += lh + 8;
                l.Legend = new Rectangle(r.Right - w, r.Top, w, l.LegendItems.Count * (lh + 2));
                r.Width -= w + 8;
            }
            if (l.Pie != null)
                ArrangePie(l, r, lh);
            else if (ChartAreas.Count > 0)
                ArrangeAxes(l, r, lh);
            return l;
        }

        void ArrangePie(Geometry l, Rectangle r, int lh)
        {
            double total = 0;
            int labelWidth = 0;
            foreach (DataPoint p in l.Pie.Points)
            {
                total += Math.Max(p.YValues[0], 0);
                string text = p.LabelText();
                if (text != null && p["PieLabelStyle"] == "Outside")
                    labelWidth = Math.Max(labelWidth, TextRenderer.MeasureText(text, Font).Width + 8);
            }
            int d = Math.Min(r.Width - 2 * labelWidth, r.Height - (labelWidth > 0 ? 2 * lh + 8 : 0));
            if (d < 8 || total <= 0)
                return;
            var box = new RectangleF(r.X + (r.Width - d) / 2f, r.Y + (r.Height - d) / 2f, d, d);
            float start = -90;
            for (int i = 0; i < l.Pie.Points.Count; i++)
            {
                float sweep = (float)(Math.Max(l.Pie.Points[i].YValues[0], 0) / total * 360);
                l.Shapes.Add(new Shape { Series = l.Pie, Index = i, Color = Palette[i % Palette.Length], Box = box, Start = start, Sweep = sweep });
                start += sweep;
            }
        }

        void ArrangeAxes(Geometry l, Rectangle r, int lh)
        {
            ChartArea a = l.Area = ChartAreas[0];
            a.UpdateScale();
            int clusters = 0, stackedSlot = -1;
            foreach (Series s in Series)
            {
                l.bHorizontal |= s.ChartType == SeriesChartType.Bar;
                if (s.ChartType == SeriesChartType.Column || s.ChartType == SeriesChartType.Bar)
                    clusters++;
                else if (s.ChartType == SeriesChartType.StackedColumn && stackedSlot < 0)
                    stackedSlot = clusters++;
            }
            l.CategoryTicks = CategoryTicks(a.AxisX);
            l.ValueTicks = ValueTicks(a.AxisY);
            int cw = 0;
            foreach (Tick t in l.CategoryTicks)
                cw = Math.Max(cw, TextRenderer.MeasureText(t.Text, Font).Width);
            foreach (Tick t in l.ValueTicks)
                l.ValueLabelWidth = Math.Max(l.ValueLabelWidth, TextRenderer.MeasureText(t.Text, Font).Width);
            int titleHeight = a.AxisY.Title != "" ? lh + 2 : 0;
            int left = (l.bHorizontal ? cw : l.ValueLabelWidth + titleHeight) + 6;
            int bottom = lh + 6 + (l.bHorizontal ? titleHeight : 0);
            l.Plot = new Rectangle(r.Left + left, r.Top + lh / 2, r.Width - left - lh, r.Height - lh / 2 - bottom);

            double w = 0.8 / Math.Max(clusters, 1);
            int slot = 0;
            for (int si = 0; si < Series.Count; si++)
            {
                Series s = Series[si];
                double x0 = -0.4 + (s.ChartType == SeriesChartType.StackedColumn ? stackedSlot : slot) * w;
                if (s.ChartType == SeriesChartType.Column || s.ChartType == SeriesChartType.Bar)
                    slot++;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    RectangleF box;
                    if (s.ChartType == SeriesChartType.Line)
                    {
                        PointF c = Map(l, p.Position, p.Top);
                        float m = Math.Max(p.MarkerSize, 5) + 6;
                        box = new RectangleF(c.X - m / 2, c.Y - m / 2, m, m);
                    }
                    else
                    {
                        PointF c1 = Map(l, p.Position + x0, p.Bottom), c2 = Map(l, p.Position + x0 + w, p.Top);
                        box = RectangleF.FromLTRB(Math.Min(c1.X, c2.X), Math.Min(c1.Y, c2.Y), Math.Max(c1.X, c2.X), Math.Max(c1.Y, c2.Y));
                    }
                    l.Shapes.Add(new Shape { Series = s, Index = i, Color = Palette[si % Palette.Length], Box = box });
                }
            }
        }

        /// <summary>Screen point of (x, y); bar charts lay the X axis upwards on the left.</summary>
        static PointF Map(Geometry l, double x, double y)
        {
            Axis ax = l.Area.AxisX, ay = l.Area.AxisY;
            float fx = (float)((x - ax.ScaleMin) / (ax.ScaleMax - ax.ScaleMin));
            float fy = (float)((y - ay.ScaleMin) / (ay.ScaleMax - ay.ScaleMin));
            if (l.bHorizontal)
                return new PointF(l.Plot.Left + fy * l.Plot.Width, l.Plot.Bottom - fx * l.Plot.Height);
            return new PointF(l.Plot.Left + fx * l.Plot.Width, l.Plot.Bottom - fy * l.Plot.Height);
        }

        /// <summary>The custom labels, else the points' axis labels, else the values.</summary>
        List<Tick> CategoryTicks(Axis ax)
        {
            var ticks = new List<Tick>();
            foreach (CustomLabel c in ax.CustomLabels)
                ticks.Add(new Tick((c.FromPosition + c.ToPosition) / 2, c.Text, c.ForeColor));
            foreach (Series s in Series)
            {
                if (ticks.Count > 0)
                    break;
                foreach (DataPoint p in s.Points)
                    if (p.AxisLabel != "")
                        ticks.Add(new Tick(p.Position, p.AxisLabel, ax.LabelStyle.ForeColor));
            }
            if (ticks.Count == 0)
                ticks = ValueTicks(ax);
            ticks.RemoveAll(t => t.Pos < ax.ScaleMin || t.Pos > ax.ScaleMax);
            return ticks;
        }

        static List<Tick> ValueTicks(Axis ax)
        {
            var ticks = new List<Tick>();
            double step = ax.ScaleInterval, first;
            while ((ax.ScaleMax - ax.ScaleMin) / step > 100)
                step *= 2;
            first = Math.Ceiling(ax.ScaleMin / step) * step;
            for (int i = 0; first + i * step <= ax.ScaleMax + step / 1000; i++)
                ticks.Add(new Tick(first + i * step, Math.Round(first + i * step, 9).ToString("#,0.#########"), ax.LabelStyle.ForeColor));
            return ticks;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Geometry l = Arrange();
            int lh = Font.Height;
            for (int i = 0; i < Titles.Count; i++)
                TextRenderer.DrawText(g, Titles[i].Text, Font, new Rectangle(0, l.TitleTop + i * (lh + 2), Width, lh), ForeColor, TextFormatFlags.HorizontalCenter);
            for (int i = 0; i < l.LegendItems.Count; i++)
            {
                int y = l.Legend.Y + i * (lh + 2);
                using (var b = new SolidBrush(l.LegendItems[i].Value))
                    g.FillRectangle(b, l.Legend.X, y + 2, lh - 4, lh - 4);
                TextRenderer.DrawText(g, l.LegendItems[i].Key, Font, new Point(l.Legend.X + lh, y), ForeColor);
            }
            if (l.Area != null)
            {
                if (l.Plot.Width <= 0 || l.Plot.Height <= 0)
                    return;
                PaintAxes(g, l, lh);
                g.SetClip(l.Plot);
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Shape prev = null;
            foreach (Shape s in l.Shapes)
            {
                DataPoint p = s.Series.Points[s.Index];
                using (Brush b = p.BackGradientStyle == GradientStyle.TopBottom && s.Box.Width >= 1 && s.Box.Height >= 1
                    ? new LinearGradientBrush(s.Box, s.Color, Color.White, LinearGradientMode.Vertical) : (Brush)new SolidBrush(s.Color))
                {
                    if (l.Pie != null)
                    {
                        if (s.Sweep > 0)
                        {
                            g.FillPie(b, s.Box.X, s.Box.Y, s.Box.Width, s.Box.Height, s.Start, s.Sweep);
                            g.DrawPie(Pens.White, s.Box.X, s.Box.Y, s.Box.Width, s.Box.Height, s.Start, s.Sweep);
                        }
                    }
                    else if (s.Series.ChartType != SeriesChartType.Line)
                        g.FillRectangle(b, s.Box);
                    else
                    {
                        var c = new PointF(s.Box.X + s.Box.Width / 2, s.Box.Y + s.Box.Height / 2);
                        if (prev != null && prev.Series == s.Series)
                            using (var pen = new Pen(s.Color, s.Series.BorderWidth))
                                g.DrawLine(pen, prev.Box.X + prev.Box.Width / 2, prev.Box.Y + prev.Box.Height / 2, c.X, c.Y);
                        // Any marker style other than None is drawn as a filled circle, so Star10
                        // also gives a circle, unlike the library, which draws a ten-pointed star.
                        if (s.Series.MarkerStyle != MarkerStyle.None)
                            g.FillEllipse(b, c.X - p.MarkerSize / 2f, c.Y - p.MarkerSize / 2f, p.MarkerSize, p.MarkerSize);
                    }
                }
                prev = s;
            }
            g.ResetClip();
            foreach (Shape s in l.Shapes)
            {
                DataPoint p = s.Series.Points[s.Index];
                string text = p.LabelText();
                if (string.IsNullOrEmpty(text) || (l.Pie != null && s.Sweep <= 0))
                    continue;
                Size size = TextRenderer.MeasureText(text, Font);
                float cx = s.Box.X + s.Box.Width / 2, cy = s.Box.Y + s.Box.Height / 2;
                if (l.Pie != null)
                {
                    double angle = (s.Start + s.Sweep / 2) * Math.PI / 180;
                    // Only the value Outside moves a pie label out of the slice. Any other value,
                    // Disabled included, draws it inside at 0.6 of the radius, unlike the library,
                    // where Disabled hides it.
                    bool bOutside = p["PieLabelStyle"] == "Outside";
                    float r = s.Box.Width / 2 * (bOutside ? 1f : 0.6f);
                    cx += (float)Math.Cos(angle) * (r + (bOutside ? size.Width / 2 + 4 : 0));
                    cy += (float)Math.Sin(angle) * (r + (bOutside ? size.Height / 2 + 2 : 0));
                }
                else if (l.bHorizontal)
                    cx = s.Box.Right + size.Width / 2 + 2;
                else if (s.Series.ChartType != SeriesChartType.StackedColumn)
                    cy = s.Box.Top - size.Height / 2 - 1;
                TextRenderer.DrawText(g, text, Font, new Point((int)(cx - size.Width / 2), (int)(cy - size.Height / 2)), ForeColor);
            }
        }

        void PaintAxes(Graphics g, Geometry l, int lh)
        {
            Axis ax = l.Area.AxisX, ay = l.Area.AxisY;
            PaintTicks(g, l, l.ValueTicks, ay, true);
            PaintTicks(g, l, l.CategoryTicks, ax, false);
            PointF origin = Map(l, ax.ScaleMin, ay.ScaleMin);
            using (var pen = new Pen(ax.LineColor) { DashStyle = ax.LineDashStyle == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid })
                g.DrawLine(pen, origin, Map(l, ax.ScaleMax, ay.ScaleMin));
            using (var pen = new Pen(ay.LineColor) { DashStyle = ay.LineDashStyle == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid })
                g.DrawLine(pen, origin, Map(l, ax.ScaleMin, ay.ScaleMax));
            if (ay.Title == "")
                return;
            using (var format = new StringFormat { Alignment = StringAlignment.Center })
            using (var brush = new SolidBrush(ForeColor))
            {
                if (l.bHorizontal)
                    g.DrawString(ay.Title, Font, brush, l.Plot.Left + l.Plot.Width / 2, l.Plot.Bottom + lh + 6, format);
                else
                {
                    g.TranslateTransform(l.Plot.Left - l.ValueLabelWidth - 8 - lh, l.Plot.Top + l.Plot.Height / 2);
                    g.RotateTransform(-90);
                    g.DrawString(ay.Title, Font, brush, 0, 0, format);
                    g.ResetTransform();
                }
            }
        }

        /// <summary>Grid lines, tick marks and labels of one axis; a label that would overlap the one before is left out.</summary>
        void PaintTicks(Graphics g, Geometry l, List<Tick> ticks, Axis axis, bool bValueAxis)
        {
            Axis ax = l.Area.AxisX, ay = l.Area.AxisY;
            bool bLeft = bValueAxis != l.bHorizontal;
            Rectangle last = Rectangle.Empty;
            foreach (Tick t in ticks)
            {
                PointF from = bValueAxis ? Map(l, ax.ScaleMin, t.Pos) : Map(l, t.Pos, ay.ScaleMin);
                if (axis.MajorGrid.Enabled)
                    g.DrawLine(Pens.LightGray, from, bValueAxis ? Map(l, ax.ScaleMax, t.Pos) : Map(l, t.Pos, ay.ScaleMax));
                if (axis.MajorTickMark.Enabled)
                    g.DrawLine(Pens.Gray, from, bLeft ? new PointF(from.X - 4, from.Y) : new PointF(from.X, from.Y + 4));
                Size size = TextRenderer.MeasureText(t.Text, Font);
                Rectangle r = bLeft ? new Rectangle((int)from.X - 5 - size.Width, (int)from.Y - size.Height / 2, size.Width, size.Height)
                    : new Rectangle((int)from.X - size.Width / 2, (int)from.Y + 5, size.Width, size.Height);
                if (r.IntersectsWith(last))
                    continue;
                TextRenderer.DrawText(g, t.Text, Font, r.Location, t.Color);
                last = r;
            }
        }
    }
}
