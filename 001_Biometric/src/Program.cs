using System;
using System.Windows.Forms;
using Biometric.Class;
using Biometric.Forms;

namespace Biometric
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (Start())
            {
                Application.Run(new MDIBioMetric());
            }
        }

        /// <summary>
        /// Reads the registry settings, opens REGISTER, asks for the login and the academic year, then
        /// opens that year's SCHOOL catalog and takes the login date from the server. False when the
        /// login is cancelled or a step fails (the failure is shown).
        /// </summary>
        internal static bool Start()
        {
            try
            {
                ClsGeneral.GetRegistry();
                ClsConnection.initConnection();
                frmLogin login = new frmLogin();
                if (login.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                ClsConnection.initConnection();
                ClsGeneral.gTranDate = ClsConnection.getServerDate();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ClsGeneral.gCnstAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
