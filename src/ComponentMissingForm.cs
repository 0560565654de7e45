using System.Windows.Forms;

namespace CyteVia
{
    public partial class ComponentMissingForm : Form
    {
    }
}
