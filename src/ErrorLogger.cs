/*
 * Keeps fetch errors and log lines in two lists, each guarded by its own lock; GetAllMessages
 * joins them into one text, errors first and then log lines, one per line.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CyteVia
{
    /// <summary>
    /// Collects the log lines and the per-agency errors of a fetch; several download threads may
    /// write at once.
    /// </summary>
    public class ErrorLogger : IErrorLogger
    {
        private List<string> Errors = new List<string>();
        private List<string> Log = new List<string>();

        public void AddLog(string LogMessage)
        {
            lock (Log)
                Log.Add(LogMessage);
        }

        public void AddErrorMessage(Database.AgencyType Agency, string Message)
        {
            // The agency's int value indexes AgencyNames, so it must be below that array's length.
            lock (Errors)
                Errors.Add(Database.AgencyNames[(int)Agency] + ": " + Message);
        }

        public string GetAllMessages()
        {
            StringBuilder Text = new StringBuilder();
            // The two locks are taken one after the other, never together, so the result is not
            // one snapshot of both lists.
            lock (Errors)
                foreach (string Line in Errors)
                    Text.AppendLine(Line);
            lock (Log)
                foreach (string Line in Log)
                    Text.AppendLine(Line);
            return Text.ToString();
        }
    }
}
