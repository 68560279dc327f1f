/*
 * Turns the biometric punches in BioTMPAttendance into daily attendance records and sends SMS
 * messages about them. Each run also records the absent students of each division and reports
 * whether each message was sent. loadSMSSettings copies the switches in BioSMSSetting into static
 * fields of clsReadGenaral, and every later decision about sending reads those fields, so it has
 * to run before the other methods. saveStudentAttendance and saveStudentAbsentDetails write rows
 * and then call sendSMS. sendSMS builds the text with getFormat, cleans the number with
 * getCorrectMobNo, sends through clsSMSPack and stores the result with updateCheckStatus. Settings
 * and message templates are read through conReg, and attendance data through conSchool.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.VisualBasic;

namespace ReadService.Class.SMS
{
    /// <summary>
    /// Static helpers that keep no state of their own; everything shared lives in clsReadGenaral
    /// and the two connections of clsReadConnection.
    /// </summary>
    class clsReadSMS
    {
        /// <summary>
        /// Only the first row of BioSMSSetting is used, and a flag is on only when its text is
        /// exactly "Y". A DBNull value becomes "" and so counts as off. If the table has no rows,
        /// none of the clsReadGenaral fields are touched, so they keep their earlier values.
        /// </summary>
        public static void loadSMSSettings()
        {
            SqlDataAdapter daSMS = new SqlDataAdapter("SELECT EnableAutoSMS,EnbleAutoAbsentSMS,EnableAutoInSMS,EnableAutoOutSMS,AbsentSMSSendTime FROM BioSMSSetting", clsReadConnection.conReg);
            DataSet dsSMS = new DataSet();
            daSMS.Fill(dsSMS);

            if (dsSMS.Tables.Count > 0 && dsSMS.Tables[0].Rows.Count > 0)
            {

                if (dsSMS.Tables[0].Rows[0]["EnableAutoSMS"].ToString() == "Y")
                {
                    clsReadGenaral.gAutoSMS = true;
                }
                else
                {
                    clsReadGenaral.gAutoSMS = false;
                }


                if (dsSMS.Tables[0].Rows[0]["EnableAutoInSMS"].ToString() == "Y")
                {
                    clsReadGenaral.gAutoInSMS = true;
                }
                else
                {
                    clsReadGenaral.gAutoInSMS = false;
                }

                if (dsSMS.Tables[0].Rows[0]["EnableAutoOutSMS"].ToString() == "Y")
                {
                    clsReadGenaral.gAutoOutSMS = true;
                }
                else
                {
                    clsReadGenaral.gAutoOutSMS = false;
                }

                if (dsSMS.Tables[0].Rows[0]["EnbleAutoAbsentSMS"].ToString() == "Y")
                {
                    clsReadGenaral.gAutoAbsentSMS = true;
                    // The send time is kept as raw text here. isValidAbsent does not use this
                    // field; it reads the time again through getAbsentTime.
                    clsReadGenaral.gAbsentSendTime = dsSMS.Tables[0].Rows[0]["AbsentSMSSendTime"].ToString();
                }
                else
                {
                    clsReadGenaral.gAutoAbsentSMS = false;
                    clsReadGenaral.gAbsentSendTime = "";
                }


            }
        }

        /// <summary>
        /// Every command runs on conSchool inside tranObj, so the header and detail rows written
        /// here, and the SMS status updates, commit or roll back together with the caller's
        /// transaction. For each student with punches it works out the check-in and check-out, then
        /// finds or creates the division's header for today. It then inserts or updates the
        /// student's detail row and sends the In and Out messages that are still pending.
        /// </summary>
        public static void saveStudentAttendance(SqlTransaction tranObj)
        {
            string strStudents = "";

            string strCheckIn = "";

            string strCheckOut = "";

            string strCheckQuery = "";


            DataTable dtStudents = new DataTable();
            DataTable dtStud = new DataTable();

            DataSet dsStudents;



            long admissionNo;
            string strstdName;
            string Date;
            bool checkin = false;
            bool checkout = false;

            double minGap;

            string checkInTime = "";
            // Both flags stay 'N' throughout, so each new detail row starts as not sent. sendSMS
            // later sets 'Y' or keeps 'N' through updateCheckStatus.
            char scheckInSMS = 'N';
            string CheckOutSMStime = "";
            char scheckOutSMS = 'N';
            string gMobileNo = "";

            // The dashed day-month-year text must match the AttDate column built with
            // REPLACE(CONVERT(...,106),' ','-') below, because the header lookup compares the two
            // as plain strings.
            Date = Convert.ToDateTime(clsReadConnection.getServerDate(tranObj)).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

            // get all the students those attended school today 
            strStudents = " SELECT DISTINCT BioTMPAttendance.AdmissionId, Students.Name, Students.DivisionID, Students.GMobileno " +
                        " FROM Students INNER JOIN BioTMPAttendance ON Students.AdmissionNo = BioTMPAttendance.AdmissionId " +
                        " WHERE(Students.DivisionID IS NOT NULL) ";

            // Get check in time
            strCheckIn = " SELECT * FROM (SELECT     Students.AdmissionNo, BioTMPAttendance.MachineId, CONVERT(varchar(10), MIN(CAST(BioTMPAttendance.PunchTime AS time)), 100) AS MinTime, " +
                        " ROW_NUMBER() OVER(Partition by AdmissionNo ORDER BY  MIN(CAST(BioTMPAttendance.PunchTime AS time))) AS Row_Number " +
                        " FROM   Students INNER JOIN BioTMPAttendance ON Students.AdmissionNo = BioTMPAttendance.AdmissionId " +
                        " GROUP BY Students.AdmissionNo, BioTMPAttendance.MachineId) AS Q1 WHERE Row_Number = 1";

            // Get Check Out Time
            strCheckOut = " SELECT * FROM (SELECT     Students.AdmissionNo, BioTMPAttendance.MachineId, CONVERT(varchar(10), MAX(CAST(BioTMPAttendance.PunchTime AS time)), 100) AS MaxTime, " +
                        " ROW_NUMBER() OVER(Partition by AdmissionNo ORDER BY  max(CAST(BioTMPAttendance.PunchTime AS time)) desc) AS Row_Number " +
                   " FROM Students INNER JOIN BioTMPAttendance ON Students.AdmissionNo = BioTMPAttendance.AdmissionId " +
                   " GROUP BY Students.AdmissionNo, BioTMPAttendance.MachineId) AS Q1 WHERE Row_Number = 1";



            //Get all students and their GMobileno Checkin/Checkout Time and time spent over school on same day
            strCheckQuery = " SELECT StudentQry.AdmissionId,StudentQry.Name,StudentQry.DivisionID,StudentQry.GMobileno,CheckinQry.MachineId AS CheckinMachineId,CheckinQry.MinTime AS CheckinTime FROM ( " + strStudents + " )  AS StudentQry " +
                            " LEFT JOIN  ( " + strCheckIn + " ) AS CheckinQry ON StudentQry.AdmissionId=CheckinQry.AdmissionNo ";


            // The final result has one row per student with name, division, mobile, check-in and
            // check-out time and machine. It is ordered by division, so students of one division
            // are handled one after another.
            SqlDataAdapter daStudents = new SqlDataAdapter(new SqlCommand(" SELECT StudentCheckinQry.AdmissionId,StudentCheckinQry.Name,StudentCheckinQry.DivisionID,StudentCheckinQry.GMobileno,StudentCheckinQry.CheckinMachineId,StudentCheckinQry.CheckinTime " +
                                                                ",CheckoutQry.MachineId AS CheckoutMachineId,CheckoutQry.MaxTime AS CheckoutTime " +
                                                                " FROM ( " + strCheckQuery + " ) AS StudentCheckinQry " +
                                                                " LEFT JOIN ( " + strCheckOut + " ) AS CheckoutQry ON StudentCheckinQry.AdmissionId = CheckoutQry.AdmissionNo " +
                                                                " ORDER BY StudentCheckinQry.DivisionID", clsReadConnection.conSchool, tranObj));




            dsStudents = new DataSet();

            daStudents.Fill(dsStudents);
            // Disposing the adapter after Fill is fine, because the rows are already copied into
            // dsStudents.
            daStudents.Dispose();
            if (dsStudents.Tables.Count > 0)
            {
                if (dsStudents.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i <= dsStudents.Tables[0].Rows.Count - 1; i++)
                    {

                        admissionNo = Convert.ToInt32(dsStudents.Tables[0].Rows[i]["AdmissionId"]);
                        strstdName = Convert.ToString(dsStudents.Tables[0].Rows[i]["Name"]);


                        var CheckoutMachineId = Convert.ToInt32(dsStudents.Tables[0].Rows[i]["CheckoutMachineId"]);
                        // Gives the absolute number of minutes between the student's earliest and
                        // latest punch across all machines. For example, a first punch at 8:05AM
                        // and a last one at 3:20PM give 435. A student with a single punch gives
                        // 0.
                        var time_spent = Convert.ToDouble(new SqlCommand("" +
                            " SELECT CASE WHEN B.MinuteDiff<0 THEN B.MinuteDiff*-1 ELSE  B.MinuteDiff END AS diff FROM " +
                            " (SELECT DATEDIFF(MINUTE, checkIn , checkOUt) AS MinuteDiff " +
                            " FROM (SELECT Convert(varchar(10),MIN(CAST(PunchTime AS time)),100) AS checkIn, Convert(varchar(10),MAX(CAST(PunchTime AS time)),100) AS checkOUt " +
                            " FROM BioTMPAttendance  WHERE AdmissionId = " + admissionNo.ToString() + ")A)B", clsReadConnection.conSchool, tranObj).ExecuteScalar());

                        // MinGap is read again for every student from the first row of
                        // BioSchoolSessionSetting.
                        minGap = getMinGap(tranObj);

                        // checkin is always true. checkout is set only when the span is larger
                        // than MinGap. With MinGap 30, a span of 435 counts as both in and out. A
                        // span of 0 or 20 counts as check-in only, so nearby repeated punches are
                        // not taken as leaving.
                        if (time_spent <= minGap)
                        {
                            checkin = true;
                            checkout = false;
                        }
                        else
                        {
                            checkin = true;
                            checkout = true;
                        }

                        DataTable drStudAttSCH = new DataTable();

                        drStudAttSCH.Rows.Clear();

                        // All headers are read again for every student inside the same
                        // transaction. That is how the second student of a division sees the
                        // header the first student's pass inserted a moment earlier.
                        var daStudAttSCH = new SqlDataAdapter(new SqlCommand("" +
                            " SELECT AttendanceId, DivisionId, REPLACE(CONVERT(VARCHAR(15),AttDate,106),' ','-') AttDate FROM BioStudentAttendance", clsReadConnection.conSchool, tranObj));
                        daStudAttSCH.Fill(drStudAttSCH);
                        daStudAttSCH.Dispose();
                        // FLAG records whether today's header for this student's division already
                        // exists. When it stays false, the block after the loop body creates the
                        // header.
                        bool FLAG = false;
                        if (drStudAttSCH.Rows.Count > 0)
                        {

                            DataRow[] drStudAtt;
                            // Check for attendance record for student
                            drStudAtt = drStudAttSCH.Select("DivisionID=" + dsStudents.Tables[0].Rows[i]["DivisionID"].ToString() + " AND AttDate='" + Date + "'");

                            Service1.AppendLine("drStudAtt.Length : " + drStudAtt.Length.ToString());
                            if (drStudAtt.Length != 0)
                            {

                                FLAG = true;

                                Service1.AppendLine("flag = true : ");


                                long lngAttendanceId = Convert.ToInt64(drStudAtt[0]["AttendanceId"]);
                                // Replacing Date with the header's own AttDate keeps the same
                                // dashed text, which is used as {Date} in the messages.
                                Date = drStudAtt[0]["AttDate"].ToString();

                                DataTable dtStudAttDet = new DataTable();

                                SqlDataAdapter daStudAttDet = new SqlDataAdapter(new SqlCommand(" SELECT AttendanceId, AdmissionNo, CheckInTime, CheckInSMS, CheckOutTime, CheckOutSMS, GMobileno FROM BioStudentAttendanceDet", clsReadConnection.conSchool, tranObj));
                                daStudAttDet.Fill(dtStudAttDet);
                                daStudAttDet.Dispose();

                                DataRow[] drStudAttDet;
                                // A match means this student already has a detail row under
                                // today's header from an earlier run.
                                drStudAttDet = dtStudAttDet.Select("AttendanceId=" + lngAttendanceId.ToString() + " AND AdmissionNo=" + admissionNo.ToString());


                                if (drStudAttDet.Length != 0)
                                {
                                    //Student is already present
                                    //Update checkout time
                                    DataRow[] drStud = dsStudents.Tables[0].Select("AdmissionId=" + admissionNo.ToString());

                                    if (drStud.Length != 0)
                                    {
                                        gMobileNo = drStud[0]["GMobileno"].ToString();
                                    }


                                    // When the span exceeds MinGap, the stored check-out time and
                                    // machine are overwritten with the latest punch on every run.
                                    // Then any In or Out message still marked 'N' is sent.
                                    if (checkout)
                                    {
                                        if (checkout)
                                        {
                                            if (drStud.Length != 0)
                                            {
                                                CheckOutSMStime = drStud[0]["CheckoutTime"].ToString();

                                                // The check-in time text for the "I" message is
                                                // taken from the earliest-punch subquery.
                                                checkInTime = drStud[0]["CheckinTime"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            CheckOutSMStime = DBNull.Value.ToString();
                                        }

                                        SqlCommand cmdUpdateDet = new SqlCommand(" UPDATE BioStudentAttendanceDet SET " +
                                                       " CheckOutTime=@CheckOutTime ,CheckoutMachineId = " + drStud[0]["CheckoutMachineId"].ToString() +
                                            " WHERE AttendanceId=" + lngAttendanceId + " AND AdmissionNo=" + admissionNo.ToString(), clsReadConnection.conSchool, tranObj);
                                        cmdUpdateDet.Parameters.AddWithValue("@CheckOutTime", CheckOutSMStime);
                                        cmdUpdateDet.ExecuteNonQuery();

                                        if (clsReadGenaral.gAutoSMS)
                                        {

                                            // The snapshot in drStudAttDet decides this. 'N'
                                            // covers both a message never sent and one that failed
                                            // before, so failures are retried on each run until
                                            // one succeeds.
                                            if (clsReadGenaral.gAutoInSMS && Convert.ToChar(drStudAttDet[0]["CheckInSMS"]) == 'N')
                                            {
                                                sendSMS(admissionNo, strstdName, "I", gMobileNo, checkInTime, Date, lngAttendanceId, tranObj);
                                            }
                                            // Once CheckOutSMS is 'Y', later punches still move
                                            // CheckOutTime, but no further Out message is sent.
                                            if (clsReadGenaral.gAutoOutSMS && Convert.ToChar(drStudAttDet[0]["CheckOutSMS"]) == 'N')
                                            {
                                                sendSMS(admissionNo, strstdName, "O", gMobileNo, CheckOutSMStime, Date, lngAttendanceId, tranObj);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // Within MinGap only a pending In message is retried. Its
                                        // time comes from the stored CheckInTime, not from the
                                        // current punches.
                                        if (clsReadGenaral.gAutoSMS && clsReadGenaral.gAutoInSMS && Convert.ToChar(drStudAttDet[0]["CheckInSMS"]) == 'N')
                                        {
                                            checkInTime = drStudAttDet[0]["CheckInTime"].ToString();

                                            sendSMS(admissionNo, strstdName, "I", gMobileNo, checkInTime, Date, lngAttendanceId, tranObj);
                                        }
                                    }

                                }
                                else
                                {
                                    //Student is checking first time today
                                    //Make a entry in student attendance details
                                    DataRow[] drStud = dsStudents.Tables[0].Select("AdmissionId=" + admissionNo.ToString());

                                    if (drStud.Length != 0)
                                    {
                                        gMobileNo = drStud[0]["GMobileno"].ToString();

                                        if (gMobileNo == null || gMobileNo == "")
                                        {
                                            // DBNull.Value.ToString() returns an empty string, so
                                            // a missing number is saved as "" rather than NULL.
                                            gMobileNo = DBNull.Value.ToString();
                                        }
                                    }

                                    if (checkin && drStud.Length != 0)
                                    {
                                        checkInTime = drStud[0]["CheckinTime"].ToString();
                                    }

                                    if (checkout)
                                    {
                                        if (drStud.Length != 0)
                                        {
                                            CheckOutSMStime = drStud[0]["CheckoutTime"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Without a check-out, the time is also saved as an empty
                                        // string.
                                        CheckOutSMStime = DBNull.Value.ToString();
                                    }


                                    //insert into database
                                    SqlCommand cmdInsertDet = new SqlCommand("INSERT INTO BioStudentAttendanceDet VALUES(" +
                                            lngAttendanceId.ToString() + ", " + admissionNo.ToString() + ", @CheckInTime,'" + scheckInSMS +
                                            "',@CheckOutTime,'" + scheckOutSMS + "',@GMobileno," + drStud[0]["CheckinMachineId"].ToString() + ",Null)",
                                            clsReadConnection.conSchool, tranObj);
                                    cmdInsertDet.Parameters.AddWithValue("@CheckInTime", checkInTime);
                                    cmdInsertDet.Parameters.AddWithValue("@CheckOutTime", CheckOutSMStime);
                                    cmdInsertDet.Parameters.AddWithValue("@GMobileno", gMobileNo);
                                    cmdInsertDet.ExecuteNonQuery();

                                    //Send SMS 
                                    if (clsReadGenaral.gAutoSMS && clsReadGenaral.gAutoInSMS)
                                    {
                                        sendSMS(admissionNo, strstdName, "I", gMobileNo, checkInTime, Date, lngAttendanceId, tranObj);
                                    }
                                }
                            }



                        }
                        // Reached when no header for this division and date exists, including when
                        // BioStudentAttendance is empty. The header is created first, so the
                        // detail row can refer to its id.
                        if (!FLAG)
                        {
                            Service1.AppendLine("flag == false : ");
                            long newAttId = clsReadConnection.getNewId("AttendanceId", "BioStudentAttendance", clsReadConnection.conSchool, tranObj);

                            // The server date is read again and written as dd/MMM/yyyy text, which
                            // SQL Server converts to the AttDate value.
                            new SqlCommand("INSERT INTO BioStudentAttendance VALUES(" +
                                           newAttId.ToString() + ", " + dsStudents.Tables[0].Rows[i]["DivisionID"].ToString() + ",'" + Convert.ToDateTime(clsReadConnection.getServerDate(tranObj)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture) + "')",
                                           clsReadConnection.conSchool, tranObj).ExecuteNonQuery();



                            DataRow[] drStud = dsStudents.Tables[0].Select("AdmissionId=" + admissionNo);

                            if (drStud.Length != 0)
                            {
                                gMobileNo = drStud[0]["GMobileno"].ToString();

                                if (gMobileNo == null || gMobileNo == "")
                                {
                                    gMobileNo = DBNull.Value.ToString();
                                }
                            }

                            if (checkin && drStud.Length != 0)
                            {
                                checkInTime = drStud[0]["CheckinTime"].ToString();
                            }

                            if (checkout)
                            {
                                if (drStud.Length != 0)
                                {
                                    CheckOutSMStime = drStud[0]["CheckoutTime"].ToString();
                                }
                            }
                            else
                            {
                                CheckOutSMStime = DBNull.Value.ToString();
                            }


                            //insert into database
                            SqlCommand cmdNewAttDet = new SqlCommand("INSERT INTO BioStudentAttendanceDet VALUES(" +
                                        newAttId.ToString() + ", " + admissionNo.ToString() + ", @CheckInTime,'" + scheckInSMS +
                                        "',@CheckOutTime,'" + scheckOutSMS + "',@GMobileno," + drStud[0]["CheckinMachineId"].ToString() + ",Null)",
                                        clsReadConnection.conSchool, tranObj);
                            cmdNewAttDet.Parameters.AddWithValue("@CheckInTime", checkInTime);
                            cmdNewAttDet.Parameters.AddWithValue("@CheckOutTime", CheckOutSMStime);
                            cmdNewAttDet.Parameters.AddWithValue("@GMobileno", gMobileNo);
                            cmdNewAttDet.ExecuteNonQuery();

                            if (clsReadGenaral.gAutoSMS)
                            {
                                // When both in and out are known, only one message is tried in
                                // this pass. In is sent if enabled; otherwise Out is sent if
                                // enabled. Whatever is still pending goes out on a later run
                                // through the existing-row branch.
                                if (checkin && checkout != false)
                                {
                                    if (clsReadGenaral.gAutoInSMS)
                                    {
                                        sendSMS(admissionNo, strstdName, "I", gMobileNo, checkInTime, Date, newAttId, tranObj);
                                    }
                                    else if (clsReadGenaral.gAutoOutSMS)
                                    {
                                        sendSMS(admissionNo, strstdName, "O", gMobileNo, CheckOutSMStime, Date, newAttId, tranObj);
                                    }
                                }
                                else if (checkin && clsReadGenaral.gAutoInSMS)
                                {
                                    sendSMS(admissionNo, strstdName, "I", gMobileNo, checkInTime, Date, newAttId, tranObj);
                                }
                            }
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Runs without a transaction, straight on conSchool. Only divisions that have a header for
        /// today are examined, so a division where nobody punched gets no absent messages.
        /// </summary>
        public static void saveStudentAbsentDetails()
        {
            long AttendanceId, DivisionId;
            string strStdName;
            long admissionNo;
            string GMobileno, AttDate;
            DataTable dtAttendance = new DataTable();
            DataTable dtStudNotPresent = new DataTable();

            // AttDate is returned as slash-separated text, which is used as {Date} in the absent
            // message.
            SqlDataAdapter daAtt = new SqlDataAdapter("SELECT AttendanceId,DivisionId,REPLACE(CONVERT(VARCHAR(11),AttDate,106),' ','/') AttDate" +
                " FROM BioStudentAttendance WHERE AttDate='" + Convert.ToDateTime(clsReadConnection.getServerDate(null)).ToString("dd/MMM/yyyy", CultureInfo.InvariantCulture)
                + "'", clsReadConnection.conSchool);
            daAtt.Fill(dtAttendance);

            for (int i = 0; i <= dtAttendance.Rows.Count - 1; i++)
            {
                // Fill appends rows, so the table is cleared each time to keep one division's
                // students from mixing with the next.
                dtStudNotPresent.Rows.Clear();

                AttendanceId = Convert.ToInt64(dtAttendance.Rows[i]["AttendanceId"]);
                DivisionId = Convert.ToInt64(dtAttendance.Rows[i]["DivisionId"]);
                AttDate = dtAttendance.Rows[i]["AttDate"].ToString();

                // Students in the division who have no detail row under today's header are treated
                // as absent.
                SqlDataAdapter da = new SqlDataAdapter(" SELECT AdmissionNo,Name,GMobileno FROM Students WHERE DivisionID = " + DivisionId.ToString() +
                    " AND AdmissionNo NOT IN(SELECT AdmissionNo FROM BioStudentAttendanceDet WHERE AttendanceId = " + AttendanceId.ToString() + ")", clsReadConnection.conSchool);

                da.Fill(dtStudNotPresent);

                if (dtStudNotPresent.Rows.Count > 0)
                {
                    DataTable dtStudAbsent = new DataTable();

                    // Absent rows already recorded for this header, read once and searched for
                    // each absent student below.
                    SqlDataAdapter daAbsent = new SqlDataAdapter(" SELECT AttendanceId,AdmissionNo,AbsentSMS,GMobileno FROM BioStudentAbsentDet WHERE AttendanceId=" + AttendanceId.ToString(), clsReadConnection.conSchool);
                    daAbsent.Fill(dtStudAbsent);

                    for (int j = 0; j <= dtStudNotPresent.Rows.Count - 1; j++)
                    {
                        //Check whether absent SMS sent, if not repeat else insert
                        admissionNo = Convert.ToInt64(dtStudNotPresent.Rows[j]["AdmissionNo"]);
                        strStdName = dtStudNotPresent.Rows[j]["Name"].ToString();
                        GMobileno = dtStudNotPresent.Rows[j]["GMobileno"].ToString();

                        bool flag = false;

                        if (dtStudAbsent.Rows.Count > 0)
                        {
                            DataRow[] drAbsent;

                            // Check whether Present student record exist in Absent table, if exist, check sms sent or not
                            drAbsent = dtStudAbsent.Select("AttendanceId=" + AttendanceId.ToString() + " AND AdmissionNo=" +
                                dtStudNotPresent.Rows[j]["AdmissionNo"].ToString());

                            if (drAbsent.Length != 0)
                            {
                                flag = true;

                                // A row marked 'Y' is left alone. A row marked 'N' means no
                                // message has been sent yet, so it is tried again.
                                if (Convert.ToChar(drAbsent[0]["AbsentSMS"]) == 'N')
                                {
                                    //repeat SMS sending
                                    sendSMS(admissionNo, strStdName, "A", GMobileno, "", AttDate, AttendanceId);
                                }
                            }
                            else
                            {
                                flag = false;
                            }
                        }

                        if (!flag)
                        {
                            //insert new data
                            SqlCommand cmdAbsent = new SqlCommand(" INSERT INTO BioStudentAbsentDet VALUES(" + AttendanceId.ToString() + ", " +
                                dtStudNotPresent.Rows[j]["AdmissionNo"].ToString()
                                + ", 'N',@GMobileno) ", clsReadConnection.conSchool);
                            cmdAbsent.Parameters.AddWithValue("@GMobileno", dtStudNotPresent.Rows[j]["GMobileno"].ToString());
                            cmdAbsent.ExecuteNonQuery();


                            sendSMS(admissionNo, strStdName, "A", GMobileno, "", AttDate, AttendanceId);
                        }

                    }
                }


            }
        }

        /// <summary>
        /// All templates are read from conReg, and the first row whose FormatType equals the code
        /// ("I", "O" or "A" in this class) is used. For example, "{Name} arrived at {Time} on
        /// {Date}" with a check time of 8:05AM has {Time} replaced by 8:05AM. An empty string comes
        /// back when there is no matching row. sendSMS passes even that empty text on.
        /// </summary>
        public static string getFormat(string format, string name, string checkTime, string date)
        {
            DataTable dtSMSFormat = new DataTable();
            DataTable DivisionIdTable = new DataTable();

            SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM BioSMSFormat", clsReadConnection.conReg);
            da.Fill(dtSMSFormat);

            if (dtSMSFormat.Rows.Count > 0)
            {
                DataRow[] DRow;
                // The format code goes directly into the filter string, so a code containing a
                // quote would break the expression.
                DRow = dtSMSFormat.Select("FormatType='" + format + "'");

                if (DRow.Length != 0)
                {
                    return DRow[0]["FormatContent"].ToString().Replace("{Name}", name).Replace("{Date}", date).Replace("{Time}", checkTime);
                }
                else
                {
                    return "";
                }
            }
            else
            {
                Service1.AppendLine("SMS Format is not Set");
                return "";
            }
        }

        /// <summary>
        /// If getCorrectMobNo rejects the number, nothing is sent and the status is not touched.
        /// The row keeps its 'N' and is tried again on later runs. tranObj defaults to null for the
        /// absent path, which has no transaction.
        /// </summary>
        public static void sendSMS(Int64 admissionNo, string name, string format, string mobNo,
                                   string checkTime, string date, Int64 attendanceId,
                                   SqlTransaction tranObj = null)
        {
            string message = "";

            message = getFormat(format, name, checkTime, date);

            //Get Correct Mob.No
            mobNo = getCorrectMobNo(mobNo);

            if (!(string.IsNullOrWhiteSpace(mobNo)))
            {
                // getCorrectMobNo returns only text that passed its numeric check, so these splits
                // find no space or comma and leave the number unchanged.
                mobNo = mobNo.Split(' ')[0];

                mobNo = mobNo.Split(',')[0];


                // A true result stores 'Y' and logs the message text. A false result stores 'N',
                // so the next run sends again.
                if (clsSMSPack.sendInstMessage(mobNo, message))
                {
                    //Update SMS Sent Status
                    updateCheckStatus(format, "Y", attendanceId, admissionNo, tranObj);

                    Service1.AppendLine(message);
                }
                else
                {
                    updateCheckStatus(format, "N", attendanceId, admissionNo, tranObj);
                }
            }
        }

        /// <summary>
        /// Returns a 12-character number starting with "91", or null. Input shorter than 10
        /// characters, including null, since Strings.Len gives 0, is rejected.
        /// </summary>
        public static string getCorrectMobNo(string MobileNo)
        {
            string mMobileNo;

            if (Strings.Len(MobileNo) < 10)
            {
                mMobileNo = null;
            }
            else if (Strings.InStr(1, MobileNo, ",", CompareMethod.Binary) > 0)
            {
                if (Strings.InStr(1, MobileNo, ",", CompareMethod.Binary) < 11)
                {
                    mMobileNo = null;
                }
                else
                {
                    mMobileNo = Strings.Mid(MobileNo, 1, Strings.InStr(1, MobileNo, ",", CompareMethod.Binary) - 1);
                }
            }
            else if (Strings.InStr(1, MobileNo, ";", CompareMethod.Binary) > 0)
            {
                if (Strings.InStr(1, MobileNo, ";", CompareMethod.Binary) < 11)
                {
                    mMobileNo = null;
                }
                else
                {
                    mMobileNo = Strings.Mid(MobileNo, 1, Strings.InStr(1, MobileNo, ";", CompareMethod.Binary) - 1);
                }
            }
            else if (Strings.InStr(1, MobileNo, " ", CompareMethod.Binary) > 0)
            {
                if (Strings.InStr(1, MobileNo, " ", CompareMethod.Binary) < 11)
                {
                    mMobileNo = null;
                }
                else
                {
                    mMobileNo = Strings.Mid(MobileNo, 1, Strings.InStr(1, MobileNo, " ", CompareMethod.Binary) - 1);
                }
            }
            else
            {
                // Trim only applies here. Text containing an inner space already went through the
                // space branch.
                mMobileNo = Strings.Trim(MobileNo);
            }

            // Rules after the cut: a leading "00" is rejected, and 11 characters starting with 0
            // lose the 0 and get "91". Ten characters get "91", so "1234567890" becomes
            // "911234567890". Twelve characters starting with "91" are kept. Anything else becomes
            // null.
            if (Strings.Left(mMobileNo, 2) == "00")
            {
                mMobileNo = null;
            }
            else if (Strings.Left(mMobileNo, 1) == "0" & Strings.Len(mMobileNo) == 11)
            {
                mMobileNo = "91" + Strings.Mid(mMobileNo, 2);
            }
            else if (Strings.Len(mMobileNo) == 10)
            {
                mMobileNo = "91" + mMobileNo;
            }
            else if (Strings.Left(mMobileNo, 2) == "91" & Strings.Len(mMobileNo) == 12)
            {
                mMobileNo = mMobileNo;
            }
            else
            {
                mMobileNo = null;
            }

            // Val reads only the leading number, so any letter or symbol makes the text differ
            // from its value. For example, "12345abcde" becomes "9112345abcde", Val gives 9112345,
            // and the result is null.
            if (mMobileNo != Conversion.Val(mMobileNo).ToString())
            {
                mMobileNo = null;
            }

            return mMobileNo;
        }

        /// <summary>
        /// "A" updates AbsentSMS in BioStudentAbsentDet. "I" and "O" update CheckInSMS or
        /// CheckOutSMS in BioStudentAttendanceDet. The row is found by attendance id and admission
        /// number.
        /// </summary>
        public static void updateCheckStatus(string format, string status, Int64 attId, Int64 admissionNo, SqlTransaction tranObj)
        {
            String strTableName = "", strUpdateField = "";

            if (format == "A")
            {
                strTableName = "BioStudentAbsentDet";
                strUpdateField = "AbsentSMS";
            }
            else
            {
                strTableName = "BioStudentAttendanceDet";

                if (format == "I")
                {
                    strUpdateField = "CheckInSMS";
                }
                if (format == "O")
                {
                    strUpdateField = "CheckOutSMS";
                }
            }

            new SqlCommand("UPDATE " + strTableName + " SET " + strUpdateField + "='" + status + "' WHERE AttendanceId=" + attId.ToString() + " AND AdmissionNo=" + admissionNo.ToString(), clsReadConnection.conSchool, tranObj).ExecuteNonQuery();
        }

        public static DateTime getAbsentTime()
        {
            // The setting is parsed with Convert.ToDateTime. Text holding only a time therefore
            // becomes that time on the current date, which lets it be compared with getServerTime.
            return Convert.ToDateTime(new SqlCommand("SELECT AbsentSMSSendTime FROM BioSMSSetting", clsReadConnection.conReg).ExecuteScalar().ToString());
        }

        public static DateTime getServerTime()
        {
            // Style 100 ends with a time like " 3:20PM"; the last 7 characters, trimmed, parse to
            // today at that time. The comparison in isValidAbsent is therefore a time-of-day
            // check.
            return Convert.ToDateTime(new SqlCommand("SELECT LTRIM(RIGHT(CONVERT(VARCHAR(20), GETDATE(), 100), 7)) AS Time", clsReadConnection.conSchool).ExecuteScalar());
        }

        /// <summary>
        /// Sending is allowed only when isValidSend passes, absent messages are enabled, and the
        /// server time has reached the configured send time. For example, with a setting of
        /// 10:00AM, a server time of 9:45AM returns false and 10:05AM returns true.
        /// </summary>
        public static bool isValidAbsent()
        {
            if (isValidSend())
            {
                if (clsReadGenaral.gAutoAbsentSMS)
                {
                    if (getServerTime() >= getAbsentTime())
                    {
                        Service1.AppendLine("Time to send SMS to Absent students");
                        return true;
                    }
                    else
                    {
                        Service1.AppendLine("Time Not Ready to send SMS to Absent students");
                        return false;
                    }
                }
                else
                {
                    Service1.AppendLine("Auto Absent SMS is disabled");
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public static double getMinGap(SqlTransaction tranObj)
        {
            // Takes MinGap from the first row of BioSchoolSessionSetting as a number of minutes,
            // the unit of the DATEDIFF span it is compared with.
            return Convert.ToDouble(new SqlCommand("SELECT MinGap FROM BioSchoolSessionSetting", clsReadConnection.conSchool, tranObj).ExecuteScalar());
        }

        /// <summary>
        /// The checks run in a fixed order: global switch, internet, active provider, then provider
        /// server. The first failure logs its reason and returns false, except the global switch,
        /// which returns false silently.
        /// </summary>
        public static bool isValidSend()
        {
            if (clsReadGenaral.gAutoSMS)
            {
                if (clsSMSPack.CheckInternetConnection())
                {
                    if (clsSMSPack.activeProvider())
                    {
                        if (clsSMSPack.isSMSServerReady())
                        {
                            return true;
                        }
                        else
                        {
                            Service1.AppendLine("SMS Provider Site is not available");
                            return false;
                        }
                    }
                    else
                    {
                        Service1.AppendLine("No active provider");
                        return false;
                    }
                }
                else
                {
                    Service1.AppendLine("No Internet Connection");
                    return false;
                }
            }
            else
            {

                return false;
            }
        }

        public static bool isSMS()
        {
            // Same query as loadSMSSettings, but it only reports whether any settings row exists
            // and changes no flag.
            SqlDataAdapter daSMS = new SqlDataAdapter("SELECT EnableAutoSMS,EnbleAutoAbsentSMS,EnableAutoInSMS,EnableAutoOutSMS,AbsentSMSSendTime FROM BioSMSSetting", clsReadConnection.conReg);
            DataSet dsSMS = new DataSet();
            daSMS.Fill(dsSMS);

            if (dsSMS.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void updatesmsstatus(SqlTransaction tranObj = null)
        {
            // There is no WHERE clause, so every detail row of every date is marked as having both
            // messages sent. After this, saveStudentAttendance sends no In or Out message for any
            // row that already exists.
            new SqlCommand("  UPDATE BioStudentAttendanceDet SET CheckInSMS='Y', CheckOutSMS ='Y'", clsReadConnection.conSchool, tranObj).ExecuteNonQuery();
        }
    }
}
