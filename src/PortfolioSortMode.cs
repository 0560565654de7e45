/*
 * Declares the sales filter periods and the modes by which a portfolio view can be sorted. Both
 * enums use implicit values counted from zero in declaration order, so reordering members changes
 * the number behind each existing name.
 */
namespace CyteVia
{
    /// <summary>
    /// Count follows the four periods, so its value is 4.
    /// </summary>
    public enum SalesFilterType { Day, Week, Month, Year, Count }
    public enum PortfolioSortMode
    {
        SortByUploadDate,
        SortById,
        SortBySimilarity,
        SortByRevenue,
        SortByRevenueMon,
        SortByDownloads,
        SortByDownloadsMon,
        SortByROI,
        SortByHourlyRateEst,
        SortByRevenueEst,
        SortByDuplicates,
        SortByIStockUpload,
        SortByShuttestockUpload,
        SortByAdobeStockUpload,
        SortByDreamstimeUpload,
        SortBy123RFUpload,
        SortByDepositphotosUpload,
        SortByBigstockUpload,
        SortByDownloadsViews,
        SortByFilename,
        SortByShotNumber,
        SortByGroupByShot,
        SortBySimilarityFilename,
        SortByAdobeStockRelative,
        SortBySubsetHourlyRate,
        SortByKeywordRelevancy
    }
}
