/*
 * Holds the process-wide settings that GetRegistry fills and the helpers the service builds on: a
 * character-shift cipher pair, the academic-year suffix for the school catalog name, session-time
 * and interval queries on conSchool, a Params lookup on conReg, and service and log-file names
 * derived from the InstallationName app setting. The query helpers need initConnection to have
 * opened both connections first; each builds a new SqlCommand per call on the shared connection.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace MainService.Class
{
    class clsMainGenaeral
    {
        //注册表
        public static long gConnetedSoftwareType = -1;
        /// <summary>
        /// Data Source for both connection strings built in initConnection.
        /// </summary>
        public static string gSQLServerName = "";
        public static string gMachineName = "";
        public static string gServerName = "";
        /// <summary>
        /// Service1 enables the student and staff chains only when these equal "TRUE" exactly.
        /// </summary>
        public static string gIsStudent = "";
        public static string gIsStaff = "";
        /// <summary>
        /// Held in shifted form; initConnection passes it through decrypt before use.
        /// </summary>
        public const string gCnstDBPwd = @"Ž€…‹j|‰";

        public static string gStaffAttendanceFor = "";

        /// <summary>
        /// Adds 55 to each character code, e.g. 'A' (65) becomes code 120, 'x'. Only the first
        /// Len(Trim(input)) characters are shifted, and empty input returns null because newString
        /// starts as null.
        /// </summary>
        public static string encrypt(string inputString)
        {

            int dwVal = 0, i = 0, nLen = 0;
            string newString = null;
            nLen = Strings.Len(Strings.Trim(inputString));
            for (i = 1; i <= nLen; i++)
            {
                dwVal = Strings.Asc(Strings.Mid(inputString, i, 1));
                newString = newString + Strings.Chr(dwVal + 55);

            }

            return newString;
        }
        /// <summary>
        /// Reverses encrypt by subtracting 55, so 'x' (120) gives 'A' (65); the same length and
        /// null rules apply.
        /// </summary>
        public static string decrypt(string inputString)
        {
            int dwVal = 0, i = 0, nLen = 0;
            string newString = null;
            nLen = Strings.Len(Strings.Trim(inputString));
            for (i = 1; i <= nLen; i++)
            {
                dwVal = Strings.Asc(Strings.Mid(inputString, i, 1));
                newString = newString + Strings.Chr(dwVal - 55);

            }

            return newString;
        }

        /// <summary>
        /// Expects "xxxx-yyyy"; e.g. "2023-2024" gives "2324". With no hyphen, yearParts[1] throws.
        /// </summary>
        public static string getConShort(string Desc)
        {
            string[] yearParts = new string[1];
            yearParts = Strings.Split(Desc, "-");

            return Strings.Right(yearParts[0], 2) + Strings.Right(yearParts[1], 2);
        }

        /// <summary>
        /// Interval in minutes, read from whichever row SQL Server returns first; ScheduleService
        /// converts it to an int.
        /// </summary>
        public static double getReadInterval()
        {
            SqlCommand Cmd = new SqlCommand("SELECT ReadInterval FROM BioSchoolSessionSetting" , clsMainConnection.conSchool);
            return System.Convert.ToDouble(Cmd.ExecuteScalar());
        }

        /// <summary>
        /// If the column holds only a time of day, its text parses as that time on today's date,
        /// comparable with the parsed server time.
        /// </summary>
        public static System.DateTime getFNStarttime()
        {
            SqlCommand cmd = new SqlCommand("SELECT FNStartTime FROM BioSchoolSessionSetting", clsMainConnection.conSchool);

            return System.Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }
        /// <summary>
        /// Takes the earliest FNStartTime over all staff session rows, so the first shift governs
        /// the staff restart check.
        /// </summary>
        public static System.DateTime getStaffFNStarttime()
        {
            SqlCommand cmd = new SqlCommand("SELECT min(FNStartTime) AS FNStartTime FROM BioStaffSessionSetting", clsMainConnection.conSchool);

            return System.Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }

        public static System.DateTime getFNEndtime()
        {
            SqlCommand cmd = new SqlCommand("SELECT FNEndTime FROM BioSchoolSessionSetting", clsMainConnection.conSchool);
            return System.Convert.ToDateTime(cmd.ExecuteScalar());
        }

        public static System.DateTime getANStarttime()
        {
            SqlCommand cmd = new SqlCommand("SELECT ANStartTime FROM BioSchoolSessionSetting", clsMainConnection.conSchool);

            return System.Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }

        public static System.DateTime getStaffANStarttime()
        {
            // As with the morning start, the earliest afternoon start across staff rows is used.
            SqlCommand cmd = new SqlCommand("SELECT min(ANStartTime) AS  ANStartTime FROM BioStaffSessionSetting", clsMainConnection.conSchool);

            return System.Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }
        public static System.DateTime getANEndtime()
        {
            SqlCommand cmd = new SqlCommand("SELECT ANEndTime FROM BioSchoolSessionSetting", clsMainConnection.conSchool);

            return System.Convert.ToDateTime(cmd.ExecuteScalar());
        }
        /// <summary>
        /// Returns the first matching SValue, or "" when no row matches; a null key is sent as
        /// DBNull, and SKey = NULL matches no row, so that also gives "".
        /// </summary>
        public static string getparams(string Skey)
        {
            string strSQL;

            System.Data.DataTable dt = new System.Data.DataTable();
            SqlCommand cmd = new SqlCommand();
            strSQL = "SELECT SValue FROM Params WHERE SKey = @SKey";
            cmd.CommandText = strSQL;
            cmd.Parameters.AddWithValue("@SKey", (object)Skey ?? DBNull.Value);
            cmd.Connection = clsMainConnection.conReg;
             System.Data.SqlClient.SqlDataAdapter adp = new System.Data.SqlClient.SqlDataAdapter(cmd);
            adp.Fill(dt);
            adp.Dispose();
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["SValue"].ToString();
            }
            else
                return "";
        }
        /// <summary>
        /// Gives "BioMain", or "BioMain_site1" when InstallationName is "site1".
        /// </summary>
        public static string getMainServiceName()
        {
            string inno = "";
            string serName = "";
            string myInstallationName = ConfigurationManager.AppSettings["InstallationName"];
            serName = "BioMain";
            if (myInstallationName != null)
            {
                inno = ConfigurationManager.AppSettings["InstallationName"];
                serName = serName + "_" + inno;
            }
            return serName;
        }
        /// <summary>
        /// Name of the student reader service that Service1 stops and starts, with the same suffix
        /// rule.
        /// </summary>
        public static string getReadServiceName()
        {
            string inno = "";
            string serName = "";
            string myInstallationName = ConfigurationManager.AppSettings["InstallationName"];
            serName = "BioRead";
            if (myInstallationName != null)
            {
                inno = ConfigurationManager.AppSettings["InstallationName"];
                serName = serName + "_" + inno;
            }
            return serName;
        }
        /// <summary>
        /// Staff reader service name, with the same suffix rule.
        /// </summary>
        public static string getStaffReadServiceName()
        {
            string inno = "";
            string serName = "";
            string myInstallationName = ConfigurationManager.AppSettings["InstallationName"];
            serName = "BioStaffRead";
            if (myInstallationName != null)
            {
                inno = ConfigurationManager.AppSettings["InstallationName"];
                serName = serName + "_" + inno;
            }
            return serName;
        }


        /// <summary>
        /// The log is Mainlog.txt in the base folder, or in a subfolder named after
        /// InstallationName when that setting exists; no folder is created here.
        /// </summary>
        public static string getFilePath()
        {
            string strFilePath = @"C:\LORRATRA\BioMetric";
            string appname = "";
            if (ConfigurationManager.AppSettings["InstallationName"] != null)
            {
                appname = ConfigurationManager.AppSettings["InstallationName"];
                strFilePath = strFilePath + @"\" + appname + @"\Mainlog.txt";
            }
            else
                strFilePath = @"C:\LORRATRA\BioMetric\Mainlog.txt";

            return strFilePath;
        }
    }
}
