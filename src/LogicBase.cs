using System;

namespace CyteVia
{
    /// <summary>
    /// What every logic class shares: the database, the HTTP helpers and the log.
    /// </summary>
    public partial class LogicBase
    {
        public Database DB;

        public static string EscapeUrlString(string Text)
        {
            throw new NotImplementedException("issue 8");
        }

        protected void AddErrorMessage(string Message)
        {
            throw new NotImplementedException("issue 8");
        }

        protected void AddLog(string Message)
        {
            throw new NotImplementedException("issue 8");
        }

        protected string DownloadFile(string Url, bool bUseCookies, bool bAllowRedirect, int Timeout, int Retries, bool bLogErrors, string PostData)
        {
            throw new NotImplementedException("issue 8");
        }

        protected string ExtractValue(string Html, string StartPattern, string EndPattern, int StartIndex, bool bTrim)
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
