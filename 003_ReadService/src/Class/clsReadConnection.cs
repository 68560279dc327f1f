/*
 * Opens two shared static SQL Server connections and reads settings through them. GetRegistry must
 * run first: it copies the SQL server name from the registry into clsReadGenaral. initConnection
 * then uses that name to open conReg on the REGISTER catalog, read the newest academic year, and
 * open conSchool on a SCHOOL catalog derived from that year. The other queries run on conSchool,
 * or on a connection the caller passes. They read session times, the read interval and the minimum
 * gap from BioSchoolSessionSetting, the next free id for a table, the server's date, and whether
 * today is a working day for a division.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

using Microsoft.Win32;
using System.Configuration;
using System.ServiceProcess;

namespace ReadService.Class
{
    internal class clsReadConnection
    {
        /// <summary>
        /// Every method below except initConnection runs on conSchool unless handed a connection,
        /// so initConnection must have returned true before they are called.
        /// </summary>
        public static SqlConnection conReg;
        public static SqlConnection conSchool;
        
        /// <summary>
        /// Returns true once both connections are open. It returns false when AcademicYear has no
        /// rows, which leaves conReg open and conSchool unchanged. Any SQL or connection error is
        /// rethrown to the caller as is.
        /// </summary>
        public static bool initConnection()
        {
            string regConnectionString;
            string schoolConnectionString;
            SqlDataReader dr;
            string regYear;
            try
            {
                regConnectionString = "Persist Security Info=True; Password=" + clsReadGenaral.decrypt("Ž€…‹j|‰") +
                                      "; User ID=SA; Initial Catalog = REGISTER; Data SOURCE = " +
                                      clsReadGenaral.gSQLServerName;
                // An earlier connection is closed before it is replaced, so a repeat call does not
                // leave the old one open.
                if ((conReg != null))
                {
                    if ((conReg.State == System.Data.ConnectionState.Open))
                    {
                        conReg.Close();
                    }
                }
                conReg = new SqlConnection(regConnectionString);
                conReg.Open();
                // The row with the highest AcademicYearID counts as the current year; its
                // Description is cast to string, so a NULL Description throws
                // InvalidCastException.
                SqlCommand tCmd = new SqlCommand("SELECT TOP (1) Description FROM AcademicYear ORDER BY AcademicYearID DESC", conReg);
                dr = tCmd.ExecuteReader();
                if (dr.Read())
                {
                    regYear = (string)dr.GetValue(0);
                    // The catalog name is "SCHOOL" followed by whatever clsReadGenaral.getConShort
                    // returns for the year description, so each academic year maps to its own
                    // database.
                    schoolConnectionString = "Persist Security Info=True; Password=" + clsReadGenaral.decrypt("Ž€…‹j|‰") +
                                              "; User ID=SA; Initial Catalog = SCHOOL" + clsReadGenaral.getConShort(regYear) + "; Data SOURCE = " +
                                              clsReadGenaral.gSQLServerName;
                    if ((conSchool != null))
                    {
                        if ((conSchool.State == System.Data.ConnectionState.Open))
                        {
                            conSchool.Close();
                        }
                    }
                    conSchool = new SqlConnection(schoolConnectionString);
                    conSchool.Open();
                    // The reader is closed only after conSchool has opened; conReg stays open
                    // afterwards.
                    dr.Close();
                    return true;
                }
                else
                    dr.Close();
                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }
       
        /// <summary>
        /// Fills clsReadGenaral's software type, server name and SQL server name from
        /// HKLM\Software\Biometric\BioSupport. When the InstallationName app setting exists, they
        /// come from the subkey of that name instead. If the key is missing, rkey is null and the
        /// reads below throw NullReferenceException.
        /// </summary>
        public static void GetRegistry()
        {
            RegistryKey rkey;
            string installationName;
            rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
            rkey.Close();
            rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Biometric\BioSupport");
            installationName = ConfigurationManager.AppSettings["InstallationName"];
            if (installationName != null)
            {
                rkey.Close();
                rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Biometric\BioSupport\" + installationName);
            }
            // Convert.ToInt32 turns a missing Softwaretype value into 0, whereas the two ToString
            // calls throw when their value is absent.
            clsReadGenaral.gConnetedSoftwareType = Convert.ToInt32(rkey.GetValue("Softwaretype"));
            clsReadGenaral.gServerName = rkey.GetValue("ServerName").ToString();
            clsReadGenaral.gSQLServerName = rkey.GetValue("sqlSeverName").ToString();
            rkey.Close();
        }
        public static DateTime getServerTime()
        {
            // Style 100 ends with the time, such as "2:30PM", and RIGHT(...,7) with LTRIM keeps
            // only that part. Converting it gives today's date at 14:30 with zero seconds.
            DateTime serverTime = Convert.ToDateTime(new SqlCommand("SELECT LTRIM(RIGHT(CONVERT(VARCHAR(20), GETDATE(), 100), 7)) AS Time", conSchool).ExecuteScalar());
            return serverTime;
        }
        /// <summary>
        /// Each session getter reads the first column of the first row of BioSchoolSessionSetting.
        /// With an empty table, ExecuteScalar returns null and the getters that call ToString
        /// throw.
        /// </summary>
        public static DateTime getFNStarttime()
        {
            string strFNStartTime = "SELECT FNStartTime FROM BioSchoolSessionSetting";
            DateTime FNStartTime = Convert.ToDateTime(new SqlCommand(strFNStartTime, conSchool).ExecuteScalar().ToString());
            return FNStartTime;
        }
        public static DateTime getFNStartlimit()
        {
            string strFNStartLimit = "SELECT FNStartLimit FROM BioSchoolSessionSetting";
            DateTime FNStartLimit = Convert.ToDateTime(new SqlCommand(strFNStartLimit, conSchool).ExecuteScalar().ToString());
            return FNStartLimit;
        }
        public static DateTime getFNEndtime()
        {
            string strFNEndTime = "SELECT FNEndTime FROM BioSchoolSessionSetting";
            // This getter and getANEndtime convert the raw scalar without ToString, so an empty
            // table gives DateTime.MinValue here instead of an exception.
            DateTime FNEndtime = Convert.ToDateTime(new SqlCommand(strFNEndTime, conSchool).ExecuteScalar());
            return FNEndtime;
        }
        public static DateTime getFNEndlimit()
        {
            string strFNEndLimit = "SELECT FNEndLimit FROM BioSchoolSessionSetting";
            DateTime FNEndLimit = Convert.ToDateTime(new SqlCommand(strFNEndLimit, conSchool).ExecuteScalar().ToString());
            return FNEndLimit;
        }
        public static DateTime getANStarttime()
        {
            string strANStartTime = "SELECT ANStartTime FROM BioSchoolSessionSetting";
            DateTime ANStarttime = Convert.ToDateTime(new SqlCommand(strANStartTime, conSchool).ExecuteScalar().ToString());
            return ANStarttime;
        }
        public static DateTime getANStartlimit()
        {
            string strANStartLimit = "SELECT ANStartLimit FROM BioSchoolSessionSetting";
            DateTime ANStartLimit = Convert.ToDateTime(new SqlCommand(strANStartLimit, conSchool).ExecuteScalar().ToString());
            return ANStartLimit;
        }
        public static DateTime getANEndtime()
        {
            string strANEndTime = "SELECT ANEndTime FROM BioSchoolSessionSetting";
            DateTime ANEndtime = Convert.ToDateTime(new SqlCommand(strANEndTime, conSchool).ExecuteScalar());
            return ANEndtime;
        }
        public static DateTime getANEndlimit()
        {
            string strANEndLimit = "SELECT ANEndLimit FROM BioSchoolSessionSetting";
            DateTime ANEndLimit = Convert.ToDateTime(new SqlCommand(strANEndLimit, conSchool).ExecuteScalar().ToString());
            return ANEndLimit;
        }
        /// <summary>
        /// The interval is returned as unparsed text, so the caller decides its type.
        /// </summary>
        public static string getReadInterval()
        {
            string strReadInterval = "SELECT ReadInterval FROM BioSchoolSessionSetting";
            string ReadInterval = new SqlCommand(strReadInterval, conSchool).ExecuteScalar().ToString();
            return ReadInterval;
        }
        public static double getMinGap()
        {
            string strMinGap = "SELECT MinGap FROM BioSchoolSessionSetting";
            double MinGap = Convert.ToDouble(new SqlCommand(strMinGap, conSchool).ExecuteScalar());
            return MinGap;
        }
        /// <summary>
        /// Returns one more than the largest value of column fldnm in tableName, or 1 for an empty
        /// table, because ISNULL turns the NULL MAX into 0. For example, ids 1, 2 and 7 give 8.
        /// Both names are spliced into the SQL text, so they must be valid identifiers.
        /// </summary>
        public static Int64 getNewId(string fldnm, string tableName, SqlConnection conVal = null, object tranOb = null)
        {
            string sqlNewId;
            sqlNewId = "SELECT ISNULL(MAX(" + fldnm + "),0) + 1 FROM " + tableName;
            SqlCommand cmd;
            if ((conVal != null))
            {
                cmd = new SqlCommand(sqlNewId, conVal);
            }
            else
            {
                cmd = new SqlCommand(sqlNewId, conSchool);
            }
            // tranOb is typed object and cast, so a value that is not a SqlTransaction throws
            // InvalidCastException. The transaction must also belong to the command's connection.
            if ((tranOb != null))
            {
                cmd.Transaction = (SqlTransaction)tranOb;
            }
            return Convert.ToInt64(cmd.ExecuteScalar());
        }
        /// <summary>
        /// Returns GETDATE() as text, formatted by DateTime.ToString in the current culture;
        /// callers parse it back with Convert.ToDateTime.
        /// </summary>
        public static string getServerDate(SqlTransaction tranObj = null)
        {
            string strDate;
            SqlCommand cmd;
            strDate = "SELECT GETDATE() AS Date";
            if ((tranObj == null))
                cmd = new SqlCommand(strDate, conSchool);
            else
                cmd = new SqlCommand(strDate, conSchool, tranObj);
            return cmd.ExecuteScalar().ToString();
        }

        /// <summary>
        /// Decides from the calendar of the division's course. A weekend day is a working day only
        /// if the calendar has a row for today, and a weekday only if it has none. For example, a
        /// Saturday with a row gives true and a Monday with a row gives false. A row counts
        /// whatever its Holiday value is.
        /// </summary>
        public static bool isWorkingDay(int divisionId)
        {
            SqlCommand cmd;
            SqlDataAdapter adp;
            DataSet ds;
            cmd = new SqlCommand(" SELECT StudentCalendarDetails.Holiday FROM Divisions INNER JOIN " +
                " StudentCalendarDetails ON Divisions.CourseID =  StudentCalendarDetails.CourseId " +
                "Where Divisions.divisionID = @divisionId And StudentCalendarDetails.Calendardate = @calendarDate", conSchool);
            cmd.Parameters.AddWithValue("@divisionId", divisionId);
            // The date is sent as text with an English month abbreviation, whatever the culture.
            cmd.Parameters.AddWithValue("@calendarDate", Convert.ToDateTime(getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture));
            adp = new SqlDataAdapter(cmd);
            ds = new DataSet();
            adp.Fill(ds);
            ds.Dispose();

            // Both checks take the day from the database server's clock, not the local machine's,
            // and read it again for each test.
            if ((IsWeekend(Convert.ToDateTime(getServerDate())) && ds.Tables[0].Rows.Count > 0))
            {
                return true;
            }
            if ((!IsWeekend(Convert.ToDateTime(getServerDate())) && ds.Tables[0].Rows.Count == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true for Saturday and Sunday at any time of day, and false otherwise.
        /// </summary>
        public static bool IsWeekend(DateTime dateToCheck)
        {
            int dayOfWeek = (int)dateToCheck.DayOfWeek;

            if (dayOfWeek == (int)DayOfWeek.Saturday || dayOfWeek == (int)DayOfWeek.Sunday)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
