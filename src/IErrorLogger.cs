/*
 * Declares the logger contract: append log lines, record per-agency errors, return all messages.
 */
using static CyteVia.Database;

namespace CyteVia
{
    interface IErrorLogger
    {
        void AddLog(string LogMessage);
        void AddErrorMessage(Database.AgencyType Agency, string Message);
        string GetAllMessages();
    }
}
