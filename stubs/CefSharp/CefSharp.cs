// Stand-in for the CefSharp browser component (not served here, Windows-only): the namespaces that
// the program imports. The program uses no member of them.
namespace CefSharp
{
    internal static class Cef { }
}

namespace CefSharp.WinForms
{
    internal static class WinFormsStandIn { }
}
