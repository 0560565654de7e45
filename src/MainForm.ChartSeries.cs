/*
 * Builds the primary sales chart and the per-file statistics that feed it, and also holds a
 * file-set reordering handler and an image download helper. AccumulateStats and
 * AccumulateMultipleFilesetStats walk every stored copy of one unique file and add its sales into
 * bucket lists inside a ChartResults, either combined, per agency or per file set, as the
 * ChartParams ask. UpdateSalesDynamics then clears PrimaryChart through InitPrimaryChart and adds
 * one series per total, agency or file set through AddChartSeries. It plots each bucket up to the
 * last valid one and finishes with AddChartSeriesPointLabels to label the X axis. Series points
 * and axis labels use the same position offset, so both must agree on whether the chart is drawn
 * as lines or columns.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CefSharp;

#pragma warning disable CA1416 // Validate platform compatibility

namespace CyteVia
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        private void buttonDown_Click(object sender, EventArgs e)
        {
            // The button only acts when the selection index is above zero and the button is
            // enabled; with no selection SelectedIndex is -1, so nothing happens.
            int i = lsbPhotoSet.SelectedIndex;
            if (i > 0 && btnDown.Enabled)
            {
                // The flag is raised before the list is rebuilt and reselected and lowered only at
                // the end, so code that checks it can tell these selection changes apart from ones
                // the user makes.
                bIgnorePhotoSetIndexChange = true;
                logic.DB.MoveFileSetDown(i);
                // The list box is refilled from the database, so the moved set appears at its new
                // position before it is reselected.
                DisplayFileSetList();
                // Clearing first leaves exactly one item selected even if the list allows several.
                lsbPhotoSet.SelectedIndices.Clear();
                // The selection follows the moved item one row down unless it was already last.
                // With 5 items, i = 2 selects row 3, while i = 4 stays on row 4.
                if (i < lsbPhotoSet.Items.Count - 1)
                    lsbPhotoSet.SelectedIndex = i + 1;
                else
                    lsbPhotoSet.SelectedIndex = i;
                bIgnorePhotoSetIndexChange = false;
            }
        }

        protected Image DownloadImage(string Url)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
                // HttpWebRequest.Timeout is in milliseconds, so this allows 500 seconds for the
                // response.
                httpWebRequest.Timeout = 500000;
                httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
                // Disposing the response closes it and releases the connection, also when the data
                // is not an image. Without it, repeated downloads can block once the per-host
                // connection limit is used up.
                using (HttpWebResponse httpWebReponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    // The image is decoded from the response stream while the response is still
                    // open, before the using block disposes it.
                    return Image.FromStream(httpWebReponse.GetResponseStream());
                }
            }
            catch(Exception e)
            {
                // Any failure, whether network, HTTP status or data that does not decode as an
                // image, gives null, so callers must check the result.
                return null;
            }
        }

        private int AddChartSeries(ChartParams chartParams, ref Chart chart, string SeriesName, bool Downloads, bool bForceLine = false, bool bOnSeconadryAxis = false)
        {
            // Series.Add appends, so the current count is the index the new series will get and
            // the value this method returns.
            int Count = chart.Series.Count();
            // in case of duplicate use the series name with a number at the end
            String CandidateName = SeriesName;
            // Numbering starts at 2 for the first clash. If "Revenue" exists the new series is
            // "Revenue-2", and if that exists too it becomes "Revenue-3".
            int suffix = 1;
            while(chart.Series.FindByName(CandidateName) != null)
            {
                suffix++;
                CandidateName = SeriesName + "-" + suffix.ToString();
            }

            chart.Series.Add(CandidateName);
            // bForceLine gives line styling even when the chart parameters ask for stacked
            // columns.
            if(chartParams.visualType == CharVisualType.Line || bForceLine)
            {
                chart.Series[Count].ChartType = SeriesChartType.Line;
                chart.Series[Count].BorderWidth = 2;
                chart.Series[Count].MarkerStyle = MarkerStyle.Star10;
            }
            else
                chart.Series[Count].ChartType = SeriesChartType.StackedColumn;
            // no values for agency multiseries
            if(!chartParams.bPerAgency && Count == 0)
            {
                // Only the first series of a combined chart shows value labels, because
                // InitPrimaryChart clears the series and Count is 0 only for the first one added
                // afterwards.
                chart.Series[Count].IsValueShownAsLabel = chartParams.bShowSalesNumbers;
                if(chartParams.bShowSalesNumbers)
                {
                    // "#VAL{N2}" is the chart control's keyword for the point value with two
                    // decimals, so revenue reads like "$12.50". Download counts get an empty label
                    // string.
                    if(Downloads == false)
                        chart.Series[Count].Label = "$#VAL{N2}";
                    else chart.Series[Count].Label = "";
                }
            }

            if(!Downloads)
            {
                // The first three series each store their own format in PrimaryChartLabelFormat;
                // all later series share PrimaryChartLabelFormatOtherSeries, which keeps the value
                // of the last series added.
                if(Count < 3)
                    PrimaryChartLabelFormat[Count] = "$#VAL{N2}";
                else
                    PrimaryChartLabelFormatOtherSeries = "$#VAL{N2}";
            }
            else
            {
                // For downloads the first three series get an empty format, while later ones show
                // the value with one decimal and no dollar sign.
                if(Count < 3)
                    PrimaryChartLabelFormat[Count] = "";
                else
                    PrimaryChartLabelFormatOtherSeries = "#VAL{N1}";
            }
            // Labels that would fall outside the plot area are kept inside it instead of being
            // drawn past the chart edge.
            chart.Series[Count].SmartLabelStyle.AllowOutsidePlotArea = LabelOutsidePlotAreaStyle.No;
            return Count;
        }

        // Always apply Label to the first Series[0] (see above)
        private void AddChartSeriesPointLabels(ChartParams chartParams, ref Chart chart, int SeriesIndex,
            int FirstValidPoint, int SaleBucketsCount, int Month = -1, int Year = -1,
            int YearRange = -1)
        {
            // Old labels are removed first because this method rebuilds the whole X axis on every
            // call.
            chart.ChartAreas[0].AxisX.CustomLabels.Clear();
            // invisible first column for line graph
            double PositionOffset = 0.0;
            // Line charts span 0 to the bucket count. Column charts shift every point right by 1
            // and widen the axis by 2, which leaves an empty slot on each side of the bars. With
            // 12 buckets the columns sit at 1 to 12 on an axis from 0 to 14.
            if (chartParams.visualType == CharVisualType.Line)
            {
                chart.ChartAreas[0].AxisX.Minimum = 0;
                chart.ChartAreas[0].AxisX.Maximum = SaleBucketsCount;
            }
            else
            {
                PositionOffset = 1.0;
                chart.ChartAreas[0].AxisX.Minimum = 0;
                chart.ChartAreas[0].AxisX.Maximum = SaleBucketsCount + 2;
            }

            if (chartParams.period == ChartPeriod.Yearly)
            {
                // Each label covers i - 0.5 to i + 0.5 plus the offset, so it is centred on the
                // point that UpdateSalesDynamics plots at x = i + offset.
                for (int i = 0; i < SaleBucketsCount; i++)
                {
                    CustomLabel l = new CustomLabel();
                    // With a year given, labels are calendar years counted from the oldest upload
                    // year in the database; otherwise they are ordinals of a file's age, "1st
                    // Year", "2nd Year", "3rd Year", then "4th Year" and onward.
                    if (Year != -1)
                        l.Text = (logic.DB.OldestFileUploadDate.Year + i).ToString();
                    else
                    {
                        if (i == 0)
                            l.Text = "1st Year";
                        else if (i == 1)
                            l.Text = "2nd Year";
                        else if (i == 2)
                            l.Text = "3rd Year";
                        else
                            l.Text = (i + 1).ToString() + "th Year";
                    }
                    l.FromPosition = i - 0.5 + PositionOffset;
                    l.ToPosition = i + 0.5 + PositionOffset;
                    chart.ChartAreas[0].AxisX.CustomLabels.Add(l);
                }
            }
            else if (chartParams.period == ChartPeriod.Monthly)
            {
                for (int i = 0; i < SaleBucketsCount; i++)
                {
                    // hide some X labels in this mode (if too many)
                    if (SaleBucketsCount <= 120 || i % 2 != 1)
                    {
                        CustomLabel l = new CustomLabel();
                        if (Year != -1)
                        {
                            // MonthNames is indexed by i modulo 12, so bucket 13 takes the second
                            // month name.
                            l.Text = MonthNames[i % 12];
                            // When YearRange is set and differs from Year, the chart spans several
                            // years and each label also gets its year, Year + i / 12. Bucket 13
                            // therefore shows Year + 1.
                            if (YearRange != -1 && YearRange != Year)
                                l.Text += " " + (Year + i / 12).ToString();
                        }
                        else l.Text = "Mon " + (i + 1).ToString();
                        l.FromPosition = i - 0.5 + PositionOffset;
                        l.ToPosition = i + 0.5 + PositionOffset;
                        chart.ChartAreas[0].AxisX.CustomLabels.Add(l);
                    }
                }
            }
            else if (chartParams.period == ChartPeriod.Weekly)
            {
                for (int i = 0; i < SaleBucketsCount; i++)
                {
                    CustomLabel l = new CustomLabel();
                    l.Text = (i + 1).ToString();
                    l.FromPosition = i - 0.5 + PositionOffset;
                    l.ToPosition = i + 0.5 + PositionOffset;
                    chart.ChartAreas[0].AxisX.CustomLabels.Add(l);
                }
            }
            else if (chartParams.period == ChartPeriod.Daily)
            {
                // determine offset from start of week, this is important when displaying a specific month
                // .Net is 0-6 Sunday-Saturday
                if (Year != -1 && Month != -1)
                {
                    DateTime period = new DateTime(Year, Month, 1);
                    // This shifts DayOfWeek to a Monday-first index: Monday becomes 0 and Sunday,
                    // -1 after the subtraction, is wrapped to 6.
                    int day = (int)period.DayOfWeek - 1;
                    if (day < 0) day = 7 + day;
                    for (int i = 0; i < SaleBucketsCount; i++)
                    {
                        CustomLabel l = new CustomLabel();
                        l.Text = (i + 1).ToString();
                        l.FromPosition = i - 0.5 + PositionOffset;
                        l.ToPosition = i + 0.5 + PositionOffset;
                        // The weekday of bucket i is the first day's index plus i, modulo 7. A
                        // month starting on Wednesday gives day = 2, so bucket 3, the 4th of the
                        // month, yields 5 and is drawn red.
                        int ForeColorCycle = (day + i) % 7;
                        // Indices 5 and 6 are Saturday and Sunday in the Monday-first cycle, so
                        // weekends are drawn red.
                        if (ForeColorCycle >= 5)
                            l.ForeColor = Color.Red;
                        // WeekdaysNames is read with the same Monday-first index, so the tooltip
                        // names the weekday of that day.
                        l.ToolTip = WeekdaysNames[ForeColorCycle];
                        chart.ChartAreas[0].AxisX.CustomLabels.Add(l);
                    }
                }
                else
                {
                    // Without a specific year and month there is no calendar to align with, so
                    // days are only numbered and get no colour or tooltip.
                    for (int i = 0; i < SaleBucketsCount; i++)
                    {
                        CustomLabel l = new CustomLabel();
                        l.Text = (i + 1).ToString();
                        l.FromPosition = i - 0.5 + PositionOffset;
                        l.ToPosition = i + 0.5 + PositionOffset;
                        chart.ChartAreas[0].AxisX.CustomLabels.Add(l);
                    }
                }
            }
        }

        private void UpdateSalesDynamics(ChartParams chartParams, BucketList buckets, BucketList[] bucketsPerSet,
            int MaxAge, int[] MaxAgePerAgency, int[] MaxAgePerSet, int[][] MaxAgePerSetPerAgency, bool Downloads)
        {
            // The chart is reset first, so AddChartSeries starts from index 0 and the first series
            // added is the one that gets value labels.
            InitPrimaryChart(chartParams, Downloads);
            // This offset must match the one AddChartSeriesPointLabels uses, or points and axis
            // labels would sit one slot apart in column charts.
            double PositionOffset = 0.0;
            if (chartParams.visualType != CharVisualType.Line)
                PositionOffset = 1.0;
            // determine oldest file age
            MaxAge = MaxAgePerAgency[0];
            // The MaxAge argument is replaced here: it becomes the largest per-agency age,
            // starting from agency 0, and values equal to Database.FileAgeMax are ignored.
            for (int i = 1; i < Database.AgencyCount; i++)
            {
                if (MaxAgePerAgency[i] != Database.FileAgeMax && MaxAgePerAgency[i] > MaxAge)
                    MaxAge = MaxAgePerAgency[i];
            }
            if (!chartParams.bMultipleFilesets)
            {
                if (!chartParams.bPerAgency)
                {
                    int SeriesIndex = AddChartSeries(chartParams, ref PrimaryChart, GetChartTitle(chartParams.type), Downloads);
                    // Points are plotted only up to the last valid bucket for this age, inclusive,
                    // so a series may end before the X axis does.
                    int LastValidBucketIndex = buckets.GetLastValidBucketIndex(MaxAge);
                    for (int j = 0; j <= LastValidBucketIndex; j++)
                    {
                        if (Downloads)
                            PrimaryChart.Series[SeriesIndex].Points.AddXY(j + PositionOffset, buckets.Buckets[j].SalesCount);
                        else PrimaryChart.Series[SeriesIndex].Points.AddXY(j + PositionOffset, buckets.Buckets[j].Revenue);
                    }
                }
                else
                {
                    for (int i = 0; i < Database.AgencyCount; i++)
                    {
                        int SeriesIndex = AddChartSeries(chartParams, ref PrimaryChart, Database.AgencyNames[i], Downloads);
                        // In per-agency mode each agency's series is cut at that agency's own
                        // maximum age rather than the combined one.
                        int LastValidBucketIndex = buckets.GetLastValidBucketIndex(MaxAgePerAgency[i]);
                        for (int j = 0; j <= LastValidBucketIndex; j++)
                        {
                            if (Downloads)
                                PrimaryChart.Series[SeriesIndex].Points.AddXY(
                                    j + PositionOffset, buckets.Buckets[j].SalesPerAgency[i].SalesCount);
                            else
                                PrimaryChart.Series[SeriesIndex].Points.AddXY(
                                    j + PositionOffset, buckets.Buckets[j].SalesPerAgency[i].Revenue);

                        }
                    }
                }
                // The axis is labelled for the full bucket array, not just the plotted part, so
                // every series shares the same X range.
                AddChartSeriesPointLabels(chartParams, ref PrimaryChart, 0, 0, buckets.Buckets.Length);
            }
            else // copy lists (one per fileset) to PrimaryChart Series
            {
                for (int i = 0; i < chartParams.FileSetNames.Length; i++)
                {
                    // Each file set gets its own maximum age, found the same way as above but over
                    // that set's per-agency values.
                    MaxAge = MaxAgePerSetPerAgency[i][0];
                    for (int j = 1; j < Database.AgencyCount; j++)
                    {
                        if (MaxAgePerSetPerAgency[i][j] != Database.FileAgeMax && MaxAgePerSetPerAgency[i][j] > MaxAge)
                            MaxAge = MaxAgePerSetPerAgency[i][j];
                    }
                    int SeriesIndex = AddChartSeries(chartParams, ref PrimaryChart, chartParams.FileSetNames[i], Downloads);
                    int LastValidBucketIndex = bucketsPerSet[i].GetLastValidBucketIndex(MaxAge);
                    for (int j = 0; j <= LastValidBucketIndex; j++)
                    {
                        if (Downloads)
                            PrimaryChart.Series[SeriesIndex].Points.AddXY(j + PositionOffset, bucketsPerSet[i].Buckets[j].SalesCount);
                        else PrimaryChart.Series[SeriesIndex].Points.AddXY(j + PositionOffset, bucketsPerSet[i].Buckets[j].Revenue);
                    }
                }
                // The axis takes its bucket count from the first file set, so at least one set
                // must exist and the sets are expected to share one bucket length.
                AddChartSeriesPointLabels(chartParams, ref PrimaryChart, 0, 0, bucketsPerSet[0].Buckets.Length);
            }
        }

        private String GetChartTitle(ChartType Type)
        {
            // The returned text is used both as the Y axis title and as the name of the single
            // combined series, so any unlisted type shows as "Unknown".
            switch (Type)
            {
                case ChartType.ChartEarnings: return "Revenue";
                case ChartType.ChartEarningsFileCount: return "Revenue";
                case ChartType.ChartDownloads: return "Downloads";
                case ChartType.ChartEarningsDynamics: return "Revenue Dynamics";
                case ChartType.ChartDownloadsDynamics: return "Downloads Dynamics";
                case ChartType.ChartRPI: return "RPI";
                case ChartType.ChartRPD: return "RPD";
                default: return "Unknown";
            }
        }

        private String GetAgencyChartTitle()
        {
            // The title follows whichever agency chart type GetAgencyChartType reports right now.
            switch (GetAgencyChartType())
            {
                case AgencyChartType.AgencyChartDownloads: return "Downloads";
                case AgencyChartType.AgencyChartEarnings: return "Revenue";
                case AgencyChartType.AgencyChartEarningsSplit: return "Revenue Split";
                case AgencyChartType.AgencyChartIStockCountry: return "Sales by Country";
                case AgencyChartType.AgencyChartIStockRegion: return "Sales by Region";
                case AgencyChartType.AgencyChartFileCount: return "File Count";
                case AgencyChartType.AgencyChartRPD: return "$/Download";
                case AgencyChartType.AgencyChartRPI: return "RPI/Month";
                case AgencyChartType.AgencyChartSTR: return "STR";
                default: return "Unknown";
            }
        }

        private void InitPrimaryChart(ChartParams chartParams, bool Downloads)
        {
            PrimaryChart.Series.Clear();
            PrimaryChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            PrimaryChart.ChartAreas[0].AxisX.MajorTickMark.Enabled = false;
            PrimaryChart.ChartAreas[0].AxisX.LineColor = Color.DarkGray;
            PrimaryChart.ChartAreas[0].AxisX.LabelStyle.ForeColor = Color.DimGray;
            // When the weekly link label is drawn with AlwaysUnderline the X interval is 2,
            // otherwise 1.
            PrimaryChart.ChartAreas[0].AxisX.Interval = lblGraphWeekly.LinkBehavior == LinkBehavior.AlwaysUnderline ? 2 : 1;

            PrimaryChart.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
            PrimaryChart.ChartAreas[0].AxisY.LineColor = Color.Silver;
            PrimaryChart.ChartAreas[0].AxisY.LineDashStyle = ChartDashStyle.Dash;
            PrimaryChart.ChartAreas[0].AxisY.Title = GetChartTitle(chartParams.type);
            PrimaryChart.ChartAreas[0].Position.X = 0;
            // NaN limits let the chart control scale the Y axis automatically from the newly added
            // data instead of keeping the last range.
            PrimaryChart.ChartAreas[0].AxisY.Minimum = double.NaN;
            PrimaryChart.ChartAreas[0].AxisY.Maximum = double.NaN;
        }

        private void AccumulateStats(int UniqueFileId, ChartParams chartParams, bool Downloads, bool RPD, ref ChartResults results)
        {
            // The prediction is added once per unique file, before the loop, so it is neither
            // repeated for each agency copy nor limited by the agency filter.
            if (chartParams.period == ChartPeriod.Yearly)
                analytics.AccumulateYearlyPrediction(UniqueFileId, ref results.PredictionBuckets);
            else if (chartParams.period == ChartPeriod.Monthly)
                analytics.AccumulateMontlyPrediction(UniqueFileId, chartParams.Year, chartParams.YearRange, ref results.PredictionBuckets);
            else if (chartParams.period == ChartPeriod.Weekly)
                analytics.AccumulateWeeklyPrediction(UniqueFileId, chartParams.Year, ref results.PredictionBuckets);
            else if (chartParams.period == ChartPeriod.Daily)
                analytics.AccumulateDailyPrediction(UniqueFileId, chartParams.Year, chartParams.Month, ref results.PredictionBuckets);
            bool bFileCounted = false;
            // Each entry of FilesIds is one stored copy of the same unique file, for example the
            // same image uploaded to different agencies.
            for (int i = 0; i < logic.DB.FileUniqueList[UniqueFileId].FilesIds.Length; i++)
            {
                int FileIndex = logic.DB.FileUniqueList[UniqueFileId].FilesIds[i];
                var file = logic.DB.FileInfoArray[FileIndex];
                // Copies from agencies switched off in AgencyFilter add nothing, not even to the
                // oldest-date tracking.
                if (chartParams.AgencyFilter[(int)file.Agency])
                {
                    int agency = (int)file.Agency;
                    int[] FileCount;
                    // In combined mode only the first copy that passes the agency filter updates
                    // results.FileCount; later copies write into fileCountNull. A file uploaded to
                    // several agencies is therefore counted once. In per-agency mode each copy
                    // counts toward its own agency.
                    if (!chartParams.bPerAgency)
                        FileCount = !bFileCounted ? results.FileCount : fileCountNull;
                    else FileCount = results.FileCountPerAgency[agency];
                    // This is set after the choice above, so only the first copy that passes the
                    // filter can write to results.FileCount.
                    bFileCounted = true;
                    // The oldest date moves back only for upload dates after 1999, so earlier
                    // years in the data cannot become the chart's start.
                    if (results.OldestFileDate.CompareTo(file.UploadDate) > 0 && file.UploadDate.Year > 1999)
                        results.OldestFileDate = file.UploadDate;
                    // create bucket lists for single or composite fileset charts
                    if (!chartParams.bPerAgency)
                    {
                        if (chartParams.period == ChartPeriod.Yearly)
                        {
                            analytics.AccumulateYearlyStats(Downloads, FileIndex,
                                ref results.SalesBuckets, ref FileCount, ref results.SalesBucketsPerSaleType,
                                analytics.DefaultMaxDay);
                            // With RPD a second pass always accumulates downloads into
                            // SalesBuckets2, next to SalesBuckets filled according to Downloads,
                            // so both totals are kept for the same periods.
                            if (RPD)
                                analytics.AccumulateYearlyStats(true, FileIndex, ref results.SalesBuckets2,
                                    ref FileCount, ref results.SalesBucketsPerSaleType,
                                    analytics.DefaultMaxDay);
                        }
                        else if (chartParams.period == ChartPeriod.Monthly)
                        {
                            analytics.AccumulateMontlyStats(Downloads, FileIndex, chartParams.Year, chartParams.YearRange,
                                ref results.SalesBuckets, ref FileCount, ref results.PrevSales,
                                ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay, 1e06);
                            if (RPD)
                                analytics.AccumulateMontlyStats(true, FileIndex, chartParams.Year, chartParams.YearRange, ref results.SalesBuckets2,
                                    ref FileCount, ref results.PrevSales,
                                    ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay, 1e06);
                        }
                        else if (chartParams.period == ChartPeriod.Weekly)
                        {
                            analytics.AccumulateWeeklyStats(Downloads, FileIndex, chartParams.Year, ref results.SalesBuckets,
                                ref FileCount, ref results.PrevSales, ref results.SalesBucketsPerSaleType,
                                analytics.DefaultMaxDay);
                            if (RPD)
                                analytics.AccumulateWeeklyStats(true, FileIndex, chartParams.Year, ref results.SalesBuckets2, ref FileCount,
                                    ref results.PrevSales, ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay);
                        }
                        else if (chartParams.period == ChartPeriod.Daily)
                        {
                            analytics.AccumulateDailyStats(Downloads, FileIndex, chartParams.Year, chartParams.Month, ref results.SalesBuckets,
                                ref FileCount, ref results.PrevSales, ref results.SalesBucketsPerSaleType,
                                analytics.DefaultMaxDay, 1e06);
                            if (RPD)
                                analytics.AccumulateDailyStats(true, FileIndex, chartParams.Year, chartParams.Month,
                                    ref results.SalesBuckets2, ref FileCount,
                                    ref results.PrevSales, ref results.SalesBucketsPerSaleType,
                                    analytics.DefaultMaxDay, 1e06);
                        }
                    }
                    else
                    {
                        // Per-agency accumulation passes this local null, so no previous-sales
                        // values are kept for single agencies; only the combined path feeds
                        // results.PrevSales.
                        double[] PrevSalesNull = null;
                        if (chartParams.period == ChartPeriod.Yearly)
                        {
                            // Each copy adds into the bucket list of its own agency, indexed by
                            // the agency's enum value, the same index used for AgencyFilter.
                            analytics.AccumulateYearlyStats(Downloads, FileIndex, ref results.SalesBucketsPerAgency[agency],
                                ref FileCount, ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay);
                            if (RPD)
                                analytics.AccumulateYearlyStats(true, FileIndex, ref results.SalesBucketsPerAgency2[agency],
                                    ref FileCount, ref results.SalesBucketsPerSaleType,
                                    analytics.DefaultMaxDay);
                        }
                        else if (chartParams.period == ChartPeriod.Monthly)
                        {
                            analytics.AccumulateMontlyStats(Downloads, FileIndex, chartParams.Year, chartParams.YearRange,
                                ref results.SalesBucketsPerAgency[agency], ref FileCount, ref PrevSalesNull,
                                ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay,
                                1e06);
                            if (RPD)
                                analytics.AccumulateMontlyStats(true, FileIndex, chartParams.Year, chartParams.YearRange,
                                    ref results.SalesBucketsPerAgency2[agency], ref FileCount,
                                    ref PrevSalesNull, ref results.SalesBucketsPerSaleType,
                                    analytics.DefaultMaxDay, 1e06);
                        }
                        else if (chartParams.period == ChartPeriod.Weekly)
                        {
                            analytics.AccumulateWeeklyStats(Downloads, FileIndex, chartParams.Year,
                                ref results.SalesBucketsPerAgency[agency], ref FileCount, ref PrevSalesNull,
                                ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay);
                            if (RPD)
                                analytics.AccumulateWeeklyStats(true, FileIndex, chartParams.Year,
                                    ref results.SalesBucketsPerAgency2[agency], ref FileCount, ref PrevSalesNull,
                                    ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay);
                        }
                        else if (chartParams.period == ChartPeriod.Daily)
                        {
                            analytics.AccumulateDailyStats(Downloads, FileIndex, chartParams.Year, chartParams.Month,
                                ref results.SalesBucketsPerAgency[agency], ref FileCount, ref PrevSalesNull,
                                ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay, 1e06);
                            if (RPD)
                                analytics.AccumulateDailyStats(true, FileIndex, chartParams.Year, chartParams.Month,
                                    ref results.SalesBucketsPerAgency2[agency], ref FileCount,
                                    ref PrevSalesNull, ref results.SalesBucketsPerSaleType,
                                    analytics.DefaultMaxDay, 1E+06);
                        }
                    }
                }
            }
        }

        private void AccumulateMultipleFilesetStats(int SetIndex, int UniqueFileId, ChartParams chartParams, bool Downloads, bool RPD, ref ChartResults results)
        {
            // A unique file with no copy list adds nothing to any set.
            if (logic.DB.FileUniqueList[UniqueFileId].FilesIds != null)
            {
                bool bFileCounted = false;
                for (int i = 0; i < logic.DB.FileUniqueList[UniqueFileId].FilesIds.Length; i++)
                {
                    // if we have duplicated files in this set, then include only unique ones
                    int FileIndex = logic.DB.FileUniqueList[UniqueFileId].FilesIds[i];
                    var file = logic.DB.FileInfoArray[FileIndex];
                    if (chartParams.AgencyFilter[(int)file.Agency])
                    {
                        // Here every copy that passes the filter can lower OldestFileDate, with no
                        // check on the upload year.
                        if (results.OldestFileDate.CompareTo(file.UploadDate) > 0)
                            results.OldestFileDate = file.UploadDate;
                        // Per-set accumulation keeps no previous-sales values; the null is passed
                        // for every period.
                        double[] PrevSalesNull = null;
                        // Only the first copy of the unique file that passes the agency filter
                        // updates the set's file count, so a file uploaded to several agencies is
                        // counted once per set.
                        int[] FileCount = !bFileCounted ? results.FileCountPerSet[SetIndex] : fileCountNull;
                        bFileCounted = true;
                        // Sales go into the bucket list of this set only, so one unique file can
                        // appear in several sets when it is accumulated once per set index.
                        if (chartParams.period == ChartPeriod.Yearly)
                        {
                            analytics.AccumulateYearlyStats(Downloads, FileIndex, ref results.SalesBucketsPerSet[SetIndex],
                                ref FileCount, ref results.SalesBucketsPerSaleType,
                                analytics.DefaultMaxDay);
                            // As in AccumulateStats, RPD adds a second pass counting downloads
                            // into the set's second bucket list.
                            if (RPD)
                                analytics.AccumulateYearlyStats(true, FileIndex, ref results.SalesBucketsPerSet2[SetIndex],
                                    ref FileCount, ref results.SalesBucketsPerSaleType,
                                    analytics.DefaultMaxDay);
                        }
                        else if (chartParams.period == ChartPeriod.Monthly)
                        {
                            analytics.AccumulateMontlyStats(Downloads, FileIndex, chartParams.Year, chartParams.YearRange,
                                ref results.SalesBucketsPerSet[SetIndex], ref FileCount, ref PrevSalesNull,
                                ref results.SalesBucketsPerSaleType,
                                analytics.DefaultMaxDay, 1e06);
                            if (RPD)
                                analytics.AccumulateMontlyStats(true, FileIndex, chartParams.Year, chartParams.YearRange,
                                    ref results.SalesBucketsPerSet2[SetIndex], ref FileCount,
                                    ref PrevSalesNull,
                                    ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay, 1e06);
                        }
                        else if (chartParams.period == ChartPeriod.Weekly)
                        {
                            analytics.AccumulateWeeklyStats(Downloads, FileIndex, chartParams.Year,
                                ref results.SalesBucketsPerSet[SetIndex], ref FileCount, ref PrevSalesNull,
                                ref results.SalesBucketsPerSaleType, analytics.DefaultMaxDay);
                            if (RPD)
                                analytics.AccumulateWeeklyStats(true, FileIndex, chartParams.Year,
                                    ref results.SalesBucketsPerSet2[SetIndex], ref FileCount,
                                    ref PrevSalesNull, ref results.SalesBucketsPerSaleType,
                                    analytics.DefaultMaxDay);
                        }
                        else if (chartParams.period == ChartPeriod.Daily)
                        {
                            analytics.AccumulateDailyStats(Downloads, FileIndex, chartParams.Year, chartParams.Month,
                                ref results.SalesBucketsPerSet[SetIndex], ref FileCount, ref PrevSalesNull, ref results.SalesBucketsPerSaleType,
                                analytics.DefaultMaxDay, 1e06);
                            if (RPD)
                                analytics.AccumulateDailyStats(true, FileIndex, chartParams.Year, chartParams.Month,
                                    ref results.SalesBucketsPerSet2[SetIndex], ref FileCount,
                                    ref PrevSalesNull, ref results.SalesBucketsPerSaleType,
                                    analytics.DefaultMaxDay, 1E+06);
                        }
                    }
                }
            }
        }
    }
}
