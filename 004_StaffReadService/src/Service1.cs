/*
 * Runs one attendance pass as a Windows service. It opens the school database and runs every
 * statement in a single shared SqlTransaction. It empties the temporary punch table and gives each
 * grouped staff member who has a working day a default absent row. Then it pulls today's punches
 * from each auto-connect biometric machine into the temporary table and flags each machine as
 * reached or not. From those punches it builds check-in and check-out rows and sets forenoon and
 * afternoon marks. The transaction is committed at the end and rolled back on any exception, and
 * progress and errors are appended to a log file.
 */
using StaffReadService.Class;
using BioMetrixCore;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceProcess;

namespace StaffReadService
{
    public class Service1 : ServiceBase
    {
        /// <summary>
        /// Read once for the whole type when the class is first used. AppendLine writes every log
        /// line to this path.
        /// </summary>
        private static string filePath = clsReadGenaral.getFilePath();
        private DeviceManipulator manipulator = new DeviceManipulator();
        /// <summary>
        /// Replaced with a new client for each machine in the loop, so after a run it refers to the
        /// last machine tried.
        /// </summary>
        public ZkemClient objZkeeper;

        /// <summary>
        /// Shared by every database step. GetLogData, FNUpdate, ANUpdate and saveStaffAttendance
        /// read this field instead of taking a parameter, so they only work after OnStart or
        /// Process has begun the transaction.
        /// </summary>
        SqlTransaction transaction;
        /// <summary>
        /// True from the moment OnStart begins the transaction until it commits. The catch in
        /// OnStart rolls back only while this is set, so a committed transaction is never rolled
        /// back. Process does not use this flag.
        /// </summary>
        bool transObStatus;

        /// <summary>
        /// Created in InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components;
      
        public Service1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The whole run happens synchronously inside OnStart, so the service reports as started
        /// only after every machine has been read and all marks are written.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                // Settings are loaded before the connection is attempted. If initConnection
                // returns false, the method ends without touching the database and without writing
                // a log line.
                Class.clsStaffReadConnection.GetRegistry();
                if (Class.clsStaffReadConnection.initConnection())
                {
                    // Every command below passes this transaction. SqlClient refuses to execute a
                    // command on a connection with a pending local transaction unless the command
                    // is enlisted in it.
                    transaction = Class.clsStaffReadConnection.conSchool.BeginTransaction();
                    transObStatus = true;
                    // Emptying the temporary table first means it holds only punches read in this
                    // run. Because the delete is inside the transaction, a rollback restores the
                    // previous contents.
                    SqlCommand cmdClear = new SqlCommand("DELETE FROM BioTMPStaffAttendance", clsStaffReadConnection.conSchool, transaction);
                    cmdClear.ExecuteNonQuery();

                    // Runs before any machine is read, so every staff member working today has a
                    // details row marked 'A','A'. FNUpdate and ANUpdate later change those marks
                    // to 'P' where the punches allow.
                    save(transaction);

                    // Only machines with AutoConnect 'Y' and a MemberType other than 'Y' are read.
                    // The MemberType is passed on to GetLogData, where 'B' shifts the enroll
                    // numbers.
                    SqlCommand command = new SqlCommand("SELECT MachineId,MachineNo,MachineIP, MachinePort, AutoConnect,MemberType from BioAttendanceMachineConfig Where MemberType <>'Y' AND AutoConnect='Y'", Class.clsStaffReadConnection.conSchool, transaction);

                    SqlDataAdapter adapt = new SqlDataAdapter(command);
                    DataSet dsAttMachines = new DataSet();
                    adapt.Fill(dsAttMachines);
                    adapt.Dispose();

                    // When no machine qualifies, the cleared temporary table and the default rows
                    // written by save are still committed below.
                    if (dsAttMachines.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsAttMachines.Tables[0].Rows.Count; i++)
                        {
                            // Each machine gets a fresh client, with RaiseDeviceEvent passed in as
                            // its event callback.
                            objZkeeper = new ZkemClient(RaiseDeviceEvent);
                            // Convert.ToInt32 throws on a null or non-numeric port. That exception
                            // jumps to the catch and rolls back the whole run, including machines
                            // already read.
                            if (objZkeeper.Connect_Net(dsAttMachines.Tables[0].Rows[i]["MachineIP"].ToString(), Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachinePort"])))
                            {
                                // The punches are pulled before Disconnect. MachineNo is the
                                // device number the log calls need, while MachineId is the
                                // database key stored with each punch.
                                GetLogData(objZkeeper, Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachineNo"]), Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachineId"]), dsAttMachines.Tables[0].Rows[i]["MemberType"].ToString());
                                objZkeeper.Disconnect();

                                // A successful read marks the machine 'Y'. The id goes through
                                // Convert.ToInt32, so a non-numeric value throws instead of
                                // reaching the SQL.
                                SqlCommand command1 = new SqlCommand("UPDATE BioAttendanceMachineConfig SET MachineStatus = 'Y' WHERE MachineId = " + Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachineId"]).ToString(), clsStaffReadConnection.conSchool, transaction);
                                command1.ExecuteNonQuery();
                                AppendLine("AttendanceMachine Machine Status updated");
                            }
                            else
                            {
                                SqlCommand command1 = new SqlCommand("UPDATE BioAttendanceMachineConfig SET MachineStatus = 'N' WHERE MachineId = " + Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachineId"]).ToString(), clsStaffReadConnection.conSchool, transaction);
                                command1.ExecuteNonQuery();
                                // A failed connection only marks that machine 'N' and logs it. The
                                // loop goes on to the remaining machines.
                                AppendLine("Can't connect machine no." + dsAttMachines.Tables[0].Rows[i]["MachineNo"].ToString());
                                AppendLine("AttendanceMachine Machine Status re updated");
                            }
                        }

                        // Runs only after every machine's punches are in the temporary table,
                        // because it takes each staff member's earliest and latest punch across
                        // all machines.
                        saveStaffAttendance();

                        // FNUpdate must run before ANUpdate. FNUpdate can also set AfterNoon, and
                        // ANUpdate runs second, so where both act its afternoon mark is the one
                        // that stays. Both act only when the server time equals a staff member's
                        // forenoon end time exactly, since their time windows share just that
                        // boundary.
                        FNUpdate();
                        ANUpdate();
                    }
                    else
                    {
                        AppendLine("Attendance Machine not found");
                    }

                    // Clearing the flag after the commit keeps the catch from calling Rollback on
                    // a transaction that is already finished.
                    if (transObStatus)
                    {
                        transaction.Commit();
                        transObStatus = false;
                    }
                    else
                    {
                        transaction.Rollback();
                    }
                }
            }
            catch(Exception ex)
            {
                // The flag is still set only when the transaction was begun and not committed. The
                // exception message is then written to the log file.
                if (transObStatus)
                {
                    transaction.Rollback();
                }
                AppendLine(ex.Message);
            }
        }

        /// <summary>
        /// Stopping only writes a log line, since all work was done during OnStart.
        /// </summary>
        protected override void OnStop()
        {
            AppendLine("Staff Read Service Stopped....");
        }

        /// <summary>
        /// Gives each grouped staff member who works today a details row under today's attendance
        /// master, marked absent for both halves, unless a row already exists. Staff are taken in
        /// group order and then staff order. The master row for the date is found or created once
        /// per staff member. After the loop, it deletes yesterday's details rows where both halves
        /// are 'P', so for that day only absences and half days remain. The parameter hides the
        /// field of the same name.
        /// </summary>
        private void save(SqlTransaction transaction)
        {
            SqlDataAdapter adapt = new SqlDataAdapter(new SqlCommand(
              " SELECT   " +
              "  StaffAttendanceGroupDetails.StaffID, " +
              "  StaffAttendanceGroupDetails.StaffOrder " +
              " FROM StaffAttendanceGroup " +
              " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId " +
              " ORDER BY StaffAttendanceGroup.GroupOrder, StaffAttendanceGroupDetails.StaffOrder",
               clsStaffReadConnection.conSchool, transaction));

            long attId;

            DataSet dsStaffs = new DataSet();
            adapt.Fill(dsStaffs);
            dsStaffs.Dispose();
            if (dsStaffs.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsStaffs.Tables[0].Rows.Count; i++)
                {
                    // The (int) cast unboxes the column value, so it needs StaffID to come back as
                    // a SQL int. A bigint would raise InvalidCastException and roll back the run.
                    if (Class.clsStaffReadConnection.isWorkingDay((int)dsStaffs.Tables[0].Rows[i]["StaffID"], transaction))
                    {
                        // The server date is formatted with the invariant culture as day,
                        // three-letter English month and four-digit year. Every AttDate comparison
                        // and insert here uses the same format.
                        SqlCommand cmd = new SqlCommand(" SELECT AttendanceId FROM StaffAttendanceMaster WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "'", Class.clsStaffReadConnection.conSchool, transaction);
                        SqlDataReader drd = cmd.ExecuteReader();

                        // Only the first staff member on a new date creates the master row. Later
                        // staff in the loop find it here and reuse its id.
                        if (!drd.Read())
                        {
                            // The reader is closed before the next command, because a
                            // SqlConnection allows only one open reader unless multiple active
                            // result sets are enabled.
                            drd.Close();
                            attId = Class.clsStaffReadConnection.getNewId("AttendanceId", "StaffAttendanceMaster", Class.clsStaffReadConnection.conSchool, transaction);

                            SqlCommand cmdInsert = new SqlCommand("INSERT INTO StaffAttendanceMaster VALUES(" + attId.ToString() + ",'" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "')", clsStaffReadConnection.conSchool, transaction);
                            cmdInsert.ExecuteNonQuery();
                        }
                        else
                        {
                            attId = Convert.ToInt32(drd.GetValue(0));
                            drd.Close();
                        }

                        // This finds whether today's master already has a details row for this
                        // staff member. The StaffID filter in the WHERE clause leaves only matched
                        // rows from the LEFT JOIN.
                        SqlCommand cmd1 = new SqlCommand(" SELECT StaffID FROM StaffAttendanceMaster LEFT JOIN  StaffAttendanceDetails ON StaffAttendanceMaster.AttendanceId = StaffAttendanceDetails.AttendanceId WHERE StaffID = " + dsStaffs.Tables[0].Rows[i]["StaffID"]?.ToString() + " AND StaffAttendanceMaster.AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "'", Class.clsStaffReadConnection.conSchool, transaction);
                        SqlDataReader sdr = cmd1.ExecuteReader();

                        // Existing rows are left alone, so a second run on the same day does not
                        // reset marks that an earlier run set to 'P'.
                        if (!sdr.Read())
                        {
                            sdr.Close();
                            SqlCommand cmdInsert = new SqlCommand("INSERT INTO StaffAttendanceDetails VALUES(" + attId.ToString() + "," + dsStaffs.Tables[0].Rows[i]["StaffID"]?.ToString() + ", 'A', 'A')", Class.clsStaffReadConnection.conSchool, transaction);
                            cmdInsert.ExecuteNonQuery();
                        }
                        // This covers the path where a row was found and the reader is still open.
                        // Closing a reader that is already closed has no effect.
                        sdr.Close();
                    }
                }
                // AddDays(-1) targets the previous server date. Only rows with both ForNoon and
                // AfterNoon equal to 'P' are removed.
                SqlCommand cmdDelete = new SqlCommand(" DELETE FROM StaffAttendanceDetails " +
                                                     "  FROM StaffAttendanceDetails " +
                                                     "  INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                                     "  WHERE ForNoon = 'P' AND AfterNoon = 'P' AND AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).AddDays(-1).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "'", Class.clsStaffReadConnection.conSchool, transaction);
                cmdDelete.ExecuteNonQuery();
            }
            else
            {
                // With no groups, no default rows are written and yesterday's rows are not pruned.
                AppendLine("Staffs are not Grouped..");
            }
        }

        /// <summary>
        /// ReadAllGLogData loads the device's general log into the client. SSR_GetGeneralLogData
        /// then returns one record per call until it returns false. Only records dated on the
        /// server's current date are kept, stored as a time of day with the machine id. The inserts
        /// use the transaction field, not a parameter.
        /// </summary>
        public void GetLogData(ZkemClient objZkeeper, int machineNumber,int machineId,string mType)
        {
            string sdwEnrollNumber = "";
            int idwVerifyMode = 0;
            int idwInOutMode = 0;
            int idwYear = 0;
            int idwMonth = 0;
            int idwDay = 0;
            int idwHour = 0;
            int idwMinute = 0;
            int idwSecond = 0;
            // The out variables need no starting value, but idwWorkcode is passed by ref, so it
            // must be assigned first.
            int idwWorkcode = 0;
            objZkeeper.ReadAllGLogData(machineNumber);

            while (objZkeeper.SSR_GetGeneralLogData(machineNumber, out sdwEnrollNumber, out idwVerifyMode, out idwInOutMode, out idwYear, out idwMonth, out idwDay, out idwHour, out idwMinute, out idwSecond, ref idwWorkcode))
            {
                // Both sides use the current culture, so only the day is compared, not the time.
                // An invalid date in a record makes the DateTime constructor throw, which rolls
                // back the run. The server date is queried again for every record.
                if (new DateTime(idwYear, idwMonth, idwDay, idwHour, idwMinute, idwSecond).ToString("dd/MMM/yyyy") == Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy"))
                {
                    // Only the time of day is stored, with seconds dropped. For example, 14:05:40
                    // becomes "02:05 PM".
                    string strTime =new DateTime(idwYear, idwMonth, idwDay, idwHour, idwMinute, idwSecond).ToString("hh:mm tt", CultureInfo.InvariantCulture);
                    // A non-numeric enroll number throws here and ends the whole run in the catch.
                    int eNum = Convert.ToInt32(sdwEnrollNumber);
                    // On 'B' machines the enroll number is offset by 50000. For example, 50012 is
                    // stored as staff 12, and any number up to 50000 gives zero or less and is
                    // skipped.
                    if (mType == "B")
                    {
                        eNum -= 50000;
                        if (eNum > 0)
                        {
                            SqlCommand cmd1 = new SqlCommand("INSERT INTO BioTMPStaffAttendance (StaffId,PunchTime,MachineId) VALUES ( " + eNum.ToString() + ",'" + strTime + "'," + machineId.ToString() + ")", Class.clsStaffReadConnection.conSchool,transaction);
                            cmd1.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        // On all other machine types the enroll number is used as the staff id
                        // unchanged.
                        SqlCommand cmd1 = new SqlCommand("INSERT INTO BioTMPStaffAttendance (StaffId,PunchTime,MachineId) VALUES ( " + eNum.ToString() + ",'" + strTime + "'," + machineId.ToString() + ")", Class.clsStaffReadConnection.conSchool,transaction);
                        cmd1.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Sets today's forenoon mark, and possibly the afternoon mark, for each staff member with
        /// punches, but only while the server time is inside that staff member's forenoon window,
        /// ends included. It compares the spread between the earliest and latest punch with the
        /// BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE setting, read from conReg on every comparison. It
        /// also compares the earliest and latest punch with the per-staff start and end limits. The
        /// later updates can overwrite the earlier ones.
        /// </summary>
        private void FNUpdate()
        {
            // Only staff with at least one punch today are listed. Anyone without punches keeps
            // the 'A','A' that save wrote.
            SqlDataAdapter adapt = new SqlDataAdapter(new SqlCommand("SELECT DISTINCT StaffId FROM BioTMPStaffAttendance", Class.clsStaffReadConnection.conSchool, transaction));
            DataSet ds = new DataSet();
            adapt.Fill(ds);
            ds.Dispose();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (Class.clsStaffReadConnection.getServerTime(transaction) >= Class.clsStaffReadConnection.getFNStarttime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction) &&
                    Class.clsStaffReadConnection.getServerTime(transaction) <= Class.clsStaffReadConnection.getFNEndtime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                {
                    DateTime min = getMinTime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction);
                    DateTime max = getMaxTime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction);

                    // A single punch gives min equal to max, so diff is 0 and never exceeds the
                    // gap. Only the first rule and the AN start limit rule can apply then.
                    TimeSpan ts = max - min;
                    double diff = ts.TotalMinutes;

                    // Punches closer together than the gap count as one arrival. For example, with
                    // a gap of 10, punches at 09:00 and 09:06 give diff 6. If 09:00 is no later
                    // than the FN start limit, ForNoon becomes 'P'.
                    if (diff <= Convert.ToInt32(clsStaffReadConnection.getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", clsStaffReadConnection.conReg, null)) && min <= Class.clsStaffReadConnection.getFNStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                    {
                        SqlCommand cmd1 = new SqlCommand
                               (" UPDATE " +
                                    "  StaffAttendanceDetails " +
                                    " SET ForNoon = 'P' " +
                                    " FROM  StaffAttendanceDetails " +
                                    " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                    " WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' " +
                                    " AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString()
                                , Class.clsStaffReadConnection.conSchool, transaction);
                        cmd1.ExecuteNonQuery();
                    }
                    // outside dead zone time-FN
                    if (diff > Convert.ToInt32(clsStaffReadConnection.getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", clsStaffReadConnection.conReg, null)) && max < Class.clsStaffReadConnection.getFNEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                    {
                        SqlCommand cmd1 = new SqlCommand
                               (" UPDATE " +
                                    "  StaffAttendanceDetails " +
                                    " SET ForNoon = 'A' " +
                                    " FROM  StaffAttendanceDetails " +
                                    " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                    " WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' " +
                                    " AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString()
                               , Class.clsStaffReadConnection.conSchool, transaction);
                        cmd1.ExecuteNonQuery();
                    }


                    // This rule needs both an on-time first punch and a last punch at or after the
                    // FN end limit. Because it runs after the 'A' rule, the two never clash: one
                    // needs max below the limit and the other max at or above it.
                    if (diff > Convert.ToInt32(clsStaffReadConnection.getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", clsStaffReadConnection.conReg, null)) && min <= Class.clsStaffReadConnection.getFNStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction) && max >= Class.clsStaffReadConnection.getFNEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                    {
                        SqlCommand cmd1 = new SqlCommand
                               (" UPDATE " +
                                    "  StaffAttendanceDetails " +
                                    " SET ForNoon = 'P' " +
                                    " FROM  StaffAttendanceDetails " +
                                    " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                    " WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' " +
                                    " AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString()
                                , Class.clsStaffReadConnection.conSchool, transaction);
                        cmd1.ExecuteNonQuery();
                    }

                    // This rule does not look at diff, so any first punch at or before the AN
                    // start limit sets AfterNoon to 'P'. The rule below can still turn it back to
                    // 'A'.
                    if (min <= Class.clsStaffReadConnection.getANStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                    {
                        SqlCommand cmd1 = new SqlCommand
                               (" UPDATE " +
                                "  StaffAttendanceDetails " +
                                " SET AfterNoon = 'P' " +
                                " FROM  StaffAttendanceDetails " +
                                " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                " WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' " +
                                " AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString()
                            , Class.clsStaffReadConnection.conSchool, transaction);
                        cmd1.ExecuteNonQuery();
                    }

                    // outside dead zone time-AN
                    if (diff > Convert.ToInt32(clsStaffReadConnection.getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", clsStaffReadConnection.conReg, null)) && max < Class.clsStaffReadConnection.getANEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                    {
                        SqlCommand cmd1 = new SqlCommand
                               (" UPDATE " +
                                    "  StaffAttendanceDetails " +
                                    " SET AfterNoon = 'A' " +
                                    " FROM  StaffAttendanceDetails " +
                                    " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                    " WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' " +
                                    " AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString()
                               , Class.clsStaffReadConnection.conSchool, transaction);
                        cmd1.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Sets only the afternoon mark. It runs while the server time is between the staff
        /// member's forenoon end time and afternoon end time, ends included. It uses the same
        /// spread and gap test as FNUpdate, but with the afternoon start and end limits. The 'A'
        /// rule runs last, so it wins over an earlier 'P' for the same staff member.
        /// </summary>
        private void ANUpdate()
        {
            SqlDataAdapter adapt = new SqlDataAdapter(new SqlCommand("SELECT DISTINCT StaffId FROM BioTMPStaffAttendance", Class.clsStaffReadConnection.conSchool, transaction));
            DataSet ds = new DataSet();
            adapt.Fill(ds);
            ds.Dispose();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if(Class.clsStaffReadConnection.getServerTime(transaction) >= Class.clsStaffReadConnection.getFNEndtime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction) &&
                    Class.clsStaffReadConnection.getServerTime(transaction) <= Class.clsStaffReadConnection.getANEndtime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                {
                    DateTime min = getMinTime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction);
                    DateTime max = getMaxTime(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction);

                    TimeSpan ts = max - min;
                    double diff = ts.TotalMinutes;

                    // Punches within the gap, with the first at or before the AN start limit,
                    // count as present for the afternoon.
                    if (diff <= Convert.ToInt32(clsStaffReadConnection.getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", clsStaffReadConnection.conReg, null)) && min <= Class.clsStaffReadConnection.getANStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                    {
                        SqlCommand cmd1 = new SqlCommand
                                   (" UPDATE " +
                                        "  StaffAttendanceDetails " +
                                        " SET AfterNoon = 'P' " +
                                        " FROM  StaffAttendanceDetails " +
                                        " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                        " WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' " +
                                        " AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString()
                                , Class.clsStaffReadConnection.conSchool, transaction);
                        cmd1.ExecuteNonQuery();
                    }

                    // A wide spread counts as present only if the first punch is on time and the
                    // last reaches the AN end limit.
                    if (diff > Convert.ToInt32(clsStaffReadConnection.getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", clsStaffReadConnection.conReg, null)) && min <= Class.clsStaffReadConnection.getANStartlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction) && max >= Class.clsStaffReadConnection.getANEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                    {
                        SqlCommand cmd1 = new SqlCommand
                               (" UPDATE " +
                                    "  StaffAttendanceDetails " +
                                    " SET AfterNoon = 'P' " +
                                    " FROM  StaffAttendanceDetails " +
                                    " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                    " WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' " +
                                    " AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString()
                            , Class.clsStaffReadConnection.conSchool, transaction);
                        cmd1.ExecuteNonQuery();
                    }

                    //outside dead zone
                    if (diff > Convert.ToInt32(clsStaffReadConnection.getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", clsStaffReadConnection.conReg, null)) && max < Class.clsStaffReadConnection.getANEndlimit(Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]), transaction))
                    {
                        SqlCommand cmd1 = new SqlCommand
                               (" UPDATE " +
                                    "  StaffAttendanceDetails " +
                                    " SET AfterNoon = 'A' " +
                                    " FROM  StaffAttendanceDetails " +
                                    " INNER JOIN  StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                                    " WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "' " +
                                    " AND StaffAttendanceDetails.StaffID = " + Convert.ToInt32(ds.Tables[0].Rows[i]["StaffId"]).ToString()
                           , Class.clsStaffReadConnection.conSchool, transaction);
                        cmd1.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// The earliest PunchTime is cast to time, and CONVERT style 100 turns it into an
        /// hours-and-minutes AM/PM string such as "9:05AM". Convert.ToDateTime then parses that
        /// string as a time on the current date. HAVING keeps only this staff member's group, so
        /// there is at most one row. If there is no row, ExecuteScalar returns null and the
        /// ToString call throws.
        /// </summary>
        public static DateTime getMinTime(long staffId, SqlTransaction tranObj = null)
        {
            SqlCommand cmd = new SqlCommand("SELECT  Convert(varchar(10),MIN(CAST(PunchTime AS time)),100) AS minTime " +
                              "FROM BioTMPStaffAttendance GROUP BY StaffId HAVING StaffId = " + staffId.ToString(),
                              Class.clsStaffReadConnection.conSchool, tranObj);

            return Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }
        /// <summary>
        /// Mirrors getMinTime with MAX, so it returns the latest punch, again as a time on the
        /// current date with seconds dropped.
        /// </summary>
        public static DateTime getMaxTime(long staffId, SqlTransaction tranObj = null)
        {
            SqlCommand cmd = new SqlCommand("SELECT Convert(varchar(10),MAX(CAST(PunchTime AS time)),100) AS maxTime " +
                               "FROM BioTMPStaffAttendance GROUP BY StaffId HAVING StaffId = " + staffId.ToString(),
                               Class.clsStaffReadConnection.conSchool, tranObj);

            return Convert.ToDateTime(cmd.ExecuteScalar().ToString());
        }
        private void RaiseDeviceEvent(object sender, string actionType)
        {
        }

        /// <summary>
        /// Every call opens, appends to and closes the log file. Each line carries the local time
        /// in yyyy-MM-dd HH:mm:ss format. The method is static, so the static helpers and every run
        /// path share one log.
        /// </summary>
        public static void AppendLine(string content)
        {
            File.AppendAllText(filePath, $"{content}   【{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}】{Environment.NewLine}");
        }
        /// <summary>
        /// Runs the same steps as OnStart, for being called outside the service start. It commits
        /// also when no machines are found, so the default absent rows written by save are kept.
        /// </summary>
        public void Process()
        {
            try
            {
                Class.clsStaffReadConnection.GetRegistry();
                if (Class.clsStaffReadConnection.initConnection())
                {
                    // No flag is set here. The catch instead checks whether the transaction still
                    // has a connection, and SqlTransaction.Connection becomes null once the
                    // transaction is committed or rolled back.
                    transaction = Class.clsStaffReadConnection.conSchool.BeginTransaction();
                    SqlCommand cmdClear = new SqlCommand("DELETE FROM BioTMPStaffAttendance", clsStaffReadConnection.conSchool,transaction);
                    cmdClear.ExecuteNonQuery();

                    save(transaction);

                    SqlCommand command = new SqlCommand("SELECT MachineId,MachineNo,MachineIP, MachinePort, AutoConnect,MemberType from BioAttendanceMachineConfig Where MemberType <>'Y' AND AutoConnect='Y'", Class.clsStaffReadConnection.conSchool,transaction);

                    SqlDataAdapter adapt = new SqlDataAdapter(command);
                    DataSet dsAttMachines = new DataSet();
                    adapt.Fill(dsAttMachines);
                    adapt.Dispose();

                    if (dsAttMachines.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsAttMachines.Tables[0].Rows.Count; i++)
                        {
                            objZkeeper = new ZkemClient(RaiseDeviceEvent);
                            if (objZkeeper.Connect_Net(dsAttMachines.Tables[0].Rows[i]["MachineIP"].ToString(), Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachinePort"])))
                            {
                                GetLogData(objZkeeper, Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachineNo"]), Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachineId"]), dsAttMachines.Tables[0].Rows[i]["MemberType"].ToString());
                                objZkeeper.Disconnect();

                                SqlCommand command1 = new SqlCommand("UPDATE BioAttendanceMachineConfig SET MachineStatus = 'Y' WHERE MachineId = " + Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachineId"]).ToString(), clsStaffReadConnection.conSchool,transaction);
                                command1.ExecuteNonQuery();
                                AppendLine("AttendanceMachine Machine Status updated");
                            }
                            else
                            {
                                SqlCommand command1 = new SqlCommand("UPDATE BioAttendanceMachineConfig SET MachineStatus = 'N' WHERE MachineId = " + Convert.ToInt32(dsAttMachines.Tables[0].Rows[i]["MachineId"]).ToString(), clsStaffReadConnection.conSchool, transaction);
                                command1.ExecuteNonQuery();
                                AppendLine("Can't connect machine no." + dsAttMachines.Tables[0].Rows[i]["MachineNo"].ToString());
                                AppendLine("AttendanceMachine Machine Status re updated");
                            }
                        }

                        saveStaffAttendance();

                        FNUpdate();
                        ANUpdate();
                    }
                    else
                    {
                        AppendLine("Attendance Machine not found");
                    }
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                // Rolls back only while the transaction is still pending. A failure thrown by
                // Commit itself, or before a transaction was begun, then skips Rollback.
                if (transaction != null && transaction.Connection != null)
                {
                    transaction.Rollback();
                }
                AppendLine(ex.Message);
            }
        }

        /// <summary>
        /// First repeats the master and details defaulting that save performs. It then finds or
        /// creates today's BioStaffAttendanceMaster row and, from the temporary punches, writes one
        /// BioStaffAttendanceDet row per staff member. That row holds the earliest punch and its
        /// machine as check-in and the latest punch and its machine as check-out. The method reads
        /// the transaction field, so it must run after the transaction is begun.
        /// </summary>
        public void saveStaffAttendance()
        {
            SqlDataAdapter adapt = new SqlDataAdapter(new SqlCommand(
              " SELECT   " +
              "  StaffAttendanceGroupDetails.StaffID, " +
              "  StaffAttendanceGroupDetails.StaffOrder " +
              " FROM StaffAttendanceGroup " +
              " INNER JOIN  StaffAttendanceGroupDetails ON StaffAttendanceGroup.StaffAttendanceGroupId = StaffAttendanceGroupDetails.StaffAttendanceGroupId " +
              " ORDER BY StaffAttendanceGroup.GroupOrder, StaffAttendanceGroupDetails.StaffOrder",
               clsStaffReadConnection.conSchool,transaction));

            long attId, bioAttId;
            string sqlMinTime, sqlMaxtTime;

            DataSet dsStaffs = new DataSet();
            adapt.Fill(dsStaffs);
            dsStaffs.Dispose();
            if (dsStaffs.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsStaffs.Tables[0].Rows.Count; i++)
                {
                    if (Class.clsStaffReadConnection.isWorkingDay((int)dsStaffs.Tables[0].Rows[i]["StaffID"] ,transaction))
                    {
                        SqlCommand cmd = new SqlCommand(" SELECT AttendanceId FROM StaffAttendanceMaster WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "'", Class.clsStaffReadConnection.conSchool, transaction);
                        SqlDataReader drd = cmd.ExecuteReader();

                        if (!drd.Read())
                        {
                            drd.Close();
                            attId = Class.clsStaffReadConnection.getNewId("AttendanceId", "StaffAttendanceMaster", Class.clsStaffReadConnection.conSchool, transaction);

                            SqlCommand cmdInsert = new SqlCommand("INSERT INTO StaffAttendanceMaster VALUES(" + attId.ToString() + ",'" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "')", clsStaffReadConnection.conSchool, transaction);
                            cmdInsert.ExecuteNonQuery();
                        }
                        else
                        {
                            attId = Convert.ToInt32(drd.GetValue(0));
                            drd.Close();
                        }

                        SqlCommand cmd1 = new SqlCommand(" SELECT StaffID FROM StaffAttendanceMaster LEFT JOIN  StaffAttendanceDetails ON StaffAttendanceMaster.AttendanceId = StaffAttendanceDetails.AttendanceId WHERE StaffID = " + dsStaffs.Tables[0].Rows[i]["StaffID"]?.ToString() + " AND StaffAttendanceMaster.AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "'", Class.clsStaffReadConnection.conSchool, transaction);
                        SqlDataReader sdr = cmd1.ExecuteReader();

                        if (!sdr.Read())
                        {
                            sdr.Close();
                            SqlCommand cmdInsert = new SqlCommand("INSERT INTO StaffAttendanceDetails VALUES(" + attId.ToString() + "," + dsStaffs.Tables[0].Rows[i]["StaffID"]?.ToString() + ", 'A', 'A')", Class.clsStaffReadConnection.conSchool, transaction);
                            cmdInsert.ExecuteNonQuery();
                        }
                        sdr.Close();

                        //BIO
                        SqlCommand cmdbio = new SqlCommand(" SELECT AttendanceId FROM BioStaffAttendanceMaster WHERE AttDate = '" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "'", Class.clsStaffReadConnection.conSchool,transaction);
                        SqlDataReader drdbio = cmdbio.ExecuteReader();

                        if (!drdbio.Read())
                        {
                            drdbio.Close();
                            bioAttId = Class.clsStaffReadConnection.getNewId("AttendanceId", "BioStaffAttendanceMaster", Class.clsStaffReadConnection.conSchool, transaction);

                            SqlCommand cmdbioInsert = new SqlCommand("INSERT INTO BioStaffAttendanceMaster VALUES(" + bioAttId.ToString() + ",'" + Convert.ToDateTime(clsStaffReadConnection.getServerDate(transaction)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "')", clsStaffReadConnection.conSchool, transaction);
                            cmdbioInsert.ExecuteNonQuery();
                        }
                        else
                        {
                            bioAttId = Convert.ToInt32(drdbio.GetValue(0));
                            drdbio.Close();
                        }

                        // Groups this staff member's punches by machine and takes each machine's
                        // earliest time. ROW_NUMBER in ascending order keeps the machine with the
                        // overall earliest punch. For example, punches on machine 1 at 08:55 and
                        // 17:10 and on machine 2 at 09:02 give the groups (1, 08:55) and (2,
                        // 09:02), so check-in is machine 1 at "8:55AM". The inner join with Staffs
                        // drops punches whose id has no Staffs row.
                        sqlMinTime = " SELECT * FROM (SELECT   Staffs.StaffID, " +
                                " BioTMPStaffAttendance.MachineId, CONVERT(varchar(10), MIN(CAST(BioTMPStaffAttendance.PunchTime AS time)), 100) AS MinTime, " +
                                " ROW_NUMBER() OVER(Partition by  Staffs.StaffID ORDER BY  MIN(CAST(BioTMPStaffAttendance.PunchTime AS time))) AS Row_Number " +
                                " FROM   Staffs INNER JOIN BioTMPStaffAttendance ON Staffs.StaffID = BioTMPStaffAttendance.StaffId " +
                                " WHERE Staffs.StaffID = " + dsStaffs.Tables[0].Rows[i]["StaffID"]?.ToString() + " " +
                                " GROUP BY  Staffs.StaffID, BioTMPStaffAttendance.MachineId) AS Q1 WHERE Row_Number = 1";

                        // Same grouping, but each machine's latest time ordered descending. In the
                        // same example, the groups are (1, 17:10) and (2, 09:02), so check-out is
                        // machine 1 at "5:10PM". When two machines tie, ROW_NUMBER may pick either
                        // one.
                        sqlMaxtTime = " SELECT * FROM (SELECT  Staffs.StaffID, " +
                                " BioTMPStaffAttendance.MachineId, CONVERT(varchar(10), MAX(CAST(BioTMPStaffAttendance.PunchTime AS time)), 100) AS MaxTime, " +
                                " ROW_NUMBER() OVER(Partition by  Staffs.StaffID ORDER BY  max(CAST(BioTMPStaffAttendance.PunchTime AS time)) desc) AS Row_Number " +
                                " FROM Staffs INNER JOIN BioTMPStaffAttendance ON Staffs.StaffID = BioTMPStaffAttendance.StaffId " +
                                " WHERE Staffs.StaffID = " + dsStaffs.Tables[0].Rows[i]["StaffID"]?.ToString() + " " +
                                " GROUP BY Staffs.StaffID, BioTMPStaffAttendance.MachineId) AS Q1 WHERE Row_Number = 1";


                        // Each subquery returns at most one row for this staff member, so the LEFT
                        // JOIN gives zero or one row. A staff member with no punches gets no row,
                        // and any existing biometric detail row for today is left unchanged.
                        SqlDataAdapter adaptIO = new SqlDataAdapter(new SqlCommand(
                            " SELECT CheckinQry.StaffID," +
                            "CheckinQry.MachineId AS CheckinMachineId," +
                            "CheckinQry.MinTime AS CheckinTime," +
                            "CheckoutQry.StaffID," +
                            "CheckoutQry.MachineId AS CheckoutMachineId," +
                            "CheckoutQry.MaxTime AS CheckoutTime " +
                            "FROM ( " + sqlMinTime + " )  AS CheckinQry " +
                            "LEFT JOIN  ( " + sqlMaxtTime + " ) AS CheckoutQry ON CheckinQry.StaffID=CheckoutQry.StaffID", clsStaffReadConnection.conSchool,transaction));
                        DataSet dsIO = new DataSet();
                        adaptIO.Fill(dsIO);

                        if (dsIO.Tables.Count > 0 && dsIO.Tables[0].Rows.Count > 0)
                        {
                            for (int idx = 0; idx <= dsIO.Tables[0].Rows.Count - 1; idx++)
                            {
                                // Deleting before inserting makes the row for this staff member
                                // and day always reflect the latest run, so repeated runs on the
                                // same day replace the times.
                                SqlCommand cmdDelete = new SqlCommand("DELETE FROM BioStaffAttendanceDet WHERE AttendanceId = " + bioAttId.ToString() + " AND  StaffId = " + dsStaffs.Tables[0].Rows[i]["StaffID"]?.ToString(), clsStaffReadConnection.conSchool,transaction);
                                cmdDelete.ExecuteNonQuery();

                                // The VALUES list is positional: attendance id, staff id, check-in
                                // time, check-out time, check-in machine, check-out machine. The
                                // table's column order must match it.
                                SqlCommand cmdInsert = new SqlCommand(
                                        " INSERT INTO BioStaffAttendanceDet VALUES(" + bioAttId.ToString() + ", " + dsStaffs.Tables[0].Rows[i]["StaffID"]?.ToString() + ",'" + dsIO.Tables[0].Rows[idx]["CheckinTime"]?.ToString() + "','" + dsIO.Tables[0].Rows[idx]["CheckoutTime"]?.ToString() + "'," + dsIO.Tables[0].Rows[idx]["CheckinMachineId"]?.ToString() + "," + dsIO.Tables[0].Rows[idx]["CheckoutMachineId"]?.ToString() + ")", clsStaffReadConnection.conSchool,transaction);
                                cmdInsert.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            else
            {
                AppendLine("Staffs are not Grouped..");
            }
        }

        /// <summary>
        /// Releases the designer container along with the base service resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the component container and sets the name the service base class uses for this
        /// service.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.ServiceName = "Service1";
        }
    }
}
