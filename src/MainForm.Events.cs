/*
 * Event handlers of the main window, covering several areas: link labels that choose chart options
 * and period granularity, hover highlighting on the chart, owner-drawn portfolio items and file
 * tooltips, thumbnail repaint callbacks, background workers for statistics and account checks, and
 * portfolio editing commands. Most UI changes end in a call to UpdateStats. Selection changes
 * instead start timerUpdateStats, whose tick stops the timer and then refreshes lists and
 * statistics once. Statistics are computed in workerGraphUpdate off the UI thread and applied in
 * its completion handler. The account type is rechecked by accountUpdateDetectorWorker at most
 * once per 30 seconds; upgrades and downgrades both refresh the tabs, the portfolio list and the
 * statistics.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.IO;
using CefSharp;
using CefSharp.WinForms;

namespace CyteVia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Underlining marks which option of a pair is active. Each handler sets one link to
        /// AlwaysUnderline and its partner to NeverUnderline, then calls UpdateStats so the
        /// statistics follow the new choice.
        /// </summary>
        private void lblShowAgenciesOn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lblShowAgenciesOn.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblShowAgenciesOff.LinkBehavior = LinkBehavior.NeverUnderline;

            UpdateStats();
        }

        private void lblShowAgenciesOff_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lblShowAgenciesOn.LinkBehavior = LinkBehavior.NeverUnderline;
            lblShowAgenciesOff.LinkBehavior = LinkBehavior.AlwaysUnderline;

            UpdateStats();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Uses the same paired-underline scheme, here to choose between the line and bar chart
        /// styles.
        /// </summary>
        private void lblLineChart_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lblLineChart.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblBarChart.LinkBehavior = LinkBehavior.NeverUnderline;

            UpdateStats();
        }

        private void lblBarChart_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lblLineChart.LinkBehavior = LinkBehavior.NeverUnderline;
            lblBarChart.LinkBehavior = LinkBehavior.AlwaysUnderline;

            UpdateStats();
        }

        /// <summary>
        /// Yearly granularity has no single year or period to step through. So the year combobox
        /// and the previous/next buttons are disabled, and the period combobox is not refilled.
        /// bIgnoreUpdateStats stays true while the controls change and is cleared just before the
        /// single explicit UpdateStats call.
        /// </summary>
        private void lblGraphYearly_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bIgnoreUpdateStats = true;

            lblGraphYearly.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblGraphMonthly.LinkBehavior = LinkBehavior.NeverUnderline;
            lblGraphWeekly.LinkBehavior = LinkBehavior.NeverUnderline;
            lblGraphDaily.LinkBehavior = LinkBehavior.NeverUnderline;

            cbSalesYear.Enabled = false;

            btnPrevPeriod.Enabled = false;
            btnNextPeriod.Enabled = false;

            bIgnoreUpdateStats = false;

            UpdateStats();
        }

        /// <summary>
        /// Monthly, weekly and daily views re-enable the year selector and period stepping. They
        /// refill the time-period combobox for the new granularity before the one UpdateStats call
        /// at the end.
        /// </summary>
        private void lblGraphMonthly_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bIgnoreUpdateStats = true;

            lblGraphYearly.LinkBehavior = LinkBehavior.NeverUnderline;
            lblGraphMonthly.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblGraphWeekly.LinkBehavior = LinkBehavior.NeverUnderline;
            lblGraphDaily.LinkBehavior = LinkBehavior.NeverUnderline;

            cbSalesYear.Enabled = true;

            btnPrevPeriod.Enabled = true;
            btnNextPeriod.Enabled = true;

            // The combobox is refilled while bIgnoreUpdateStats is still true. The flag is cleared
            // only afterwards, so the controls settle first and statistics are computed once.
            FillTimePeriodCombobox();

            bIgnoreUpdateStats = false;

            UpdateStats();
        }

        private void lblGraphWeekly_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bIgnoreUpdateStats = true;

            lblGraphYearly.LinkBehavior = LinkBehavior.NeverUnderline;
            lblGraphMonthly.LinkBehavior = LinkBehavior.NeverUnderline;
            lblGraphWeekly.LinkBehavior = LinkBehavior.AlwaysUnderline;
            lblGraphDaily.LinkBehavior = LinkBehavior.NeverUnderline;

            cbSalesYear.Enabled = true;

            btnPrevPeriod.Enabled = true;
            btnNextPeriod.Enabled = true;

            FillTimePeriodCombobox();

            bIgnoreUpdateStats = false;

            UpdateStats();
        }

        private void lblGraphDaily_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bIgnoreUpdateStats = true;

            lblGraphYearly.LinkBehavior = LinkBehavior.NeverUnderline;
            lblGraphMonthly.LinkBehavior = LinkBehavior.NeverUnderline;
            lblGraphWeekly.LinkBehavior = LinkBehavior.NeverUnderline;
            lblGraphDaily.LinkBehavior = LinkBehavior.AlwaysUnderline;

            cbSalesYear.Enabled = true;

            btnPrevPeriod.Enabled = true;
            btnNextPeriod.Enabled = true;

            FillTimePeriodCombobox();

            bIgnoreUpdateStats = false;

            UpdateStats();
        }

        /// <summary>
        /// A chart type change can alter the time periods offered, so the period combobox is
        /// refilled under bIgnoreUpdateStats before the statistics are updated.
        /// </summary>
        private void cmbChartType_SelectedIndexChanged(object sender, EventArgs e)
        {
            bIgnoreUpdateStats = true;
            FillTimePeriodCombobox();
            bIgnoreUpdateStats = false;

            UpdateStats();
        }

        private void lblSortBy_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the hovered chart point in PrimaryChartSelectedPoint. When the pointer moves off a
        /// point, its hover styling is undone; the newly hovered point is then styled.
        /// </summary>
        private void PrimaryChart_MouseMove(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.DataVisualization.Charting.HitTestResult result = PrimaryChart.HitTest(e.X, e.Y);

            System.Windows.Forms.DataVisualization.Charting.DataPoint newPoint = null;

            // Both a point and its label count as hovering that point. Moving from a point onto
            // its own label therefore does not reset its highlight.
            if (result.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint ||
                result.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPointLabel)
            {
                newPoint = result.Series.Points[result.PointIndex];
            }

            // The previous point is restored only when the hovered point has changed.
            // PrimaryChartSelectedPointLabelSwitch records whether hover turned the label on, so
            // labels shown by the whole series are left in place.
            if (PrimaryChartSelectedPoint != null && PrimaryChartSelectedPoint != newPoint)
            {
                PrimaryChartSelectedPoint.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.None;

                if (PrimaryChartSelectedPointLabelSwitch)
                {
                    PrimaryChartSelectedPointLabelSwitch = false;
                    PrimaryChartSelectedPoint.IsValueShownAsLabel = false;
                    PrimaryChartSelectedPoint.Label = "";
                }

                // Only markers enlarged by hover (size 10) are shrunk back to 5.
                if (PrimaryChartSelectedPoint.MarkerSize == 10)
                {
                    PrimaryChartSelectedPoint.MarkerSize = 5;
                }
            }

            // Styling is applied only when the pointer is over the point body. Hovering the label
            // of a different point clears the old highlight without selecting a new point.
            if (result.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint)
            {
                newPoint.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;

                if (!result.Series.IsValueShownAsLabel)
                {
                    newPoint.IsValueShownAsLabel = true;
                    PrimaryChartSelectedPointLabelSwitch = true;
                }

                // The first three series each use their own entry of PrimaryChartLabelFormat. Any
                // further series share PrimaryChartLabelFormatOtherSeries.
                if (result.Series == PrimaryChart.Series[0])
                {
                    newPoint.Label = PrimaryChartLabelFormat[0];
                }
                else if (result.Series == PrimaryChart.Series[1])
                {
                    newPoint.Label = PrimaryChartLabelFormat[1];
                }
                else if (result.Series == PrimaryChart.Series[2])
                {
                    newPoint.Label = PrimaryChartLabelFormat[2];
                }
                else
                {
                    newPoint.Label = PrimaryChartLabelFormatOtherSeries;
                }

                // Only line series get an enlarged marker, which matches the size-10 check used
                // when restoring a point.
                if (result.Series.ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line)
                {
                    newPoint.MarkerSize = 10;
                }

                PrimaryChartSelectedPoint = newPoint;
            }

        }

        private void panel12_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panel7_Paint(object sender, PaintEventArgs e)
        {

        }

        private void cmbAgencyChartType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateStats();
        }

        /// <summary>
        /// Draws the tooltip for a portfolio item. FileToolTip.Tag holds the list item index, and
        /// that item's Tag is the FileUniqueList index. Each file grouped under that entry gets one
        /// row: its thumbnail, with type, agency, status and upload date to the right.
        /// </summary>
        private void FileToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
                if (FileToolTip.Tag == null)
                    return;
                {
                    //draw background
                    using (SolidBrush Back = new SolidBrush(FileToolTip.BackColor))
                        e.Graphics.FillRectangle(Back, e.Bounds);
                    using (Pen Border = new Pen(FileToolTip.ForeColor))
                        e.Graphics.DrawRectangle(Border, e.Bounds);

                    int size = Database.ThumbMemCache.GetThumbnailSize();

                    int itemIndex = (int)FileToolTip.Tag;

                    int file_id = (int)lstPortfolio.Items[itemIndex].Tag;

                    // Rows start 2 pixels inside the border and advance by the thumbnail size plus
                    // 2. FileToolTip_Popup sizes the tooltip using the same spacing.
                    int x = e.Bounds.Left + 2;
                    int y = e.Bounds.Top + 2;

                    for ( int i=0; i < logic.DB.FileUniqueList[file_id].FilesIds.Length; ++i )
                    {
                        int fileIndex = logic.DB.FileUniqueList[file_id].FilesIds[i];

                        long offset;
                        Image image = logic.DB.GetThumbnail(fileIndex, itemIndex, out offset);

                        e.Graphics.DrawImage(image, x, y);

                        string AgencyText =
                            logic.DB.FileInfoArray[fileIndex].Type.ToString() + ": " +
                            logic.DB.FileInfoArray[fileIndex].Agency.ToString() + " - " +
                            logic.DB.FileInfoArray[fileIndex].Status.ToString() +
                            " (" + logic.DB.FileInfoArray[fileIndex].UploadDate.ToString() + ")";

                        // Text begins 2 pixels to the right of the thumbnail, on the same top line
                        // as the image.
                        e.Graphics.DrawString(AgencyText, Control.DefaultFont, Brushes.Black, x + size + 2, y);
                        y = y + size + 2;
                    }
                }
        }

        /// <summary>
        /// Sizes the tooltip before it appears so FileToolTip_Draw has room for every row. For
        /// example, thumbnail size 64 with 3 grouped files gives a height of (64+2)*3+2 = 200
        /// pixels.
        /// </summary>
        private void FileToolTip_Popup(object sender, PopupEventArgs e)
        {
            if (FileToolTip.OwnerDraw && FileToolTip.Tag != null)
            {
                int size = Database.ThumbMemCache.GetThumbnailSize();
                int itemIndex = (int)FileToolTip.Tag;

                int file_id = (int)lstPortfolio.Items[itemIndex].Tag;

                Size ToolTipSize = new Size(0, 0);
                ToolTipSize.Height = (size+2) * logic.DB.FileUniqueList[file_id].FilesIds.Length + 2;

                for (int i = 0; i < logic.DB.FileUniqueList[file_id].FilesIds.Length; i++)
                {
                    int fileIndex = logic.DB.FileUniqueList[file_id].FilesIds[i];
                    string AgencyText = logic.DB.FileInfoArray[fileIndex].Type.ToString() + ": " +
                        logic.DB.FileInfoArray[fileIndex].Agency.ToString() + " - " + logic.DB.FileInfoArray[fileIndex].Status.ToString() +
                        " (" + logic.DB.FileInfoArray[fileIndex].UploadDate.ToString() + ")";

                    Size TextSize = TextRenderer.MeasureText(AgencyText, Control.DefaultFont);

                    // Each row's width is its measured text plus the thumbnail size plus 6 pixels,
                    // and the widest row sets the tooltip width. For example, text 180 pixels wide
                    // with size 64 gives 250.
                    TextSize.Width += size + 6;
                    if (TextSize.Width > ToolTipSize.Width)
                        ToolTipSize.Width = TextSize.Width;
                }

                e.ToolTipSize = ToolTipSize;
            }
        }

        /// <summary>
        /// Maps a revenue figure to a star string and a brush. Thresholds are tested from the
        /// highest down, and the first one exceeded wins. Above 50 the brush is green and the star
        /// count rises with revenue, so 1500 gives "****" and 60 gives "*". Above 20 up to 50 gives
        /// one yellow star, and above 10 up to 20 gives three yellow stars. Above 5 up to 10 keeps
        /// the initial single star, in red. Anything of 5 or less gives three red stars.
        /// </summary>
        public static string GetRevenueStarsString(float Revenue, out SolidBrush StarBrush)
        {
            string Result = "*";

            StarBrush = GreenStarBrush;

            if (Revenue > 5000)
            {
                Result = "******";
            }
            else if (Revenue > 2000)
            {
                Result = "*****";
            }
            else if (Revenue > 1000)
            {
                Result = "****";
            }
            else if (Revenue > 300)
            {
                Result = "***";
            }
            else if (Revenue > 100)
            {
                Result = "**";
            }
            else if (Revenue > 50)
            {
                Result = "*";
            }
            else if (Revenue > 20)
            {
                Result = "*";
                StarBrush = YellowStarBrush;
            }
            else if (Revenue > 10)
            {
                Result = "***";
                StarBrush = YellowStarBrush;
            }
            else if (Revenue > 5)
            {
                StarBrush = RedStarBrush;
            }
            else
            {
                Result = "***";
                StarBrush = RedStarBrush;
            }

            return Result;
        }

        /// <summary>
        /// Draws the stars at the item's top-left corner unless bOverridePosition is set, in which
        /// case X and Y are used.
        /// </summary>
        public static void DrawRevenueStars(DrawListViewItemEventArgs e, float Revenue, bool bOverridePosition = false, int X = 0, int Y = 0)
        {
            SolidBrush StarBrush = GreenStarBrush;

            string Result = GetRevenueStarsString(Revenue, out StarBrush);

            if (false == bOverridePosition)
            {
                e.Graphics.DrawString(Result, StarFont, StarBrush, e.Bounds.X, e.Bounds.Y);
            }
            else
            {
                e.Graphics.DrawString(Result, StarFont, StarBrush, X, Y);
            }
        }

        /// <summary>
        /// Draws one portfolio tile: the thumbnail in the upper area, a loading icon while a
        /// request is pending, a frame when selected, and revenue stars when FensanixAccount is
        /// set.
        /// </summary>
        private void lstPortfolio_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // The thumbnail area is inset by 1 pixel and leaves 20 pixels free at the bottom of
            // the item, where the stars are drawn.
            Rectangle bounds = new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width - 2, e.Bounds.Height - 20);

            long RequestId = -1;
            // RequestId stays -1 when no load was started. Any other id is stored in
            // LastRequestThumbnailId, even when an image was also returned.
            Image image = logic.RetrieveListViewThumbnail(e.ItemIndex, out RequestId);
            if (image != null)
            {
                e.Graphics.DrawImage(image, bounds);
            }
            else if (RequestId != -1)
            {
                // The loading icon fills the full item bounds, not the inset thumbnail area.
                e.Graphics.DrawImage(Properties.Resources.LoadingIcon, e.Bounds);
            }

            if (RequestId != -1)
            {
                LastRequestThumbnailId = RequestId;
            }

            if (e.Item.Selected)
            {
                using (Pen Frame = new Pen(Color.FromArgb(255, 134, 164, 201), 2.0f))
                    e.Graphics.DrawRectangle(Frame, bounds.Left + 1, bounds.Top + 1, bounds.Width - 2, bounds.Height - 2);
            }

            // Items whose index is at or beyond the length of FileArray get no stars.
            if( FensanixAccount && logic.FileArray != null && e.ItemIndex < logic.FileArray.Length )
            {
                float Revenue = logic.DB.FileUniqueList[logic.FileArray[e.ItemIndex].FileUniqueIndex].TotalEstimatedRevenue;

                // When grouped by shot, the stars reflect the whole group. NextFileInGroup chains
                // unique entries together, with 0 ending the chain, and each entry's estimated
                // revenue is added. For example, 40 + 25 + 10 = 75 shows one green star instead of
                // the yellow star that 40 alone would give.
                if( cmbSortBy.SelectedIndex == (int)PortfolioSortMode.SortByGroupByShot )
                {
                    int GroupFileIndex = logic.FileArray[e.ItemIndex].FileUniqueIndex;
                    while (logic.DB.FileUniqueList[GroupFileIndex].NextFileInGroup != 0)
                    {
                        GroupFileIndex = logic.DB.FileUniqueList[GroupFileIndex].NextFileInGroup;
                        Revenue += logic.DB.FileUniqueList[GroupFileIndex].TotalEstimatedRevenue;
                    }
                }

                DrawRevenueStars(e, Revenue);
            }
        }

        private void lstPortfolio_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
        }

        /// <summary>
        /// A selection change only starts timerUpdateStats if the timer is idle. The tick stops the
        /// timer, so a burst of selection changes leads to one refresh.
        /// </summary>
        private void lstPortfolio_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!timerUpdateStats.Enabled)
            {
                timerUpdateStats.Start();
            }
        }

        private void lstPortfolio_MouseHover(object sender, EventArgs e)
        {

        }

        private void lstPortfolio_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
        }

        /// <summary>
        /// Pressing Return applies the typed thumbnail size through the same handler as a combobox
        /// selection, passing a null sender and null args.
        /// </summary>
        private void cbThumbnailSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                cbThumbnailSize_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// The timer stops itself first, so it acts once per start. The portfolio list is refreshed
        /// only while tab index 1 is shown; keywords, composites and statistics are always
        /// refreshed.
        /// </summary>
        private void timerUpdateStats_Tick(object sender, EventArgs e)
        {
            timerUpdateStats.Stop();

            UpdateIStockKeywordsListbox();
            UpdateCompositesList();
            if (tabControl1.SelectedIndex == 1)
            {
                RefreshPortfolioList();
            }

            UpdateStats();
        }

        /// <summary>
        /// Repaints the list item whose thumbnail has loaded, re-invoking itself on the UI thread
        /// when called from another thread. Indices of 1000000000 and above address lstComposites
        /// after that offset is subtracted, so 1000000007 redraws composite item 7. Smaller indices
        /// address lstPortfolio.
        /// </summary>
        private void RefreshImage(System.Drawing.Image image, int ImageIndex)
        {
            if( lstPortfolio.InvokeRequired )
            {
                SetImageCallback callback = new SetImageCallback(RefreshImage);
                lstPortfolio.Parent.Invoke(callback, new object[] { image, ImageIndex });
            }
            else
            {
                if (ImageIndex < 1000000000)
                {
                    // Indices at or beyond the current virtual list size are ignored rather than
                    // passed to RedrawItems.
                    if (ImageIndex < lstPortfolio.VirtualListSize)
                    {
                        lstPortfolio.RedrawItems(ImageIndex, ImageIndex, false);
                    }
                }
                else
                {
                    ImageIndex = ImageIndex - 1000000000;

                    if (ImageIndex < lstComposites.VirtualListSize)
                    {
                        lstComposites.RedrawItems(ImageIndex, ImageIndex, false);
                    }
                }
            }
        }

        /// <summary>
        /// Callback for a finished thumbnail load. Results from requests with ids below
        /// FirstValidThumbnailRequestId are discarded, so only current requests repaint items.
        /// </summary>
        public void OnThumbnailLoadComplete(System.Drawing.Image Image, long Offset, int ItemIndex, long RequestId)
        {
            if (RequestId >= FirstValidThumbnailRequestId)
            {
                RefreshImage(Image, ItemIndex);
            }
        }

        /// <summary>
        /// Releases the shared thumbnail cache once the window has closed.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Database.ThumbMemCache != null)
            {
                Database.ThumbMemCache.Dispose();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It builds a ChartResults with every field reset, passes it to
        /// UpdateStatsWorker, and publishes it only when no cancellation was requested. A cancelled
        /// run leaves e.Result null.
        /// </summary>
        private void workerGraphUpdate_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ChartParams Params = (ChartParams)e.Argument;
            ChartResults Results = new ChartResults();
            Results.Params = Params;
            Results.Sales = null;
            Results.Revenue = null;
            Results.TotalSales = 0;
            Results.TotalRevenue = 0;
            Results.TotalFutureRevenue = 0;
            Results.MaxAge = 0;
            Results.TotalBudget = 0;
            Results.HoursSpent = 0;
            Results.SubsetHourlyRate = 0;
            Results.DownloadCount = 0;
            Results.ViewCount = 0;
            Results.buckets = null;
            Results.RevenuePerAgency = null;
            Results.SalesPerCountry = null;
            Results.LastMonthRevenuePerAgency = null;
            Results.FilesPerAgency = null;
            Results.FilesSoldPerAgency = null;
            Results.DownloadsPerAgency = null;
            Results.MaxAgePerAgency = null;
            Results.bucketsPerSet = null;
            Results.RevenuePerSet = null;
            Results.LastMonthRevenuePerSet = null;
            Results.FilesPerSet = null;
            Results.FilesSoldPerSet = null;
            Results.DownloadsPerSet = null;
            Results.MaxAgePerSet = null;
            Results.MaxAgePerSetPerAgency = null;
            Results.RevenueByFileType = null;
            Results.RevenueByCollection = null;
            Results.SaleBucketsCount = 0;
            Results.TrailSize = 0;
            Results.SalesBuckets = null;
            Results.SalesBuckets2 = null;
            Results.PredictionBuckets = null;
            Results.SalesBucketsPerAgency = null;
            Results.SalesBucketsPerAgency2 = null;
            Results.SalesBucketsPerSaleType = null;
            Results.SalesBucketsPerSet = null;
            Results.SalesBucketsPerSet2 = null;
            Results.PrevSales = null;
            Results.FileCount = null;
            Results.FileCountPerAgency = null;
            Results.FileCountPerSet = null;
            Results.OldestFileDate = DateTime.Now;
            Results.AllKeywordSales = null;
            Results.TotalMegapixels = 0;
            Results.TotalShotSeconds = 0;

            UpdateStatsWorker(Params, ref Results);

            if (!workerGraphUpdate.CancellationPending)
            {
                e.Result = Results;
            }
        }

        /// <summary>
        /// A non-null result is applied through UpdateStatsDone on the UI thread. A null result
        /// starts a fresh UpdateStats unless a statistics fetch is in progress.
        /// </summary>
        private void workerGraphUpdate_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                ChartResults Results = (ChartResults)e.Result;

                UpdateStatsDone(Results.Params, Results);
            }
            else if (!bFetchingStatistics)
            {
                UpdateStats();
            }
        }

        private void btnAccount_Click(object sender, EventArgs e)
        {
            OpeningAccountForm OAccountForm = new OpeningAccountForm();
            OAccountForm.SetLogic(logic);
            OAccountForm.DoOpen();
        }

        /// <summary>
        /// Runs its checks once, because it stops its own timer first. If the command line contains
        /// "update_success", the current assembly version and LastVersion are shown. Next, a
        /// download is offered when the downloader executable is missing or last written before a
        /// fixed cutoff. The handler then calls CheckAccountLimits.
        /// </summary>
        private void timerCheckAccountLimits_Tick(object sender, EventArgs e)
        {

            timerCheckAccountLimits.Stop();

            if (Environment.CommandLine.Contains("update_success"))
            {
                string ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                var dlg = new CyteVia.UpdateResultForm();
                dlg.SetVersion(ver);
                dlg.SetLastVersion(LastVersion);
                dlg.ShowDialog();
            }

            bool bDownloaderOutdated = false;

            try
            {
                // Errors while reading the time are swallowed and leave bDownloaderOutdated false.
                // The File.Exists test below is then made on its own.
                System.DateTime modificationTime = File.GetLastWriteTime("CyteViaDownloader.exe");
                if ((modificationTime.Month < 9 && modificationTime.Year == 2018) || modificationTime.Year < 2018)
                {
                    bDownloaderOutdated = true;
                }
            }
            catch (Exception)
            {

            }

            if (!File.Exists("CyteViaDownloader.exe") || bDownloaderOutdated)
            {
                var dlg = new ComponentMissingForm();
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.Diagnostics.Process.Start("http://www.vendor.example");
                }
            }

            CheckAccountLimits();
        }

        /// <summary>
        /// Settings are saved before the prompt, even if closing is later cancelled. Yes saves the
        /// database and cancels closing if the save reported an error. No closes without saving,
        /// and Cancel keeps the window open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSettings();

            if (logic.DB.IsDatabaseChanged() )
            {
                DialogResult ret = MessageBox.Show("Database was changed. Do you want to save changes before quitting?",
                    "CyteVia", MessageBoxButtons.YesNoCancel);

                if (ret == System.Windows.Forms.DialogResult.Yes)
                {
                    btnSaveDB_Click(sender, e);

                    if (logic.DB.bDatabaseSaveError)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (ret == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It posts the login, password and version as URL-escaped form
        /// fields, through the configured proxy when one is set. When the response is OK and
        /// contains the "Welcome back" marker, the result is the account type read from the
        /// response. Any exception or non-OK status leaves Result null, which the completion
        /// handler treats as no change.
        /// </summary>
        private void accountUpdateDetectorWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                KeyValuePair<string, string> login_password = (KeyValuePair<string, string>)e.Argument;

                ASCIIEncoding encoding = new ASCIIEncoding();
                string Parameters = "login="+LogicBase.EscapeUrlString(login_password.Key);
                Parameters += "&pass=" + LogicBase.EscapeUrlString(login_password.Value);
                Parameters += "&version=" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                // ContentLength is set from these ASCII bytes, which are exactly what is written
                // to the request stream.
                byte[] data = encoding.GetBytes(Parameters);
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create("https://www.vendor.example/login.php");

                if (logic.DB.ProxyAddress != null && logic.DB.ProxyAddress.Length > 0)
                {
                    httpRequest.Proxy = new WebProxy(logic.DB.ProxyAddress, logic.DB.ProxyPort);
                }

                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;

                Stream stream = httpRequest.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();

                if (httpResponse.StatusCode != HttpStatusCode.OK)
                {
                    return;
                }

                Stream answerStream = httpResponse.GetResponseStream();
                StreamReader answerReader = new StreamReader(answerStream);
                string HtmlContent = answerReader.ReadToEnd();

                if (HtmlContent.IndexOf("Welcome back") != -1)
                {
                    e.Result = GetAccountTypeByLoginResponse(HtmlContent);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Restarts the throttle stopwatch and compares account types by their enum order. A higher
        /// type counts as an upgrade. For a lower type, the expired dialog is shown while the old
        /// type is still active, and the new type is applied afterwards. Both branches refresh the
        /// tabs, the list and the statistics. OK on the expired dialog then opens the account form.
        /// </summary>
        private void accountUpdateDetectorWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            AccountUpdateTimeElapsed.Restart();

            AccountType NewType = accountType;

            if (e.Result != null)
            {
                NewType = (AccountType)e.Result;
            }

            if (NewType > accountType)
            {
                accountType = NewType;

                btnAccount.Image = GetAccountImage();

                var dlg = new AccountUpgradeInfoForm();
                dlg.Setup(GetAccountImage());
                dlg.ShowDialog();

                tabControl1_SelectedIndexChanged(null, null);

                RefreshPortfolioList();
                UpdateStats();
            }
            else if (NewType < accountType)
            {
                var dlg = new AccountExpiredInfoForm();
                dlg.Setup(GetAccountImage());
                DialogResult result = dlg.ShowDialog();

                accountType = NewType;
                btnAccount.Image = GetAccountImage();

                tabControl1_SelectedIndexChanged(null, null);

                RefreshPortfolioList();
                UpdateStats();

                if (result == DialogResult.OK)
                {
                    btnAccount_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Skips when a check is already running or when fewer than 30 seconds have passed since
        /// the last completion. An empty stored password falls back to Database.PasswordTemp.
        /// </summary>
        private void StartUpdateDetector()
        {
            if (accountUpdateDetectorWorker.IsBusy)
            {
                return;
            }

            if (AccountUpdateTimeElapsed.ElapsedMilliseconds < (30 * 1000))
            {
                return;
            }

            if (logic != null)
            {
                string login;
                string password;
                logic.DB.GetBackendLoginPassword(out login, out password);

                if (password == null || password.Length == 0)
                {
                    password = Database.PasswordTemp;
                }

                accountUpdateDetectorWorker.RunWorkerAsync(new KeyValuePair<string, string>(login, password));
            }
        }


        /// <summary>
        /// Window activation and the timer both go through StartUpdateDetector, so the same
        /// throttle applies to both.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            StartUpdateDetector();
        }

        private void accountUpdateDetectortimer_Tick(object sender, EventArgs e)
        {
            StartUpdateDetector();
        }

        // Returns true if the Internet connection is available. False otherwise.
        public static bool IsConnectedToInternet()
        {
            MainForm.InternetConnectionState inetState = 0;
            return MainForm.InternetGetConnectedState(ref inetState, 0);
        }

        /// <summary>
        /// Supplies items for the virtual list by refreshing the cached item's tooltip and then
        /// returning that item. An item must always be supplied, so indices outside the cache get a
        /// blank one.
        /// </summary>
        private void lstPortfolio_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (logic.ListItemCache != null && e.ItemIndex < logic.ListItemCache.Length)
            {
                logic.UpdateItemTooltip(e.ItemIndex, false);
                e.Item = logic.ListItemCache[e.ItemIndex];
            }
            else
            {
                e.Item = new ListViewItem();
            }
        }

        private void lstPortfolio_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the modal editor for one file. If the editor split files, the search is rerun and
        /// the list is walked to reselect both the edited file and every split-off file id.
        /// </summary>
        private void EditFile(int FileIndex)
        {
            EditFileForm EditorForm = new EditFileForm();

            EditorForm.Init(logic.DB, FileIndex);

            EditorForm.ShowDialog();

            if (EditorForm.bFilesWereSplit)
            {
                lstPortfolio.SelectedIndices.Clear();

                DoSearch();

                for (int i = 0; i < lstPortfolio.VirtualListSize; i++)
                {
                    int FileId = (int)logic.ListItemCache[i].Tag;

                    if (FileId == FileIndex || EditorForm.SplitFileIndex.Contains(FileId))
                    {
                        lstPortfolio.SelectItem(i);
                    }
                }
            }
        }

        /// <summary>
        /// Edits the item under the pointer. Nothing happens when there is no item there or no
        /// cache.
        /// </summary>
        private void lstPortfolio_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = lstPortfolio.GetItemAt(e.X, e.Y);

            if (item != null && logic.ListItemCache != null)
            {
                int FileId = (int)logic.ListItemCache[item.Index].Tag;

                EditFile(FileId);
            }
        }

        /// <summary>
        /// Autosave is off while the modal editor is open, and only the first selected item is
        /// edited.
        /// </summary>
        public void EditFiles_Click(object sender, System.EventArgs e)
        {
            timerDatabaseAutosave.Enabled = false;

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                int idx = lstPortfolio.SelectedIndices[0];

                int FileId = (int)logic.ListItemCache[idx].Tag;

                EditFile(FileId);
            }
            else
            {
                MessageBox.Show("Please select file to edit", "File edit",
                    MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }

        /// <summary>
        /// For each selected item, finds the first file set containing its unique index. The set
        /// search text is cleared and the set list redisplayed only when that set is not already
        /// listed. After the set is selected, every FileArray position with the same unique index
        /// is selected and scrolled into view.
        /// </summary>
        public void FindFileInSet_Click(object sender, EventArgs e)
        {
            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                // A copy, as choosing the set below changes the selection being walked.
                foreach (int i in lstPortfolio.SelectedIndices.Cast<int>().ToArray())
                {
                    int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;

                    for (int iSet = 0; iSet < logic.DB.FileSets.Length; iSet++)
                    {
                        if (logic.DB.FileSets[iSet].FilesIds != null && 
                            logic.DB.FileSets[iSet].FilesIds.Contains(FileUniqueIndex))
                        {
                            if (!FileSetList.Contains(iSet))
                            {
                                txtSearchFileset.Text = "";
                                DisplayFileSetList();
                            }

                            if (FileSetList.Contains(iSet))
                            {
                                lsbPhotoSet.ClearSelected();
                                lsbPhotoSet.SetSelected(FileSetList.IndexOf(iSet), true);

                                string login;
                                string password;
                                logic.DB.GetBackendLoginPassword(out login, out password);

                                // For one specific login, the sort is switched to filename before
                                // items are reselected.
                                if (login == "owner@mail.example")
                                {
                                    cmbSortBy.SelectedIndex = (int)PortfolioSortMode.SortByFilename;
                                }

                                if (logic.FileArray != null)
                                {
                                    for (int j = 0; j < logic.FileArray.Length; j++)
                                    {
                                        if (logic.FileArray[j].FileUniqueIndex == FileUniqueIndex)
                                        {
                                            lstPortfolio.SelectItem(j);
                                            lstPortfolio.Items[j].EnsureVisible();
                                        }
                                    }
                                }
                            }

                            // Stops at the first set containing the file.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns before autosave is touched when no file info is loaded.
        /// </summary>
        public void RedownloadMeta_Click(object sender, EventArgs e)
        {
            if (logic.DB.FileInfoArray == null)
            {
                return;
            }

            timerDatabaseAutosave.Enabled = false;

            if (lstPortfolio.SelectedIndices.Count > 0)
            {
                if (System.Windows.Forms.MessageBox.Show("Do you really want to erase metadata for " + lstPortfolio.SelectedIndices.Count.ToString() + " file(s) to be downloaded again during next Fetch Stats?", "Redownload Meta", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Each selected item maps to a unique entry whose FilesIds list every grouped
                    // file. Title, description and keywords are cleared for each of those files.
                    foreach (int i in lstPortfolio.SelectedIndices)
                    {
                        int FileUniqueIndex = (int)logic.ListItemCache[i].Tag;

                        if (logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length != 0)
                        {
                            for (int j = 0; j < logic.DB.FileUniqueList[FileUniqueIndex].FilesIds.Length; j++)
                            {
                                int FileIndex = logic.DB.FileUniqueList[FileUniqueIndex].FilesIds[j];

                                logic.DB.FileInfoArray[FileIndex].Title = "";
                                logic.DB.FileInfoArray[FileIndex].Description = "";

                                logic.DB.ClearFileKeywords(FileIndex);
                            }
                        }
                    }
                    // The change flag is set once, after all confirmed clearing is done.
                    logic.DB.SetChangedFlag();
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select files to redownload meta for", "Redownload Meta",
                    System.Windows.Forms.MessageBoxButtons.OK);
            }

            timerDatabaseAutosave.Enabled = true;
        }
    }
}
