/*
 * Names the four outcomes an automatic login attempt can report.
 */
namespace CyteVia
{
    public enum AutoLoginResult
    {
        NoLoginInfo,
        LoggedIn,
        InvalidLoginPassword,
        ServerIsNotResponding
    }
}
