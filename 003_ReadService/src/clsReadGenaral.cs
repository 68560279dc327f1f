/*
 * Static helpers and settings used by the service: global flags and names, a character-shifting
 * encrypt and decrypt pair, a short code built from a hyphenated description, and the log file
 * path that Service1 writes through AppendLine.
 */
using System;
using System.Configuration;
using System.Windows;
using System.Data.SqlClient;
using System.Web;
using System.Net.Mail;
using System.Web.UI;
using Microsoft.VisualBasic;

namespace ReadService
{
    class clsReadGenaral
    {        
        public static long gConnetedSoftwareType = -1;
        public static String gSQLServerName = "";        
        public static String gMachineName = "";
        public static String gServerName = "";
        public static bool gAutoSMS = false;
        public static bool gAutoAbsentSMS = false;
        public static bool gAutoInSMS = false;
        public static bool gAutoOutSMS = false;
        public static string gAbsentSendTime = "";

        public const string gCnstDBPwd = "DB_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Adds 55 to each character code, so 'A' (65) becomes 'x' (120). The loop length is the
        /// trimmed length, and reading starts at the first character of the input. An empty input
        /// leaves X null, so null is returned.
        /// </summary>
        public static string encrypt(string inputString)
        {
            int K = 0;
            int code = 0;
            int len = 0;
            string X = null;

            len = Strings.Len(Strings.Trim(inputString));

            for (K = 1; K <= len; K++)
            {
                code = Strings.Asc((Strings.Mid(inputString, K, 1)));
                X = X + Strings.Chr(code + 55);
            }
            return X;
        }
        /// <summary>
        /// Reverses encrypt by subtracting 55 from each code, turning 'x' back into 'A'.
        /// </summary>
        public static string decrypt(string inputString)
        {
            int K = 0;
            int code = 0;
            int len = 0;
            string X = null;

            len = Strings.Len(Strings.Trim(inputString));

            for (K = 1; K <= len; K++)
            {
                code = Strings.Asc((Strings.Mid(inputString, K, 1)));
                X = X + Strings.Chr(code - 55);
            }
            return X;
        }
        /// <summary>
        /// Joins the last two characters before and after the first hyphen, so "AB12-CD34" gives
        /// "1234". Text without a hyphen has no second part, and indexing it throws.
        /// </summary>
        public static string getConShort(string Desc)
        {
            string[] descSplit = new string[1];
            descSplit = Strings.Split(Desc, "-");
            return Strings.Right(descSplit[0], 2) + Strings.Right(descSplit[1], 2);
        }

        /// <summary>
        /// With an InstallationName app setting, Readlog.txt goes in a subfolder of that name under
        /// the base folder. Otherwise it sits directly in the base folder.
        /// </summary>
        public static string getFilePath()
        {
            string fileName = "C:\\LORRATRA\\BioMetric";
            string installName = "";

            if (ConfigurationManager.AppSettings["InstallationName"] != null)
            {
                installName = ConfigurationManager.AppSettings["InstallationName"];
                fileName = fileName + "\\" + installName + "\\Readlog.txt";
            }
            else
            {
                fileName = "C:\\LORRATRA\\BioMetric\\Readlog.txt";
            }
            return fileName;
        }
    }
}
