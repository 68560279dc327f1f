/*
 * Runs one attendance pass against the school database and records the result in the log file. It
 * rebuilds the day's attendance sheets, copies today's punches from each auto-connect attendance
 * machine into BioTMPAttendance, then turns each student's first and last punch into forenoon and
 * afternoon 'P' or 'A' marks. OnStart and Process follow the same order: clear the punch table,
 * save, read the machines through GetLogData, run the SMS steps, apply FNUpdate or ANUpdate
 * depending on server time, then send attendance inside a transaction. All SQL goes through the
 * shared clsReadConnection.conSchool connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.ServiceProcess;
using System.Windows.Forms;
using ReadService.Class;
using BioMetrixCore;

namespace ReadService
{
    /// <summary>
    /// The whole pass runs synchronously inside OnStart, so the service reports started only after
    /// the pass finishes or fails.
    /// </summary>
    public class Service1 : ServiceBase
    {
        //Zkkeeper machines Object declaration
        public ZkemClient objZkeeper;
        private DeviceManipulator manipulator = new DeviceManipulator();

        //Transaction Variables
        bool transObStatus = false;
        /// <summary>
        /// Shared with the SMS helpers and opened near the end of each pass. transObStatus marks it
        /// as begun and not yet committed.
        /// </summary>
        SqlTransaction transObj;

        //File path creation for logging purpose
        static string filePath = clsReadGenaral.getFilePath();

        public Service1()
        {
            InitializeComponent();
        }

        #region Service Start, Stop, Events and it's methods

        /// <summary>
        /// When start of service. Process are called from here
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            // Any exception not caught by an inner handler ends the pass here and is only logged.
            // A failure while reading one machine therefore skips the remaining machines and every
            // later step.
            try
            {
                // Registry settings are loaded before initConnection opens conSchool. A false
                // result skips the whole pass.
                clsReadConnection.GetRegistry();
                if (clsReadConnection.initConnection())
                {
                    // Clearing the punch table first means FNUpdate and ANUpdate see only the
                    // punches read in this pass.
                    SqlCommand delCommand = new SqlCommand("DELETE FROM BioTMPAttendance", clsReadConnection.conSchool);

                    delCommand.ExecuteNonQuery();
                    // save runs before the machines are read, so today's StudentAttendanceDetails
                    // rows exist for FNUpdate and ANUpdate to update.
                    save();

                    // Only machines with AutoConnect 'Y' are read, and MemberType 'E' machines are
                    // left out. MemberType is passed on to GetLogData, where 'B' limits which
                    // enrol numbers are kept.
                    SqlDataAdapter daMachine = new SqlDataAdapter(" SELECT MachineId,MachineNo,MachineIP, MachinePort, AutoConnect,MemberType from BioAttendanceMachineConfig Where AutoConnect='Y' AND MemberType <> 'E' ", clsReadConnection.conSchool);
                    DataSet dsMachine = new DataSet();

                    daMachine.Fill(dsMachine);
                    daMachine.Dispose();

                    // Machines are handled one row at a time, and the objZkeeper field is replaced
                    // with a new client for each one.
                    for (int i = 0; i < dsMachine.Tables[0].Rows.Count; i++)
                    {
                        objZkeeper = new ZkemClient(new Action<object, string>(RaiseDeviceEvent));

                        // When Connect_Net returns false, the machine's MachineStatus becomes 'N'
                        // and the loop moves on to the next row.
                        if (objZkeeper.Connect_Net(dsMachine.Tables[0].Rows[i]["MachineIP"].ToString(), Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachinePort"])))
                        {
                            GetLogData(objZkeeper, Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachineNo"]), Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachineId"]), dsMachine.Tables[0].Rows[i]["MemberType"].ToString());
                            objZkeeper.Disconnect();
                            // Status 'Y' is written only after the log has been read and the
                            // device disconnected. The id passes through Convert.ToInt32, so only
                            // a number is placed into the SQL text.
                            new SqlCommand("UPDATE BioAttendanceMachineConfig SET MachineStatus = 'Y' WHERE MachineId = " + Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachineId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();

                            AppendLine("AttendanceMachine Machine Status updated");
                        }
                        else
                        {
                            new SqlCommand("UPDATE BioAttendanceMachineConfig SET MachineStatus = 'N' WHERE MachineId = " + Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachineId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();                            
                            AppendLine("Can't connect machine no." + dsMachine.Tables[0].Rows[i]["MachineNo"].ToString());
                            AppendLine("AttendanceMachine Machine Status re updated");
                        }
                    }

                    // isSMS chooses between loading SMS settings and having the helpers save
                    // attendance and update SMS status with the current transObj.
                    if (ReadService.Class.SMS.clsReadSMS.isSMS())
                    {
                        // SMS Process
                        ReadService.Class.SMS.clsReadSMS.loadSMSSettings();
                    }
                    else
                    {
                        ReadService.Class.SMS.clsReadSMS.saveStudentAttendance(transObj);
                        ReadService.Class.SMS.clsReadSMS.updatesmsstatus(transObj);
                    }

                    // The forenoon window includes both the FN start and FN end times. At exactly
                    // the FN end time, both this block and the afternoon block run.
                    if (clsReadConnection.getServerTime() >= clsReadConnection.getFNStarttime() && clsReadConnection.getServerTime() <= clsReadConnection.getFNEndtime())
                    {
                        FNUpdate();

                        // Absence recording has its own handler here. A failure in it is logged
                        // without stopping the afternoon block or the final send.
                        try
                        {                            
                            if (ReadService.Class.SMS.clsReadSMS.isValidAbsent() == true)
                            {
                                ReadService.Class.SMS.clsReadSMS.saveStudentAbsentDetails();
                            }
                        }
                        catch (Exception ex)
                        {
                            AppendLine(ex.Message);
                        }

                        AppendLine("ForeNoon Reading Started....");
                    }

                    // The afternoon window runs from FN end to AN end, both included. Unlike the
                    // forenoon block, an exception from the absence step here goes to the outer
                    // handler and ends the pass.
                    if (clsReadConnection.getServerTime() >= clsReadConnection.getFNEndtime() && clsReadConnection.getServerTime() <= clsReadConnection.getANEndtime())
                    {
                        ANUpdate();
                        AppendLine("AfterNoon Reading Started....");

                        if (ReadService.Class.SMS.clsReadSMS.isValidAbsent() == true)
                        {
                            ReadService.Class.SMS.clsReadSMS.saveStudentAbsentDetails();
                        }
                    }

                    try
                    {
                        // transObStatus is set right after BeginTransaction and cleared after
                        // Commit. The catch therefore rolls back only a transaction that was
                        // opened and not yet committed.
                        transObj = clsReadConnection.conSchool.BeginTransaction();

                        transObStatus = true;

                        // isValidSend only decides whether attendance is sent. When it is false,
                        // the empty transaction is still committed.
                        if (ReadService.Class.SMS.clsReadSMS.isValidSend()==true)
                        {
                            ReadService.Class.SMS.clsReadSMS.saveStudentAttendance(transObj);
                        }

                        if (transObStatus)
                        {
                            transObj.Commit();
                            transObStatus = false;
                        }
                        else
                        {
                            transObj.Rollback();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (transObStatus)
                        {
                            transObj.Rollback();
                        }
                        AppendLine(ex.Message);
                    }
                }
                else
                {
                    AppendLine("Database Connection could not establish..");
                }
            }
            catch (Exception ex)
            {
                AppendLine(ex.Message);
            }
        }

        private void RaiseDeviceEvent(object sender, string actionType)
        {
            if (actionType == "Disconnected")
            { }
        }

        /// <summary>
        /// Service Ended
        /// </summary>
        protected override void OnStop()
        {
            AppendLine("Read Service Stopped....");
        }

        /// <summary>
        /// Create daily Attendance dates
        /// </summary>
        private void save()
        {
            // Divisions are handled in SlOrder order. For each division on a working day, today's
            // master row and one detail row per active student are created at most once per day.
            SqlDataAdapter da = new SqlDataAdapter("SELECT DivisionID,SlOrder FROM Divisions ORDER BY SlOrder", clsReadConnection.conSchool);
            DataSet ds = new DataSet();
            da.Fill(ds);
            ds.Dispose();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Boolean isWorkingDay = false;

                // Whether a day is a working day is decided per division, so divisions can differ
                // on the same date.
                isWorkingDay = clsReadConnection.isWorkingDay(Convert.ToInt32(ds.Tables[0].Rows[i]["DivisionID"]));

                if (isWorkingDay)
                {
                    // Looking for today's master row first makes repeated passes on the same day
                    // create nothing new. The date is written as day, abbreviated month and
                    // four-digit year with the invariant culture.
                    SqlCommand cmdCheck = new SqlCommand(" SELECT 1 FROM StudentAttendanceMaster WHERE DivisionId = " + ds.Tables[0].Rows[i]["DivisionID"].ToString() + " AND AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "'", clsReadConnection.conSchool);
                    SqlDataReader dr = cmdCheck.ExecuteReader();
                    if (!dr.Read())
                    {
                        // The reader is closed before the inserts because they run on the same
                        // conSchool connection. ADO.NET does not allow another command on a
                        // connection with an open reader unless Multiple Active Result Sets is
                        // enabled.
                        dr.Close();
                        // getNewId supplies the next AttendanceId. The INSERT has no column list,
                        // so its values fill the columns by position: id, division, date.
                        long id = clsReadConnection.getNewId("AttendanceId", "StudentAttendanceMaster", clsReadConnection.conSchool);
                        new SqlCommand("INSERT INTO StudentAttendanceMaster VALUES(" + id.ToString() + "," + ds.Tables[0].Rows[i]["DivisionID"].ToString() + ",'" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "')", clsReadConnection.conSchool).ExecuteNonQuery();

                        // Only students with TerminationStatus 0 in this division get detail rows.
                        // A division with none keeps just the master row.
                        SqlDataAdapter daStudents = new SqlDataAdapter("SELECT AdmissionNo FROM  Students WHERE (Students.TerminationStatus = 0) AND DivisionID = " + ds.Tables[0].Rows[i]["DivisionID"].ToString(), clsReadConnection.conSchool);
                        DataSet dsStudents = new DataSet();
                        daStudents.Fill(dsStudents);
                        dsStudents.Dispose();
                        for (int j = 0; j < dsStudents.Tables[0].Rows.Count; j++)
                        {
                            // Each student's two mark columns start as 'A' and stay so unless
                            // FNUpdate or ANUpdate sets them to 'P'.
                            SqlCommand cmdDetails = new SqlCommand("INSERT INTO StudentAttendanceDetails VALUES(" + id.ToString() + ",@AdmissionNo, 'A', 'A')", clsReadConnection.conSchool);
                            cmdDetails.Parameters.AddWithValue("@AdmissionNo", dsStudents.Tables[0].Rows[j]["AdmissionNo"]);
                            cmdDetails.ExecuteNonQuery();
                        }

                        // Yesterday's detail rows with 'P' in both halves are deleted, leaving
                        // only rows that have at least one 'A'. The query has no DivisionId
                        // filter, so it covers every division; repeating it within the loop finds
                        // nothing more to delete.
                        new SqlCommand(" DELETE FROM StudentAttendanceDetails  FROM StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId  WHERE ForNoon = 'P' AND AfterNoon = 'P' AND AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).AddDays(-1).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "'", clsReadConnection.conSchool).ExecuteNonQuery();
                    }
                    dr.Close();
                }
                else
                {
                    // On a non-working day no sheet is made, but yesterday's fully present rows
                    // are still removed.
                    new SqlCommand(" DELETE FROM StudentAttendanceDetails  FROM StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId  WHERE ForNoon = 'P' AND AfterNoon = 'P' AND AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).AddDays(-1).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "'", clsReadConnection.conSchool).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Get Machine attendance data from device
        /// </summary>
        /// <param name="objZkeeper"></param>
        /// <param name="machineNumber"></param>
        /// <param name="machineId"></param>
        /// <param name="mType"></param>
        public void GetLogData(ZkemClient objZkeeper, int machineNumber, int machineId, string mType)
        {
            // Copies each stored log record from a connected device that falls on the server's
            // current date into BioTMPAttendance as enrol number, punch time and machine id.
            string sdwEnrollNumber = "";
            int idwTMachineNumber = 0;
            int idwMachineNumber = 0;
            int idwYear = 0;
            int idwMonth = 0;
            int idwDay = 0;
            int idwHour = 0;
            int idwMinute = 0;
            int idwSecond = 0;
            int idwError = 0;

            // After the device log is read, SSR_GetGeneralLogData is called repeatedly and yields
            // one record per iteration until it returns false.
            objZkeeper.ReadAllGLogData(machineNumber);
            while (objZkeeper.SSR_GetGeneralLogData(
                machineNumber,
                out sdwEnrollNumber,
                out idwTMachineNumber,
                out idwMachineNumber,
                out idwYear,
                out idwMonth,
                out idwDay,
                out idwHour,
                out idwMinute,
                out idwSecond,
                ref idwError))
            {
                // Date fields out of range make this constructor throw, which ends the pass
                // through the caller's outer handler.
                DateTime logDate = new DateTime(idwYear, idwMonth, idwDay, idwHour, idwMinute, idwSecond);

                // Both sides use the same current-culture format, so only the calendar date is
                // compared and the time is ignored.
                if (logDate.ToString("dd/MMM/yyyy") == Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy"))
                {
                    // Seconds are dropped: a punch at 14:07:42 is stored as "02:07 PM", so the
                    // later min and max times have minute precision.
                    string atndTimeStr = logDate.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                    // An enrol number that is not numeric throws FormatException here.
                    int admNo = Convert.ToInt32(sdwEnrollNumber);

                    // For MemberType 'B' machines, only enrol numbers below 50000 are stored: 1234
                    // is kept and 50000 is skipped. Every other type stores all numbers.
                    if (mType == "B")
                    {
                        if (admNo < 50000)
                        {
                            new SqlCommand("INSERT INTO BioTMPAttendance (AdmissionId,PunchTime,MachineId) VALUES ( " + admNo.ToString() + ",'" + atndTimeStr + "'," + machineId.ToString() + ")", clsReadConnection.conSchool).ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        new SqlCommand("INSERT INTO BioTMPAttendance (AdmissionId,PunchTime,MachineId) VALUES ( " + admNo.ToString() + ",'" + atndTimeStr + "'," + machineId.ToString() + ")", clsReadConnection.conSchool).ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Forenoon update Insert and Update
        /// </summary>
        private void FNUpdate()
        {
            // Picks students with at least one punch at or before the FN end time. Their min and
            // max are then taken over all their punches in the pass, not only the forenoon ones.
            string cmdStr = "SELECT DISTINCT AdmissionId FROM BioTMPAttendance WHERE CAST(PunchTime AS TIME) <= CAST('" + clsReadConnection.getFNEndtime().ToString("HH:mm:ss", CultureInfo.InvariantCulture) + "' AS time)";
            SqlDataAdapter da = new SqlDataAdapter(cmdStr, clsReadConnection.conSchool);
            DataSet ds = new DataSet();
            da.Fill(ds);
            ds.Dispose();
            // The query and each student's values are logged so the trace shows which case fired.
            AppendLine(cmdStr);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DateTime minTime = getMinTime(Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]));
                DateTime maxTime = getMaxTime(Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]));
                TimeSpan fmdiff = maxTime - minTime;

                // diff is the span between the first and last punch in minutes: punches at 08:40
                // and 12:45 give 245, and a single punch gives 0.
                double diff = fmdiff.TotalMinutes;
                AppendLine("CASEMINUDIFF " + diff.ToString());
                AppendLine("CASET1 " + minTime.ToString());
                AppendLine("CASET2 " + maxTime.ToString());
                AppendLine("CASESTARTLIMIT " + clsReadConnection.getFNStartlimit().ToString());
                
                // The five checks below run independently and in this order, so a later match
                // overwrites an earlier one for the same column. CASE4: a span of at most
                // getMinGap minutes, with the first punch no later than the FN start limit, marks
                // the forenoon present.
                if ((diff <= clsReadConnection.getMinGap()) && (minTime <= clsReadConnection.getFNStartlimit()))
                {
                    AppendLine("CASE4");
                    new SqlCommand(" UPDATE    StudentAttendanceDetails SET ForNoon = 'P' FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId WHERE AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();
                }

                // CASE5: a longer span that ends before the FN end limit marks the forenoon 'A'.
                // It never fires together with CASE6, which needs maxTime at or after that limit.
                if ((diff > clsReadConnection.getMinGap()) && (maxTime < clsReadConnection.getFNEndlimit()))
                {
                    AppendLine("CASE5");
                    new SqlCommand(" UPDATE    StudentAttendanceDetails SET ForNoon = 'A' FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId WHERE AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();
                }

                // CASE6 example with gap 10, FN start limit 09:00 and FN end limit 12:30: punches
                // at 08:40 and 12:45 give diff 245, minTime is at or before 09:00 and maxTime is
                // at or after 12:30, so the forenoon becomes 'P' and CASE5 is skipped.
                if ((diff > clsReadConnection.getMinGap()) && ((minTime <= clsReadConnection.getFNStartlimit()) && (maxTime >= clsReadConnection.getFNEndlimit())))
                {
                    AppendLine("CASE6");
                    new SqlCommand(" UPDATE    StudentAttendanceDetails SET ForNoon = 'P' FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId WHERE AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();
                }

                // CASE7 looks only at the first punch: arriving no later than the AN start limit
                // marks the afternoon present, whatever the span.
                if (minTime <= clsReadConnection.getANStartlimit())
                {
                    AppendLine("CASE7");
                    new SqlCommand(" UPDATE    StudentAttendanceDetails SET AfterNoon = 'P' FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId WHERE AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();
                }

                // CASE8 runs after CASE7 and overrides it: a span longer than the gap that ends
                // before the AN end limit sets the afternoon back to 'A'.
                if ((diff > clsReadConnection.getMinGap()) && (maxTime < clsReadConnection.getANEndlimit()))
                {
                    AppendLine("CASE8");
                    new SqlCommand(" UPDATE StudentAttendanceDetails SET AfterNoon = 'A' FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId WHERE AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();
                }
            }
        }

        private void ANUpdate()
        {
            // Picks students with any punch after the FN end time and sets only AfterNoon. As in
            // FNUpdate, min and max cover all of the student's punches, including forenoon ones.
            SqlDataAdapter da = new SqlDataAdapter("SELECT DISTINCT AdmissionId FROM BioTMPAttendance WHERE CAST(PunchTime AS TIME) > CAST('" + clsReadConnection.getFNEndtime().ToString("HH:mm:ss", CultureInfo.InvariantCulture) + "' AS time)", clsReadConnection.conSchool);
            DataSet ds = new DataSet();
            da.Fill(ds);
            ds.Dispose();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DateTime minTime = getMinTime(Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]));
                DateTime maxTime = getMaxTime(Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]));
                TimeSpan fmdiff = maxTime - minTime;
                double diff = fmdiff.TotalMinutes;
                // A short span with an early first punch gives 'P'. The next two checks exclude
                // each other through maxTime against the AN end limit. Example with gap 10, AN
                // start limit 13:30 and AN end limit 16:00: punches at 08:40 and 16:10 give diff
                // 450, so only the third check fires and sets 'P'.
                if ((diff <= clsReadConnection.getMinGap()) && (minTime <= clsReadConnection.getANStartlimit()))
                {
                    new SqlCommand(" UPDATE    StudentAttendanceDetails SET AfterNoon = 'P' FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId WHERE AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();
                }

                if ((diff > clsReadConnection.getMinGap()) && (maxTime < clsReadConnection.getANEndlimit()))
                {
                    new SqlCommand(" UPDATE StudentAttendanceDetails SET AfterNoon = 'A' FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId WHERE AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();
                }

                if ((diff > clsReadConnection.getMinGap()) && ((minTime <= clsReadConnection.getANStartlimit()) && (maxTime >= clsReadConnection.getANEndlimit())))
                {
                    new SqlCommand(" UPDATE StudentAttendanceDetails SET AfterNoon = 'P' FROM  StudentAttendanceDetails INNER JOIN  StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId WHERE AttDate = '" + Convert.ToDateTime(clsReadConnection.getServerDate()).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' AND StudentAttendanceDetails.AdmissionNo = " + Convert.ToInt32(ds.Tables[0].Rows[i]["AdmissionId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();
                }
            }
        }

        public static DateTime getMinTime(long AdminNo)
        {
            // The earliest punch is cast to time and converted with style 100 into 12-hour
            // hour:minute text with AM/PM. Convert.ToDateTime parses that text as the same time on
            // today's date. Callers pass only ids just read from this table, so the grouped row
            // exists.
            SqlCommand minTime = new SqlCommand("SELECT  Convert(varchar(10),MIN(CAST(PunchTime AS time)),100) AS minTime FROM BioTMPAttendance GROUP BY AdmissionId HAVING AdmissionId = " + AdminNo.ToString(), clsReadConnection.conSchool);
            return Convert.ToDateTime(minTime.ExecuteScalar().ToString());
        }

        public static DateTime getMaxTime(long AdminNo)
        {
            // Same as getMinTime but with MAX, so maxTime - minTime is the span between the
            // student's first and last punch in the pass.
            SqlCommand maxTime = new SqlCommand("SELECT Convert(varchar(10),MAX(CAST(PunchTime AS time)),100) AS maxTime FROM BioTMPAttendance GROUP BY AdmissionId HAVING AdmissionId = "+ AdminNo.ToString(), clsReadConnection.conSchool);
            return Convert.ToDateTime(maxTime.ExecuteScalar().ToString());
        }        

        public static void AppendLine(string content)
        {
            // Each log line is the message followed by a local timestamp in brackets, such as
            // "Read Service Stopped....   【yyyy-MM-dd HH:mm:ss】". AppendAllText creates the file
            // if it is missing, but not its folder.
            File.AppendAllText(filePath, string.Format("{0}   【{1}】{2}", content, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), System.Environment.NewLine));
        }
        #endregion

        #region Manual Run

        /// <summary>
        /// Manual entry point that runs the same pass as OnStart. The only difference is that its
        /// afternoon block does not record absences.
        /// </summary>
        public void Process()
        {
            try
            {
                clsReadConnection.GetRegistry();
                if (clsReadConnection.initConnection())
                {
                    // As in OnStart, the punch table is cleared and today's sheets are built
                    // before any machine is read.
                    SqlCommand delCommand = new SqlCommand("DELETE FROM BioTMPAttendance", clsReadConnection.conSchool);

                    delCommand.ExecuteNonQuery();
                    save();

                    SqlDataAdapter daMachine = new SqlDataAdapter(" SELECT MachineId,MachineNo,MachineIP, MachinePort, AutoConnect,MemberType from BioAttendanceMachineConfig Where AutoConnect='Y' AND MemberType <> 'E'", clsReadConnection.conSchool);
                    DataSet dsMachine = new DataSet();

                    daMachine.Fill(dsMachine);
                    daMachine.Dispose();

                    for (int i = 0; i < dsMachine.Tables[0].Rows.Count; i++)
                    {
                        objZkeeper = new ZkemClient(new Action<object, string>(RaiseDeviceEvent));

                        if (objZkeeper.Connect_Net(dsMachine.Tables[0].Rows[i]["MachineIP"].ToString(), Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachinePort"])))
                        {
                            GetLogData(objZkeeper, Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachineNo"]), Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachineId"]), dsMachine.Tables[0].Rows[i]["MemberType"].ToString());
                            objZkeeper.Disconnect();
                            new SqlCommand("UPDATE BioAttendanceMachineConfig SET MachineStatus = 'Y' WHERE MachineId = " + Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachineId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();

                            AppendLine("AttendanceMachine Machine Status updated");
                        }
                        else
                        {
                            new SqlCommand("UPDATE BioAttendanceMachineConfig SET MachineStatus = 'N' WHERE MachineId = " + Convert.ToInt32(dsMachine.Tables[0].Rows[i]["MachineId"]).ToString() + "", clsReadConnection.conSchool).ExecuteNonQuery();                            
                            AppendLine("Can't connect machine no." + dsMachine.Tables[0].Rows[i]["MachineNo"].ToString());
                            AppendLine("AttendanceMachine Machine Status re updated");
                        }
                    }

                    if (ReadService.Class.SMS.clsReadSMS.isSMS())
                    {
                        // SMS Process
                        ReadService.Class.SMS.clsReadSMS.loadSMSSettings();
                    }
                    else
                    {
                        // Uses whatever transaction transObj currently holds, the same as OnStart.
                        ReadService.Class.SMS.clsReadSMS.saveStudentAttendance(transObj);
                        ReadService.Class.SMS.clsReadSMS.updatesmsstatus(transObj);
                    }

                    // Both windows include their end points, so at exactly the FN end time the
                    // forenoon and afternoon updates both run.
                    if (clsReadConnection.getServerTime() >= clsReadConnection.getFNStarttime() && clsReadConnection.getServerTime() <= clsReadConnection.getFNEndtime())
                    {
                        FNUpdate();

                        try
                        {                            
                            if (ReadService.Class.SMS.clsReadSMS.isValidAbsent() == true)
                            {
                                ReadService.Class.SMS.clsReadSMS.saveStudentAbsentDetails();
                            }
                        }
                        catch (Exception ex)
                        {
                            AppendLine(ex.Message);
                        }

                        AppendLine("ForeNoon Reading Started....");
                    }

                    if (clsReadConnection.getServerTime() >= clsReadConnection.getFNEndtime() && clsReadConnection.getServerTime() <= clsReadConnection.getANEndtime())
                    {
                        ANUpdate();
                        AppendLine("AfterNoon Reading Started....");
                    }

                    try
                    {
                        // The transaction is committed unless an exception occurs. In that case
                        // the catch rolls it back only while transObStatus still marks it
                        // uncommitted.
                        transObj = clsReadConnection.conSchool.BeginTransaction();

                        transObStatus = true;

                        if(ReadService.Class.SMS.clsReadSMS.isValidSend()==true)
                        {
                            ReadService.Class.SMS.clsReadSMS.saveStudentAttendance(transObj);
                        }

                        if (transObStatus)
                        {
                            transObj.Commit();
                            transObStatus = false;
                        }
                        else
                        {
                            transObj.Rollback();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (transObStatus)
                        {
                            transObj.Rollback();
                        }
                        AppendLine(ex.Message);
                    }
                }
                else
                {
                    AppendLine("Database Connection could not establish..");
                }
            }
            catch (Exception ex)
            {
                AppendLine(ex.Message);
            }
        }

        /// <summary>
        /// In console mode, OnStart runs the whole pass before returning, and OnStop logs the stop
        /// only after Enter has been pressed twice.
        /// </summary>
        internal void TestStartupAndStop(string[] args)
        {
            this.OnStart(args);
            Console.ReadLine();
            Console.ReadLine();
            this.OnStop();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }

        #endregion     
    }
}
