/*
 * Imports one day of punches from a networked biometric device and turns them into student
 * attendance records. The user picks a machine, whose IP, port and member type come from
 * BioAttendanceMachineConfig, and connects through ZkemClient. Read then copies that day's punches
 * into the staging table BioTMPAttendance. Update opens one transaction on
 * ClsConnection.conSchool, lets save build each division's register and each student's
 * check-in/check-out row from the staging table, and runs FNUpdate or ANUpdate to mark the
 * forenoon or afternoon column against limits from BioSchoolSessionSetting. The isRead flag links
 * the steps: Read sets it, and the form reset and any date change clear it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;
using Biometric.Class;
using BioMetrixCore;
using System.ServiceProcess;
using System.Net.NetworkInformation;

namespace Biometric.Forms
{
    public partial class frmManualRead : System.Windows.Forms.Form
    {
        /// <summary>
        /// Setting this property does the UI work for a connection change as well as storing the
        /// flag. True shows the connected status, turns Connect into Disconnect, enables Read and
        /// locks the machine combo. False also calls objZkeeper.Disconnect, so it may only be set
        /// to false once a ZkemClient exists. Each caller here makes sure of that, either by
        /// checking the flag first or by creating the client just before.
        /// </summary>
        public bool IsDeviceConnected
        {
            get
            {
                return isDeviceConnected;
            }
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
                    // The device session is closed here, so every path that sets the property to
                    // false also disconnects the device.
                    objZkeeper.Disconnect();
                    btnConnect.Text = "Connect";
                    ToggleControls(false);
                    cboMachine.Enabled = true;
                }
            }
        }

        /// <summary>
        /// A new client is created on each Connect click that passes validation, with
        /// RaiseDeviceEvent as its callback. GetLogData reads through it, so Read depends on a
        /// prior Connect. That is why ToggleControls keeps Read disabled while no device is
        /// connected.
        /// </summary>
        public BioMetrixCore.ZkemClient objZkeeper;
        private bool isDeviceConnected;
        /// <summary>
        /// Set by btnRead_Click once BioTMPAttendance holds the punches for the picked date.
        /// Cleared by initform and by dtpFromDate_ValueChanged.
        /// </summary>
        private bool isRead;
        /// <summary>
        /// Set once in init and read by initMachine to decide which machine member types appear in
        /// the combo.
        /// </summary>
        private bool isDeviceBothTypeAccepted;
        private string cnstFormCaption = "Manual Read - Student";
        /// <summary>
        /// Member type of the machine last looked up by getMachineDetals. GetLogData uses it to
        /// decide which enroll numbers to stage. It stays empty until a machine is chosen.
        /// </summary>
        private string memberType = "";

        public frmManualRead()
        {
            InitializeComponent();
        }

        //Form Initial Setting
        private void init()
        {
            ClsGeneral.showTitleIcon(this);
            // String equality is case-sensitive, so only the exact value "TRUE" sets the flag;
            // "true" or any other value leaves it false.
            if (ClsProject.getParams("BOTH_STUDENTS_AND_STAFFS_USE_SAME_MACHINE", ClsConnection.conReg, null) == "TRUE")
            {
                isDeviceBothTypeAccepted = true;
            }
           
            // initform must run after the flag above is set, because initMachine inside it reads
            // the flag to build the machine filter.
            initform();
        }

        //initialise the form values
        private void initform()
        {
            initMachine();
            cboMachine.Enabled = true;
            tbxDeviceIP.Text = "";
            tbxPort.Text = "";
            btnConnect.Text = "Connect";
            lblReading.Visible = false;
            ToggleControls(false);
            // Setting Value raises dtpFromDate_ValueChanged whenever the date actually changes,
            // and that handler also clears isRead.
            dtpFromDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);
            // Forenoon is the default choice; btnUpdate_Click runs ANUpdate only when this button
            // is unchecked.
            rdbForeNoon.Checked = true;
            ShowStatusBar("", false);
            dtpFromDate.Focus();
            isRead = false;
        }

        //Toggle the controls if device is connected or disconnected
        private void ToggleControls(bool value)
        {
            // Only Read depends on a live connection. Update works purely from the staging table,
            // and Ping and Connect stay enabled.
            btnRead.Enabled = value;
        }

        //Event raised when device is disconnected
        private void RaiseDeviceEvent(object sender, string actionType)
        {
            // Called by ZkemClient with an action name. Only "Disconnected" is handled; any other
            // name falls to the default branch and does nothing.
            switch (actionType)
            {
                case "Disconnected":
                    {
                        ShowStatusBar("The device is switched off", true);
                        // Writes the backing field rather than IsDeviceConnected, so the setter's
                        // objZkeeper.Disconnect call is skipped. The UI changes the setter would
                        // make are repeated by hand below.
                        isDeviceConnected = false;
                        btnConnect.Text = "Connect";
                        ToggleControls(false);
                        cboMachine.Enabled = true;

                        break;
                    }

                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// A blank or whitespace-only message hides the label instead of showing an empty bar. The
        /// type flag picks one of two backgrounds: callers pass true for connection and success
        /// messages and false for errors and failed pings.
        /// </summary>
        public void ShowStatusBar(string message, bool type)
        {
            if (message.Trim() == string.Empty)
            {
                lblStatus.Visible = false;
                return;
            }
            lblStatus.Visible = true;
            lblStatus.Text = message;
            lblStatus.ForeColor = System.Drawing.Color.White;
            if (type)
            {
                lblStatus.BackColor = System.Drawing.Color.FromArgb(79, 208, 154);
            }
            else
            {
                lblStatus.BackColor = System.Drawing.Color.FromArgb(230, 112, 134);
            }
        }

        //get machine details based on the changed values
        private void getMachineDetals()
        {
            // Reads the selected machine's IP, port and member type. If SelectedValue is null it
            // is sent as DBNull, and "MachineId = NULL" matches no row.
            SqlCommand cmdMachine = new SqlCommand(" SELECT MachineIP, MachinePort, AutoConnect,MemberType from BioAttendanceMachineConfig Where MachineId = @MachineId", ClsConnection.conSchool);
            cmdMachine.Parameters.AddWithValue("@MachineId", cboMachine.SelectedValue ?? DBNull.Value);
            SqlDataAdapter adpr = new SqlDataAdapter(cmdMachine);
            DataSet ds = new DataSet();
            adpr.Fill(ds);
            adpr.Dispose();
            // When no row matches, the IP and port boxes and memberType keep whatever values they
            // had before.
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.tbxDeviceIP.Text = ds.Tables[0].Rows[0]["MachineIP"].ToString();
                this.tbxPort.Text = ds.Tables[0].Rows[0]["MachinePort"].ToString();
                this.memberType = ds.Tables[0].Rows[0]["MemberType"].ToString();
            }
        }

        //initialise the machine dropdown with Machine number
        private void initMachine()
        {
            string strAcceptedLogType = "";
            // Builds the extra WHERE text for the machine list. Normally only member type 'Y' is
            // listed; type 'B' is added when students and staff share a machine.
            if (!isDeviceBothTypeAccepted)
            {
                strAcceptedLogType = " AND MemberType = 'Y'";
            }
            else
            {
                strAcceptedLogType = " AND (MemberType = 'Y' OR  MemberType = 'B') ";
            }
            // The table argument carries the whole WHERE clause, so strAcceptedLogType must begin
            // with " AND" to follow the AutoConnect condition.
            ClsProject.ucboFillBySort("MachineId", "MachineNo", "BioAttendanceMachineConfig WHERE  AutoConnect='Y'" + strAcceptedLogType, cboMachine, ClsConnection.conSchool, false, false, 2, "MachineNo");
        }

        //processes the read data and stores it in the attendance tables
        private void save(DateTime readDate, SqlTransaction tranObj)
        {
            // Goes through every division in SlOrder. For each division that has a working day on
            // readDate, it finds or creates the day's StudentAttendanceMaster row, gives every
            // current student a StudentAttendanceDetails row, and rewrites each staged student's
            // BioStudentAttendanceDet row. Every command passes tranObj, because SqlClient rejects
            // a command on conSchool that does not enlist the open transaction.
            SqlDataAdapter sqladapter = new SqlDataAdapter(new SqlCommand("SELECT DivisionID,SlOrder FROM Divisions ORDER BY SlOrder", ClsConnection.conSchool, tranObj));
            DataSet ds = new DataSet();
            sqladapter.Fill(ds);
            ds.Dispose();
            for (int count = 0; count < ds.Tables[0].Rows.Count; count++)
            {
                // A division whose date is not a working day gets no register rows. The UPDATEs in
                // FNUpdate and ANUpdate join on StudentAttendanceMaster by AttDate, so its
                // students are not marked either.
                if (isWorkingDay(int.Parse(ds.Tables[0].Rows[count]["DivisionID"].ToString()), readDate, tranObj))
                {
                    SqlCommand cmd;
                    long attendanceId;
                    // Find-or-create: the master row for this division and date is reused when
                    // present, so a second Update for the same date does not add another header.
                    cmd = new SqlCommand(" SELECT AttendanceId FROM StudentAttendanceMaster WHERE DivisionId = " + ds.Tables[0].Rows[count]["DivisionID"].ToString() + " AND AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "'", ClsConnection.conSchool, tranObj);
                    SqlDataReader sqlReader = cmd.ExecuteReader();
                    if (sqlReader.Read() == false)
                    {
                        // The reader is closed before getNewId and the INSERT run. A SqlConnection
                        // allows only one open reader at a time unless multiple active result sets
                        // are enabled.
                        sqlReader.Close();
                        attendanceId = Biometric.Class.ClsProject.getNewId("AttendanceId", "StudentAttendanceMaster", ClsConnection.conSchool, tranObj);
                        // The INSERT has no column list, so its values must follow the table's
                        // column order: id, division, date.
                        new SqlCommand("INSERT INTO StudentAttendanceMaster VALUES(" + attendanceId.ToString() + "," + ds.Tables[0].Rows[count]["DivisionID"].ToString() + ",'" + readDate.ToString("dd/MMM/yyyy") + "')", ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                    }
                    else
                    {
                        attendanceId = Convert.ToInt32(sqlReader.GetValue(0));
                        sqlReader.Close();
                    }
                    // TerminationStatus = 0 limits the register to current students of this
                    // division.
                    SqlDataAdapter daAdmno = new SqlDataAdapter(new SqlCommand("SELECT AdmissionNo FROM  Students WHERE (Students.TerminationStatus = 0) AND DivisionID = " + ds.Tables[0].Rows[count]["DivisionID"].ToString(), ClsConnection.conSchool, tranObj));
                    DataSet dsAdmno = new DataSet();
                    daAdmno.Fill(dsAdmno);
                    dsAdmno.Dispose();
                    for (int i = 0; i < dsAdmno.Tables[0].Rows.Count; i++)
                    {
                        cmd = new SqlCommand(" SELECT AttendanceId FROM StudentAttendanceDetails WHERE AttendanceId = " + attendanceId.ToString() + " AND AdmissionNo = " + dsAdmno.Tables[0].Rows[i]["AdmissionNo"].ToString(), ClsConnection.conSchool, tranObj);
                        SqlDataReader sqlReader2 = cmd.ExecuteReader();
                        // Existing detail rows are left as they are, so marks set by an earlier
                        // Update for the same date survive. New rows start with 'A' in both halves
                        // until FNUpdate or ANUpdate marks a half present.
                        if (sqlReader2.Read() == false)
                        {
                            sqlReader2.Close();
                            new SqlCommand("INSERT INTO StudentAttendanceDetails VALUES(" + attendanceId.ToString() + "," + dsAdmno.Tables[0].Rows[i]["AdmissionNo"].ToString() + ", 'A', 'A')", ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                        }
                        else
                        {
                            sqlReader2.Close();
                        }
                    }

                    string strStudentQry, strCheckinQry, strCheckoutQry, strStudentCheckinQry, strStudentCheckinCheckoutQry;
                    long BioAttendanceId;
                    // One row per student who has at least one staged punch; DISTINCT collapses
                    // repeated punches. Students without a DivisionID are left out.
                    strStudentQry = "  SELECT DISTINCT BioTMPAttendance.AdmissionId, Students.Name, Students.DivisionID, Students.GMobileno  FROM Students INNER JOIN BioTMPAttendance ON Students.AdmissionNo = BioTMPAttendance.AdmissionId  WHERE(Students.DivisionID IS NOT NULL) ";
                    // For each student and machine it takes the earliest punch time. ROW_NUMBER
                    // ordered by that time keeps only the machine with the student's earliest
                    // punch. Style 100 renders the time in the form 8:40AM.
                    strCheckinQry = " SELECT * FROM (SELECT     Students.AdmissionNo, BioTMPAttendance.MachineId, CONVERT(varchar(10), MIN(CAST(BioTMPAttendance.PunchTime AS time)), 100) AS MinTime, " +
                        " ROW_NUMBER() OVER(Partition by AdmissionNo ORDER BY  MIN(CAST(BioTMPAttendance.PunchTime AS time))) AS Row_Number " +
                        " FROM   Students INNER JOIN BioTMPAttendance ON Students.AdmissionNo = BioTMPAttendance.AdmissionId  GROUP BY Students.AdmissionNo, BioTMPAttendance.MachineId) AS Q1 WHERE Row_Number = 1";
                    // Mirrors the check-in query with MAX and a descending order, so row 1 is the
                    // machine holding the student's latest punch.
                    strCheckoutQry = " SELECT * FROM (SELECT     Students.AdmissionNo, BioTMPAttendance.MachineId, CONVERT(varchar(10), MAX(CAST(BioTMPAttendance.PunchTime AS time)), 100) AS MaxTime, " +
                        " ROW_NUMBER() OVER(Partition by AdmissionNo ORDER BY  max(CAST(BioTMPAttendance.PunchTime AS time)) desc) AS Row_Number " +
                        " FROM Students INNER JOIN BioTMPAttendance ON Students.AdmissionNo = BioTMPAttendance.AdmissionId  GROUP BY Students.AdmissionNo, BioTMPAttendance.MachineId) AS Q1 WHERE Row_Number = 1";
                    strStudentCheckinQry = " SELECT StudentQry.AdmissionId,StudentQry.Name,StudentQry.DivisionID,StudentQry.GMobileno,CheckinQry.MachineId AS CheckinMachineId,CheckinQry.MinTime AS CheckinTime " +
                        " FROM ( " + strStudentQry + " )  AS StudentQry  " +
                        " LEFT JOIN  ( " + strCheckinQry + " ) AS CheckinQry ON StudentQry.AdmissionId=CheckinQry.AdmissionNo ";
                    // Example: a student punching at 08:40 on machine 1, and at 10:00 and 15:30 on
                    // machine 2. Check-in is then machine 1 at 8:40AM and check-out is machine 2
                    // at 3:30PM. The division filter is applied last, to the joined rows.
                    strStudentCheckinCheckoutQry = " SELECT StudentCheckinQry.AdmissionId,StudentCheckinQry.Name,StudentCheckinQry.DivisionID,StudentCheckinQry.GMobileno,StudentCheckinQry.CheckinMachineId,StudentCheckinQry.CheckinTime " +
                      " ,CheckoutQry.MachineId AS CheckoutMachineId,CheckoutQry.MaxTime AS CheckoutTime " +
                        " FROM ( " + strStudentCheckinQry + " ) AS StudentCheckinQry LEFT JOIN " +
                         " (" + strCheckoutQry + " ) AS CheckoutQry ON  StudentCheckinQry.AdmissionId = CheckoutQry.AdmissionNo WHERE DivisionID = " + ds.Tables[0].Rows[count]["DivisionID"].ToString(); ;
                    SqlDataAdapter daBio = new SqlDataAdapter(new SqlCommand(strStudentCheckinCheckoutQry, ClsConnection.conSchool, tranObj));
                    DataSet dsBio = new DataSet();
                    daBio.Fill(dsBio);
                    if (dsBio.Tables.Count > 0)
                    {
                        if (dsBio.Tables[0].Rows.Count > 0)
                        {
                            for (int j = 0; j <= dsBio.Tables[0].Rows.Count - 1; j++)
                            {
                                // The first staged student of a division creates the
                                // BioStudentAttendance header for the date; the following students
                                // find it and reuse its id.
                                cmd = new SqlCommand(" SELECT AttendanceId FROM BioStudentAttendance WHERE DivisionId = " + dsBio.Tables[0].Rows[j]["DivisionID"].ToString() + " AND AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "'", ClsConnection.conSchool, tranObj);
                                sqlReader = cmd.ExecuteReader();
                                if (sqlReader.Read() == false)
                                {
                                    sqlReader.Close();
                                    BioAttendanceId = Biometric.Class.ClsProject.getNewId("AttendanceId", "BioStudentAttendance", ClsConnection.conSchool, tranObj);
                                    new SqlCommand("INSERT INTO BioStudentAttendance VALUES(" + BioAttendanceId.ToString() + "," + ds.Tables[0].Rows[count]["DivisionID"].ToString() + ",'" + readDate.ToString("dd/MMM/yyyy") + "')", ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                                }
                                else
                                {
                                    BioAttendanceId = Convert.ToInt32(sqlReader.GetValue(0));
                                    sqlReader.Close();
                                }
                                // Delete-then-insert: re-running Update for the same date replaces
                                // the student's biometric row rather than adding a second one.
                                new SqlCommand("DELETE FROM BioStudentAttendanceDet WHERE AttendanceId = " + BioAttendanceId.ToString() + " AND  AdmissionNo = " + dsBio.Tables[0].Rows[j]["AdmissionId"].ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                                // Both SMS flag columns are written as 'Y'. A student with a
                                // single punch gets the same time as both check-in and check-out.
                                new SqlCommand("INSERT INTO BioStudentAttendanceDet(AttendanceId,AdmissionNo,CheckInTime,CheckInSMS,CheckOutTime,CheckOutSMS,CheckinMachineId,CheckoutMachineId) " +
                                    " VALUES(" + BioAttendanceId.ToString() + ", " + dsBio.Tables[0].Rows[j]["AdmissionId"].ToString() + ",'" + dsBio.Tables[0].Rows[j]["CheckinTime"].ToString() + "','Y','" + dsBio.Tables[0].Rows[j]["CheckoutTime"].ToString() + "','Y'," + dsBio.Tables[0].Rows[j]["CheckinMachineId"].ToString() +
                                    "," + dsBio.Tables[0].Rows[j]["CheckoutMachineId"].ToString() + ")", ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
        }

        //Get Attendance data from biomatrix machine
        public void GetLogData(BioMetrixCore.ZkemClient objZkeeper, int machineNumber, int machineId, DateTime readDate)
        {
            // Walks the device's full general log and stages only the punches whose calendar date
            // equals readDate. Each staged row holds the enroll number, the time and machineId.
            // These inserts run on conSchool without a transaction, so rows written before a
            // failure stay in BioTMPAttendance.
            string dwEnrollNumber = "";
            int dwVerifyMode = 0;
            int dwInOutMode = 0;
            int dwYear = 0;
            int dwMonth = 0;
            int dwDay = 0;
            int dwHour = 0;
            int dwMinute = 0;
            int dwSecond = 0;
            int dwWorkCode = 0;

            // ReadAllGLogData loads the log for this machine number. SSR_GetGeneralLogData then
            // returns one record per call until it returns false, which ends the loop.
            objZkeeper.ReadAllGLogData(machineNumber);

            while (objZkeeper.SSR_GetGeneralLogData(machineNumber, out dwEnrollNumber, out dwVerifyMode,
                                   out dwInOutMode, out dwYear, out dwMonth, out dwDay, out dwHour, out dwMinute, out dwSecond, ref dwWorkCode))
            {
                // Only the date parts are compared, by formatting both values as dd/MMM/yyyy; the
                // time of day on readDate plays no part.
                if (new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond).ToString("dd/MMM/yyyy") == readDate.ToString("dd/MMM/yyyy"))
                {
                    // Example: a punch at 14:05:30 is stored as "02:05 PM". Seconds are dropped,
                    // and the SQL later casts this text back to time.
                    string strPunchTime = new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond).ToString("hh:mm tt");
                    // A non-numeric enroll number makes Convert.ToInt32 throw. That ends the read
                    // at that record, and btnRead_Click shows the error.
                    int intEnrollNumber = Convert.ToInt32(dwEnrollNumber);
                        // For a machine of member type "B", only enroll numbers below 50000 are
                        // staged. For any other member type, every punch of the day is staged.
                        if (memberType == "B")
                        {
                            if (intEnrollNumber < 50000)
                            {
                                SqlCommand cmd;
                                cmd = new SqlCommand("INSERT INTO BioTMPAttendance (AdmissionId,PunchTime,MachineId) " +
                                    " VALUES ( " + intEnrollNumber.ToString() + ",'" + strPunchTime + "'," + machineId.ToString() + ")", ClsConnection.conSchool);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            SqlCommand cmd;
                            cmd = new SqlCommand("INSERT INTO BioTMPAttendance (AdmissionId,PunchTime,MachineId) " +
                                " VALUES ( " + intEnrollNumber.ToString() + ",'" + strPunchTime + "'," + machineId.ToString() + ")", ClsConnection.conSchool);
                            cmd.ExecuteNonQuery();
                        }
                }    
            }
        }

        //updates the Final Attendance fornoon
        private void FNUpdate(DateTime readDate, SqlTransaction tranObj)
        {
            // Takes each student with a punch at or before FNEndTime and judges them on those
            // punches only. Each rule below is a separate UPDATE, so when several rules touch the
            // same column, the last one to run decides it. Every limit is read again from
            // BioSchoolSessionSetting each time it is compared.
            SqlDataAdapter da = new SqlDataAdapter(
               new SqlCommand("SELECT DISTINCT AdmissionId FROM BioTMPAttendance WHERE CAST(PunchTime AS TIME) <= CAST('" + getFNEndtime(tranObj).ToString("HH:mm:ss") + "' AS time)", ClsConnection.conSchool, tranObj));
            DataSet ds = new DataSet();
            da.Fill(ds);
            ds.Dispose();
            DateTime mintime, maxtime;
            TimeSpan diff;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                mintime = getFNMinTime(int.Parse(ds.Tables[0].Rows[i]["AdmissionId"].ToString()), tranObj);
                maxtime = getFNMaxTime(int.Parse(ds.Tables[0].Rows[i]["AdmissionId"].ToString()), tranObj);
                // Both times are parsed onto the same day, so the difference is the spread of the
                // punches within the window. Example: 08:55 to 11:00 gives 125 minutes.
                diff = maxtime - mintime;
                double mins = diff.TotalMinutes;
                // Example with MinGap 30 and FNStartLimit 09:15: punches at 08:55 and 09:05 are 10
                // minutes apart and 08:55 is not after 09:15, so ForNoon becomes P. A single punch
                // has a gap of 0 and is judged only by its time.
                if (mins <= getMinGap(tranObj) && mintime <= getFNStartlimit(tranObj))
                {
                    new SqlCommand(" UPDATE    StudentAttendanceDetails " +
                        " SET ForNoon = 'P' " +
                        " FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster  " +
                        " ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId " +
                        " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                }
                // A spread wider than MinGap whose last punch is before FNEndLimit marks the
                // forenoon absent. Example with FNEndLimit 12:30: 08:55 to 11:00 is 125 minutes
                // and 11:00 is before 12:30, so ForNoon becomes A.
                if (mins > getMinGap(tranObj) && maxtime < getFNEndlimit(tranObj))
                {
                    new SqlCommand(" UPDATE    StudentAttendanceDetails " +
                        " SET ForNoon = 'A' " +
                        " FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster " +
                        " ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId " +
                        " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                }

                // A wide spread that starts by FNStartLimit and reaches FNEndLimit marks the
                // forenoon present. Running after the absent rule, it overrides that rule when
                // both apply.
                if ((mins > getMinGap(tranObj)) && mintime <= getFNStartlimit(tranObj) && maxtime >= getFNEndlimit(tranObj))
                {
                    new SqlCommand(" UPDATE    StudentAttendanceDetails " +
                       " SET ForNoon = 'P' " +
                        " FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster  " +
                        " ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId " +
                        " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();

                }

                // An early enough forenoon punch also marks the afternoon present here. The next
                // rule can set it back to absent.
                if (mintime <= getANStartlimit(tranObj))
                {
                    new SqlCommand(" UPDATE    StudentAttendanceDetails " +
                     " SET AfterNoon = 'P' " +
                    " FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster " +
                    " ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId " +
                    " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                }

                // Runs after the afternoon-present rule, so a student whose forenoon punches
                // spread beyond MinGap and end before ANEndLimit ends with AfterNoon 'A'.
                if (mins > getMinGap(tranObj) && maxtime < getANEndlimit(tranObj))
                {
                    new SqlCommand(" UPDATE StudentAttendanceDetails " +
                        " SET AfterNoon = 'A' " +
                    " FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster " +
                    " ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId " +
                    " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                }
            }
        }

        //update the Afternoon attendance
        private void ANUpdate(DateTime readDate, SqlTransaction tranObj)
        {
            // Picks students with any punch after FNEndTime. Their earliest and latest times come
            // from getMinTime and getMaxTime, which span all of the student's staged punches for
            // the day, forenoon ones included. Only AfterNoon is written, using the same three
            // rules as the forenoon against the afternoon limits.
            SqlDataAdapter da = new SqlDataAdapter(
                new SqlCommand("SELECT DISTINCT AdmissionId FROM BioTMPAttendance WHERE CAST(PunchTime AS TIME) > CAST('" + getFNEndtime(tranObj).ToString("HH:mm:ss") + "' AS time)", ClsConnection.conSchool, tranObj));
            DataSet ds = new DataSet();
            da.Fill(ds);
            ds.Dispose();
            DateTime mintime, maxtime;
            TimeSpan diff;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                mintime = getMinTime(int.Parse(ds.Tables[0].Rows[i]["AdmissionId"].ToString()), tranObj);
                maxtime = getMaxTime(int.Parse(ds.Tables[0].Rows[i]["AdmissionId"].ToString()), tranObj);
                diff = maxtime - mintime;
                double mins = diff.TotalMinutes;
                // Example: punches at 08:40 and 15:30 give 410 minutes, so this rule does not
                // apply. If ANEndLimit were 15:00, the absent rule would not apply either, and the
                // last rule would mark P provided 08:40 is not after ANStartLimit.
                if (mins <= getMinGap(tranObj) && mintime <= getANStartlimit(tranObj))
                {
                    new SqlCommand(" UPDATE    StudentAttendanceDetails " +
                   " SET AfterNoon = 'P' " +
                  " FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster " +
                  " ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId " +
                  " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                }
                if (mins > getMinGap(tranObj) && maxtime < getANEndlimit(tranObj))
                {
                    new SqlCommand(" UPDATE StudentAttendanceDetails " +
                        " SET AfterNoon = 'A' " +
                      " FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster " +
                      " ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId " +
                      " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();
                }
                if ((mins > getMinGap(tranObj)) && mintime <= getANStartlimit(tranObj) && maxtime >= getANEndlimit(tranObj))
                {
                    new SqlCommand(" UPDATE StudentAttendanceDetails " +
                     " SET AfterNoon = 'P' " +
                   " FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster " +
                   " ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId " +
                   " WHERE AttDate = '" + readDate.ToString("dd/MMM/yyyy") + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString(), ClsConnection.conSchool, tranObj).ExecuteNonQuery();

                }

            }
        }

        //Get all required period of attandace and returnes them
        private static DateTime getFNStarttime(SqlTransaction tranObj)
        {
            // Each session getter reads one column of BioSchoolSessionSetting with ExecuteScalar,
            // which uses the first row returned. The text is parsed with Convert.ToDateTime, which
            // puts a time-only string on the current date. If the table is empty, ExecuteScalar
            // returns null and the ToString call throws.
            return Convert.ToDateTime(new SqlCommand("SELECT FNStartTime FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        private static DateTime getFNStartlimit(SqlTransaction tranObj)
        {
            return Convert.ToDateTime(new SqlCommand("SELECT FNStartLimit FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        private static DateTime getFNEndtime(SqlTransaction tranObj)
        {
            // Gives the cut-off that splits forenoon punches from afternoon ones; callers format
            // it as HH:mm:ss for the SQL comparisons. Unlike the other getters, it passes the
            // scalar to Convert.ToDateTime without ToString.
            return Convert.ToDateTime(new SqlCommand("SELECT FNEndTime FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar());
        }

        private static DateTime getFNEndlimit(SqlTransaction tranObj)
        {
            return Convert.ToDateTime(new SqlCommand("SELECT FNEndLimit FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        private static DateTime getANStarttime(SqlTransaction tranObj)
        {
            return Convert.ToDateTime(new SqlCommand("SELECT ANStartTime FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        private static DateTime getANStartlimit(SqlTransaction tranObj)
        {
            return Convert.ToDateTime(new SqlCommand("SELECT ANStartLimit FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        private static DateTime getANEndtime(SqlTransaction tranObj)
        {
            return Convert.ToDateTime(new SqlCommand("SELECT ANEndTime FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        private static DateTime getANEndlimit(SqlTransaction tranObj)
        {
            return Convert.ToDateTime(new SqlCommand("SELECT ANEndLimit FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        private static string getReadInterval(SqlTransaction tranObj)
        {
            // Returned as text, unparsed.
            return new SqlCommand("SELECT ReadInterval FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString();
        }

        private static double getMinGap(SqlTransaction tranObj)
        {
            // Read as a number of minutes; FNUpdate and ANUpdate compare it with
            // TimeSpan.TotalMinutes.
            return Convert.ToDouble(new SqlCommand("SELECT MinGap FROM BioSchoolSessionSetting", ClsConnection.conSchool, tranObj).ExecuteScalar());
        }

        /// <summary>
        /// Only whether a StudentCalendarDetails row exists for the division's course on readDate
        /// matters; the Holiday column's value is never read. A row flips the default: a weekday
        /// with no row is working, and a weekend day with a row is working.
        /// </summary>
        private static bool isWorkingDay(int divisionId, DateTime readDate, SqlTransaction tranObj)
        {
            SqlDataAdapter da = new SqlDataAdapter(
                    new SqlCommand(" SELECT StudentCalendarDetails.Holiday FROM Divisions INNER JOIN " +
                        " StudentCalendarDetails ON Divisions.CourseID =  StudentCalendarDetails.CourseId Where Divisions.divisionID = " + divisionId.ToString() + " And StudentCalendarDetails.Calendardate = '" + readDate.ToString("dd/MMM/yyyy") + "'", ClsConnection.conSchool, tranObj));
            DataSet ds = new DataSet();
            da.Fill(ds);
            ds.Dispose();
            // Example: a Saturday with a calendar row returns true here. A Wednesday with a row
            // matches neither branch and returns false.
            if ((IsWeekend(readDate) && ds.Tables[0].Rows.Count > 0))
            {
                return true;
            }

            if ((IsWeekend(readDate) == false && ds.Tables[0].Rows.Count == 0))
            {
                return true;
            }

            return false;
        }

        private static bool IsWeekend(DateTime dateToCheck)
        {
            // Saturday and Sunday are weekend days regardless of culture.
            int weekDay = (int)dateToCheck.DayOfWeek;
            if (weekDay == (int)DayOfWeek.Saturday || weekDay == (int)DayOfWeek.Sunday)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Earliest staged punch at or before FNEndTime, as a style-100 string such as 8:40AM,
        /// parsed onto the current date. A student with no such punch would make ExecuteScalar
        /// return null; FNUpdate only asks for students found by the same filter.
        /// </summary>
        private static DateTime getFNMinTime(long AdminNo, SqlTransaction tranObj)
        {
            return Convert.ToDateTime(
                new SqlCommand(" SELECT Convert(varchar(10),MIN(CAST(PunchTime AS time)),100) AS minTime FROM BioTMPAttendance " +
                " WHERE CAST(PunchTime AS TIME) <= CAST('" + getFNEndtime(tranObj).ToString("HH:mm:ss") + "' AS time)" +
                " GROUP BY AdmissionId HAVING AdmissionId = " + AdminNo.ToString(), ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        /// <summary>
        /// Latest punch at or before FNEndTime, built the same way as getFNMinTime.
        /// </summary>
        private static DateTime getFNMaxTime(long AdminNo, SqlTransaction tranObj)
        {
            return Convert.ToDateTime(
                new SqlCommand(" SELECT Convert(varchar(10),MAX(CAST(PunchTime AS time)),100) AS maxTime FROM BioTMPAttendance " +
                " WHERE CAST(PunchTime AS TIME) <= CAST('" + getFNEndtime(tranObj).ToString("HH:mm:ss") + "' AS time)" +
                " GROUP BY AdmissionId HAVING AdmissionId = " + AdminNo.ToString(), ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        /// <summary>
        /// Afternoon counterparts of the two methods above, using punches strictly after FNEndTime.
        /// </summary>
        private static DateTime getANMinTime(long AdminNo, SqlTransaction tranObj)
        {
            return Convert.ToDateTime(
                new SqlCommand(" SELECT Convert(varchar(10),MIN(CAST(PunchTime AS time)),100) AS minTime FROM BioTMPAttendance " +
                " WHERE CAST(PunchTime AS TIME) > CAST('" + getFNEndtime(tranObj).ToString("HH:mm:ss") + "' AS time)" +
                " GROUP BY AdmissionId HAVING AdmissionId = " + AdminNo.ToString(), ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        private static DateTime getANMaxTime(long AdminNo, SqlTransaction tranObj)
        {
            return Convert.ToDateTime(
                new SqlCommand(" SELECT Convert(varchar(10),MAX(CAST(PunchTime AS time)),100) AS maxTime FROM BioTMPAttendance " +
                " WHERE  CAST(PunchTime AS TIME) > CAST('" + getFNEndtime(tranObj).ToString("HH:mm:ss") + "' AS time)" +
                " GROUP BY AdmissionId HAVING AdmissionId = " + AdminNo.ToString(), ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        /// <summary>
        /// Earliest of all the student's staged punches, with no time window. ANUpdate uses this
        /// together with getMaxTime.
        /// </summary>
        private static DateTime getMinTime(long AdminNo, SqlTransaction tranObj)
        {
            return Convert.ToDateTime(
                new SqlCommand(" SELECT Convert(varchar(10),MIN(CAST(PunchTime AS time)),100) AS minTime FROM BioTMPAttendance " +
                " GROUP BY AdmissionId HAVING AdmissionId = " + AdminNo.ToString(), ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        private static DateTime getMaxTime(long AdminNo, SqlTransaction tranObj)
        {
            return Convert.ToDateTime(
                new SqlCommand(" SELECT Convert(varchar(10),MAX(CAST(PunchTime AS time)),100) AS maxTime FROM BioTMPAttendance " +
                " GROUP BY AdmissionId HAVING AdmissionId = " + AdminNo.ToString(), ClsConnection.conSchool, tranObj).ExecuteScalar().ToString());
        }

        /// <summary>
        /// Returns the database server's current date and time as text.
        /// </summary>
        private static string getServerDate(SqlTransaction tranObj)
        {
            return new SqlCommand("SELECT GETDATE() AS Date", ClsConnection.conSchool, tranObj).ExecuteScalar().ToString();
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        //form combo box event changed
        private void cboMachine_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reacts only while the combo has focus. Changes made while another control is active,
            // such as the filling done by initMachine, do not trigger a machine lookup.
            if (this.ActiveControl != null && this.ActiveControl.Name == "cboMachine")
            {
                try
                {
                    getMachineDetals();
                    // A different machine means a different IP and port, so an open connection is
                    // dropped and the user must connect again.
                    if (IsDeviceConnected)
                    {
                        IsDeviceConnected = false;
                        this.ToggleControls(IsDeviceConnected);
                    }
                    else
                    {
                        this.ToggleControls(IsDeviceConnected);
                    }
                }
                catch (System.Exception ex)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    MessageBox.Show(ex.Message);
                }
            }
        }

        //Form connect button click event
        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.ShowStatusBar(string.Empty, true);
                // The button doubles as Disconnect: when connected, a click only clears the flag,
                // and the setter closes the session.
                if (IsDeviceConnected)
                {
                    this.IsDeviceConnected = false;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                string ipAddress = this.tbxDeviceIP.Text.Trim();
                string port = this.tbxPort.Text.Trim();
                // Validation runs from cheapest to dearest: empty fields, port format, IP format,
                // then a ping. This happens before any ZkemClient is created.
                if (ipAddress == string.Empty || port == string.Empty)
                {
                    throw new System.Exception("The Device IP Address and Port is mandotory !!");
                }
                int portNumber = Convert.ToInt32(this.tbxPort.Text);
                if (!int.TryParse(port, out portNumber))
                {
                    throw new System.Exception("Not a valid port number");
                }
                if (!BioMetrixCore.UniversalStatic.ValidateIP(ipAddress))
                {
                    throw new System.Exception("The Device IP is invalid !!");
                }
                if (!BioMetrixCore.UniversalStatic.PingTheDevice(ipAddress))
                {
                    throw new System.Exception("The device at " + ipAddress + ":" + port + " did not respond!!");
                }
                objZkeeper = new BioMetrixCore.ZkemClient(RaiseDeviceEvent);
                // The setter receives Connect_Net's result. A failed connect therefore goes
                // through the false branch and disconnects the new client.
                IsDeviceConnected = objZkeeper.Connect_Net(ipAddress, portNumber);
            }
            catch (System.Exception er)
            {
                this.ShowStatusBar(er.Message, false);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        //Form ping button click event
        private void btnPing_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.ShowStatusBar(string.Empty, true);
                string ipAddress = this.tbxDeviceIP.Text.Trim();

                // Only the IP is checked; the port is not used for a ping.
                if (!BioMetrixCore.UniversalStatic.ValidateIP(ipAddress))
                {
                    throw new System.Exception("The Device IP is invalid !!");
                }
                if (BioMetrixCore.UniversalStatic.PingTheDevice(ipAddress))
                {
                    this.ShowStatusBar("The device is active", true);
                }
                else
                {
                    this.ShowStatusBar("Could not read any response", false);
                }
            }
            catch (System.Exception er)
            {
                this.ShowStatusBar(er.Message, false);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }



        //read button click
        private void btnRead_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                lblReading.Visible = true;
                // Clears the staging table outside any transaction, so after a successful read it
                // holds only this machine's punches for the picked date.
                new SqlCommand("DELETE FROM BioTMPAttendance", ClsConnection.conSchool).ExecuteNonQuery();
                // The combo's SelectedValue, the MachineId, is passed both as the device machine
                // number and as the id stored with each punch.
                this.GetLogData(this.objZkeeper, Convert.ToInt32(this.cboMachine.SelectedValue), Convert.ToInt32(this.cboMachine.SelectedValue), this.dtpFromDate.Value);
                // Set only after GetLogData returns. A failed read leaves isRead as it was, while
                // the staging table may hold a partial read.
                isRead = true;
                lblReading.Visible = false;
                MessageBox.Show("Reading Completed", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception er)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(er.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //returns the dates
        public IEnumerable<DateTime> EachDay(DateTime from, DateTime thru)
        {
            // Yields each calendar date from from to thru inclusive, with times dropped. Example:
            // 23:00 on one day to 01:00 two days later yields three dates. If from is after thru,
            // nothing is yielded.
            for (var day = from.Date; day.Date <= thru.Date; day = day.AddDays(1))
                yield return day;
        }

        //Form load event
        private void frmManualRead_Load(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // init loads the shared-machine setting before filling the combo; any failure is
                // shown and leaves the form open.
                init();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception ex)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(ex.Message);
            }
        }

        //Form close event
        private void frmManualRead_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closes the device session when the form closes, through the property setter.
            if (IsDeviceConnected)
            {
                IsDeviceConnected = false;
            }
        }

        //update button click event
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            SqlTransaction tranObj = null;
            bool isTrans = false;
            try
            {
                // isRead makes sure Read has filled BioTMPAttendance in this session, for the date
                // on the picker, before the register is built from it.
                if (isRead)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // conSchool must already be open for BeginTransaction. Everything save,
                    // FNUpdate and ANUpdate write commits or rolls back together.
                    tranObj = ClsConnection.conSchool.BeginTransaction();
                    isTrans = true;

                    // The picker's short-format text parses back to midnight of the shown date.
                    // FNUpdate and ANUpdate get Value instead, but they use only its date part.
                    save(Convert.ToDateTime(dtpFromDate.Text), tranObj);

                    if (rdbForeNoon.Checked)
                    {
                        FNUpdate(dtpFromDate.Value, tranObj);
                    }
                    else
                    {
                        ANUpdate(dtpFromDate.Value, tranObj);
                    }

                    if (isTrans)
                    {
                        tranObj.Commit();
                        isTrans = false;
                    }
                    else
                    {
                        tranObj.Rollback();
                    }
                    MessageBox.Show("Attendance Updated", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                else
                {
                    MessageBox.Show("Read Data Before Update Attendance", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception er)
            {
                // isTrans is true only between BeginTransaction and Commit, so a failure in save
                // or in the updates rolls back all of their writes.
                if (isTrans)
                {
                    tranObj.Rollback();
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(er.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Close button click event
        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        //refresh button click event
        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Resets the form but leaves the device connection and the staging table as they
                // are.
                initform();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception ex)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        private void btnClearData_Click(object sender, EventArgs e)
        {
            // Empties the staging table immediately, outside any transaction, without asking for
            // confirmation.
            new SqlCommand("DELETE FROM BioTMPAttendance", ClsConnection.conSchool).ExecuteNonQuery();
            MessageBox.Show("Data cleared", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // The punches read are those of the date read; another date needs a new Read.
        private void dtpFromDate_ValueChanged(object sender, EventArgs e)
        {
            isRead = false;
        }

        /// <summary>
        /// Does nothing; btnUpdate_Click reads rdbForeNoon.Checked directly when deciding between
        /// FNUpdate and ANUpdate.
        /// </summary>
        private void rdbForeNoon_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rdbAfterNoon_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
