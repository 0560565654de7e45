/*
 * Exposes WebBrowser's protected Dispose(bool) so other code can call it.
 */
namespace CyteVia
{
    public class WebBrowserD : System.Windows.Forms.WebBrowser
    {
        public void CallDispose(bool disposing)
        {
            this.Dispose(disposing);
        }
    }
}
