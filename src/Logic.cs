using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyteVia
{
    public class Logic : LogicBase
    {
        /// <summary>
        /// One unique file in the portfolio list, with the value it is sorted by.
        /// </summary>
        public struct FileInfoRef
        {
            public int FileUniqueIndex;
            public float Metric;
            public bool bExclude;
        }

        public ListViewItem[] ListItemCache;
        public FileInfoRef[] FileArray;

        public static string GetRegistryKeyName()
        {
            throw new NotImplementedException("issue 5");
        }

        public static string GetFolderPath()
        {
            throw new NotImplementedException("issue 5");
        }

        public void DisplayPortfolio(int AccountFileLimit, ListView List, PortfolioSortMode SortMode, int ThumbnailSize, int[] FilesetIds, int[] FilterFiles, int MonthFilter, int YearFilter, int[] SearchResultFiles, bool bShowUnassigned, bool[] FileTypeFilter, bool[] AgencyFilter, int[] SalesFilter, string SearchText)
        {
            throw new NotImplementedException("issue 5");
        }

        public void SaveFiles()
        {
            throw new NotImplementedException("issue 5");
        }

        public void RestoreFiles()
        {
            throw new NotImplementedException("issue 5");
        }

        public Image RetrieveListViewThumbnail(int ItemIndex, out long RequestId)
        {
            throw new NotImplementedException("issue 5");
        }

        public void UpdateItemTooltip(int ItemIndex, bool bForce)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
