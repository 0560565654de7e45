/*
 * Starts the program: a second copy quits unless developer mode is set, in which case it runs in
 * partner mode; otherwise it runs the loading form and, unless that form is installing an update,
 * passes its results to the main window and runs it.
 */
using System;
using System.Windows.Forms;


namespace CyteVia
{
    static class Program
    {
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,
ControlAppDomain = true)]
        private static void SetHandler()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Exceptions that reach the application domain unhandled are shown with their full
            // text; showing them does not keep the process alive.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(MyHandler);
        }
        private static void MyHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            MessageBox.Show("Fatal error occured : " + e.ToString(), "CyteVia");
        }

        [STAThread]
        static void Main()
        {
            bool alreadyRunning = SingleApplication.IsAlreadyRunning();
            
            if (alreadyRunning && !SingleApplication.DevMode())
                return;

           // Only a second copy in developer mode reaches this line with the flag set.
           bool bPartnerMode = alreadyRunning;

            SetHandler();
           Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LoadingForm loading = new LoadingForm();
            loading.DoLoad(bPartnerMode);
            if (!loading.bUpdateInstallation)
            {
                MainForm f = new MainForm();
                if (loading.logic != null && loading.logic.DB != null)
                {
                    string clientID, loginPassword;
                    // The client ID comes from the local database and is only paired with the
                    // login response; the password output is unused here.
                    loading.logic.DB.GetBackendLoginPassword(out clientID, out loginPassword);
                    f.UpdateAccountTypeByLoginResponse(loading.LoginResponse, clientID);
                }

                f.LoadingDone(loading.logic, loading.analytics, loading.LoginResult, loading.LoginResponse);                

                // A login refused at start has closed the main window, so the program ends here.
                if (!f.IsDisposed)
                    Application.Run(f);
            }
        }
    }
}
