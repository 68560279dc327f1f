/*
 * Process-wide settings and small helpers shared by the forms and the connection code. Static
 * fields hold the login, academic year, company details and the server names that GetRegistry
 * loads from the machine registry. ClsConnection.initConnection reads gSQLServerName and
 * gAcademicYearID from here to build its connection strings. Around these fields sit a
 * character-shift cipher for stored passwords, caption helpers for add and edit modes, and SQL
 * text helpers. There are also builders for Windows service names that carry an optional
 * installation suffix from the application settings.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Net.Mail;
using Microsoft.VisualBasic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using Biometric;

namespace Biometric.Class
{
    class ClsGeneral
    {
        //CONST
        public const string gCnstProgrammerPwd = "‰Œ‘€…‚€|Ž€z‘";
        public const string gCnstDBPwd = "Ž€…‹j|‰";
        public const string gCnstAppName = "BIOMETRIC ATTENDANCE";


        public static bool gIsProgrammer = false;
        public static long gLoginUserId;
        /// <summary>
        /// -1 marks no record; ClsProject.ClearTextbox puts the same value in each cleared box's
        /// Tag.
        /// </summary>
        public const long gCnstInitialState = -1;
        public static long gCnstAdministratorId = 1;
        public static int gSelectReturnId;

        public static int gAcademicYearID;
        public const string gAcademicYearDesc = "";
        /// <summary>
        /// Sentinel ids for selection choices; -9999 is also the id ClsProject.ucboFillBySort gives
        /// the row it adds from the Alls table.
        /// </summary>
        public const int gCnstAll = -9999;
        public const int gCnstCustom = -9998;
        public const int gCnstBlank = -9997;
        public const int gCnstNonBlank = -9996;
        public static long gUserPowerId;
        public static bool gIsServer = true;
        public static string gCompanyFirstName = "";
        public static string gCompanyMiddleName = "";
        public static string gCompanyLastName = "";
        public static string gAddress = "";
        public static string gPlace = "";
        public static string gPhone = "";
        public static string gTranDate = "";
        public static long gConnetedSoftwareType = -1;

        public static string gSQLServerName = "";

        public static string gMachineName = "";
        public static string gServerName = "";

        public static bool gIsmachineConnected = false;

        /// <summary>
        /// Adds 55 to the character code of each character, e.g. "A" (65) becomes code 120, "x".
        /// The count comes from the trimmed length, while characters are read from the start of the
        /// untrimmed input. An empty input returns null.
        /// </summary>
        public static string encrypt(string inputString)
        {
            int max = 0;
            int i = 0;
            int asctval = 0;
            string outString = null;
            //Find The Length
            max = Strings.Len(Strings.Trim(inputString));

            for (i = 1; i <= max; i++)
            {
                asctval = Strings.Asc(Strings.Mid(inputString, i, 1));
                outString = outString + Strings.Chr(asctval + 55);
            }

            return outString;
        }

        /// <summary>
        /// Inverse of encrypt: subtracts 55 from each character code, so decrypt(encrypt(s))
        /// returns s when s has no leading or trailing spaces.
        /// </summary>
        public static string decrypt(string inputString)
        {
            int max = 0;
            int i = 0;
            int asctval = 0;
            string outString = null;

            //Find the length
            max = Strings.Len(Strings.Trim(inputString));

            for (i = 1; i <= max; i++)
            {
                asctval = Strings.Asc(Strings.Mid(inputString, i, 1));
                outString = outString + Strings.Chr(asctval - 55);
            }

            return outString;
        }

        /// <summary>
        /// Joins the last two characters of the first two hyphen-separated parts: "2019-2020" gives
        /// "1920". Input without a hyphen throws IndexOutOfRangeException, and a part shorter than
        /// two characters is taken whole.
        /// </summary>
        public static string getConShort(string Desc)
        {
            string[] strArray = new string[1];
            strArray = Strings.Split(Desc, "-", -1, CompareMethod.Binary);
            return Strings.Right(strArray[0], 2) + Strings.Right(strArray[1], 2);

        }

        public static void showTitleIcon(Form FormOb)
        {
            FormOb.Icon = Properties.Resources.GJ;
        }

        public static string sysPwd()
        {
            string tempPwd;

            // Reads the value WIN32DRIVER from HKCU\Software\WIN32DRIVER; the text "nothing" comes
            // back when that key is absent.
            tempPwd = GetRegistryValue("WIN32DRIVER", "WIN32DRIVER");

            return tempPwd;
        }

        //Function required to get Registry Value
        private static string GetRegistryValue(string sKey, string sKeyName)
        {
            RegistryKey oReg, subReg;
            string sValue = null;


            oReg = Registry.CurrentUser.OpenSubKey("Software");
            subReg = oReg.OpenSubKey(sKey);
            oReg.Close();

            // A missing key yields the literal text "nothing" rather than null. A present key
            // without the named value makes GetValue return null, and ToString then throws
            // NullReferenceException.
            if (subReg != null)
            {
                // The returned key is only closed, so the value is read from subReg itself.
                subReg.OpenSubKey(sKeyName)?.Close();

                if (subReg != null)
                {
                    sValue = subReg.GetValue(sKeyName).ToString();

                    subReg.Close();
                }
                return sValue;
            }
            else
            {
                return "nothing";
            }


        }


        /// <summary>
        /// Sets the form caption through ShowCaption and returns ToEdit unchanged, so a caller can
        /// store its mode flag in the same statement.
        /// </summary>
        public static bool ChangeMode(Form FormOb, string Caption, bool ToEdit)
        {

            if (ToEdit)
            {
                FormOb.Text = ShowCaption(Caption, "E");
            }
            else
            {
                FormOb.Text = ShowCaption(Caption, "A");
            }
            return ToEdit;
        }


        /// <summary>
        /// Mode "A" appends [New] and "E" appends [Edit] with no space, e.g. "Staff" becomes
        /// "Staff[New]"; any other mode returns the caption unchanged.
        /// </summary>
        public static string ShowCaption(string aCaption, string sMode)
        {
            //This function get changes the caption on the form

            switch (sMode)
            {
                case "A":
                    aCaption = aCaption + "[New]";
                    break;
                case "E":
                    aCaption = aCaption + "[Edit]";
                    break;
            }
            return aCaption;
        }


        // called to populate variable with values in the registry 
        public static void GetRegistry()
        {
            // Must run before ClsConnection.initConnection, which builds its connection strings
            // from gSQLServerName. With an InstallationName app setting, values come from the
            // subkey of that name under BioSupport instead of from BioSupport itself.
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software");
            regKey.Close();
            regKey = Registry.LocalMachine.OpenSubKey("Software\\Biometric\\BioSupport");
            string installationName = ConfigurationManager.AppSettings["InstallationName"];
            if (installationName != null)
            {
                regKey.Close();
                regKey = Registry.LocalMachine.OpenSubKey("Software\\Biometric\\BioSupport" + "\\" + installationName);
            }
            // A missing value makes GetValue return null. ToString then throws on every string
            // field below, so each value must exist in the chosen key; only Softwaretype falls
            // back, to 0.
            gConnetedSoftwareType = Convert.ToInt32(regKey.GetValue("Softwaretype"));
            gServerName = regKey.GetValue("ServerName").ToString();
            gSQLServerName = regKey.GetValue("sqlSeverName").ToString();
            gIsStudent = regKey.GetValue("StudentBiometricAttendance").ToString();
            gIsStaff = regKey.GetValue("StaffBiometricAttendance").ToString();
            gStaffAttendanceFor = regKey.GetValue("StaffBiometricAttendanceFor").ToString();
            // Only the exact upper-case text TRUE selects server mode; any other value, including
            // "True", clears gIsServer.
            if (regKey.GetValue("BiometricAttendanceServer").ToString() == "TRUE")
            {
                gIsServer = true;
            }
            else
            {
                gIsServer = false;
            }
            regKey.Close();
        }
        public static string gIsStudent = "";
        public static string gIsStaff = "";
        public static string gStaffAttendanceFor = "";
        /// <summary>
        /// Adds a foreign key from childTable.childRelField to masterTable.masterRelField. Without
        /// a name, one is built as FK_master_child_masterField_childField, e.g.
        /// ("Orders","Customers","CustId","Id") gives FK_Customers_Orders_Id_CustId. Any error,
        /// such as a constraint that already exists, is swallowed, so the caller gets no signal.
        /// Being an instance method, it needs a ClsGeneral object.
        /// </summary>
        public void setRelation(string childTable, string masterTable, string childRelField, string masterRelField,
            System.Data.SqlClient.SqlConnection cn, string constraintName = "")
        {
            try
            {
                if (string.IsNullOrEmpty(constraintName))
                {
                    constraintName = "FK_" + masterTable + "_" + childTable + "_" + masterRelField + "_" + childRelField;
                }
                string str = "ALTER TABLE " + childTable + " ADD CONSTRAINT " + constraintName + " FOREIGN KEY ( " + childRelField + ") REFERENCES " + masterTable + "(" + masterRelField + ")";
                SqlCommand cmd = new SqlCommand(str, cn);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Like ClsConnection.getDataTable but can enlist a transaction, which must belong to
        /// conVal. Returns the first result table, or an empty DataTable when the statement returns
        /// no result set.
        /// </summary>
        public static DataTable getDataTable(string sqlQry, System.Data.SqlClient.SqlConnection conVal = null, SqlTransaction sqlTran = null)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            SqlCommand cmd = null;

            cmd = new SqlCommand();
            if (sqlTran != null)
            {
                cmd.Transaction = sqlTran;
            }
            cmd.Connection = conVal;
            cmd.CommandText = sqlQry;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds);

            if (ds.Tables.Count > 0)
            {
                cmd.Dispose();
                return ds.Tables[0];
            }
            else
            {
                cmd.Dispose();
                return dt;
            }
        }

        /// <summary>
        /// Doubles each single quote, trims, then wraps the text in quotes: "it's " becomes
        /// 'it''s'.
        /// </summary>
        public static string strSQL(string str)
        {
            // when a single quote is encountered in a SQL string, it must be 
            //    doubled to avoid it being perceived as a delimiter
            string strN2Q = Strings.Trim(Strings.Replace(str, "'", "''", 1, -1,
                CompareMethod.Binary));

            // return the string correctly bounded with enclosing quotes
            return "'" + strN2Q + "'";
        }


        /// <summary>
        /// Returns "BioMain", or "BioMain_" plus the InstallationName app setting when that setting
        /// exists, e.g. "Branch2" gives "BioMain_Branch2". An empty setting still adds the
        /// underscore.
        /// </summary>
        public static string getMainServiceName()
        {
            string installationName = "";
            string serviceName = "";
            installationName = ConfigurationManager.AppSettings["InstallationName"];
            serviceName = "BioMain";
            if (installationName != null)
            {
                installationName = ConfigurationManager.AppSettings["InstallationName"];
                serviceName = serviceName + "_" + installationName;
            }
            return serviceName;
        }

        /// <summary>
        /// Same naming rule as getMainServiceName with the base name BioRead.
        /// </summary>
        public static string getReadServiceName()
        {
            string installationName = "";
            string serviceName = "";
            installationName = ConfigurationManager.AppSettings["InstallationName"];
            serviceName = "BioRead";
            if (installationName != null)
            {
                installationName = ConfigurationManager.AppSettings["InstallationName"];
                serviceName = serviceName + "_" + installationName;
            }
            return serviceName;
        }

        /// <summary>
        /// Same naming rule with the base name BioStaffRead.
        /// </summary>
        public static string getStaffReadServiceName()
        {
            string installationName = "";
            string serviceName = "";
            installationName = ConfigurationManager.AppSettings["InstallationName"];
            serviceName = "BioStaffRead";
            if (installationName != null)
            {
                installationName = ConfigurationManager.AppSettings["InstallationName"];
                serviceName = serviceName + "_" + installationName;
            }
            return serviceName;
        }
    }
}
