/*
 * Reads one day's punch records from a networked attendance device into the BioTMPStaffAttendance
 * holding table, then turns them into forenoon and afternoon marks for each staff member. On load,
 * initform fills the machine list. Picking a machine loads its IP, port and member type; Connect
 * pings the device and opens a ZkemClient; Read empties the holding table and refills it with the
 * chosen date's punches. Update runs save and then FNUpdate or ANUpdate inside one transaction on
 * conSchool, so all rows for the date are committed together or not at all. The isRead flag ties
 * Update to an earlier Read of the same date, and memberType decides how enroll numbers become
 * staff ids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Biometric.Class;
using System.Data.SqlClient;
using System.Data;
using Biometric;
using System.Drawing;
using NotificationWindow;
using Microsoft.Reporting.WinForms;
using System.Security.Cryptography;
using Microsoft.VisualBasic;
using BioMetrixCore;



namespace Biometric.Forms
{
    public partial class frmStaffManualRead : Form
    {
        // The staff whose punches AttendanceUpdate, FNUpdate and ANUpdate take: those in a group
        // with session times, where the limits come from.
        const string strStaffInSessionGroupQry = "SELECT DISTINCT StaffId FROM BioTMPStaffAttendance WHERE StaffId IN (SELECT StaffAttendanceGroupDetails.StaffID FROM BioStaffSessionSetting INNER JOIN StaffAttendanceGroupDetails ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId)";

        /// <summary>
        /// The constructor only builds the controls. All setup that needs the database runs later
        /// in the Load handler, through initform.
        /// </summary>
        public frmStaffManualRead()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Puts the form back in its starting state. The Load and Refresh handlers both call it,
        /// and each of them catches its exceptions. It connects to nothing and reads nothing from
        /// the device.
        /// </summary>
        private void initform()
        {

            ClsGeneral.showTitleIcon(this);

            ClsGeneral.showTitleIcon(this);

            // Only the exact text TRUE sets the flag, and nothing in this form sets it back to
            // false. Once set, it stays set for the life of the form, including after Refresh. It
            // must be read before initMachine, because initMachine filters the machine list with
            // it.
            if(ClsProject.getParams("BOTH_STUDENTS_AND_STAFFS_USE_SAME_MACHINE",ClsConnection.conReg,null)=="TRUE")
                {
                isDeviceBothTypeAccepted = true;

            }

            // Fills the combo without raising a lookup. The machine's IP and port stay blank until
            // the user picks a machine while the combo has focus.
            initMachine();

            cboMachine.Enabled = true;

            tbxDeviceIP.Text = "";

            tbxPort.Text = "";

            btnConnect.Text = "Connect";

            lblReading.Visible = false;

            // Read stays disabled until the IsDeviceConnected setter enables it after a successful
            // connection.
            ToggleControls(false);

            // Setting the picker raises dtpFromDate_ValueChanged only when the value actually
            // changes. The isRead reset below therefore still matters when the date is unchanged.
            dtpFromDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);

            rdbForeNoon.Checked = true;
            ShowStatusBar("", false);

            dtpFromDate.Focus();

            // Any punches already in the holding table are no longer accepted for Update until a
            // new Read runs.
            isRead = false;
        }
  
        /// <summary>
        /// Builds a WHERE fragment that is appended to the table name and passed to the fill
        /// helper. Only machines marked AutoConnect='Y' are listed. When the both-types parameter
        /// is set, MemberType 'B' machines are listed as well as 'E' ones. Example: with the flag
        /// off, the source becomes BioAttendanceMachineConfig WHERE AutoConnect='Y' AND MemberType
        /// = 'E'.
        /// </summary>
        private void initMachine()
        {
            string sqry = "";
            if (!isDeviceBothTypeAccepted)
            {
                sqry = " AND  MemberType = 'E' ";
            }
            else{
                sqry = " AND (MemberType = 'E' OR  MemberType = 'B') ";
            }

            // MachineId is the value stored with each item, MachineNo is the text shown, and the
            // list is sorted by MachineNo.
            ClsProject.ucboFillBySort("MachineId", "MachineNo", "BioAttendanceMachineConfig WHERE AutoConnect='Y'" + sqry, cboMachine, ClsConnection.conSchool, false, false, 2, "MachineNo");
        }

        /// <summary>
        /// Fills cboStaffGroup from StaffAttendanceGroup in GroupOrder, with StaffAttendanceGroupId
        /// as each item's value.
        /// </summary>
        private void initGroup()
        {
            ClsProject.ucboFillBySort("StaffAttendanceGroupId", "AttendanceGroup", "StaffAttendanceGroup", cboStaffGroup, ClsConnection.conSchool, true, true, 2, "GroupOrder");

        }

        /// <summary>
        /// Shows one line of feedback in lblStatus. A true type gives the success background and
        /// false gives the failure background. The message must not be null, because Trim is called
        /// on it.
        /// </summary>
        public void ShowStatusBar(string message, bool type)
        {
            // An empty or all-blank message hides the label instead of showing an empty coloured
            // bar. Handlers use this to clear old feedback before they start work.
            if (message.Trim() == string.Empty)
            {
                lblStatus.Visible = false;
                return;
            }
            lblStatus.Visible = true;
            lblStatus.Text = message;
            lblStatus.ForeColor = Color.White;
            if (type)
                lblStatus.BackColor = Color.FromArgb(79, 208, 154);
            else
                lblStatus.BackColor = Color.FromArgb(230, 112, 134);
        }

        /// <summary>
        /// Storing the connection state also updates the UI. While connected, the machine combo is
        /// locked, so the open client always belongs to the machine shown.
        /// </summary>
        public bool IsDeviceConnected
        {
            get { return isDeviceConnected; }
            // Assigning false, including a failed Connect_Net result, calls objZkeeper.Disconnect.
            // objZkeeper must therefore exist before false is assigned. In this form, false is
            // assigned only after Connect has created the client, or when the getter already
            // reports a connection.
            set
            {
                isDeviceConnected = value;
                if (isDeviceConnected)
                {

                    ShowStatusBar("The device is connected !!", true);
                    btnConnect.Text = "Disconnect";
                    ToggleControls(true);
                    cboMachine.Enabled = false;
                }
                else
                {
                    ShowStatusBar("The device is diconnected !!", true);
                    // This runs for every assignment of false, even when the device never
                    // connected, so the client is asked to drop its session each time.
                    objZkeeper.Disconnect();
                    btnConnect.Text = "Connect";
                    ToggleControls(false);
                    cboMachine.Enabled = true;
                }
            }
        }

        /// <summary>
        /// This callback is handed to the ZkemClient constructor. Only the "Disconnected" action is
        /// handled; all others are ignored.
        /// </summary>
        private void RaiseDeviceEvent(object sender, string actionType)
        {
            switch (actionType)
            {
                case "Disconnected":
                    {
                        ShowStatusBar("The device is switched off", true);
                        // Writes the backing field rather than the IsDeviceConnected property, so
                        // Disconnect is not called on a device that has already gone away. The UI
                        // steps from the property's false branch are repeated here instead.
                        isDeviceConnected = false;
                        btnConnect.Text = "Connect";
                        ToggleControls(false);
                        cboMachine.Enabled = true;
                        break;
                    }

                default: break;
            }
        }

        /// <summary>
        /// Loads IP, port and member type for the selected machine into the read-only text boxes
        /// and into memberType. GetLogData later uses memberType to decide how enroll numbers are
        /// mapped.
        /// </summary>
        private void getMachineDetals()
        {
            SqlCommand cmdMachine = new SqlCommand(" SELECT MachineIP, MachinePort, AutoConnect,MemberType from BioAttendanceMachineConfig Where MachineId = @MachineId", ClsConnection.conSchool);
            // A null SelectedValue is sent as DBNull. No row can match it, so the fields keep
            // their previous text.
            cmdMachine.Parameters.AddWithValue("@MachineId", cboMachine.SelectedValue ?? DBNull.Value);
            SqlDataAdapter da = new SqlDataAdapter(cmdMachine);
            DataSet ds = new DataSet();
            da.Fill(ds);
            da.Dispose();
            // Only the first row is used. When no row is found, memberType keeps its old value,
            // which starts as an empty string.
            if (ds.Tables[0].Rows.Count > 0)
            {
                tbxDeviceIP.Text = ds.Tables[0].Rows[0]["MachineIP"].ToString();
                tbxPort.Text = ds.Tables[0].Rows[0]["MachinePort"].ToString();
                // Any value other than "B" makes GetLogData store enroll numbers unchanged.
                memberType = ds.Tables[0].Rows[0]["MemberType"].ToString();
       
            }

        }

        /// <summary>
        /// Only the Read button depends on the connection. Connect, Ping and Update stay enabled at
        /// all times.
        /// </summary>
        private void ToggleControls(bool value)
        {

            btnRead.Enabled = value;

        }

        /// <summary>
        /// Returns the earliest time of day among all of the staff member's rows in the holding
        /// table. The rows are not filtered by date, because GetLogData loads a single date.
        /// </summary>
        public static DateTime getMinTime(long staffId, SqlTransaction tranObj = null)
        {
            // CONVERT style 100 on a time value gives text such as "9:05AM". Convert.ToDateTime
            // turns it into today's date at that time. The value is therefore compared by its time
            // only, alongside limits that are parsed the same way. Callers pass staff ids that are
            // in the holding table; with no row, ExecuteScalar returns null and ToString throws.
            return Convert.ToDateTime(new SqlCommand("SELECT  Convert(varchar(10),MIN(CAST(PunchTime AS time)),100) AS minTime FROM BioTMPStaffAttendance GROUP BY StaffId HAVING StaffId = " + staffId.ToString() + "", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        public static DateTime getMaxTime(long staffId, SqlTransaction tranObj = null)
        {
            return Convert.ToDateTime(new SqlCommand(" SELECT Convert(varchar(10),MAX(CAST(PunchTime AS time)),100) AS maxTime FROM BioTMPStaffAttendance  GROUP BY StaffId HAVING StaffId = " + staffId.ToString() + "", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        /// <summary>
        /// Like getMinTime, except that only punches whose time of day is at or after startTime's
        /// HH:mm:ss count. For example, with a startTime of 13:00, a 09:10 punch is ignored and a
        /// 13:20 punch is returned.
        /// </summary>
        public static DateTime getANMinTime(long staffId, DateTime startTime, DateTime endTime, SqlTransaction tranObj = null)
        {
            return Convert.ToDateTime(new SqlCommand(" SELECT  Convert(varchar(10),MIN(CAST(PunchTime AS time)),100) AS minTime FROM BioTMPStaffAttendance  WHERE CAST(PunchTime AS time) >=  CAST('" + startTime.ToString("HH:mm:ss") + "' AS time) GROUP BY StaffId  HAVING StaffId = " + staffId.ToString() + "", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        public static DateTime getANMaxTime(long staffId, DateTime startTime, DateTime endTime, SqlTransaction tranObj = null)
        {
            return Convert.ToDateTime(new SqlCommand(" SELECT Convert(varchar(10),MAX(CAST(PunchTime AS time)),100) AS maxTime FROM BioTMPStaffAttendance  WHERE CAST(PunchTime AS time) >=  CAST('" + startTime.ToString("HH:mm:ss") + "' AS time) GROUP BY StaffId HAVING StaffId = " + staffId.ToString() + "", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        /// <summary>
        /// Yields the midnight of each day from from.Date through thru.Date, both included. For
        /// example, 10th to 12th gives three days. A from that is later than thru gives nothing.
        /// </summary>
        public IEnumerable<DateTime> EachDay(DateTime from, DateTime thru)
        {

            for (var day = from.Date; day.Date <= thru.Date; day = day.AddDays(1))
                yield return day;
        }

        /// <summary>
        /// Copies one day's punches from the device into BioTMPStaffAttendance. Each punch is
        /// stored as staff id, an "hh:mm tt" time string and the machine id. The inserts run on
        /// conSchool without a transaction, so each one is saved at once.
        /// </summary>
        public void GetLogData(BioMetrixCore.ZkemClient objZkeeper, int machineNumber, int machineId, DateTime readDate)
        {

            // Empties the holding table first, so it only ever holds the punches of the latest
            // read.
            new SqlCommand("DELETE FROM BioTMPStaffAttendance", ClsConnection.conSchool).ExecuteNonQuery();

            string dwEnrollNumber = "";
            int dwVerifyMode, dwInOutMode, dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond, dwWorkCode = 0;

            // Asks the device to load its whole log. The loop below then takes the records one at
            // a time until SSR_GetGeneralLogData returns false.
            objZkeeper.ReadAllGLogData(machineNumber);

            while (objZkeeper.SSR_GetGeneralLogData(machineNumber, out dwEnrollNumber, out dwVerifyMode, out dwInOutMode, out dwYear, out dwMonth, out dwDay, out dwHour, out dwMinute, out dwSecond, ref dwWorkCode))
            {
           
                // The device returns punches for all dates. A record is kept only when its day,
                // month and year, formatted the same way as readDate, match readDate.
                if (new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond).ToString("dd/MMM/yyyy") == readDate.ToString("dd/MMM/yyyy"))
                {

                    // Seconds are dropped and the time is kept as 12-hour text. For example,
                    // 13:07:45 is stored as "01:07 PM". The SQL queries cast this text back to
                    // time.
                    string fPunchTime = new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, 0).ToString("hh:mm tt");
                    // An enroll number that is not numeric makes Convert.ToInt32 throw. That stops
                    // the loop, and the punches inserted so far stay in the table.
                    int intEnrollNumber = Convert.ToInt32(dwEnrollNumber);

                    // On a machine of member type "B", 50000 is subtracted from the enroll number,
                    // and only a positive result is stored. For example, "50123" is stored as 123,
                    // while "123" becomes -49877 and is skipped.
                    if (memberType == "B")
                    {
                        intEnrollNumber = intEnrollNumber - 50000;
                        if (intEnrollNumber > 0)
                        {
                            new SqlCommand("INSERT INTO BioTMPStaffAttendance (StaffId,PunchTime,MachineId) VALUES (" + intEnrollNumber.ToString() + ",'" + fPunchTime + "'," + machineId.ToString() + ")", ClsConnection.conSchool).ExecuteNonQuery();


                        }
                    }
                    else
                    {
                        new SqlCommand("INSERT INTO BioTMPStaffAttendance (StaffId,PunchTime,MachineId) VALUES (" + intEnrollNumber.ToString() + ",'" + fPunchTime + "'," + machineId.ToString() + ")", ClsConnection.conSchool).ExecuteNonQuery();

                    }




                }
            }

        }

        /// <summary>
        /// Prepares the day's records for every staff member in any attendance group, in group
        /// order and then staff order. For each working day it ensures a StaffAttendanceMaster row
        /// for the date and a StaffAttendanceDetails row for the staff member, with 'A','A' for a
        /// new row. It also ensures a BioStaffAttendanceMaster row and replaces the staff member's
        /// check-in/check-out row. All of it runs in the caller's transaction.
        /// </summary>
        private void save(DateTime readDate,SqlTransaction transaction)
        {
            // A staff member who belongs to two groups appears twice and is processed twice. The
            // delete-then-insert below keeps the check-in/out row single.
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(" SELECT   StaffAttendanceGroupDetails.StaffID, StaffAttendanceGroupDetails.StaffOrder "+
                " FROM StaffAttendanceGroup "+
                " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId "+
                " ORDER BY StaffAttendanceGroup.GroupOrder, StaffAttendanceGroupDetails.StaffOrder ", ClsConnection.conSchool,transaction));
            long AttendanceId, BioAttendanceId;
            string strCheckinQry;
            string strCheckoutQry;
         
            SqlDataReader fRs;
            SqlDataReader fSXRs;
            SqlDataReader ms;
            DataSet ds = new DataSet();
            da.Fill(ds);
            da.Dispose();
            if (ds.Tables[0].Rows.Count > 0)
            {
              
                // Staff members with no punches still go through this loop. On a working day they
                // receive an 'A','A' details row, but no BioStaffAttendanceDet row, because the
                // check-in query returns nothing for them.
                for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                {
                    // isWorkingDay reads the staff register on conReg, outside this transaction.
                    // It also checks the staff calendar on conSchool, inside it.
                    if ( isWorkingDay(readDate,Convert.ToInt32(ds.Tables[0].Rows[k]["StaffID"]),transaction))
                    {
                        // The date's master row is looked up again for every staff member. After
                        // the first insert the lookup finds that row, so each date gets one master
                        // row for the whole run.
                        SqlCommand cmdAttendanceMaster = new SqlCommand(" SELECT AttendanceId FROM StaffAttendanceMaster WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "'", ClsConnection.conSchool, transaction);
                        fRs = cmdAttendanceMaster.ExecuteReader();
                        if (!fRs.Read())
                        {
                            fRs.Close();
                            // getNewId reads MAX+1 inside the same transaction as the insert that
                            // follows.
                            AttendanceId = getNewId("AttendanceId", "StaffAttendanceMaster", ClsConnection.conSchool, transaction);
                            new SqlCommand("INSERT INTO StaffAttendanceMaster VALUES(" + AttendanceId.ToString() + ",'"+ readDate.ToString("dd/MMM/yyyy") + "')", ClsConnection.conSchool, transaction).ExecuteNonQuery();
                        }
                        else
                        {
                            AttendanceId = Convert.ToInt32(fRs.GetValue(0));
                            fRs.Close();
                        }

                        // The WHERE on StaffID turns the LEFT JOIN into a plain existence check. A
                        // row comes back only when this staff member already has details for the
                        // date.
                        cmdAttendanceMaster = new SqlCommand(" SELECT StaffID FROM StaffAttendanceMaster LEFT JOIN "+
                            " StaffAttendanceDetails ON StaffAttendanceMaster.AttendanceId = StaffAttendanceDetails.AttendanceId "+
                            " WHERE StaffID = " + ds.Tables[0].Rows[k]["StaffID"].ToString() + " AND StaffAttendanceMaster.AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "'",
                        ClsConnection.conSchool,transaction);
                        fSXRs = cmdAttendanceMaster.ExecuteReader();
                        // Each reader is closed before the next command runs, because the
                        // connection can hold only one open reader. A new details row starts as
                        // absent for both sessions, and FNUpdate or ANUpdate can later set 'P'.
                        if (!fSXRs.Read())
                        {
                            fSXRs.Close();
                            new SqlCommand("INSERT INTO StaffAttendanceDetails VALUES(" + AttendanceId.ToString() + "," + ds.Tables[0].Rows[k]["StaffID"].ToString() + ", 'A', 'A')",ClsConnection.conSchool, transaction).ExecuteNonQuery();

                        }
                        fSXRs.Close();

                        // The same find-or-create pattern as above, for the master table that
                        // holds check-in and check-out times.
                        SqlCommand cmdBioAttendanceMaster = new SqlCommand(" SELECT AttendanceId FROM BioStaffAttendanceMaster WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "'", ClsConnection.conSchool, transaction);
                        ms = cmdBioAttendanceMaster.ExecuteReader();
                        if (!ms.Read())
                        {
                            ms.Close();
                            BioAttendanceId = getNewId("AttendanceId", "BioStaffAttendanceMaster", ClsConnection.conSchool, transaction);
                            new SqlCommand("INSERT INTO BioStaffAttendanceMaster VALUES(" + BioAttendanceId.ToString() + ",'" + readDate.ToString("dd/MMM/yyyy") + "')", ClsConnection.conSchool, transaction).ExecuteNonQuery();
                        }
                        else
                        {
                            BioAttendanceId = Convert.ToInt32(ms.GetValue(0));
                            ms.Close();
                        }


                            // Groups the staff member's punches by machine and takes the earliest
                            // time on each. ROW_NUMBER then keeps the machine with the earliest
                            // time. Casting to time compares times of day, whereas the stored text
                            // would sort "01:10 PM" before "09:00 AM". When two machines share the
                            // earliest minute, either one may be kept.
                            strCheckinQry = " SELECT * FROM (SELECT   Staffs.StaffID, BioTMPStaffAttendance.MachineId, CONVERT(varchar(10), MIN(CAST(BioTMPStaffAttendance.PunchTime AS time)), 100) AS MinTime, " +
                            " ROW_NUMBER() OVER(Partition by  Staffs.StaffID ORDER BY  MIN(CAST(BioTMPStaffAttendance.PunchTime AS time))) AS Row_Number " +
                            " FROM   Staffs " +
                            " INNER JOIN BioTMPStaffAttendance ON Staffs.StaffID = BioTMPStaffAttendance.StaffId " +
                            " WHERE Staffs.StaffID = " + ds.Tables[0].Rows[k]["StaffID"].ToString() + " GROUP BY  Staffs.StaffID, BioTMPStaffAttendance.MachineId) AS Q1 WHERE Row_Number = 1";

                            // The mirror of the check-in query. It takes the latest time per
                            // machine, orders machines by it descending and keeps the first, which
                            // gives the last punch of the day and the machine it came from.
                            strCheckoutQry = " SELECT * FROM (SELECT  Staffs.StaffID, BioTMPStaffAttendance.MachineId, CONVERT(varchar(10), MAX(CAST(BioTMPStaffAttendance.PunchTime AS time)), 100) AS MaxTime, " +
                            " ROW_NUMBER() OVER(Partition by  Staffs.StaffID ORDER BY  max(CAST(BioTMPStaffAttendance.PunchTime AS time)) desc) AS Row_Number " +
                            " FROM Staffs " +
                            " INNER JOIN BioTMPStaffAttendance ON Staffs.StaffID = BioTMPStaffAttendance.StaffId " +
                            " WHERE Staffs.StaffID = " + ds.Tables[0].Rows[k]["StaffID"].ToString() + " GROUP BY Staffs.StaffID, BioTMPStaffAttendance.MachineId) AS Q1 WHERE Row_Number = 1";

                            // Both subqueries are limited to one staff member and to Row_Number =
                            // 1, so at most one row comes back. Both sides come from the same
                            // punches, so a check-in row always has a matching check-out row, even
                            // when a single punch makes the two times equal.
                            SqlDataAdapter daBio = new SqlDataAdapter(new SqlCommand(" SELECT CheckinQry.StaffID,CheckinQry.MachineId AS CheckinMachineId,CheckinQry.MinTime AS CheckinTime,CheckoutQry.StaffID,CheckoutQry.MachineId AS CheckoutMachineId,CheckoutQry.MaxTime AS CheckoutTime " +
                            "FROM ( " + strCheckinQry + " )  AS CheckinQry LEFT JOIN  ( " + strCheckoutQry + " ) AS CheckoutQry  ON CheckinQry.StaffID=CheckoutQry.StaffID", ClsConnection.conSchool, transaction));
                            DataSet dsBio = new DataSet();
                            daBio.Fill(dsBio);
                            // No row means the staff member has no punches in the holding table,
                            // and nothing is written to BioStaffAttendanceDet.
                            if ((dsBio.Tables.Count > 0) && (dsBio.Tables[0].Rows.Count > 0))
                            {
                                for (int j = 0; j <= dsBio.Tables[0].Rows.Count - 1; j++)
                                {
                                    // Deleting before inserting means running Update again for the
                                    // same date replaces the staff member's check-in/out row
                                    // instead of adding a second one.
                                    new SqlCommand("DELETE FROM BioStaffAttendanceDet WHERE AttendanceId = " + BioAttendanceId.ToString() + " AND  StaffId = " + ds.Tables[0].Rows[k]["StaffID"].ToString(), ClsConnection.conSchool,transaction).ExecuteNonQuery();
                                    new SqlCommand("INSERT INTO BioStaffAttendanceDet " +
                                               " VALUES(" + BioAttendanceId.ToString() + ", " + ds.Tables[0].Rows[k]["StaffID"].ToString() + ",'" + dsBio.Tables[0].Rows[j]["CheckinTime"].ToString() + "',"
                                               + "'" + dsBio.Tables[0].Rows[j]["CheckoutTime"].ToString() + "'," + dsBio.Tables[0].Rows[j]["CheckinMachineId"].ToString() + "," + dsBio.Tables[0].Rows[j]["CheckoutMachineId"].ToString() + ")", ClsConnection.conSchool, transaction).ExecuteNonQuery();

                                }
                            }
                       
                    }
                }

                // Removes the previous day's staff detail rows where both sessions are 'P'.
                // Example: for a readDate of 14/Jan, the rows for 13/Jan are deleted.
                new SqlCommand(" DELETE FROM StaffAttendanceDetails " +
            " FROM StaffAttendanceDetails " +
            " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
            " WHERE ForNoon = 'P' AND AfterNoon = 'P' AND AttDate = '" + readDate.AddDays(-1).ToString("dd/MMM/yyyy") + "'", ClsConnection.conSchool,transaction).ExecuteNonQuery();
                
            }

        }

        /// <summary>
        /// Marks each session from punch times alone. Any punch before the staff member's FNEndTime
        /// sets ForNoon to 'P', and any punch at or after it sets AfterNoon to 'P'. Neither column
        /// is ever set to 'A' here. For example, with an FNEndTime of 12:30 and punches at 09:00
        /// and 15:00, both sessions become 'P'; with only the 09:00 punch, only ForNoon does.
        /// </summary>
        private void AttendanceUpdate(DateTime readDate, SqlTransaction tranObj)
        {

            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(strStaffInSessionGroupQry, ClsConnection.conSchool, tranObj));
            DataSet ds = new DataSet();
            da.Fill(ds);
            da.Dispose();
            if (ds.Tables[0].Rows.Count > 0)
            {

                for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                {
                    // getFNEndtime is read again for each of the two checks. Its seconds are kept,
                    // so a punch at exactly the end time counts as afternoon, not forenoon.
                    SqlDataAdapter da1 = new SqlDataAdapter(new SqlCommand("  SELECT 1 FROM BioTMPStaffAttendance WHERE StaffId = " + Convert.ToInt32(ds.Tables[0].Rows[k]["StaffId"]).ToString() + "  AND CAST(PunchTime AS time) < CAST('" + getFNEndtime(Convert.ToInt32(ds.Tables[0].Rows[k]["StaffId"]),tranObj).ToString("HH:mm:ss") + "' AS time)", ClsConnection.conSchool,tranObj));
                    DataSet ds1 = new DataSet();
                    da1.Fill(ds1);
                    da1.Dispose();
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        new SqlCommand(" UPDATE  StaffAttendanceDetails " +
                            " SET ForNoon = 'P' " +
                            " FROM  StaffAttendanceDetails " +
                            " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                            " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[k]["StaffId"]).ToString(), ClsConnection.conSchool,tranObj).ExecuteNonQuery();
                    }

                    // This is the complement of the check above, so every punch falls into exactly
                    // one of the two sessions.
                    SqlDataAdapter da2 = new SqlDataAdapter(new SqlCommand("  SELECT 1 FROM BioTMPStaffAttendance WHERE StaffId = " + Convert.ToInt32(ds.Tables[0].Rows[k]["StaffId"]).ToString() + "  AND CAST(PunchTime AS time) >= CAST('" + getFNEndtime(Convert.ToInt32(ds.Tables[0].Rows[k]["StaffId"]), tranObj).ToString("HH:mm:ss") + "' AS time)", ClsConnection.conSchool, tranObj));
                    DataSet ds2 = new DataSet();
                    da2.Fill(ds2);
                    da2.Dispose();
                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        new SqlCommand(" UPDATE   StaffAttendanceDetails " +
                            " SET AfterNoon = 'P' " +
                            " FROM  StaffAttendanceDetails " +
                            " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                            " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[k]["StaffId"]).ToString(), ClsConnection.conSchool,tranObj).ExecuteNonQuery();
                    }
                }
            }

        }
        /// <summary>
        /// Returns the next id as the column's current maximum plus one. An empty table gives 1,
        /// and a maximum of 41 gives 42. Column and table names go into the SQL as they are given.
        /// </summary>
        public static long getNewId(string fldnm, string tableName, SqlConnection conVal = null, object tranOb = null)
        {
            // ISNULL turns the NULL maximum of an empty table into 0 before the 1 is added.
            string sql = "SELECT ISNULL(MAX(" + fldnm + "),0) + 1 FROM " + tableName;

            SqlCommand cmd;

            if (conVal != null)
            {
                cmd = new SqlCommand(sql, conVal);
            }
            else
            {
                cmd = new SqlCommand(sql, conVal);
            }

            // tranOb is typed object and cast here, so a non-null value must be a SqlTransaction.
            // If it is not, the cast throws InvalidCastException.
            if (tranOb != null)
            {
                cmd.Transaction = (SqlTransaction)tranOb;
            }
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Looks up one setting by key in the Params table, using a parameterised query. It returns
        /// the first matching SValue, or an empty string when the key is missing.
        /// </summary>
        public static string getParams(string varnm, SqlConnection conVal, SqlTransaction tranObj=null)
        {
            string sql;
            DataTable sdt=new DataTable();
            SqlCommand scmd=new SqlCommand();           

            sql = "SELECT SValue FROM Params WHERE SKey=@SKey";

            scmd.CommandText = sql;
            // A null key is sent as an empty string, so the lookup finds no row and the method
            // returns "".
            scmd.Parameters.AddWithValue("@SKey", varnm ?? "");
            scmd.Connection = conVal;
            SqlDataAdapter da = new SqlDataAdapter(scmd);

            da.Fill(sdt);
            da.Dispose();
            // Callers convert the result with Convert.ToInt32. A missing key returns "", which
            // makes that conversion throw a FormatException and rolls back Update.
            if (sdt.Rows.Count > 0)
            { return sdt.Rows[0]["SValue"].ToString(); }
            else
                return "";

         
        }

        /// <summary>
        /// Decides whether readDate counts as a working day for one staff member. First the staff
        /// register is checked: a date before the joining value, or after the leaving value, is not
        /// a working day. Then the staff calendar decides. On a weekend, a calendar row makes the
        /// day a working day; on a weekday, a calendar row makes it a holiday. The Holiday column's
        /// value is never read, only whether a row exists.
        /// </summary>
        public static bool isWorkingDay(DateTime readDate,int staffId,SqlTransaction tranObj=null)
        {
            // This runs on conReg, which is not the connection that holds the Update transaction,
            // so it needs no transaction.
            SqlCommand cmdExitStaff = new SqlCommand("SELECT DOAUnderMgmt, DateOfLeaving FROM StaffRegister WHERE StaffID = " + staffId.ToString() + "", ClsConnection.conReg);
            DataSet ds;
            SqlDataReader calRs = cmdExitStaff.ExecuteReader();
            // A staff id with no register row skips both date checks and goes straight to the
            // calendar rule.
            if (calRs.Read())
            {
                if ((calRs.GetValue(0) != DBNull.Value) && Convert.ToDateTime(calRs.GetValue(0).ToString()) > readDate)
                {
                    calRs.Close();
                    return false;
                }
                if ((calRs.GetValue(1) != DBNull.Value) && Convert.ToDateTime(calRs.GetValue(1).ToString()) < readDate)
                {
                    calRs.Close();
                    return false;
                }
            }
            calRs.Close();

            // The calendar query runs on conSchool inside the caller's transaction, when there is
            // one.
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("SELECT Holiday FROM StaffCalendarDetails " +
            " WHERE StaffId = " + staffId.ToString() + "" +
            " AND Calendardate = '" + readDate.ToString("dd/MMM/yyyy") + "'",ClsConnection.conSchool,tranObj));
            ds = new DataSet();
            da.Fill(ds);
            da.Dispose();
            // Example: a Saturday with a calendar row is a working day, and a Saturday without one
            // is not.
            if ((IsWeekend(readDate)) && (ds.Tables[0].Rows.Count > 0))
            {
                return true;
            }
            // Example: a Tuesday without a calendar row is a working day, and a Tuesday with one
            // is treated as a holiday.
            if ((!IsWeekend(readDate)) && (ds.Tables[0].Rows.Count == 0))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Saturday and Sunday count as the weekend. The date's time of day plays no part.
        /// </summary>
        public static bool IsWeekend(DateTime dateToCheck)
        {
            int valueOfDay = (int)dateToCheck.DayOfWeek; //this will give you integer value of day in week.
            if (valueOfDay == (int)DayOfWeek.Saturday || valueOfDay == (int)DayOfWeek.Sunday) //checking if its weekend
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the server's current date and time as text, in .NET's default DateTime string
        /// format for the current culture. The transaction is attached only when one is given.
        /// </summary>
        public static string getServerDate(SqlTransaction tranObj = null)
        {
            string sql = "SELECT GETDATE() AS Date";
            SqlCommand cmd;

            if (tranObj == null)
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool);
            }
            else
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool,tranObj);
            }
            return cmd.ExecuteScalar().ToString();

        }

        /// <summary>
        /// Returns the FNStartLimit of the staff member's group session setting. In FNUpdate, a
        /// first punch at or before this time earns the forenoon. The joins lead from the staff
        /// member to the group and then to its session setting. If the staff member is in more than
        /// one group that has a setting, ExecuteScalar takes the first row.
        /// </summary>
        public static DateTime getFNStartlimit(int staffId, SqlTransaction tranObj = null)
        {
            string sql = " SELECT FNStartLimit " +
            " FROM  BioStaffSessionSetting " +
            " INNER JOIN  StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId " +
            " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId " +
            " WHERE StaffAttendanceGroupDetails.StaffID = "+staffId.ToString()+"";

            SqlCommand cmd;

            if (tranObj == null)
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool);
            }
            else
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool, tranObj);
            }


            // A staff member without a session setting gets null here, and ToString then throws.
            // Callers pass only staff from strStaffInSessionGroupQry, which requires a setting.
            return Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Returns FNEndLimit. In FNUpdate, a last punch before it marks the forenoon absent, and a
        /// last punch at or after it, together with an early enough first punch, marks the forenoon
        /// present.
        /// </summary>
        public static DateTime getFNEndlimit(int staffId, SqlTransaction tranObj = null)
        {
            string sql = " SELECT FNEndLimit " +
            " FROM  BioStaffSessionSetting " +
            " INNER JOIN  StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId " +
            " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId " +
            " WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";

            SqlCommand cmd;

            if (tranObj == null)
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool);
            }
            else
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool, tranObj);
            }

            return Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Returns ANStartLimit. FNUpdate and ANUpdate both compare the day's first punch with it
        /// to mark the afternoon present.
        /// </summary>
        public static DateTime getANStartlimit(int staffId, SqlTransaction tranObj = null)
        {
            string sql = " SELECT ANStartLimit " +
          " FROM  BioStaffSessionSetting " +
          " INNER JOIN  StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId " +
          " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId " +
          " WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";

            SqlCommand cmd;

            if (tranObj == null)
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool);
            }
            else
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool, tranObj);
            }

            return Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Returns ANEndLimit. A last punch before it marks the afternoon absent when the punches
        /// are spread more widely than the consecutive-gap setting.
        /// </summary>
        public static DateTime getANEndlimit(int staffId, SqlTransaction tranObj = null)
        {
            string sql = " SELECT ANEndLimit " +
         " FROM  BioStaffSessionSetting " +
         " INNER JOIN  StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId " +
         " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId " +
         " WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";

            SqlCommand cmd;

            if (tranObj == null)
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool);
            }
            else
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool, tranObj);
            }

            return Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Returns the configured FNStartTime of the session, which is separate from the start
        /// limit. It runs on the same join, and with the same first-row rule, as getFNStartlimit.
        /// </summary>
        public static DateTime getFNStarttime(int staffId, SqlTransaction tranObj = null)
        {
            string sql = " SELECT FNStartTime " +
            " FROM  BioStaffSessionSetting " +
            " INNER JOIN  StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId " +
            " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId " +
            " WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";

            SqlCommand cmd; 

            if (tranObj == null)
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool);
            }
            else
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool, tranObj);
            }

            return Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Returns FNEndTime. AttendanceUpdate uses it as the split point between forenoon and
        /// afternoon punches.
        /// </summary>
        public static DateTime getFNEndtime(int staffId, SqlTransaction tranObj = null)
        {
            string sql = " SELECT FNEndTime " +
            " FROM  BioStaffSessionSetting " +
            " INNER JOIN  StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId " +
            " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId " +
            " WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";

            SqlCommand cmd;

            if (tranObj == null)
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool);
            }
            else
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool, tranObj);
            }

            return Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Returns the ANEndTime of the staff member's session setting, using the same join and
        /// first-row rule as the other getters.
        /// </summary>
        public static DateTime getANEndtime(int staffId, SqlTransaction tranObj = null)
        {
            string sql = " SELECT ANEndTime " +
            " FROM  BioStaffSessionSetting " +
            " INNER JOIN  StaffAttendanceGroup ON BioStaffSessionSetting.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId " +
            " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId " +
            " WHERE StaffAttendanceGroupDetails.StaffID = " + staffId.ToString() + "";

            SqlCommand cmd;

            if (tranObj == null)
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool);
            }
            else
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool, tranObj);
            }

            return Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }
      
        /// <summary>
        /// Any exception from initform, for example a database error, is shown in a message box and
        /// the cursor is restored. The form still opens.
        /// </summary>
        private void frmStaffManualRead_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                initform();


                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Acts as a toggle. When already connected it disconnects. Otherwise it checks the fields
        /// and the network, then opens a new device client. Each failure is shown in the status
        /// bar.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty combo text means no machine is selected, so neither an IP nor a port
                // has been loaded.
                if (cboMachine.Text == "")
                {
                    MessageBox.Show("Select Machine",cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cboMachine.Focus();
                    return;
                }

                Cursor = Cursors.WaitCursor;
                ShowStatusBar(string.Empty, true);

                // The same button disconnects. The setter calls Disconnect, resets the button text
                // and unlocks the machine combo.
                if (IsDeviceConnected)
                {
                    IsDeviceConnected = false;
                    Cursor = Cursors.Default;
                    return;
                }

                string deviceIp = tbxDeviceIP.Text.Trim();
                string devicePort = tbxPort.Text.Trim();

                // Both fields are read-only and only getMachineDetals fills them. They stay empty
                // until a machine is picked while the combo has focus.
                if (deviceIp == string.Empty || devicePort == string.Empty)
                {
                    throw new Exception("The Device IP Address and Port is mandotory !!");
                }

                int port = Convert.ToInt32(tbxPort.Text);

                if (!int.TryParse(devicePort, out port))
                {
                    throw new Exception("Not a valid port number");
                }

                // The IP text is checked first and then pinged. An unreachable device fails here,
                // before a client is created.
                if (!UniversalStatic.ValidateIP(deviceIp))
                {
                    throw new Exception("The Device IP is invalid !!");
                }

                // This ping is separate from the Check Device Status button, so Connect does not
                // depend on that button being pressed first.
                if (!UniversalStatic.PingTheDevice(deviceIp))
                {
                    throw new Exception("The device at " + deviceIp + ":" + devicePort + " did not respond!!");
                }

                // A new client is created for every connection, with RaiseDeviceEvent registered
                // so the form hears when the device drops.
                objZkeeper = new BioMetrixCore.ZkemClient(RaiseDeviceEvent);
                // A false result goes through the setter's false branch. That branch calls
                // Disconnect on this client and shows the disconnected message.
                IsDeviceConnected = objZkeeper.Connect_Net(deviceIp, port);
 

            }
            catch (Exception ex)
            {
                ShowStatusBar(ex.Message, false);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Loading a new machine's details while connected first drops the current connection, so
        /// the open client always matches the fields shown.
        /// </summary>
        private void cboMachine_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only selection changes made while the combo has focus are acted on. Changes made
            // while focus is elsewhere, such as the list being filled by initform, are ignored.
            if (this.ActiveControl != null && this.ActiveControl.Name == "cboMachine")
            {
                try
                {
                    getMachineDetals();
                    // Both branches end with Read disabled. The setter already does this when
                    // connected, and the else branch does it when not connected.
                    if (IsDeviceConnected)
                    {
                        IsDeviceConnected = false;
                        ToggleControls(IsDeviceConnected);

                    }
                    else
                    {
                        ToggleControls(IsDeviceConnected);
                    }
                }
                catch (Exception ex)
                {
                    Cursor = Cursors.Default;
                    MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Copies the selected date's punches from the connected device into the holding table and
        /// allows Update. Read is enabled only while connected, so objZkeeper is set here.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                lblReading.Visible = true;

                // GetLogData empties the table too. This earlier delete means that even if the
                // device read fails, no punches from an older read are left behind.
                new SqlCommand("DELETE FROM BioTMPStaffAttendance", ClsConnection.conSchool).ExecuteNonQuery();
                // The machine's SelectedValue, its MachineId, is passed both as the device's
                // machine number and as the id stored with each punch.
                GetLogData(objZkeeper, Convert.ToInt32(cboMachine.SelectedValue), Convert.ToInt32(cboMachine.SelectedValue), dtpFromDate.Value);
                // Set only when GetLogData returns without an exception, so a failed read leaves
                // Update refused, or still tied to the earlier read.
                isRead = true;

                lblReading.Visible = false;

                MessageBox.Show("Reading Completed",cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Cursor = Cursors.Default;

            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Checks only that the IP text is valid and that the device answers a ping. No device
        /// session is opened.
        /// </summary>
        private void btnPing_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ShowStatusBar(string.Empty, true);
                string deviceIp = tbxDeviceIP.Text.Trim();
                // A blank IP, for example before any machine is picked, fails this check and is
                // reported in the status bar.
                if (!UniversalStatic.ValidateIP(deviceIp))
                {
                    throw new Exception("The Device IP is invalid !!");
                }
                if (UniversalStatic.PingTheDevice(deviceIp))
                    ShowStatusBar("The device is active", true);
                else
                    ShowStatusBar("Could not read any response", false);
            }
            catch (Exception ex)
            {
                ShowStatusBar(ex.Message, false);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the day's attendance from the holding table. It does not talk to the device, so
        /// it works after a disconnect as long as isRead is still set.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {

            SqlTransaction fTransaction = null;
            // Tells the catch block whether a transaction was opened and has not yet been
            // committed, so it knows whether to roll back.
            Boolean isTrans = false;

            try
            {
                // Update is refused until Read has filled the holding table in this session of the
                // form. initform and a change of the date reset the flag.
                if (isRead)
                {



                    Cursor = Cursors.WaitCursor;

                    


                    // Every command that save, FNUpdate and ANUpdate run on conSchool is given
                    // this transaction. SqlClient refuses to run a command on a connection with an
                    // open local transaction unless that transaction is attached.
                    fTransaction = ClsConnection.conSchool.BeginTransaction();
                    isTrans = true;

                    // save must run first. It creates the details rows that FNUpdate and ANUpdate
                    // update, and an UPDATE finds nothing to change for a staff member without a
                    // row.
                    save(dtpFromDate.Value,fTransaction);

                    
                    // Only one session's rules run per Update. Even so, FNUpdate can also set
                    // AfterNoon, while ANUpdate leaves ForNoon alone.
                    if (rdbForeNoon.Checked)
                    {
                        FNUpdate(dtpFromDate.Value,fTransaction);
                    }
                    else
                    {
                            ANUpdate(dtpFromDate.Value,fTransaction);
                    }

                    // Clearing isTrans after the commit stops the catch block from rolling back a
                    // transaction that has already been committed, for example if the message box
                    // throws.
                    if (isTrans)
                    {
                        fTransaction.Commit();
                        isTrans = false;
                    }
                    else
                        fTransaction.Rollback();

                    
                    MessageBox.Show("Attendance Updated", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor = Cursors.Default;
                }
                else
                {
                    MessageBox.Show("Read Data Before Update Attendance", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Rolls back everything save and the session update wrote, so the date's rows are
                // left as they were before the click.
                if (isTrans)
                    fTransaction.Rollback();

                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs initform again, which resets the fields, buttons, date and isRead. It does not
        /// assign IsDeviceConnected, so the connection state is not touched.
        /// </summary>
        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                initform();
               

                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // The punches read are those of the date read; another date needs a new Read.
        private void dtpFromDate_ValueChanged(object sender, EventArgs e)
        {
            isRead = false;
        }

        /// <summary>
        /// Empties the holding table right away, outside any transaction, and leaves isRead
        /// unchanged. An Update that follows still runs save, which creates 'A','A' rows on working
        /// days. FNUpdate and ANUpdate then find no staff to mark.
        /// </summary>
        private void btnClearData_Click(object sender, EventArgs e)
        {
            new SqlCommand("DELETE FROM BioTMPStaffAttendance", ClsConnection.conSchool).ExecuteNonQuery();
            MessageBox.Show("Data cleared", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Morning rules for each staff member who has punches and a group with session times (the
        /// limits come from there). The gap is the number of minutes between the first and the last punch.
        /// </summary>
        private void FNUpdate(DateTime readDate,SqlTransaction tranObj)
        {
            // strStaffInSessionGroupQry limits the loop to staff who have punches and a session
            // setting. Staff without punches keep the marks that save gave them.
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(strStaffInSessionGroupQry,ClsConnection.conSchool,tranObj));
            DataSet ds = new DataSet();
            da.Fill(ds);
            da.Dispose();
            if (ds.Tables[0].Rows.Count > 0)
            {
               
                DateTime stime, etime;
                TimeSpan tp;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Both times come from all of the day's punches, not just the morning ones.
                    // One punch gives equal times and a gap of zero.
                    stime = getMinTime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj);
                    etime = getMaxTime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj);
                    // Example: first punch 09:00 and last punch 16:30 give 450 minutes.
                    tp = etime - stime;
                    // A gap no larger than the setting counts as one cluster of punches. Then only
                    // an early first punch matters. For example, with a setting of 30, a
                    // FNStartLimit of 09:15 and one punch at 09:00, ForNoon becomes 'P'. A lone
                    // punch after 09:15 leaves ForNoon unchanged.
                    if (tp.TotalMinutes <= Convert.ToInt32(getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", ClsConnection.conReg,tranObj)))
                    {
                        // Only 'P' can be set in this branch. When the condition fails, ForNoon
                        // keeps its current value, which is 'A' if save created the row for this
                        // run.
                        if (stime <= getFNStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj))
                        {
                            new SqlCommand(" UPDATE    StaffAttendanceDetails " +
                                " SET ForNoon = 'P' " +
                                " FROM  StaffAttendanceDetails " +
                                " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();

                        }
                    }
                    else
                    {
                        // With a wide gap, the last punch is checked against the forenoon end. For
                        // example, with a FNEndLimit of 12:30, a 09:00 to 12:00 day sets ForNoon
                        // to 'A'.
                        if (etime < getFNEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj))
                        {
                            new SqlCommand(" UPDATE    StaffAttendanceDetails " +
                                " SET ForNoon = 'A' " +
                                " FROM  StaffAttendanceDetails " +
                                " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();

                        }
                        // Both limits must hold. For example, 09:00 to 16:30 against 09:15 and
                        // 12:30 gives 'P'. A 09:40 to 16:30 day meets neither condition and leaves
                        // ForNoon unchanged.
                        if ((stime <= getFNStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj)) && (etime >= getFNEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj)))
                        {
                            new SqlCommand(" UPDATE    StaffAttendanceDetails " +
                                " SET ForNoon = 'P' " +
                                " FROM  StaffAttendanceDetails " +
                                " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();

                        }
                    }


                    // The afternoon is also marked here from the first punch alone. With an
                    // ANStartLimit of 13:45, a single 09:00 punch sets AfterNoon to 'P', and the
                    // next check cannot undo this, because the gap is zero.
                    if (stime <= getANStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj))
                    { new SqlCommand(" UPDATE    StaffAttendanceDetails SET AfterNoon = 'P' FROM  StaffAttendanceDetails INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString(), ClsConnection.conSchool,tranObj).ExecuteNonQuery(); }
                    // Runs after the line above, so it can overwrite that 'P'. For example, 09:00
                    // to 12:00 with a setting of 30 and an ANEndLimit of 16:00 first sets 'P' and
                    // then sets 'A'.
                    if ((tp.TotalMinutes > Convert.ToInt32(getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", ClsConnection.conReg, tranObj))) && (etime < getANEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj)))
                    { new SqlCommand(" UPDATE    StaffAttendanceDetails SET AfterNoon = 'A' FROM  StaffAttendanceDetails INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString(), ClsConnection.conSchool,tranObj).ExecuteNonQuery(); }
                }
            }           
        }

        /// <summary>
        /// Returns the server's current time of day as a DateTime on today's date. The date part
        /// comes from Convert.ToDateTime parsing a time-only string.
        /// </summary>
        public static DateTime getServerTime(SqlTransaction tranObj = null)
        {
            // Style 100 puts the time at the end, for example " 9:05AM". RIGHT 7 cuts it off, and
            // LTRIM drops the space left by a one-digit hour.
            string sql = "SELECT LTRIM(RIGHT(CONVERT(VARCHAR(20), GETDATE(), 100), 7)) AS Time";
            SqlCommand cmd;

            if (tranObj == null)
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool);
            }
            else
            {
                cmd = new SqlCommand(sql, ClsConnection.conSchool, tranObj);
            }

            return Convert.ToDateTime(cmd.ExecuteScalar());
        }



        /// <summary>
        /// The same rules as FNUpdate, for the same staff members, applied to the AfterNoon column and
        /// the AN limits only. The morning column is not touched.
        /// </summary>
        private void ANUpdate(DateTime readDate,SqlTransaction tranObj)
        {
            // The same set of staff as FNUpdate. A staff member without punches for the day is not
            // visited and keeps the AfterNoon mark that save gave.
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(strStaffInSessionGroupQry,ClsConnection.conSchool,tranObj));
            DataSet ds = new DataSet();
            da.Fill(ds);
            da.Dispose();
            if (ds.Tables[0].Rows.Count > 0)
            {
               
                DateTime stime, etime;
                TimeSpan tp;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // As in FNUpdate, the whole day's first and last punches are used, so a
                    // morning punch counts as the first punch here too.
                    stime = getMinTime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj);
                    etime = getMaxTime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj);
                    tp = etime - stime;
                    // Example: with a setting of 30, an ANStartLimit of 13:45 and punches at 13:30
                    // and 13:50, the gap is 20 minutes, so only the 13:30 start is checked and
                    // AfterNoon becomes 'P'.
                    if (tp.TotalMinutes <= Convert.ToInt32(getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", ClsConnection.conReg)))
                    {
                        if (stime <= getANStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj))
                        {
                            new SqlCommand(" UPDATE    StaffAttendanceDetails " +
                                " SET AfterNoon = 'P' " +
                                " FROM  StaffAttendanceDetails " +
                                " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();

                        }
                    }
                    else
                    {
                        // Example: with an ANEndLimit of 16:00, a 13:30 to 15:00 day, a gap of 90
                        // minutes, sets AfterNoon to 'A'.
                        if (etime < getANEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj))
                        {
                            new SqlCommand(" UPDATE StaffAttendanceDetails " +
                                   " SET AfterNoon = 'A' " +
                                   " FROM  StaffAttendanceDetails " +
                                   " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                   " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();

                        }
                        // Example: 13:30 to 16:30 meets both the 13:45 and 16:00 limits and gives
                        // 'P'. A 14:00 to 16:30 day meets neither this check nor the one above, so
                        // AfterNoon is left unchanged.
                        if ((stime <= getANStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj)) && (etime >= getANEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]),tranObj)))
                        {
                            new SqlCommand(" UPDATE StaffAttendanceDetails " +
                                   " SET AfterNoon = 'P' " +
                                   " FROM  StaffAttendanceDetails " +
                                   " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                   " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();

                        }
                    }
                }
            }
        }

        
    }
}
