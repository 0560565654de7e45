using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Shown when the updater CyteViaDownloader.exe is missing or outdated. OK asks for the vendor
    /// site, where the installer can be downloaded.
    /// </summary>
    public partial class ComponentMissingForm : Form
    {
        public ComponentMissingForm()
        {
            InitializeComponent();
        }
    }
}
