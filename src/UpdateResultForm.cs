/*
 * Shows a fixed dialog reporting a finished update, rebuilding the label after each setter so the
 * two versions can be set in either order.
 */
using System.Windows.Forms;

namespace CyteVia
{
    /// <summary>
    /// Reports the result of an update: the version now running against the version that ran
    /// last.
    /// </summary>
    public partial class UpdateResultForm : Form
    {
        string Version = "";
        string LastVersion = "";

        public UpdateResultForm()
        {
            // Creates lblInfo, which UpdateText writes, so the setters may only be called after
            // this.
            InitializeComponent();
        }

        public void SetVersion(string Version)
        {
            this.Version = Version;
            UpdateText();
        }

        public void SetLastVersion(string Version)
        {
            LastVersion = Version;
            UpdateText();
        }

        void UpdateText()
        {
            // Last "1.2" and current "1.3" give the "updated from 1.2 to 1.3" text; a null, empty
            // or equal last version gives the plain message.
            if (LastVersion != null && LastVersion.Length > 0 && LastVersion != Version)
            {
                lblInfo.Text = "CyteVia was updated successfully from version " + LastVersion + " to version " + Version + ".";
            }
            else
            {
                lblInfo.Text = "The update has finished. CyteVia version " + Version + " is installed.";
            }
        }
    }
}
