using System;
using System.Windows.Forms;

namespace CyteVia
{
    public partial class LoginForm : Form
    {
        public AutoLoginResult LoginResult;
        public string Response;

        public void SetLogic(Logic InLogic)
        {
            throw new NotImplementedException("issue 5");
        }

        public void SetLoginPassword(string Login, string Password)
        {
            throw new NotImplementedException("issue 5");
        }

        public void InvalidLoginPassword()
        {
            throw new NotImplementedException("issue 5");
        }

        public void ServerNotResponding()
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
