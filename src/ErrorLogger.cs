using System;

namespace CyteVia
{
    public class ErrorLogger : IErrorLogger
    {
        public void AddLog(string LogMessage)
        {
            throw new NotImplementedException("issue 8");
        }

        public void AddErrorMessage(Database.AgencyType Agency, string Message)
        {
            throw new NotImplementedException("issue 8");
        }

        public string GetAllMessages()
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
