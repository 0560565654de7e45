using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class LoadingForm : Form
    {
        public Logic logic;
        public Analytics analytics;
        public AutoLoginResult LoginResult;
        public string LoginResponse;
        public bool bUpdateInstallation;

        public void DoLoad(bool bPartnerMode)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
