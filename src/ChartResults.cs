/*
 * Defines the value types that describe a chart request and carry its computed results.
 * ChartParams gathers what to plot, the period and year range, and the file, fileset, agency and
 * sales filters, while ChartResults embeds those params next to totals, per-agency and per-set
 * arrays, and sales buckets. Because all of these are structs, assigning one copies its scalar
 * fields, but the arrays inside stay shared between the copies.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;

namespace CyteVia
{
    /// <summary>
    /// Values are implicit, ChartEarnings being 0 and ChartRevenueEstimateHistory 8, so inserting a
    /// member shifts every later number stored as an int.
    /// </summary>
    public enum ChartType
    {
        ChartEarnings,
        ChartEarningsFileCount,
        ChartEarningsSplit,
        ChartDownloads,
        ChartEarningsDynamics,
        ChartDownloadsDynamics,
        ChartRPI,
        ChartRPD,
        ChartRevenueEstimateHistory
    }

    public enum CharVisualType
    {
        Bar,
        Line
    }

    /// <summary>
    /// Yearly is 0 and Daily is 3, the reverse of the int scheme used by SalesDynamicsPeriod, so
    /// the two must not be cast into each other.
    /// </summary>
    public enum ChartPeriod
    {
        Yearly,
        Monthly,
        Weekly,
        Daily
    }

    public enum AgencyChartType
    {
        AgencyChartEarnings,
        AgencyChartEarningsSplit,
        AgencyChartDownloads,
        AgencyChartFileCount,
        AgencyChartEarningsByFileType,
        AgencyChartIStockCountry,
        AgencyChartIStockRegion,
        AgencyChartRPI,
        AgencyChartRPD,
        AgencyChartSTR
    }

    /// <summary>
    /// A default ChartParams has null arrays and zero numbers, so SelectedFileset starts at 0, not
    /// at the -1 that means all filesets.
    /// </summary>
    public struct ChartParams
    {
        public ChartType type;
        public ChartPeriod period;
        public int Year;
        public int YearRange;
        public int Month;
        public CharVisualType visualType;
        public bool bPerAgency;
        public bool bShowSalesNumbers;
        public int SalesDynamicsPeriod; // 0 - day, 1 - week, 2 - Month
        public AgencyChartType agencyChartType;

        /// <summary>
        /// Arrays are references, so a copied ChartParams shares these arrays and editing one
        /// copy's filter also changes the other's.
        /// </summary>
        public int[] FileList;
        public bool bAllFiles;
        public int SelectedFileset; // -1 = All filesets
        public bool bMultipleFilesets;
        public string[] FileSetNames;
        public int[] FileSetIndexes;
        /// <summary>
        /// Jagged array with one inner file list per fileset, each with its own length.
        /// </summary>
        public int[][] FileSetFileList;

        public bool[] AgencyFilter;
        public int[] SalesFilter;

        // If we recalculating keyword sales we don't have to recalculate chart params, since we don't change Version data and viceversa
        public bool bUpdateChartParams; // This means we should update ChartParams/Version Data
        public bool bUpdateKeywordSales;
    }

    public struct KeywordSales
    {
        public int KeywordIndex;
        public float Revenue;
        /// <summary>
        /// Stored as float, so download counts here can hold fractional values.
        /// </summary>
        public float DownloadCount;
    }

    public struct SalesBucketAgency
    {
        public int SalesCount;
        public double Revenue;
    }

    public struct ChartResults
    {
        /// <summary>
        /// Held by value, so the results keep their own copy of the scalar settings, although the
        /// arrays are still shared with the source.
        /// </summary>
        public ChartParams Params;
        public int[] Sales;
        public double[] Revenue;
        public int TotalSales;
        public double TotalRevenue;
        public double TotalFutureRevenue; // Revenue of days form near future for chart sales dynamics
        public int MaxAge;
        public double TotalBudget;
        public double HoursSpent;
        public double SubsetHourlyRate;

        public int ViewCount;
        public int DownloadCount;
        public BucketList buckets;
        public double[] RevenuePerAgency;
        public double[] LastMonthRevenuePerAgency; //DEPRECATED
        public double[] FilesPerAgency;
        public double[] FilesSoldPerAgency;
        public double[] DownloadsPerAgency; //estimated
        public int[] MaxAgePerAgency;
        public BucketList[] bucketsPerSet;
        public double[] RevenuePerSet;
        public double[] LastMonthRevenuePerSet; //DEPRECATED
        public double[] FilesPerSet;
        public double[] FilesSoldPerSet;
        public double[] DownloadsPerSet; //estimated
        public int[] MaxAgePerSet;
        public int[][] MaxAgePerSetPerAgency;

        public double[] RevenueByFileType;
        public double[] RevenueByCollection;

        public int SaleBucketsCount;
        public int TrailSize;
        public double[] SalesBuckets;
        public double[] SalesBuckets2;
        public double[] PredictionBuckets;
        /// <summary>
        /// Each inner array is separate and stays null until assigned, since a default struct holds
        /// only a null outer array.
        /// </summary>
        public double[][] SalesBucketsPerAgency;
        public double[][] SalesBucketsPerAgency2;
        public double[][] SalesBucketsPerSet;
        public double[][] SalesBucketsPerSet2;
        public double[][] SalesBucketsPerSaleType;

        public double[] PrevSales;
        public int[] FileCount;
        public int[][] FileCountPerAgency;
        public int[][] FileCountPerSet;
        public double[] SalesPerCountry;
        public double TotalMegapixels;
        public int TotalShotSeconds;
        public KeywordSales[] AllKeywordSales;
        public DateTime OldestFileDate;
    }

}
