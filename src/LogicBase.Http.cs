/*
 * Gives the agency logic its HTTP access. DownloadBytes makes a GET or form POST, optionally using
 * the database's shared cookies and proxy, retries failures that brought no response, and hands
 * back the raw body. DownloadFile decodes that body as UTF-8, and ExtractValue cuts single values
 * out of the returned HTML by start and end markers. Final failures go to AddErrorMessage, which
 * tags them with Agency.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace CyteVia
{
    /// <summary>
    /// The HTTP helpers the agency logic reads the agency sites with.
    /// </summary>
    public partial class LogicBase
    {
        /// <summary>
        /// Optional: when null, AddLog and AddErrorMessage silently drop their messages.
        /// </summary>
        internal ErrorLogger ErrorLog;
        /// <summary>
        /// Passed with every error message so the log shows which agency it came from.
        /// </summary>
        protected Database.AgencyType Agency;

        protected void AddLog(string Message)
        {
            if (ErrorLog != null)
                ErrorLog.AddLog(Message);
        }

        protected void AddErrorMessage(string Message)
        {
            if (ErrorLog != null)
                ErrorLog.AddErrorMessage(Agency, Message);
        }

        /// <summary>
        /// GET, or POST when PostData is given. Returns the page, also the page of an error status
        /// (the site's own refusal), or "" when no site answered after Retries more attempts.
        /// </summary>
        protected string DownloadFile(string Url, bool bUseCookies, bool bUseProxy, int TimeoutMs, int Retries, bool bLogErrors, string PostData)
        {
            byte[] Data = DownloadBytes(Url, bUseCookies, bUseProxy, TimeoutMs, Retries, bLogErrors, PostData);
            return Data == null ? "" : Encoding.UTF8.GetString(Data);
        }

        protected byte[] DownloadBytes(string Url, bool bUseCookies, bool bUseProxy, int TimeoutMs, int Retries, bool bLogErrors, string PostData)
        {
            // The loop header has no exit. Each pass either returns a body or returns null once
            // Attempt reaches Retries, so Retries 2 allows up to three requests with two 500 ms
            // pauses between them.
            for (int Attempt = 0; ; Attempt++)
            {
                try
                {
                    HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Url);
                    Request.Timeout = TimeoutMs;
                    if (bUseCookies)
                        Request.CookieContainer = DB.Cookies;
                    // The proxy is used only when an address is configured; an empty or null
                    // address means a direct connection.
                    if (bUseProxy && DB.ProxyAddress != null && DB.ProxyAddress.Length > 0)
                        Request.Proxy = new WebProxy(DB.ProxyAddress, DB.ProxyPort);
                    if (PostData != null)
                    {
                        byte[] PostBytes = Encoding.ASCII.GetBytes(PostData);
                        Request.Method = "POST";
                        Request.ContentType = "application/x-www-form-urlencoded";
                        Request.ContentLength = PostBytes.Length;
                        using (Stream PostStream = Request.GetRequestStream())
                            PostStream.Write(PostBytes, 0, PostBytes.Length);
                    }
                    using (HttpWebResponse Response = (HttpWebResponse)Request.GetResponse())
                        return ReadAll(Response);
                }
                catch (WebException e) when (e.Response != null)
                {
                    // A WebException that carries a response, such as a 404 or 500 status, returns
                    // that page's body at once, without retrying.
                    using (HttpWebResponse Response = (HttpWebResponse)e.Response)
                        return ReadAll(Response);
                }
                catch (Exception e)
                {
                    // Only failures without any response, such as timeouts or name lookup errors,
                    // reach here and are retried.
                    if (Attempt >= Retries)
                    {
                        if (bLogErrors)
                            AddErrorMessage("Failed to load " + Url + ": " + e.Message);
                        return null;
                    }
                    Thread.Sleep(500);
                }
            }
        }

        private static byte[] ReadAll(HttpWebResponse Response)
        {
            using (MemoryStream Data = new MemoryStream())
            {
                Response.GetResponseStream().CopyTo(Data);
                return Data.ToArray();
            }
        }

        /// <summary>
        /// The text between the first Start at or after StartIndex and the next End; "" when either is missing.
        /// </summary>
        protected string ExtractValue(string Html, string Start, string End, int StartIndex, bool bHtmlDecode)
        {
            // StartIndex must lie within Html, or IndexOf throws. Example: Html "<b>7</b>", Start
            // "<b>", End "</b>", StartIndex 0 gives StartPos 3 after skipping the marker, EndPos
            // 4, and returns "7".
            int StartPos = Html.IndexOf(Start, StartIndex, StringComparison.Ordinal);
            if (StartPos == -1)
                return "";
            StartPos += Start.Length;
            // The search for End begins after the Start marker, so when both markers are the same
            // text, such as a quote, the match is the next occurrence and not the start marker
            // itself.
            int EndPos = Html.IndexOf(End, StartPos, StringComparison.Ordinal);
            if (EndPos == -1)
                return "";
            string Value = Html.Substring(StartPos, EndPos - StartPos);
            return bHtmlDecode ? WebUtility.HtmlDecode(Value) : Value;
        }
    }
}
