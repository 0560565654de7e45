using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class PreferencesForm : Form
    {
        public Database.AdobeStockCreditType CreditType;
        public Database.ExchangeRate[] CreditRate;
        public bool[] bForceUpdateFiles;
        public bool[] bForceUpdateSales;
        public bool bLoginChanged;

        public void SetShutterstockLoginPassword(string Login, string Password, bool bSiteBound)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetDreamstimeLoginPassword(string Login, string Password, bool bSiteBound)
        {
            throw new NotImplementedException("issue 6");
        }

        public void Set123RFLoginPassword(string Login, string Password, bool bSiteBound)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetDepositphotosLoginPassword(string Login, string Password, bool bSiteBound)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetBigstockLoginPassword(string Login, string Password, bool bSiteBound)
        {
            throw new NotImplementedException("issue 6");
        }

        public void GetShutterstockLoginPassword(out string Login, out string Password)
        {
            throw new NotImplementedException("issue 6");
        }

        public void GetDreamstimeLoginPassword(out string Login, out string Password)
        {
            throw new NotImplementedException("issue 6");
        }

        public void Get123RFLoginPassword(out string Login, out string Password)
        {
            throw new NotImplementedException("issue 6");
        }

        public void GetDepositphotosLoginPassword(out string Login, out string Password)
        {
            throw new NotImplementedException("issue 6");
        }

        public void GetBigstockLoginPassword(out string Login, out string Password)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetIStockUpdateKeywords(bool bUpdate)
        {
            throw new NotImplementedException("issue 6");
        }

        public bool GetIStockUpdateKeywords()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetShutterstockUpdateKeywordDownloads(bool bUpdate)
        {
            throw new NotImplementedException("issue 6");
        }

        public bool GetShutterstockUpdateKeywordDownloads()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetThreadCount(int Count)
        {
            throw new NotImplementedException("issue 6");
        }

        public int GetThreadCount()
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetLoginName(string Login)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetDatabase(Database InDB)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SetDatabaseFolder(string Folder)
        {
            throw new NotImplementedException("issue 6");
        }

        public string GetDatabaseFolder()
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
