using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class AddFileSetForm : Form
    {
        public bool[] FileTypeFilter;
        public bool[] AgencyFilter;
        public int[] SalesFilter;
        public long LastRequestThumbnailId;
        public bool bIgnoreRefreshFileList;

        public void Initialize(Logic InLogic, Analytics InAnalytics, int ThumbnailSize, int AccountFileLimit, PortfolioSortMode SortMode)
        {
            throw new NotImplementedException("issue 6");
        }

        public void ApplyFilters(string SearchText, bool bFilterByMonth, int MonthFilterIndex)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetMonthlyRevenue(float Revenue)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SelectFiles(int[] Files)
        {
            throw new NotImplementedException("issue 6");
        }

        public void RefreshFileList()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetFilesetFiles(int[] FilesIds, int FileSetIndex)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SwitchCreateToUpdateButton()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetName(string Name)
        {
            throw new NotImplementedException("issue 6");
        }

        public string GetName()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetKeywords(string Keywords)
        {
            throw new NotImplementedException("issue 6");
        }

        public string GetKeywords()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetOverrideBudgeting(bool bOverride)
        {
            throw new NotImplementedException("issue 6");
        }

        public bool OverrideBudgeting()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetBudget(float Budget)
        {
            throw new NotImplementedException("issue 6");
        }

        public float GetBudget()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetHoursSpent(float HoursSpent)
        {
            throw new NotImplementedException("issue 6");
        }

        public float GetHoursSpent()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetEstimateRevenue(bool bEstimate)
        {
            throw new NotImplementedException("issue 6");
        }

        public bool GetEstimateRevenue()
        {
            throw new NotImplementedException("issue 6");
        }

        public float GetRevenueEstimate()
        {
            throw new NotImplementedException("issue 6");
        }

        public float GetRevenueDecreaseEstimate()
        {
            throw new NotImplementedException("issue 6");
        }

        public int[] GetSelectedFiles()
        {
            throw new NotImplementedException("issue 6");
        }

        public bool IsAddAction()
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
