using System;
using System.IO;
using System.Net;
using System.Text;

namespace CyteVia
{
    /// <summary>
    /// What every logic class shares: the database, the HTTP helpers and the log.
    /// </summary>
    public partial class LogicBase
    {
        public Database DB;

        /// <summary>
        /// Posts the account login to the account server. LoggedIn needs status OK and a "Welcome
        /// back" answer; any other answer is InvalidLoginPassword, no answer ServerIsNotResponding.
        /// Response holds the answer, or null when there was none.
        /// </summary>
        public static AutoLoginResult PostAccountLogin(string Login, string Password, Database DB, out string Response)
        {
            Response = null;
            try
            {
                ASCIIEncoding encoding = new ASCIIEncoding();
                string Parameters = "login=" + EscapeUrlString(Login);
                Parameters += "&pass=" + EscapeUrlString(Password);
                Parameters += "&version=" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                byte[] data = encoding.GetBytes(Parameters);
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create("https://www.vendor.example/login.php");

                if (DB != null && DB.ProxyAddress != null && DB.ProxyAddress.Length > 0)
                {
                    httpRequest.Proxy = new WebProxy(DB.ProxyAddress, DB.ProxyPort);
                }

                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                httpRequest.ContentLength = data.Length;

                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                using (HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse())
                {
                    if (httpResponse.StatusCode != HttpStatusCode.OK)
                    {
                        return AutoLoginResult.ServerIsNotResponding;
                    }

                    using (StreamReader answerReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        Response = answerReader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                return AutoLoginResult.ServerIsNotResponding;
            }

            if (Response.IndexOf("Welcome back") != -1)
                return AutoLoginResult.LoggedIn;

            return AutoLoginResult.InvalidLoginPassword;
        }

        public static string EscapeUrlString(string Text)
        {
            return Uri.EscapeDataString(Text ?? "");
        }
    }
}
