/*
 * Holds the shared database and device connections as static fields. initConnection opens the
 * register database first. It then looks up the description of the academic year in
 * ClsGeneral.gAcademicYearID and uses it to name the school database it opens next. Both
 * connections are reused by the query helpers here and in ClsProject. ClsGeneral.GetRegistry must
 * have run first so that gSQLServerName holds the server. isBioMatrixConneted separately opens a
 * network link to an attendance device and keeps the client in objZkeeper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.VisualBasic;
using BioMetrixCore;
using Biometric;


namespace Biometric.Class
{
    public class ClsConnection
    {

        //initial connection string
        public static OleDbConnection conInit = null;
        //Register connection
        public static SqlConnection conReg = null;
        //School Connection
        public static SqlConnection conSchool = null;

        public static void initConnection()
        {
            try
            {
                //connect to register,Local
                string strReg = "Persist Security Info=True; Password=" +ClsGeneral.decrypt("Ž€…‹j|‰") + "; User ID=SA; Initial Catalog = REGISTER; Data SOURCE = " + ClsGeneral.gSQLServerName;

                // A still-open connection from an earlier call is closed before it is replaced, so
                // a repeat call reconnects with the current academic year.
                if (conReg != null)
                {
                    if (conReg.State == ConnectionState.Open)
                    {
                        conReg.Close();
                    }
                }
                conReg = new SqlConnection(strReg);
                conReg.Open();

                SqlCommand cmd = new SqlCommand("SELECT  Description FROM AcademicYear WHERE  AcademicYearID = " + ClsGeneral.gAcademicYearID.ToString(), conReg);

                SqlDataReader reader = cmd.ExecuteReader();
                using (reader)
                if (reader.Read())
                {
                    string objString = (String)(reader.GetValue(0));

                    // The database name comes from getConShort: a description "2019-2020" gives
                    // SCHOOL1920. If no row matches the year id, conSchool is left as it was.
                    string strSchool = "Persist Security Info=True; Password=" + ClsGeneral.decrypt("Ž€…‹j|‰") + "; User ID=SA; Initial Catalog = SCHOOL" + ClsGeneral.getConShort(objString) + "; Data SOURCE = " + ClsGeneral.gSQLServerName;

                    if (conSchool != null)
                    {
                        if (conSchool.State == ConnectionState.Open)
                        {
                            conSchool.Close();
                        }
                    }
                    conSchool = new SqlConnection(strSchool);
                    conSchool.Open();

                    reader.Close();
                }
                reader.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string getServerDate()
        {
            DataTable dtbl = new DataTable();
            dtbl = getDataTable("SELECT CONVERT(DATE,GETDATE())", conReg);
            // GETDATE is cut to a date on the register server and formatted as day, abbreviated
            // month and four-digit year.
            return Strings.Format(dtbl.Rows[0][0], "dd/MMM/yyyy");

        }

        public static DataTable getDataTable(string sqlQry, System.Data.SqlClient.SqlConnection conVal)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = sqlQry;
            cmd.Connection = conVal;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds);

            // A statement that returns no result set fills no table, and an empty DataTable is
            // returned instead of null.
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return dt;
        }


        private DeviceManipulator manipulator = new DeviceManipulator();

        public static ZkemClient objZkeeper;

        /// <summary>
        /// Throws when the port is not an integer, and returns false without a connect attempt when
        /// the address fails validation or does not answer a ping. In those cases objZkeeper keeps
        /// its previous client; once the ping succeeds it is replaced, even if Connect_Net then
        /// fails.
        /// </summary>
        public static bool isBioMatrixConneted(string ipAddress, string port, int deviceno)
        {
            int portNo = 0;
            bool result = false;
            if (!int.TryParse(port, out portNo))
            {
                throw new Exception("Not a valid port number");
            }

            if (UniversalStatic.ValidateIP(ipAddress.Trim()))
            {

                if (UniversalStatic.PingTheDevice(ipAddress.Trim()))
                {

                    objZkeeper = new ZkemClient(RaiseDeviceEvent);
                    result = objZkeeper.Connect_Net(ipAddress, portNo);

                }

            }
            return result;
        }

        /// <summary>
        /// Handler given to each new ZkemClient; its empty body discards every device event.
        /// </summary>
        private static void RaiseDeviceEvent(object sender, string actionType)
        {
        }
    }



}
