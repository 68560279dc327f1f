/*
 * Reads connection settings from the registry and opens the two static SQL Server connections the
 * rest of the service queries. GetRegistry has to run first, since it fills the server name and
 * feature flags in clsMainGenaeral. initConnection then opens conReg on REGISTER, reads the newest
 * academic year there and turns it into the school catalog name for conSchool.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace MainService.Class
{
    class clsMainConnection
    {
        /// <summary>
        /// Connection to the REGISTER catalog; getparams reads the Params table through it.
        /// </summary>
        public static SqlConnection conReg;
        /// <summary>
        /// Connection to the per-year school catalog; the session-setting queries and getServerTime
        /// run on it.
        /// </summary>
        public static SqlConnection conSchool;

        string filePath = clsMainGenaeral.getFilePath();
        /// <summary>
        /// Returns true only when AcademicYear has a row; on false conReg stays open and conSchool
        /// is left as it was.
        /// </summary>
        public static bool initConnection()
        {
            try
            {
                string conString = "Persist Security Info=True; Password=" + clsMainGenaeral.decrypt(clsMainGenaeral.gCnstDBPwd) + "; User ID=SA; Initial Catalog = REGISTER; Data SOURCE = " + clsMainGenaeral.gSQLServerName;
                if ((conReg != null) && (conReg.State == ConnectionState.Open))
                {
                    conReg.Close();
                }

                conReg = new SqlConnection(conString);
                conReg.Open();

                // The row with the highest AcademicYearID is taken as the current year.
                SqlCommand CmdReg = new SqlCommand("SELECT TOP (1) Description FROM AcademicYear ORDER BY AcademicYearID DESC", conReg);

                using (SqlDataReader dr = CmdReg.ExecuteReader())
                if (dr.Read())
                {
                    // E.g. a description of "2023-2024" gives the catalog SCHOOL2324 through
                    // getConShort.
                    string conStrSchool = "Persist Security Info=True; Password=" + clsMainGenaeral.decrypt(clsMainGenaeral.gCnstDBPwd) + "; User ID=SA; Initial Catalog = SCHOOL" + clsMainGenaeral.getConShort(dr.GetValue(0).ToString()) + "; Data SOURCE = " + clsMainGenaeral.gSQLServerName;
                    if ((conSchool != null) && (conSchool.State == ConnectionState.Open))
                    {
                        conSchool.Close();
                    }

                    conSchool = new SqlConnection(conStrSchool);
                    conSchool.Open();
                    dr.Close();
                    return true;
                }
                else
                {
                    dr.Close();
                    return false;
                }
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string getServerTime()
        {
            // Style 100 ends in a time like " 9:05AM"; RIGHT(…, 7) and LTRIM leave "9:05AM", so
            // seconds are lost and callers get minute precision.
            SqlCommand cmd = new SqlCommand("SELECT LTRIM(RIGHT(CONVERT(VARCHAR(20), GETDATE(), 100), 7)) AS Time", conSchool);
            return cmd.ExecuteScalar().ToString();
        }


        /// <summary>
        /// A missing key makes OpenSubKey return null and a missing value makes GetValue return
        /// null, so the next call on it throws NullReferenceException.
        /// </summary>
        public static void GetRegistry()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
            key.Close();
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Biometric\BioSupport");

            clsMainGenaeral.gConnetedSoftwareType = Convert.ToInt32(key.GetValue("Softwaretype"));

            string myInstallationName = ConfigurationManager.AppSettings["InstallationName"];
            if (myInstallationName != null)
            {
                key.Close();
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Biometric\BioSupport" + @"\" + myInstallationName);
            }

            // From here the values come from the per-installation subkey when InstallationName is
            // set.
            clsMainGenaeral.gServerName = key.GetValue("ServerName").ToString();
            clsMainGenaeral.gSQLServerName = key.GetValue("sqlSeverName").ToString();
            clsMainGenaeral.gIsStudent = key.GetValue("StudentBiometricAttendance").ToString();
            clsMainGenaeral.gIsStaff = key.GetValue("StaffBiometricAttendance").ToString();
            clsMainGenaeral.gStaffAttendanceFor= key.GetValue("StaffBiometricAttendanceFor").ToString();
            key.Close();
        }
    }
}
