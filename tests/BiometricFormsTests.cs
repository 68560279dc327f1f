extern alias Biometric;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Biometric::Biometric.Class;
using Biometric::Biometric.Forms;
using Xunit;
using static Biometric.Tests.BiometricUi;
using static Biometric.Tests.ServiceRun;

namespace Biometric.Tests
{
    /// <summary>The WinForms program's jobs, each from the program's start (login) through its own forms.</summary>
    [Collection("Services")]
    public class BiometricFormsTests
    {
        // A Monday inside the sample academic year with no calendar row: a working day for everyone.
        private static readonly DateTime ReadDay = new DateTime(2027, 2, 1);

        [Fact]
        public void LoginRefusesAnEmptyNameAndAWrongPasswordThenTheMainWindowShowsTheSchool()
        {
            Run(() =>
            {
                ClsGeneral.GetRegistry();
                ClsConnection.initConnection();
                var login = Show(new frmLogin());
                Assert.Equal(new[] { "Enter User Name" }, Click(login, "btnLogin"));
                login.txtUserName.Text = "admin";
                login.txtPassword.Text = "wrong";
                Assert.Equal(new[] { "Invalid Password" }, Click(login, "btnLogin"));
                login.Close();

                Admin();
                var mdi = Show(new MDIBioMetric());
                Assert.EndsWith("[Green Meadow Public School Sampletown]", mdi.Text);
                Assert.Equal(DateTime.Today, Convert.ToDateTime(Get<ToolStripStatusLabel>(mdi, "stripDate").Text));
                Assert.True(Get<ToolStripMenuItem>(mdi, "mnuStart").Enabled);
                Assert.False(Get<ToolStripMenuItem>(mdi, "mnuStop").Enabled);
                Assert.True(Get<ToolStripMenuItem>(mdi, "mnuMaster").Enabled);
            });
        }

        [Fact]
        public void TheRestrictedUserGetsOnlyTheMenusOfItsRights()
        {
            Run(() =>
            {
                Login("teacher", "teacher");
                var mdi = Show(new MDIBioMetric());
                Assert.False(Get<ToolStripMenuItem>(mdi, "mnuMaster").Enabled);
                Assert.False(Get<ToolStripMenuItem>(mdi, "mnuStart").Enabled);
                Assert.True(Get<ToolStripMenuItem>(mdi, "mnuReport").Enabled);
                Assert.True(Get<ToolStripMenuItem>(mdi, "mnuManualReadStudent").Enabled);
                Assert.False(Get<ToolStripMenuItem>(mdi, "mnuManualReadStaff").Enabled);
            });
        }

        [Fact]
        public void MachineMasterAddsRefusesADuplicateIpEditsThroughTheSelectListAndDeletes()
        {
            Run(() =>
            {
                Admin();
                Exec(ClsConnection.conSchool, "DELETE FROM BioAttendanceMachineConfig WHERE MachinePort = 4399");
                var form = Show(new frmAttendanceConfig());
                Get<TextBox>(form, "txtMachineno").Text = "9";
                Get<iptb.IPTextBox>(form, "txtIP").Text = "127.0.0.9";
                Get<TextBox>(form, "txtPort").Text = "4399";
                Assert.Empty(Click(form, "btn_Save"));
                Assert.Equal("E", Scalar(ClsConnection.conSchool, "SELECT MemberType FROM BioAttendanceMachineConfig WHERE MachinePort = 4399"));

                Get<TextBox>(form, "txtMachineno").Text = "8";
                Get<iptb.IPTextBox>(form, "txtIP").Text = "127.0.0.9";
                Get<TextBox>(form, "txtPort").Text = "4398";
                Assert.Equal(new[] { "IP Address Exists." }, Click(form, "btn_Save"));

                Click(form, "btn_Edit", DialogResult.OK, f =>
                {
                    var select = (frmSelect)f;
                    select.txtSearch.Text = "4399";
                    select.dgvSelect.CurrentCell = select.dgvSelect.Rows[0].Cells[0];
                    select.btnSelect.PerformClick();
                });
                Assert.Equal("Machine Master[Edit]", form.Text);
                Assert.Equal("4399", Get<TextBox>(form, "txtPort").Text);

                Assert.Equal(new[] { "Are you sure you want to Delete Machine9?" }, Click(form, "btn_Delete", DialogResult.Yes));
                Assert.Null(Scalar(ClsConnection.conSchool, "SELECT 1 FROM BioAttendanceMachineConfig WHERE MachinePort = 4399"));
            });
        }

        [Fact]
        public void StudentSessionSavesTheOneRowWithItsIntervalAndGap()
        {
            Run(() =>
            {
                Admin();
                var form = Show(new frmSession());
                Assert.Equal("Student - Session[Edit]", form.Text);
                form.txtReadInterval.Text = "7";
                form.dtpFNStartTime.Value = DateTime.Today.AddHours(8);
                Assert.Equal(new[] { "Session Saved" }, Click(form, "btn_Save"));
                DataTable rows = Table(ClsConnection.conSchool, "SELECT FNStartTime, ReadInterval FROM BioSchoolSessionSetting");
                Assert.Single(rows.Rows);
                Assert.Equal(DateTime.Today.AddHours(8).ToShortTimeString(), rows.Rows[0]["FNStartTime"]);
                Assert.Equal(7, Convert.ToInt32(rows.Rows[0]["ReadInterval"]));
            });
        }

        [Fact]
        public void SessionTimesOutOfOrderAreRefusedAndNothingIsSaved()
        {
            Run(() =>
            {
                Admin();
                var form = Show(new frmSession());
                object saved = Scalar(ClsConnection.conSchool, "SELECT FNEndTime FROM BioSchoolSessionSetting");
                form.dtpFNEndtime.Value = form.dtpFNStartTime.Value;
                Assert.Equal(new[] { "Forenoon start time must be less than forenoon end time" }, Click(form, "btn_Save"));
                form.dtpFNEndtime.Value = form.dtpANStartTime.Value;
                Assert.Equal(new[] { "Forenoon end time must be less than afternoon start time" }, Click(form, "btn_Save"));
                form.dtpFNEndtime.Value = form.dtpANStartTime.Value.AddMinutes(-30);
                form.dtpANEndTime.Value = form.dtpANStartTime.Value;
                Assert.Equal(new[] { "Afternoon start time must be less than afterenoon end time" }, Click(form, "btn_Save"));
                Assert.Equal(saved, Scalar(ClsConnection.conSchool, "SELECT FNEndTime FROM BioSchoolSessionSetting"));
            });
        }

        [Fact]
        public void StaffSessionSavesTheTimesOfTheChosenGroup()
        {
            Run(() =>
            {
                Admin();
                var form = Show(new frmStaffSession());
                Step(() => Get<ComboBox>(form, "cboStaffType").SelectedValue = 2);
                Get<DateTimePicker>(form, "dtpFNStartTime").Value = DateTime.Today.AddHours(8);
                Assert.Equal(new[] { "Session Saved" }, Click(form, "btn_Save"));
                Assert.Equal(DateTime.Today.AddHours(8).ToShortTimeString(), Scalar(ClsConnection.conSchool, "SELECT FNStartTime FROM BioStaffSessionSetting WHERE StaffAttendanceGroupId = 2"));
            });
        }

        [Fact]
        public void SmsSettingsNeedAnOptionWhenSmsIsOnAndSaveTheChoice()
        {
            Run(() =>
            {
                Admin();
                var form = Show(new frmSMSSettings());
                Get<CheckBox>(form, "chkbSendSms").Checked = false;
                Get<CheckBox>(form, "chkbSendSms").Checked = true;
                Assert.Equal(new[] { "Select any SMS Option" }, Click(form, "s"));
                Get<CheckBox>(form, "chkbCheckIn").Checked = true;
                Assert.Equal(new[] { "SMS Settings Saved" }, Click(form, "s"));
                DataRow row = Table(ClsConnection.conReg, "SELECT EnableAutoSMS, EnableAutoInSMS, EnableAutoOutSMS FROM BioSMSSetting").Rows[0];
                Assert.Equal("YYN", row[0] + "" + row[1] + row[2]);
            });
        }

        [Fact]
        public void SmsFormatKeepsOneFormatATypeAndEditsAndDeletes()
        {
            Run(() =>
            {
                Admin();
                var form = Show(new frmSMSFormat());
                form.txtFormatName.Text = "Second check in";
                form.txtFormatContent.Text = "{Name} in at {Time}";
                Assert.Equal(new[] { "Format Type Exists." }, Click(form, "btn_Save"));

                long absent = Convert.ToInt64(Scalar(ClsConnection.conReg, "SELECT SMSFormatId FROM BioSMSFormat WHERE FormatType = 'A'"));
                form.loadFormat(absent);
                form.txtFormatContent.Text = "{Name} is absent on {Date}.";
                Assert.Equal(new[] { "SMS Format Saved" }, Click(form, "btn_Save"));
                Assert.Equal("{Name} is absent on {Date}.", Scalar(ClsConnection.conReg, "SELECT FormatContent FROM BioSMSFormat WHERE SMSFormatId = @p0", absent));

                form.loadFormat(absent);
                Click(form, "btn_Delete", DialogResult.Yes);
                Assert.Null(Scalar(ClsConnection.conReg, "SELECT 1 FROM BioSMSFormat WHERE FormatType = 'A'"));
                form.txtFormatName.Text = "Absent";
                form.rbnAbsent.Checked = true;
                form.txtFormatContent.Text = "Dear Parent, {Name} is absent today, {Date}.";
                Assert.Equal(new[] { "SMS Format Saved" }, Click(form, "btn_Save"));
            });
        }

        [Fact]
        public void SystemSettingsOpensOnceFromTheMenuAndSavesTheParams()
        {
            Run(() =>
            {
                Admin();
                var mdi = Show(new MDIBioMetric());
                Step(() => Get<ToolStripMenuItem>(mdi, "mnuStaffSystemSettings").PerformClick());
                Step(() => Get<ToolStripMenuItem>(mdi, "mnuStaffSystemSettings").PerformClick());
                var form = Application.OpenForms.OfType<frmSettings>().Single();
                Assert.Equal("2", form.txtMinGap.Text);
                form.txtReadInterval.Text = "15";
                Assert.Equal(new[] { "Settings Saved" }, Click(form, "btn_Save"));
                Assert.Equal("15", ClsProject.getParams("BIOMETRIC-STAFF-READ-INTERVAL", ClsConnection.conReg));
                form.txtReadInterval.Text = "10";
                Click(form, "btn_Save");
            });
        }

        [Fact]
        public void PatchRunsAgainWithoutChangingAnything()
        {
            Run(() =>
            {
                Admin();
                string before = Catalog();
                Assert.Equal(new[] { "Patch execution completed Successfully" }, Click(Show(new frmPatch()), "btnPatch"));
                Assert.Equal(before, Catalog());
                Assert.Contains("BIOSTAFFSESSIONSETTING.STAFFATTENDANCEGROUPID", before);
                Assert.Contains("SP_BIO_RPTSMSLOG", before);
            });
        }

        [Fact]
        public void StartRunsTheMainServiceAndStopEndsIt()
        {
            Run(() =>
            {
                Admin();
                var mdi = Show(new MDIBioMetric());
                Assert.Equal(new[] { "Bio metric main service Started" }, Step(() => Get<ToolStripMenuItem>(mdi, "mnuStart").PerformClick()));
                Assert.True(Get<ToolStripMenuItem>(mdi, "mnuStop").Enabled);
                Assert.False(Get<ToolStripMenuItem>(mdi, "mnuMaster").Enabled);
                Assert.Equal(new[] { "Automatic Reading Stopped" }, Step(() => Get<ToolStripMenuItem>(mdi, "mnuStop").PerformClick()));
                Assert.True(Get<ToolStripMenuItem>(mdi, "mnuStart").Enabled);
            });
        }

        [Fact]
        public void ManualReadStudentReadsTheDaysPunchesAndMarksTheForenoon()
        {
            var marks = ReadStudents(true, "101\t08:55", "102\t09:45");
            Assert.Equal("PP", marks[101]);
            Assert.Equal("AP", marks[102]);
        }

        [Fact]
        public void AForenoonSpreadCountsOnlyFromTheStartLimitToTheEndLimit()
        {
            var marks = ReadStudents(true, "101\t08:50", "101\t11:00", "102\t08:50", "102\t12:10");
            Assert.Equal("AA", marks[101]);
            Assert.Equal("PA", marks[102]);
        }

        [Fact]
        public void TheAfternoonIsPresentOnlyFromTheStartLimitToTheEndLimit()
        {
            var marks = ReadStudents(false, "104\t13:10", "104\t15:45", "105\t13:10", "105\t14:00", "101\t13:45");
            Assert.Equal("AP", marks[104]);
            Assert.Equal("AA", marks[105]);
            Assert.Equal("AA", marks[101]);
        }

        [Fact]
        public void ManualReadStaffMarksTheForenoonAndKeepsYesterdaysStudentRows()
        {
            Run(() =>
            {
                Admin();
                Clear("Staff", ReadDay);
                Clear("Student", ReadDay.AddDays(-1));
                Exec(ClsConnection.conSchool, "UPDATE BioStaffSessionSetting SET FNStartTime = '8:45 AM', FNStartLimit = '9:15 AM', FNEndTime = '12:30 PM', FNEndLimit = '12:00 PM', " +
                    "ANStartTime = '1:00 PM', ANStartLimit = '1:30 PM', ANEndTime = '3:30 PM', ANEndLimit = '3:00 PM'");
                Exec(ClsConnection.conSchool, "INSERT INTO StudentAttendanceMaster VALUES (9001, 1, @p0)", ReadDay.AddDays(-1));
                Exec(ClsConnection.conSchool, "INSERT INTO StudentAttendanceDetails (AttendanceId, AdmissionNo, ForNoon, AfterNoon) VALUES (9001, 101, 'P', 'P')");
                Device(4371, "1\t08:40", "2\t09:40");
                var form = Show(new frmStaffManualRead());
                Read(form, 2, true);
                Assert.Equal("PP", Marks("Staff", "StaffID", ReadDay)[1]);
                Assert.Equal("AP", Marks("Staff", "StaffID", ReadDay)[2]);
                Assert.Equal(1, Convert.ToInt32(Scalar(ClsConnection.conSchool, "SELECT COUNT(*) FROM StudentAttendanceDetails WHERE AttendanceId = 9001")));
                Clear("Student", ReadDay.AddDays(-1));
            });
        }

        [Fact]
        public void StaffWorkOnlyFromTheirJoiningDateToTheirLeavingDate()
        {
            Run(() =>
            {
                Admin();
                try
                {
                    Exec(ClsConnection.conReg, "UPDATE StaffRegister SET DOAUnderMgmt = @p0, DateOfLeaving = NULL WHERE StaffID = 2", ReadDay.AddDays(1));
                    Assert.False(frmStaffManualRead.isWorkingDay(ReadDay, 2));
                    Exec(ClsConnection.conReg, "UPDATE StaffRegister SET DOAUnderMgmt = @p0 WHERE StaffID = 2", ReadDay);
                    Assert.True(frmStaffManualRead.isWorkingDay(ReadDay, 2));
                    Exec(ClsConnection.conReg, "UPDATE StaffRegister SET DateOfLeaving = @p0 WHERE StaffID = 2", ReadDay.AddDays(-1));
                    Assert.False(frmStaffManualRead.isWorkingDay(ReadDay, 2));
                    Exec(ClsConnection.conReg, "UPDATE StaffRegister SET DateOfLeaving = @p0 WHERE StaffID = 2", ReadDay);
                    Assert.True(frmStaffManualRead.isWorkingDay(ReadDay, 2));
                }
                finally
                {
                    Exec(ClsConnection.conReg, "UPDATE StaffRegister SET DOAUnderMgmt = '2018-06-01', DateOfLeaving = NULL WHERE StaffID = 2");
                }
            });
        }

        /// <summary>
        /// Manual Read - Student on the first student machine for ReadDay, with the session 9:00 (limit
        /// 9:30) to 12:30 (limit 12:00) and 1:00 (limit 1:30) to 3:30 (limit 3:00), gap 2 minutes;
        /// returns ForNoon + AfterNoon by admission number.
        /// </summary>
        private static System.Collections.Generic.Dictionary<int, string> ReadStudents(bool forenoon, params string[] punches)
        {
            System.Collections.Generic.Dictionary<int, string> marks = null;
            Run(() =>
            {
                Admin();
                Clear("Student", ReadDay);
                Exec(ClsConnection.conSchool, "UPDATE BioSchoolSessionSetting SET FNStartTime = '9:00 AM', FNStartLimit = '9:30 AM', FNEndTime = '12:30 PM', FNEndLimit = '12:00 PM', " +
                    "ANStartTime = '1:00 PM', ANStartLimit = '1:30 PM', ANEndTime = '3:30 PM', ANEndLimit = '3:00 PM', MinGap = 2");
                Device(4370, punches);
                Read(Show(new frmManualRead()), 1, forenoon);
                marks = Marks("Student", "AdmissionNo", ReadDay);
            });
            return marks;
        }

        /// <summary>Chooses the machine and the day, connects, reads and updates the session.</summary>
        private static void Read(Form form, int machineId, bool forenoon)
        {
            Get<DateTimePicker>(form, "dtpFromDate").Value = ReadDay;
            // The form takes the machine's address only when the user is on the list.
            var machines = Get<ComboBox>(form, "cboMachine");
            form.ActiveControl = machines;
            machines.SelectedIndex = -1;
            Step(() => machines.SelectedValue = machineId);
            Assert.Empty(Click(form, "btnConnect"));
            Assert.Equal("Disconnect", Get<Button>(form, "btnConnect").Text);
            Assert.Equal(new[] { "Reading Completed" }, Click(form, "btnRead"));
            Get<RadioButton>(form, forenoon ? "rdbForeNoon" : "rdbAfterNoon").Checked = true;
            Assert.Equal(new[] { "Attendance Updated" }, Click(form, "btnUpdate"));
            Click(form, "btnConnect");
        }

        /// <summary>A fresh device root with one device (127.0.0.1, port) whose log holds ReadDay's punches ("enroll TAB HH:mm").</summary>
        private static void Device(int port, params string[] punches)
        {
            string root = Path.Combine(Path.GetTempPath(), "bio-devices-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "127.0.0.1_" + port));
            File.WriteAllLines(Path.Combine(root, "127.0.0.1_" + port, "attlog.txt"), punches.Select(p =>
                p.Split('\t')[0] + "\t" + ReadDay.ToString("yyyy-MM-dd") + " " + p.Split('\t')[1] + ":00\t1\t0"));
            Environment.SetEnvironmentVariable("BIO_DEVICE_ROOT", root);
        }

        private static void Clear(string kind, DateTime day)
        {
            Exec(ClsConnection.conSchool, "DELETE FROM " + kind + "AttendanceDetails FROM " + kind + "AttendanceDetails INNER JOIN " + kind + "AttendanceMaster ON " +
                kind + "AttendanceDetails.AttendanceId = " + kind + "AttendanceMaster.AttendanceId WHERE AttDate = @p0", day);
            Exec(ClsConnection.conSchool, "DELETE FROM " + kind + "AttendanceMaster WHERE AttDate = @p0", day);
        }

        private static System.Collections.Generic.Dictionary<int, string> Marks(string kind, string id, DateTime day)
        {
            return Table(ClsConnection.conSchool, "SELECT " + id + ", ForNoon, AfterNoon FROM " + kind + "AttendanceDetails INNER JOIN " + kind + "AttendanceMaster ON " +
                kind + "AttendanceDetails.AttendanceId = " + kind + "AttendanceMaster.AttendanceId WHERE AttDate = @p0", day).Select()
                .ToDictionary(r => Convert.ToInt32(r[0]), r => r[1].ToString().Trim() + r[2].ToString().Trim());
        }

        /// <summary>Every table's columns, the Params keys and the procedures, as one text.</summary>
        private static string Catalog()
        {
            var school = Table(ClsConnection.conSchool, "SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS").Select()
                .Select(r => (r[0] + "." + r[1]).ToUpperInvariant()).OrderBy(s => s);
            var reg = Table(ClsConnection.conReg, "SELECT SKey, SValue FROM Params").Select().Select(r => r[0] + "=" + r[1]).OrderBy(s => s);
            var procs = Table(ClsConnection.conSchool, "SELECT name FROM sysobjects WHERE type = 'P'").Select().Select(r => r[0].ToString().ToUpperInvariant()).OrderBy(s => s);
            return string.Join("\n", school.Concat(reg).Concat(procs));
        }
    }
}
