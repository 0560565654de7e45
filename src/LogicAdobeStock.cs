namespace CyteVia
{
    /// <summary>
    /// The Adobe Stock (formerly Fotolia) contributor site.
    /// </summary>
    public class LogicAdobeStock : AgencyAPI
    {
        public LogicAdobeStock(Database InDB, ErrorLogger InErrorLogger, ProgressForm InProgressForm) : base(InDB, InErrorLogger, InProgressForm, Database.AgencyType.AdobeStock)
        {
        }
    }
}
