using System;

namespace CyteVia
{
    public class LogicAdobeStock : LogicBase
    {
        public LogicAdobeStock(Database InDB, ErrorLogger InErrorLogger, ProgressForm InProgressForm)
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
