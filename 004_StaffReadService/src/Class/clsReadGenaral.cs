/*
 * Holds process-wide settings that clsStaffReadConnection.GetRegistry fills from the registry,
 * along with a reversible character-shift cipher, helpers that build a database name suffix and a
 * log file path, and plain holders for attendance-device records. The static fields keep their
 * empty or -1 values until GetRegistry runs, so initConnection has no server name before that
 * call.
 */
using System;

namespace StaffReadService.Class {
    class clsReadGenaral {
        #region DBVariable
        public const string gCnstDBPwd = "Ž€…‹j|‰";
        /// <summary>
        /// Stays -1 until GetRegistry stores the Softwaretype registry value here, and a missing
        /// value is stored as 0.
        /// </summary>
        public static long gConnetedSoftwareType = -1;
        public static string gSQLServerName = "";
        public static string gMachineName = "";
        public static string gServerName = "";
        public static string gIsStudent = "";
        public static string gIsStaff = "";
        public static string gStaffAttendanceFor = "";
        #endregion DBVariable

        #region EncrptAndDecript
        /// <summary>
        /// Adds 55 to each character code, so 'A' (65) becomes 'x' (120). Characters are read from
        /// position 1 for as many as the trimmed length counts. Empty input returns null, because
        /// the result starts null and the loop never runs.
        /// </summary>
        public static string encrypt(string inputString) {
            int i = 0;
            int j = 0;
            int k = 0;
            string sztempCode = null;
            k = Microsoft.VisualBasic.Strings.Len(Microsoft.VisualBasic.Strings.Trim(inputString));
            for (i = 1; i <= k; i++) {
                j = Microsoft.VisualBasic.Strings.Asc(Microsoft.VisualBasic.Strings.Mid(inputString, i, 1));
                sztempCode = sztempCode + Microsoft.VisualBasic.Strings.Chr(j + 55);
            }
            return sztempCode;
        }

        /// <summary>
        /// Reverses encrypt by subtracting 55 from each character code, so 'x' (120) returns to 'A'
        /// (65).
        /// </summary>
        public static string decrypt(string inputString) {
            int i = 0;
            int j = 0;
            int k = 0;
            string sztempCode = null;
            k = Microsoft.VisualBasic.Strings.Len(Microsoft.VisualBasic.Strings.Trim(inputString));
            for (i = 1; i <= k; i++) {
                j = Microsoft.VisualBasic.Strings.Asc(Microsoft.VisualBasic.Strings.Mid(inputString, i, 1));
                sztempCode = sztempCode + Microsoft.VisualBasic.Strings.Chr(j - 55);
            }
            return sztempCode;
        }
        #endregion EncrptAndDecript

        #region getMethods
        /// <summary>
        /// Joins the last two characters of the first two '-' pieces, so '2019-2020' gives '19' +
        /// '20' = '1920'. Input with no '-' leaves one piece, and valueDesc[1] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string getConShort(string Desc) {
            string[] valueDesc = new string[1];
            valueDesc = Microsoft.VisualBasic.Strings.Split(Desc, "-", -1, Microsoft.VisualBasic.CompareMethod.Binary);

            return (Microsoft.VisualBasic.Strings.Right(valueDesc[0], 2) + Microsoft.VisualBasic.Strings.Right(valueDesc[1], 2));
        }

        /// <summary>
        /// With InstallationName set to 'Main', the log goes in a Main subfolder under the
        /// BioMetric folder; without that setting it goes directly in that folder.
        /// </summary>
        public static string getFilePath() {
            string filePath = @"C:\LORRATRA\BioMetric";
            string strInstallationname = "";

            if (System.Configuration.ConfigurationManager.AppSettings["InstallationName"] != null) {
                strInstallationname = System.Configuration.ConfigurationManager.AppSettings["InstallationName"];
                filePath = filePath + "\\" + strInstallationname + "\\StaffReadlog.txt";
            } else {
                filePath = @"C:\LORRATRA\BioMetric\StaffReadlog.txt";
            }
            return filePath;
        }

        #endregion getMethods

       

    }
    class DeviceTimeInfo {
        public string DeviceTime { get; set; }
    }
    public class MachineInfo {
        public int MachineNumber { get; set; }
        public int IndRegID { get; set; }
        public string DateTimeRecord { get; set; }
        /// <summary>
        /// Parses DateTimeRecord, keeps only the date text and parses again, which gives midnight:
        /// '2020-03-05 14:30:00' yields 2020-03-05 00:00. Every read reparses and throws
        /// FormatException on non-date text.
        /// </summary>
        public DateTime DateOnlyRecord { get { return DateTime.Parse(DateTime.Parse(DateTimeRecord).ToString("yyyy-MM-dd")); } }
        /// <summary>
        /// Reparsing the 'hh:mm:ss tt' text attaches the current date, so the same record yields
        /// 14:30:00 on today's date.
        /// </summary>
        public DateTime TimeOnlyRecord { get { return DateTime.Parse(DateTime.Parse(DateTimeRecord).ToString("hh:mm:ss tt")); } }
    }
    class UserIDInfo {
        public int MachineNumber { get; set; }
        public int EnrollNumber { get; set; }
        public int BackUpNumber { get; set; }
        public int Privelage { get; set; }
        public int Enabled { get; set; }
    }
    class UserInfo {
        public int MachineNumber { get; set; }
        public string EnrollNumber { get; set; }
        public string Name { get; set; }
        public int FingerIndex { get; set; }
        public string TmpData { get; set; }
        public int Privelage { get; set; }
        public string Password { get; set; }
        public bool Enabled { get; set; }
        public string iFlag { get; set; }
    }
}
