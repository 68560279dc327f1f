extern alias Biometric;
using System;
using System.Windows.Forms;
using Biometric::Biometric.Class;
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
        private static readonly DateTime ReportDay = new DateTime(2027, 2, 2);

        [Fact]
        public void SmsLogListsTheCheckInsOfTheDayAndItsAbsentees()
        {
            Run(() =>
            {
                Day();
                var form = Show(new rptSMSLog());
                Get<DateTimePicker>(form, "dtpDate").Value = ReportDay;
                Assert.Empty(Click(form, "btn_Show"));
                Assert.Equal(new[] { "GM101 8:55AM 1 Send", "GM102 9:05AM 1 Send" }, Rows(form, "AdmissionNo", "PunchTime", "MachineNo", "SMSStatus"));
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
                Day();
                var form = Show(new frmStudentCheckin_CheckOutReport());
                Get<DateTimePicker>(form, "dtpDate").Value = ReportDay;
                Assert.Empty(Click(form, "btn_Show"));
                Assert.Equal(new[] { "1 A GM101 8:55AM 3:40PM", "1 A GM102 9:05AM " }, Rows(form, "Division", "AdmissionNoActual", "Checkin", "CheckOut"));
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
                Day();
                var form = Show(new frmStaffCheckin_CheckoutReport());
                Get<DateTimePicker>(form, "dtpFromDate").Value = ReportDay;
                Get<DateTimePicker>(form, "dtpToDate").Value = ReportDay.AddDays(1);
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
                Day();
                var form = Show(new frmLateComingEarlyGoing());
                Get<DateTimePicker>(form, "dtpFromDate").Value = ReportDay;
                Get<DateTimePicker>(form, "dtpToDate").Value = ReportDay;
                Get<NumericUpDown>(form, "nudInterval").Value = 2;
                Assert.Empty(Click(form, "btn_Show"));
                Assert.Equal(new[] { "2 ForeNoon 9:20AM ", "1 AfterNoon  4:10PM" }, Rows(form, "StaffId", "Sessions", "Late", "Early"));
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
                Day();
                var form = Show(new frmStaffPresent_AbsentStatistics());
                Get<DateTimePicker>(form, "dtpFromDate").Value = ReportDay;
                Get<DateTimePicker>(form, "dtpToDate").Value = ReportDay;
                Assert.Empty(Click(form, "btn_Show"));
                Assert.Equal(new[] { "1 1 0 1 0", "2 0 1 1 0" }, Rows(form, "StaffID", "FNPresent", "FNAbsent", "ANPresent", "ANAbsent"));
                Step(() => Get<ComboBox>(form, "cboStaffGroup").SelectedValue = 2);
                Click(form, "btn_Show");
                Assert.Empty(Rows(form, "StaffID"));
            });
        }

        /// <summary>Logs in as the administrator and writes ReportDay's attendance afresh, with the sample's session times.</summary>
        private static void Day()
        {
            Admin();
            foreach (string table in new[] { "BioStudentAbsentDet", "BioStudentAttendanceDet", "BioStaffAttendanceDet", "StaffAttendanceDetails" })
                Exec(ClsConnection.conSchool, "DELETE FROM " + table + " WHERE AttendanceId IN (9101, 9102)");
            foreach (string table in new[] { "BioStudentAttendance", "BioStaffAttendanceMaster", "StaffAttendanceMaster" })
                Exec(ClsConnection.conSchool, "DELETE FROM " + table + " WHERE AttendanceId IN (9101, 9102)");
            Exec(ClsConnection.conSchool, "UPDATE BioStaffSessionSetting SET FNStartTime = '8:45 AM', FNStartLimit = '9:15 AM', FNEndTime = '12:30 PM', FNEndLimit = '12:00 PM', " +
                "ANStartTime = '1:00 PM', ANStartLimit = '1:30 PM', ANEndTime = '3:30 PM', ANEndLimit = '4:30 PM'");
            Exec(ClsConnection.conSchool, "INSERT INTO BioStudentAttendance VALUES (9101, 1, @p0)", ReportDay);
            Exec(ClsConnection.conSchool, "INSERT INTO BioStudentAttendance VALUES (9102, 2, @p0)", ReportDay);
            Exec(ClsConnection.conSchool, "INSERT INTO BioStudentAttendanceDet VALUES (9101, 101, '8:55AM', 'Y', '3:40PM', 'N', '9000000101', 1, 1)");
            Exec(ClsConnection.conSchool, "INSERT INTO BioStudentAttendanceDet VALUES (9101, 102, '9:05AM', 'Y', '', 'N', '09000000102', 1, NULL)");
            Exec(ClsConnection.conSchool, "INSERT INTO BioStudentAbsentDet VALUES (9102, 103, 'Y', '919000000103')");
            Exec(ClsConnection.conSchool, "INSERT INTO BioStaffAttendanceMaster VALUES (9101, @p0)", ReportDay);
            Exec(ClsConnection.conSchool, "INSERT INTO BioStaffAttendanceDet VALUES (9101, 1, '8:40AM', '4:10PM', 2, 2)");
            Exec(ClsConnection.conSchool, "INSERT INTO BioStaffAttendanceDet VALUES (9101, 2, '9:20AM', '9:21AM', 2, 2)");
            Exec(ClsConnection.conSchool, "INSERT INTO StaffAttendanceMaster VALUES (9101, @p0)", ReportDay);
            Exec(ClsConnection.conSchool, "INSERT INTO StaffAttendanceDetails VALUES (9101, 1, 'P', 'P')");
            Exec(ClsConnection.conSchool, "INSERT INTO StaffAttendanceDetails VALUES (9101, 2, 'A', 'P')");
        }

        private static string[] Rows(Form form, params string[] columns)
        {
            return ExportFormsTests.Rows(Get<ReportViewer>(form, "rvReport"), columns);
        }
    }
}
