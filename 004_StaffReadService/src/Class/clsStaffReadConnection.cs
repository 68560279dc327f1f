/*
 * Opens and shares the two SQL Server connections the service works through, and answers
 * attendance questions over them. GetRegistry copies server names and attendance flags from the
 * registry into clsReadGenaral's static fields. initConnection then opens conReg on the REGISTER
 * database and, using the newest AcademicYear row, opens conSchool on the matching SCHOOL
 * database. The other methods run their queries on these static connections, so they depend on
 * initConnection having succeeded. Most of them accept an optional transaction and attach it to
 * the commands they build, but isWorkingDay's StaffRegister query on conReg runs without it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace StaffReadService.Class {
    class clsStaffReadConnection {
        #region Connection

        /// <summary>
        /// Static and shared by every caller in the process; initConnection replaces both and
        /// closes an open previous instance first.
        /// </summary>
        public static SqlConnection conReg;
        public static SqlConnection conSchool;

        /// <summary>
        /// Returns true once both connections are open. When AcademicYear has no rows it returns
        /// false, leaving conReg open and conSchool unchanged. Any connection or query error
        /// reaches the caller.
        /// </summary>
        public static bool initConnection() {
            try {
                // The password text goes through clsReadGenaral.decrypt, which shifts each
                // character code down by 55 before it enters the connection string.
                string strCon = "Persist Security Info=True; " +
                              "Password=" + clsReadGenaral.decrypt("Ž€…‹j|‰") + "; User ID=SA; " +
                              "Initial Catalog = REGISTER; " +
                              "Data SOURCE = " + clsReadGenaral.gSQLServerName;

                // Closing the old connection before the reference is replaced keeps a repeated
                // call from leaving an earlier connection open.
                if (conReg != null && conReg.State == ConnectionState.Open) {
                    conReg.Close();
                }
                conReg = new SqlConnection(strCon);
                conReg.Open();

                // The row with the highest AcademicYearID is taken as the current year. Through
                // getConShort, a Description such as '2019-2020' selects the catalog SCHOOL1920.
                SqlCommand cmd = new SqlCommand("SELECT TOP (1) Description FROM AcademicYear ORDER BY AcademicYearID DESC", conReg);
                // The using statement covers the whole if/else, so the reader is disposed after
                // the explicit Close calls as well.
                using (SqlDataReader dr = cmd.ExecuteReader())
                if (dr.Read() == true) {

                    string conSch = "Persist Security Info=True; " +
                                    "Password=" + clsReadGenaral.decrypt("Ž€…‹j|‰") + "; User ID=SA; " +
                                    "Initial Catalog = SCHOOL" + clsReadGenaral.getConShort(dr.GetValue(0).ToString()) + "; " +
                                    "Data SOURCE = " + clsReadGenaral.gSQLServerName;

                    if (conSchool != null && conSchool.State == ConnectionState.Open) {
                        conSchool.Close();
                    }
                    conSchool = new SqlConnection(conSch);
                    conSchool.Open();
                    dr.Close();
                    return true;
                } else {
                    dr.Close();
                    return false;
                }
            } catch (Exception) {
                // Rethrows with the original stack trace, so the caller sees the failure
                // unchanged.
                throw;
            }


        }

        #endregion Connection

        #region RegistryOperation

        /// <summary>
        /// Must run before initConnection, because it supplies gSQLServerName. Reads
        /// HKLM\Software\Biometric\BioSupport, or its subkey named by the InstallationName app
        /// setting, which is the same name getFilePath uses for the log folder. A missing key makes
        /// OpenSubKey return null, so the first GetValue throws NullReferenceException. A missing
        /// string value throws the same exception at ToString.
        /// </summary>
        public static void GetRegistry() {
            Microsoft.Win32.RegistryKey regKey;
            regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
            regKey.Close();
            regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Biometric\\BioSupport");

            string strInstalltionnName = System.Configuration.ConfigurationManager.AppSettings["InstallationName"];

            if (strInstalltionnName != null) {
                regKey.Close();
                regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Biometric\\BioSupport\\" + strInstalltionnName);
            }


            // Convert.ToInt32 turns a missing Softwaretype value (null) into 0, unlike the string
            // values below, which throw.
            clsReadGenaral.gConnetedSoftwareType = Convert.ToInt32(regKey.GetValue("Softwaretype"));
            clsReadGenaral.gServerName = regKey.GetValue("ServerName").ToString();
            clsReadGenaral.gSQLServerName = regKey.GetValue("sqlSeverName").ToString();
            clsReadGenaral.gIsStudent = regKey.GetValue("StudentBiometricAttendance").ToString();
            clsReadGenaral.gIsStaff = regKey.GetValue("StaffBiometricAttendance").ToString();
            clsReadGenaral.gStaffAttendanceFor = regKey.GetValue("StaffBiometricAttendanceFor").ToString();

            regKey.Close();


        }


        #endregion RegistryOperation

        #region GetServerDetails
        /// <summary>
        /// Style 100 renders text such as 'Mar  5 2020  2:05PM'; RIGHT(...,7) gives ' 2:05PM' and
        /// LTRIM gives '2:05PM'. Convert.ToDateTime then yields 14:05:00 on the local machine's
        /// current date, so the seconds are dropped and only the server's time of day is kept.
        /// </summary>
        public static DateTime getServerTime(SqlTransaction tranObj = null) {
            string qry = "SELECT LTRIM(RIGHT(CONVERT(VARCHAR(20), GETDATE(), 100), 7)) AS Time";
            SqlCommand command;
            if (tranObj == null) {
                command = new SqlCommand(qry, conSchool);
            } else {
                command = new SqlCommand(qry, conSchool, tranObj);
            }
            return Convert.ToDateTime(command.ExecuteScalar());
        }

        /// <summary>
        /// Returns MAX(fldnm)+1 from tableName, or 1 for an empty table. Uses conVal when given,
        /// otherwise conSchool. tranOb must be a SqlTransaction or the cast throws
        /// InvalidCastException. Convert.ToInt32 throws OverflowException once the next id passes
        /// int range.
        /// </summary>
        public static long getNewId(string fldnm, string tableName, SqlConnection conVal = null, object tranOb = null) {
            string qry = "SELECT ISNULL(MAX(" + fldnm + "),0) + 1 FROM " + tableName;

            SqlCommand command;
            if (conVal != null) {
                command = new SqlCommand(qry, conVal);
            } else {
                command = new SqlCommand(qry, conSchool);
            }

            if (tranOb != null) {
                command.Transaction = (SqlTransaction)tranOb;
            }
            return Convert.ToInt32(command.ExecuteScalar());
        }

        /// <summary>
        /// Returns the server's current date and time as text in the local culture's format;
        /// isWorkingDay parses it back with Convert.ToDateTime under that same culture.
        /// </summary>
        public static string getServerDate(SqlTransaction tranObj = null) {
            string qry = "SELECT GETDATE() AS Date";
            SqlCommand command;
            if (tranObj == null) {
                command = new SqlCommand(qry, conSchool);
            } else {
                command = new SqlCommand(qry, conSchool, tranObj);
            }
            return command.ExecuteScalar().ToString();
        }

        /// <summary>
        /// Decides whether today, by the server clock, is a working day for staffId. A staff row
        /// whose DOAUnderMgmt is later than now, or whose DateOfLeaving is earlier than now, gives
        /// false. A missing row or null dates skip these checks and go straight to the calendar
        /// lookup. The comparisons use the full server date and time.
        /// </summary>
        public static bool isWorkingDay(int staffId, SqlTransaction tranObj = null) {

            #region CheckDOAandDateofLeaving

            // Runs on conReg without tranObj; only the queries on conSchool receive the
            // transaction.
            SqlCommand cmdStaff = new SqlCommand("SELECT DOAUnderMgmt, DateOfLeaving FROM StaffRegister WHERE StaffID = " + staffId + "", conReg);
            SqlDataReader drStaff = cmdStaff.ExecuteReader();
            if (drStaff.Read()) {
                if (drStaff.GetValue(0) != DBNull.Value) {
                    if (Convert.ToDateTime(drStaff.GetValue(0).ToString()) > Convert.ToDateTime(getServerDate(tranObj))) {
                        drStaff.Close();
                        return false;
                    }
                }
                if (drStaff.GetValue(1) != DBNull.Value) {
                    if (Convert.ToDateTime(drStaff.GetValue(1).ToString()) < Convert.ToDateTime(getServerDate(tranObj))) {
                        drStaff.Close();
                        return false;
                    }
                }
            }
            drStaff.Close();
            #endregion checkDOAandDateofLeaving


            SqlDataAdapter da;
            DataSet ds;
            // Only whether a StaffCalendarDetails row exists for today matters, since the Holiday
            // column is never read. The date is sent in invariant 'dd/MMM/yyyy' form, for example
            // '05/Mar/2020'.
            da = new SqlDataAdapter(new SqlCommand("SELECT Holiday FROM StaffCalendarDetails WHERE StaffId = " + staffId + " And Calendardate = '" + Convert.ToDateTime(getServerDate(tranObj)).ToString("dd/MMM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "'", conSchool, tranObj));
            ds = new DataSet();
            da.Fill(ds);
            ds.Dispose();

            // A calendar row reverses the default. Saturday or Sunday with a row is a working day,
            // and Monday to Friday without a row is a working day; every other combination returns
            // false.
            if (IsWeekend(Convert.ToDateTime(getServerDate(tranObj))) == true && ds.Tables[0].Rows.Count > 0) {
                return true;

            } else if (IsWeekend(Convert.ToDateTime(getServerDate(tranObj))) == false && ds.Tables[0].Rows.Count == 0) {
                return true;

            }
            return false;
        }
        /// <summary>
        /// Returns the SValue of the first Params row whose SKey matches varnm, or an empty string
        /// when no row matches; a null SValue also yields an empty string. The appended space does
        /// not prevent a match, because SQL Server ignores trailing spaces when comparing strings
        /// with =.
        /// </summary>
        public static string getParams(string varnm, SqlConnection conVal, SqlTransaction tranObj = null) {

            string strSql;
            DataTable dtTemp = new DataTable();

            SqlCommand qryCmnd = new SqlCommand();
            strSql = "SELECT SValue FROM Params WHERE SKey=@SKey";
            qryCmnd.CommandText = strSql;
            qryCmnd.Parameters.AddWithValue("@SKey", varnm + " ");
            qryCmnd.Connection = conVal;
            qryCmnd.Transaction = tranObj;
            SqlDataAdapter DAp = new SqlDataAdapter(qryCmnd);
            DAp.Fill(dtTemp);
            DAp.Dispose();

            if (dtTemp.Rows.Count > 0) {
                return dtTemp.Rows[0]["SValue"].ToString();
            } else {
                return "";
            }

        }

        /// <summary>
        /// Each session getter follows the staff member through StaffAttendanceGroupDetails and
        /// StaffAttendanceGroup to BioStaffSessionSetting and returns one column as a DateTime.
        /// ExecuteScalar reads only the first row, so a staff member in several groups gets
        /// whichever row comes first. A staff member in no group gets null, and ToString throws
        /// NullReferenceException.
        /// </summary>
        public static DateTime getFNStartlimit(int staffId, SqlTransaction tranObj = null) {
            string qry = " SELECT FNStartLimit FROM " +
                " BioStaffSessionSetting INNER JOIN " +
                " StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId INNER JOIN " +
                " StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";
            SqlCommand command;
            if (tranObj == null) {
                command = new SqlCommand(qry, conSchool);
            } else {
                command = new SqlCommand(qry, conSchool, tranObj);
            }
            return Convert.ToDateTime(command.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Same join as getFNStartlimit, reading FNEndLimit.
        /// </summary>
        public static DateTime getFNEndlimit(int staffId, SqlTransaction tranObj = null) {
            string qry = " SELECT FNEndLimit FROM " +
                " BioStaffSessionSetting INNER JOIN " +
                " StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId INNER JOIN " +
                " StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";
            SqlCommand command;
            if (tranObj == null) {
                command = new SqlCommand(qry, conSchool);
            } else {
                command = new SqlCommand(qry, conSchool, tranObj);
            }
            return Convert.ToDateTime(command.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Same join, reading ANStartLimit; the value is parsed from its text form, so the result
        /// follows the local culture.
        /// </summary>
        public static DateTime getANStartlimit(int staffId, SqlTransaction tranObj = null) {
            string qry = " SELECT ANStartLimit FROM " +
                " BioStaffSessionSetting INNER JOIN " +
                " StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId INNER JOIN " +
                " StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";
            SqlCommand command;
            if (tranObj == null) {
                command = new SqlCommand(qry, conSchool);
            } else {
                command = new SqlCommand(qry, conSchool, tranObj);
            }
            return Convert.ToDateTime(command.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Same join, reading ANEndLimit.
        /// </summary>
        public static DateTime getANEndlimit(int staffId, SqlTransaction tranObj = null) {
            string qry = " SELECT ANEndLimit FROM " +
                " BioStaffSessionSetting INNER JOIN " +
                " StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId INNER JOIN " +
                " StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";
            SqlCommand command;
            if (tranObj == null) {
                command = new SqlCommand(qry, conSchool);
            } else {
                command = new SqlCommand(qry, conSchool, tranObj);
            }
            return Convert.ToDateTime(command.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Same join, reading FNStartTime.
        /// </summary>
        public static DateTime getFNStarttime(int staffId, SqlTransaction tranObj = null) {
            string qry = " SELECT FNStartTime FROM " +
                " BioStaffSessionSetting INNER JOIN " +
                " StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId INNER JOIN " +
                " StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";
            SqlCommand command;
            if (tranObj == null) {
                command = new SqlCommand(qry, conSchool);
            } else {
                command = new SqlCommand(qry, conSchool, tranObj);
            }
            return Convert.ToDateTime(command.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Same join, reading FNEndTime.
        /// </summary>
        public static DateTime getFNEndtime(int staffId, SqlTransaction tranObj = null) {
            string qry = " SELECT FNEndTime FROM " +
                " BioStaffSessionSetting INNER JOIN " +
                " StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId INNER JOIN " +
                " StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";
            SqlCommand command;
            if (tranObj == null) {
                command = new SqlCommand(qry, conSchool);
            } else {
                command = new SqlCommand(qry, conSchool, tranObj);
            }
            return Convert.ToDateTime(command.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Same join, reading ANEndTime.
        /// </summary>
        public static DateTime getANEndtime(int staffId, SqlTransaction tranObj = null) {
            string qry = " SELECT ANEndTime FROM " +
                " BioStaffSessionSetting INNER JOIN " +
                " StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId INNER JOIN " +
                " StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";
            SqlCommand command;
            if (tranObj == null) {
                command = new SqlCommand(qry, conSchool);
            } else {
                command = new SqlCommand(qry, conSchool, tranObj);
            }
            return Convert.ToDateTime(command.ExecuteScalar().ToString());
        }


        /// <summary>
        /// True only for Saturday and Sunday; isWorkingDay combines this result with the calendar
        /// lookup.
        /// </summary>
        public static bool IsWeekend(DateTime dateToCheck) {
            int dayOfWeek = (int)dateToCheck.DayOfWeek;
            if (dayOfWeek == (int)DayOfWeek.Saturday || dayOfWeek == (int)DayOfWeek.Sunday) {
                return true;
            } else {
                return false;
            }
        }

        #endregion GetServerDetails
    }
}
