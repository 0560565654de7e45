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
            return Uri.EscapeDataString(Text ?? "");
        }
    }
}
