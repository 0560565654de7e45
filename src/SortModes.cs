/*
 * Declares the sort orders for themes, keywords and filesets; each enum numbers its values from
 * zero in declaration order.
 */
namespace CyteVia
{
    public enum ThemeSortMode
    {
        SortName,
        SortCustomOrder,
        SortRevenue
    };

    public enum KeywordSortMode
    {
        SortAlphabetical,
        SortRevenue,
        SortRPI,
        SortFileCount
    };

    public enum FileSetSortMode
    {
        SortName,
        SortCustomOrder,
        SortFileCount,
        SortROI,
        SortRPI,
        SortRevenue,
        SortRevenueEstimate
    };
}
