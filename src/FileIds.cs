using System.Windows.Forms;

namespace CyteVia
{
    internal class FileIds
    {
        /// <summary>
        /// Static, so shared by all instances; null until assigned.
        /// </summary>
        public static int[] ShutterVideoIds;
        public static int[] Ids;

        /// <summary>
        /// Sets nothing; both arrays live on the type.
        /// </summary>
        public FileIds()
        {
        }
    }
}
