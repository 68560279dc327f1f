using System;
using System.Windows.Forms;
using Biometric.Class;
using Biometric.Forms;

namespace Biometric
{
    static class Program
    {
        /// <summary>
        /// Reads the registry settings, opens REGISTER, asks for the login and the academic year, then
        /// opens that year's SCHOOL catalog and runs the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                ClsGeneral.GetRegistry();
                ClsConnection.initConnection();
                frmLogin login = new frmLogin();
                if (login.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                ClsConnection.initConnection();
                ClsGeneral.gTranDate = ClsConnection.getServerDate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ClsGeneral.gCnstAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(new MDIBioMetric());
        }
    }
}
