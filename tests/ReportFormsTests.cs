/*
 * Opens each report form from the MDI window over one fixed day of attendance written by Day. Each
 * test sets the form's date pickers and filters, presses btn_Show and compares the rows of its
 * rvReport viewer with expected text. Day deletes and re-inserts the rows with attendance ids 9101
 * and 9102 and resets the staff session times, so each test starts from the same data whatever ran
 * before. Every test body goes through Run, and Rows joins the chosen report columns into one
 * string per row.
 */
extern alias Biometric;
using System;
using System.Windows.Forms;
using Biometric::Biometric.Class;
using static Biometric::Biometric.Class.ClsConnection;
using Biometric::Biometric.Forms;
using Biometric::Biometric.Forms.SMS.Reports;
using Microsoft.Reporting.WinForms;
using Xunit;
using static Biometric.Tests.BiometricUi;
using static Biometric.Tests.ServiceRun;

namespace Biometric.Tests
{
    /// <summary>
    /// The report screens on one day of attendance: students 101 (8:55AM to 3:40PM, machine 1) and 102
    /// (9:05AM, no check-out) of division 1 A, 103 absent (SMS sent); staff 1 (8:40AM to 4:10PM, present)
    /// and 2 (9:20AM, a second punch a minute later; absent in the forenoon).
    /// </summary>
    [Collection("Services")]
    public class ReportFormsTests
    {
        /// <summary>
        /// The day whose rows Day inserts. The date pickers are set to it, and the staff check-in
        /// report runs to the day after.
        /// </summary>
        private static readonly DateTime ReportDay = new DateTime(2027, 2, 2);

        [Fact]
        public void SmsLogListsTheCheckInsOfTheDayAndItsAbsentees()
        {
            Run(() =>
            {
                // Day runs before the form opens, so the report finds its rows.
                var form = Open<rptSMSLog>(Day(), "mnuSMSLog");
                Get<DateTimePicker>(form, "dtpDate").Value = ReportDay;
                // Click is expected to return nothing. The rows are the check-ins of 101 and 102
                // from machine 1 with their SMS status.
                Assert.Empty(Click(form, "btn_Show"));
                Assert.Equal(new[] { "GM101 8:55AM 1 Send", "GM102 9:05AM 1 Send" }, Rows(form, "AdmissionNo", "PunchTime", "MachineNo", "SMSStatus"));
                // Switching the status to Absent lists student 103 from BioStudentAbsentDet with
                // its stored mobile number.
                Get<ComboBox>(form, "cboStatus").SelectedItem = "Absent";
                Click(form, "btn_Show");
                Assert.Equal(new[] { "GM103 919000000103 Send" }, Rows(form, "AdmissionNo", "Mobile", "SMSStatus"));
            });
        }

        [Fact]
        public void StudentCheckInCheckOutShowsTheDayAndAnEmptyDivisionShowsNoRows()
        {
            Run(() =>
            {
                var form = Open<frmStudentCheckin_CheckOutReport>(Day(), "mnuStudentCheckinCheckoutReport");
                Get<DateTimePicker>(form, "dtpDate").Value = ReportDay;
                Assert.Empty(Click(form, "btn_Show"));
                // Student 102 has an empty check-out text, so its row ends with an empty CheckOut
                // after the trailing space.
                Assert.Equal(new[] { "1 A GM101 8:55AM 3:40PM", "1 A GM102 9:05AM " }, Rows(form, "Division", "AdmissionNoActual", "Checkin", "CheckOut"));
                // Division 3 has no rows for the day, so the report is expected to be empty.
                Step(() => Get<ComboBox>(form, "cboDivision").SelectedValue = 3);
                Assert.Empty(Click(form, "btn_Show"));
                Assert.Empty(Rows(form, "Name"));
            });
        }

        [Fact]
        public void StaffCheckInCheckOutShowsACheckOutOnlyPastTheInterval()
        {
            Run(() =>
            {
                var form = Open<frmStaffCheckin_CheckoutReport>(Day(), "mnuStaffCheckinCheckoutReport");
                Get<DateTimePicker>(form, "dtpFromDate").Value = ReportDay;
                Get<DateTimePicker>(form, "dtpToDate").Value = ReportDay.AddDays(1);
                // With an interval of 2, staff 2's punches at 9:20AM and 9:21AM are one minute
                // apart and show no check-out, while staff 1's 4:10PM does.
                Get<NumericUpDown>(form, "nudInterval").Value = 2;
                Assert.Empty(Click(form, "btn_Show"));
                Assert.Equal(new[] { "1 8:40AM 4:10PM", "2 9:20AM " }, Rows(form, "StaffID", "CheckInTime", "CheckOutTime"));
            });
        }

        [Fact]
        public void LateComingEarlyGoingFindsTheLateForenoonAndTheEarlyAfternoon()
        {
            Run(() =>
            {
                var form = Open<frmLateComingEarlyGoing>(Day(), "mnuStaffLateEarlyReport");
                Get<DateTimePicker>(form, "dtpFromDate").Value = ReportDay;
                Get<DateTimePicker>(form, "dtpToDate").Value = ReportDay;
                Get<NumericUpDown>(form, "nudInterval").Value = 2;
                Assert.Empty(Click(form, "btn_Show"));
                // Staff 2's 9:20AM is past the 9:15 AM forenoon start limit that Day sets, and
                // staff 1's 4:10PM is before the 4:30 PM afternoon end limit. Each row fills only
                // its Late or its Early column.
                Assert.Equal(new[] { "2 ForeNoon 9:20AM ", "1 AfterNoon  4:10PM" }, Rows(form, "StaffId", "Sessions", "Late", "Early"));
                // With option index 1, only staff 2's late forenoon row is expected.
                Get<ComboBox>(form, "cboOption").SelectedIndex = 1;
                Click(form, "btn_Show");
                Assert.Equal(new[] { "2 ForeNoon" }, Rows(form, "StaffId", "Sessions"));
            });
        }

        [Fact]
        public void StatisticsCountEachStaffMembersPresentAndAbsentHalves()
        {
            Run(() =>
            {
                var form = Open<frmStaffPresent_AbsentStatistics>(Day(), "mnuStaffPresentAbsentStatistics");
                Get<DateTimePicker>(form, "dtpFromDate").Value = ReportDay;
                Get<DateTimePicker>(form, "dtpToDate").Value = ReportDay;
                Assert.Empty(Click(form, "btn_Show"));
                // The counts come from StaffAttendanceDetails. Staff 1, marked P and P, gives FN
                // 1/0 and AN 1/0. Staff 2, marked A and P, gives FN 0/1 and AN 1/0.
                Assert.Equal(new[] { "1 1 0 1 0", "2 0 1 1 0" }, Rows(form, "StaffID", "FNPresent", "FNAbsent", "ANPresent", "ANAbsent"));
                // No rows are expected for staff group 2 on this day.
                Step(() => Get<ComboBox>(form, "cboStaffGroup").SelectedValue = 2);
                Click(form, "btn_Show");
                Assert.Empty(Rows(form, "StaffID"));
            });
        }

        /// <summary>Logs in and writes ReportDay's attendance afresh.</summary>
        private static MDIBioMetric Day()
        {
            // The window Admin returns is handed back so the tests can open forms from it.
            var mdi = Admin();
            // Each detail table is cleared before the master table that shares its AttendanceId,
            // so the inserts below never meet leftover rows.
            foreach (string table in new[] { "BioStudentAbsentDet", "BioStudentAttendanceDet", "BioStaffAttendanceDet", "StaffAttendanceDetails", "BioStudentAttendance", "BioStaffAttendanceMaster", "StaffAttendanceMaster" })
                Exec(conSchool, "DELETE FROM " + table + " WHERE AttendanceId IN (9101, 9102)");
            // Staff session times used by the late and early report. Forenoon: start 8:45 AM,
            // start limit 9:15, end 12:30 PM, end limit 12:00. Afternoon: start 1:00 PM, start
            // limit 1:30, end 3:30, end limit 4:30.
            Sessions(conSchool, "BioStaffSessionSetting", "8:45 AM", "9:15 AM", "12:30 PM", "12:00 PM", "1:00 PM", "1:30 PM", "3:30 PM", "4:30 PM");
            // One batch in which every master row gets @p0, the ReportDay value.
            Exec(conSchool, "INSERT INTO BioStudentAttendance VALUES (9101, 1, @p0);" +
                "INSERT INTO BioStudentAttendance VALUES (9102, 2, @p0);" +
                "INSERT INTO BioStudentAttendanceDet VALUES (9101, 101, '8:55AM', 'Y', '3:40PM', 'N', '9000000101', 1, 1);" +
                "INSERT INTO BioStudentAttendanceDet VALUES (9101, 102, '9:05AM', 'Y', '', 'N', '09000000102', 1, NULL);" +
                "INSERT INTO BioStudentAbsentDet VALUES (9102, 103, 'Y', '919000000103');" +
                "INSERT INTO BioStaffAttendanceMaster VALUES (9101, @p0);" +
                "INSERT INTO BioStaffAttendanceDet VALUES (9101, 1, '8:40AM', '4:10PM', 2, 2);" +
                "INSERT INTO BioStaffAttendanceDet VALUES (9101, 2, '9:20AM', '9:21AM', 2, 2);" +
                "INSERT INTO StaffAttendanceMaster VALUES (9101, @p0);" +
                "INSERT INTO StaffAttendanceDetails VALUES (9101, 1, 'P', 'P');" +
                "INSERT INTO StaffAttendanceDetails VALUES (9101, 2, 'A', 'P')", ReportDay);
            return mdi;
        }

        private static string[] Rows(Form form, params string[] columns)
        {
            // Reads the columns from the form's rvReport viewer. The expected strings join the
            // listed columns' values with single spaces.
            return ExportFormsTests.Rows(Get<ReportViewer>(form, "rvReport"), columns);
        }
    }
}
