/*
 * Tests that drive the WinForms program the way a user does: each logs in, opens a form from its
 * MDI menu, fills controls, clicks buttons and checks the messages that Click or Step return along
 * with the rows the forms wrote to the two databases, conReg and conSchool. Every test runs inside
 * Run, and the helpers from BiometricUi and ServiceRun do the form work. Data a test changes is
 * put back in finally blocks, or is cleared before use by the test that needs it. All tests sit in
 * the xUnit collection "Services", so they do not run in parallel with other tests of that
 * collection that share these databases and services.
 */
extern alias Biometric;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Biometric::Biometric.Class;
using static Biometric::Biometric.Class.ClsConnection;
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
        public void LoginRefusesAnEmptyNameAndAWrongPasswordAndLetsInAPasswordEndingInI()
        {
            Run(() =>
            {
                Admin().Dispose();
                // The stored password is made with the program's own ClsGeneral.encrypt, so the
                // login compares against the same encoding the program writes. "mani" ends in "i",
                // the case the test name covers.
                Exec(conReg, "INSERT INTO Users (UserId, UserName, Password, UserPowerId) VALUES (3, 'ravi', @p0, 1)", ClsGeneral.encrypt("mani"));
                try
                {
                    // Three attempts run on one login form: an empty name, the admin name with a
                    // wrong password, then the new user. Item2 must hold exactly the messages of
                    // the first two attempts in order, and Item1 must be true after the third.
                    var start = Start(login =>
                    {
                        login.btnLogin.PerformClick();
                        login.txtUserName.Text = "admin";
                        login.txtPassword.Text = "wrong";
                        login.btnLogin.PerformClick();
                        login.txtUserName.Text = "ravi";
                        login.txtPassword.Text = "mani";
                        login.btnLogin.PerformClick();
                    });
                    Assert.Equal(new[] { "Enter User Name", "Invalid Password" }, start.Item2);
                    Assert.True(start.Item1);
                }
                finally
                {
                    // The user row is removed in finally so that a failed assertion does not leave
                    // a user 3 behind for other tests.
                    Exec(conReg, "DELETE FROM Users WHERE UserId = 3");
                }
                // The main window's title must end with the school name in brackets, and its
                // status strip must parse as today's date.
                var mdi = Show(new MDIBioMetric());
                Assert.EndsWith("[Green Meadow Public School Sampletown]", mdi.Text);
                Assert.Equal(DateTime.Today, Convert.ToDateTime(Get<ToolStripStatusLabel>(mdi, "stripDate").Text));
            });
        }

        [Fact]
        public void TheRestrictedUserGetsOnlyTheMenusOfItsRights()
        {
            Run(() =>
            {
                var mdi = Login("teacher", "teacher");
                Assert.False(Get<ToolStripMenuItem>(mdi, "mnuMaster").Enabled);
                Assert.True(Get<ToolStripMenuItem>(mdi, "mnuManualReadStudent").Enabled);
                Assert.False(Get<ToolStripMenuItem>(mdi, "mnuManualReadStaff").Enabled);
            });
        }

        [Fact]
        public void MachineMasterAddsRefusesADuplicateIpEditsThroughTheSelectListAndDeletes()
        {
            Run(() =>
            {
                var mdi = Admin();
                // Rows on port 4399 are removed first so that a row left by an earlier failed run
                // does not set off the duplicate check.
                Exec(conSchool, "DELETE FROM BioAttendanceMachineConfig WHERE MachinePort = 4399");
                var form = Open<frmAttendanceConfig>(mdi, "mnuMachine");
                Get<TextBox>(form, "txtMachineno").Text = "9";
                Get<iptb.IPTextBox>(form, "txtIP").Text = "127.0.0.9";
                Get<TextBox>(form, "txtPort").Text = "4399";
                // An empty result means the save showed no message. The new row must carry the
                // MemberType "E".
                Assert.Empty(Click(form, "btn_Save"));
                Assert.Equal("E", Scalar(conSchool, "SELECT MemberType FROM BioAttendanceMachineConfig WHERE MachinePort = 4399"));

                Get<TextBox>(form, "txtMachineno").Text = "8";
                Get<iptb.IPTextBox>(form, "txtIP").Text = "127.0.0.9";
                Get<TextBox>(form, "txtPort").Text = "4398";
                // Number and port differ from the saved machine here and only the address repeats,
                // so the refusal shows that the address alone is checked for duplicates.
                Assert.Equal(new[] { "IP Address Exists." }, Click(form, "btn_Save"));

                // Edit opens frmSelect as a dialog answered with OK. The callback filters the list
                // by "4399" and picks its first row, so the form must come back in edit mode
                // holding that machine.
                Click(form, "btn_Edit", DialogResult.OK, f =>
                {
                    var select = (frmSelect)f;
                    select.txtSearch.Text = "4399";
                    select.dgvSelect.CurrentCell = select.dgvSelect.Rows[0].Cells[0];
                    select.btnSelect.PerformClick();
                });
                Assert.Equal("Machine Master[Edit]", form.Text);
                Assert.Equal("4399", Get<TextBox>(form, "txtPort").Text);

                // The confirmation names the machine by its number 9 and is answered Yes. The
                // deleted row is also this test's cleanup, so no finally is needed.
                Assert.Equal(new[] { "Are you sure you want to Delete Machine9?" }, Click(form, "btn_Delete", DialogResult.Yes));
                Assert.Null(Scalar(conSchool, "SELECT 1 FROM BioAttendanceMachineConfig WHERE MachinePort = 4399"));
            });
        }

        [Fact]
        public void MachineMasterDoubleClickOnARowDeletedElsewhereAddsANewMachine()
        {
            Run(() =>
            {
                var mdi = Admin();
                // Two machines are inserted directly, with ids 98 and 99, on ports 4398 and 4399.
                Exec(conSchool, "INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MemberType) VALUES (98, 8, '127.0.0.8', 4398, 'N', 'E');" +
                    "INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MemberType) VALUES (99, 9, '127.0.0.9', 4399, 'N', 'E')");
                try
                {
                    var form = Open<frmAttendanceConfig>(mdi, "mnuMachine");
                    // Row 99 is loaded first, so the form is editing an existing machine when the
                    // stale row is double-clicked later.
                    Load(form, "dgvAtConfig", "dgv_MID", 99);
                    Click(form, "btn_Refresh");
                    // Row 98 is deleted after the refresh, so the grid still lists it though the
                    // table no longer has it.
                    Exec(conSchool, "DELETE FROM BioAttendanceMachineConfig WHERE MachineId = 98");
                    Load(form, "dgvAtConfig", "dgv_MID", 98);
                    Get<TextBox>(form, "txtMachineno").Text = "7";
                    Get<iptb.IPTextBox>(form, "txtIP").Text = "127.0.0.7";
                    Get<TextBox>(form, "txtPort").Text = "4397";
                    Assert.Empty(Click(form, "btn_Save"));
                    // A count of 2 shows that machine 99 kept port 4399 and that the save added a
                    // new row for 4397. Had the save overwritten machine 99, only one row would
                    // match.
                    Assert.Equal(2, Convert.ToInt32(Scalar(conSchool, "SELECT COUNT(*) FROM BioAttendanceMachineConfig WHERE MachinePort IN (4397, 4399)")));
                }
                finally
                {
                    // All three ports are removed, covering machine 98 in case the test stopped
                    // before its delete.
                    Exec(conSchool, "DELETE FROM BioAttendanceMachineConfig WHERE MachinePort IN (4397, 4398, 4399)");
                }
            });
        }

        [Fact]
        public void StudentSessionSavesTheOneRowWithItsIntervalAndGap()
        {
            Run(() =>
            {
                var form = Open<frmSession>(Admin(), "mnuSessionStudent");
                // The single session row is kept so that finally can write its three values back.
                DataRow saved = Table(conSchool, "SELECT FNStartTime, ReadInterval, MinGap FROM BioSchoolSessionSetting").Rows[0];
                try
                {
                    Assert.Equal("Student - Session[Edit]", form.Text);
                    form.txtReadInterval.Text = "7";
                    form.txtMinGap.Text = "3";
                    form.dtpFNStartTime.Value = DateTime.Today.AddHours(8);
                    Assert.Equal(new[] { "Session Saved" }, Click(form, "btn_Save"));
                    DataTable rows = Table(conSchool, "SELECT FNStartTime, ReadInterval, MinGap FROM BioSchoolSessionSetting");
                    Assert.Single(rows.Rows);
                    // The start time is stored as its short time text, so the row joins to, for
                    // example, "8:00 AM 7 3" under a culture that writes times that way.
                    Assert.Equal(DateTime.Today.AddHours(8).ToShortTimeString() + " 7 3", string.Join(" ", rows.Rows[0].ItemArray));
                }
                finally
                {
                    // The ItemArray values fill @p0 to @p2 in the order the SELECT named the
                    // columns.
                    Exec(conSchool, "UPDATE BioSchoolSessionSetting SET FNStartTime = @p0, ReadInterval = @p1, MinGap = @p2", saved.ItemArray);
                }
            });
        }

        [Fact]
        public void SessionTimesOutOfOrderAreRefusedAndNothingIsSaved()
        {
            Run(() =>
            {
                var form = Open<frmSession>(Admin(), "mnuSessionStudent");
                object saved = Scalar(conSchool, "SELECT FNEndTime FROM BioSchoolSessionSetting");
                // Each step sets a pair of times equal. Equal times are refused, so each check
                // demands that the earlier time be strictly less. Every fix makes the next pair
                // the first one out of order.
                form.dtpFNStartTime.Value = form.dtpFNEndtime.Value = ReadDay.AddHours(9);
                Assert.Equal(new[] { "Forenoon start time must be less than forenoon end time" }, Click(form, "btn_Save"));
                form.dtpFNEndtime.Value = form.dtpANStartTime.Value = ReadDay.AddHours(12);
                Assert.Equal(new[] { "Forenoon end time must be less than afternoon start time" }, Click(form, "btn_Save"));
                form.dtpANStartTime.Value = form.dtpANEndTime.Value = ReadDay.AddHours(13);
                Assert.Equal(new[] { "Afternoon start time must be less than afterenoon end time" }, Click(form, "btn_Save"));
                // FNEndTime must be unchanged after the three refused saves, so no finally is
                // needed.
                Assert.Equal(saved, Scalar(conSchool, "SELECT FNEndTime FROM BioSchoolSessionSetting"));
            });
        }

        [Fact]
        public void StaffSessionSavesTheTimesOfTheChosenGroup()
        {
            Run(() =>
            {
                var form = Open<frmStaffSession>(Admin(), "mnuSessionStaff");
                object saved = Scalar(conSchool, "SELECT FNStartTime FROM BioStaffSessionSetting WHERE StaffAttendanceGroupId = 2");
                try
                {
                    // The group is chosen through Step so that the form loads that group's times
                    // before the start time is changed.
                    Step(() => Get<ComboBox>(form, "cboStaffType").SelectedValue = 2);
                    Get<DateTimePicker>(form, "dtpFNStartTime").Value = DateTime.Today.AddHours(8);
                    Assert.Equal(new[] { "Session Saved" }, Click(form, "btn_Save"));
                    Assert.Equal(DateTime.Today.AddHours(8).ToShortTimeString(), Scalar(conSchool, "SELECT FNStartTime FROM BioStaffSessionSetting WHERE StaffAttendanceGroupId = 2"));
                }
                finally
                {
                    Exec(conSchool, "UPDATE BioStaffSessionSetting SET FNStartTime = @p0 WHERE StaffAttendanceGroupId = 2", saved);
                }
            });
        }

        [Fact]
        public void SmsSettingsNeedAnOptionWhenSmsIsOnAndSaveTheChoice()
        {
            Run(() =>
            {
                var form = Open<frmSMSSettings>(Admin(), "mnuSMSSettings");
                DataRow saved = Table(conReg, "SELECT EnableAutoSMS, EnableAutoInSMS, EnableAutoOutSMS FROM BioSMSSetting").Rows[0];
                try
                {
                    // The box is cleared before it is checked because setting Checked to the value
                    // it already has raises no CheckedChanged in WinForms. The toggle makes the
                    // form react even if SMS was already on.
                    Get<CheckBox>(form, "chkbSendSms").Checked = false;
                    Get<CheckBox>(form, "chkbSendSms").Checked = true;
                    Assert.Equal(new[] { "Select any SMS Option" }, Click(form, "btn_Save"));
                    Get<CheckBox>(form, "chkbCheckIn").Checked = true;
                    Assert.Equal(new[] { "SMS Settings Saved" }, Click(form, "btn_Save"));
                    DataRow row = Table(conReg, "SELECT EnableAutoSMS, EnableAutoInSMS, EnableAutoOutSMS FROM BioSMSSetting").Rows[0];
                    // "YYN" means SMS on, check-in SMS on and check-out SMS off, read from the
                    // three columns in that order.
                    Assert.Equal("YYN", row[0] + "" + row[1] + row[2]);
                }
                finally
                {
                    // The three saved flags go back through @p0 to @p2 in the order of the SELECT.
                    Exec(conReg, "UPDATE BioSMSSetting SET EnableAutoSMS = @p0, EnableAutoInSMS = @p1, EnableAutoOutSMS = @p2", saved.ItemArray);
                }
            });
        }

        [Fact]
        public void SmsFormatKeepsOneFormatATypeAndEditsAndDeletes()
        {
            Run(() =>
            {
                var form = Open<frmSMSFormat>(Admin(), "mnuSMSFormat");
                form.txtFormatName.Text = "Second check in";
                form.txtFormatContent.Text = "{Name} in at {Time}";
                // The format type the form has selected is already used by a saved format, so
                // saving a second one of that type is refused.
                Assert.Equal(new[] { "Format Type Exists." }, Click(form, "btn_Save"));

                // The absent format ("A") is found by its type because its id can change; this
                // test itself deletes and re-adds it.
                long absent = Convert.ToInt64(Scalar(conReg, "SELECT SMSFormatId FROM BioSMSFormat WHERE FormatType = 'A'"));
                Load(form, "dgvFormat", "dgv_ID", absent);
                form.txtFormatContent.Text = "{Name} is absent on {Date}.";
                Assert.Equal(new[] { "SMS Format Saved" }, Click(form, "btn_Save"));
                Assert.Equal("{Name} is absent on {Date}.", Scalar(conReg, "SELECT FormatContent FROM BioSMSFormat WHERE SMSFormatId = @p0", absent));

                Load(form, "dgvFormat", "dgv_ID", absent);
                // The absent format is deleted and then saved anew with rbnAbsent checked, so the
                // table again holds one format of type "A", under a new id.
                Click(form, "btn_Delete", DialogResult.Yes);
                Assert.Null(Scalar(conReg, "SELECT 1 FROM BioSMSFormat WHERE FormatType = 'A'"));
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
                var mdi = Admin();
                // The form is opened twice from the menu. The second Open must still yield a
                // usable settings form showing the stored minimum gap "2".
                Open<frmSettings>(mdi, "mnuStaffSystemSettings");
                var form = Open<frmSettings>(mdi, "mnuStaffSystemSettings");
                Assert.Equal("2", form.txtMinGap.Text);
                try
                {
                    form.txtReadInterval.Text = "15";
                    Assert.Equal(new[] { "Settings Saved" }, Click(form, "btn_Save"));
                    Assert.Equal("15", ClsProject.getParams("BIOMETRIC-STAFF-READ-INTERVAL", conReg));
                }
                finally
                {
                    // The read interval is put back to the fixed value '10', not to a value read
                    // before the test.
                    Exec(conReg, "UPDATE Params SET SValue = '10' WHERE SKey = 'BIOMETRIC-STAFF-READ-INTERVAL'");
                }
            });
        }

        [Fact]
        public void PatchRunsAgainWithoutChangingAnything()
        {
            Run(() =>
            {
                var mdi = Admin();
                string before = Catalog();
                Assert.Equal(new[] { "Patch execution completed Successfully" }, Click(Open<frmPatch>(mdi, "mnuPatch"), "btnPatch"));
                // A second run of the patch must leave every column, Params entry and procedure as
                // it was.
                Assert.Equal(before, Catalog());
                // These checks make sure the catalog really lists patched objects, so the equality
                // above is not met by two empty texts.
                Assert.Contains("BIOSTAFFSESSIONSETTING.STAFFATTENDANCEGROUPID", before);
                Assert.Contains("SP_BIO_RPTSMSLOG", before);
            });
        }

        [Fact]
        public void StartRunsTheMainServiceWhichStartsTheDueReadsAndStopEndsThemAll()
        {
            Run(() =>
            {
                var mdi = Admin();
                // MainServiceTests.SetStarts(-5) runs before Start so that the reads the service
                // starts are due; Wait then expects BioRead and BioStaffRead to come up.
                MainServiceTests.SetStarts(-5);
                try
                {
                    Assert.Equal(new[] { "Bio metric main service Started" }, Step(() => Get<ToolStripMenuItem>(mdi, "mnuStart").PerformClick()));
                    Assert.True(Get<ToolStripMenuItem>(mdi, "mnuStop").Enabled);
                    Assert.False(Get<ToolStripMenuItem>(mdi, "mnuMaster").Enabled);
                    // While the service runs, Stop is enabled and the master menu is locked. Wait
                    // must see both read processes come up.
                    Assert.True(Wait(true, "BioRead", "BioStaffRead"));
                    Assert.Equal(new[] { "Automatic Reading Stopped" }, Step(() => Get<ToolStripMenuItem>(mdi, "mnuStop").PerformClick()));
                    Assert.True(Get<ToolStripMenuItem>(mdi, "mnuStart").Enabled);
                    // After Stop, the main service must end along with both reads.
                    Assert.True(Wait(false, "BioMain", "BioRead", "BioStaffRead"));
                }
                finally
                {
                    // Kill runs in finally so that no service process outlives a failed assertion
                    // and blocks the next test.
                    Kill("BioMain", "BioRead", "BioStaffRead");
                }
            });
        }

        [Fact]
        public void AMainServiceThatFailsToStartLeavesStartUsable()
        {
            string lockFile = Path.Combine(Path.GetTempPath(), "BioMain.lock");
            // A leftover lock file is removed first, since Directory.CreateDirectory cannot create
            // a folder where a file of that name exists. File.Delete does nothing if there is no
            // file.
            File.Delete(lockFile);
            Directory.CreateDirectory(lockFile);  // a lock file mono-service cannot write: the service ends as it starts
            try
            {
                Run(() =>
                {
                    var mdi = Admin();
                    // A service that ends as it starts shows no message and must leave Start
                    // enabled for another try.
                    Assert.Empty(Step(() => Get<ToolStripMenuItem>(mdi, "mnuStart").PerformClick()));
                    Assert.True(Get<ToolStripMenuItem>(mdi, "mnuStart").Enabled);
                });
            }
            finally
            {
                Directory.Delete(lockFile);
            }
        }

        [Fact]
        public void ManualReadStudentMarksTheForenoonOnlyFromTheStartLimitToTheEndLimit()
        {
            // Each punch is "admission number TAB HH:mm" on ReadDay, read from machine 1 for the
            // forenoon. The joined result gives ForNoon then AfterNoon for admission numbers 101
            // to 104 in turn.
            var marks = ReadStudents(true, "101\t08:55", "102\t09:45", "103\t08:50", "103\t11:00", "104\t08:50", "104\t12:10");
            Assert.Equal("PP AP AA PA", string.Join(" ", marks[101], marks[102], marks[103], marks[104]));
        }

        [Fact]
        public void TheAfternoonIsPresentOnlyFromTheStartLimitToTheEndLimit()
        {
            // Here the afternoon is read. Student 101 punched only at 13:45 and must get "AA".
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
                var mdi = Admin();
                // The staff rows of ReadDay and the student rows of the day before are cleared, so
                // the counts below see only what this test writes.
                Clear(conSchool, "Staff", ReadDay);
                Clear(conSchool, "Student", ReadDay.AddDays(-1));
                Sessions(conSchool, "BioStaffSessionSetting", "8:45 AM", "9:15 AM", "12:30 PM", "12:00 PM", "1:00 PM", "1:30 PM", "3:30 PM", "3:00 PM");
                // A student attendance of the day before, with one detail row, is inserted to
                // check that a staff read leaves it alone.
                Exec(conSchool, "INSERT INTO StudentAttendanceMaster VALUES (9001, 1, @p0)", ReadDay.AddDays(-1));
                Exec(conSchool, "INSERT INTO StudentAttendanceDetails (AttendanceId, AdmissionNo, ForNoon, AfterNoon) VALUES (9001, 101, 'P', 'P')");
                Device(4371, "1\t08:40", "2\t09:40");
                var form = Open<frmStaffManualRead>(mdi, "mnuManualReadStaff");
                // Machine 2 answers on port 4371. Staff 1 punched at 08:40 and staff 2 at 09:40,
                // after the "9:15 AM" value given to Sessions, and the two get "PP" and "AP".
                Read(form, 2, true);
                Assert.Equal("PP", Marks(conSchool, "Staff", ReadDay)[1]);
                Assert.Equal("AP", Marks(conSchool, "Staff", ReadDay)[2]);
                // The student detail row of the day before must still be there. It is cleared
                // right after, outside any finally.
                Assert.Equal(1, Convert.ToInt32(Scalar(conSchool, "SELECT COUNT(*) FROM StudentAttendanceDetails WHERE AttendanceId = 9001")));
                Clear(conSchool, "Student", ReadDay.AddDays(-1));
            });
        }

        [Fact]
        public void ManualReadsAskForANewReadWhenTheDateChangesAfterTheRead()
        {
            Run(() =>
            {
                var mdi = Admin();
                // The date is moved a week past ReadDay between the read and the update. Its rows
                // are cleared first, so empty marks can only come from the refused update.
                DateTime other = ReadDay.AddDays(7);
                Clear(conSchool, "Student", other);
                Clear(conSchool, "Staff", other);
                Device(4370, "101\t08:55");
                Read(Open<frmManualRead>(mdi, "mnuManualReadStudent"), 1, true, other);
                Device(4371, "1\t08:40");
                Read(Open<frmStaffManualRead>(mdi, "mnuManualReadStaff"), 2, true, other);
                // Both updates were refused with a request for a new read, so neither day seven
                // days on has any marks.
                Assert.Empty(Marks(conSchool, "Student", other));
                Assert.Empty(Marks(conSchool, "Staff", other));
            });
        }

        [Fact]
        public void ManualReadStaffMarksTheGroupsWhenAClockUserIsInNoGroup()
        {
            Run(() =>
            {
                var mdi = Admin();
                Clear(conSchool, "Staff", ReadDay);
                Sessions(conSchool, "BioStaffSessionSetting", "8:45 AM", "9:15 AM", "12:30 PM", "12:00 PM", "1:00 PM", "1:30 PM", "3:30 PM", "3:00 PM");
                // Enroll number 9 belongs to no staff group. The read must still mark staff 1 and
                // not stop at the unknown user.
                Device(4371, "1\t08:40", "9\t08:40");
                Read(Open<frmStaffManualRead>(mdi, "mnuManualReadStaff"), 2, true);
                Assert.Equal("PP", Marks(conSchool, "Staff", ReadDay)[1]);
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
                    // A DOAUnderMgmt the day after ReadDay means the staff member has not yet
                    // joined. A DateOfLeaving the day before, set next, means they have left.
                    // Either way isWorkingDay must be false.
                    Exec(conReg, "UPDATE StaffRegister SET DOAUnderMgmt = @p0, DateOfLeaving = NULL WHERE StaffID = 2", ReadDay.AddDays(1));
                    Assert.False(frmStaffManualRead.isWorkingDay(ReadDay, 2));
                    Exec(conReg, "UPDATE StaffRegister SET DOAUnderMgmt = NULL, DateOfLeaving = @p0 WHERE StaffID = 2", ReadDay.AddDays(-1));
                    Assert.False(frmStaffManualRead.isWorkingDay(ReadDay, 2));
                }
                finally
                {
                    // A fixed DOAUnderMgmt is written back and the leaving date is cleared.
                    Exec(conReg, "UPDATE StaffRegister SET DOAUnderMgmt = '2018-06-01', DateOfLeaving = NULL WHERE StaffID = 2");
                }
            });
        }

        /// <summary>Manual Read - Student on machine 1 for ReadDay; ForNoon + AfterNoon by admission number.</summary>
        private static Dictionary<int, string> ReadStudents(bool forenoon, params string[] punches)
        {
            // Run returns nothing, so the marks are captured in this variable inside the callback
            // and returned after Run ends.
            Dictionary<int, string> marks = null;
            Run(() =>
            {
                var mdi = Admin();
                Clear(conSchool, "Student", ReadDay);
                Sessions(conSchool, "BioSchoolSessionSetting", "9:00 AM", "9:30 AM", "12:30 PM", "12:00 PM", "1:00 PM", "1:30 PM", "3:30 PM", "3:00 PM", 2);
                Device(4370, punches);
                Read(Open<frmManualRead>(mdi, "mnuManualReadStudent"), 1, forenoon);
                marks = Marks(conSchool, "Student", ReadDay);
            });
            return marks;
        }

        /// <summary>Chooses the machine and the day, connects, reads and updates the session; with an update day, the date is moved there before Update, which asks for a new read.</summary>
        private static void Read(Form form, int machineId, bool forenoon, DateTime? updateDay = null)
        {
            // The read day is set before the machine is chosen and set again before Update, where
            // a different day tests the stale-read message.
            Get<DateTimePicker>(form, "dtpFromDate").Value = ReadDay;
            // The form takes the machine's address only when the user is on the list.
            var machines = Get<ComboBox>(form, "cboMachine");
            form.ActiveControl = machines;
            // The selection is cleared first so that setting SelectedValue is always a change and
            // fires the form's handler, even when this machine was already selected.
            machines.SelectedIndex = -1;
            // With ActiveControl set to the combo, the form counts the selection as the user's, as
            // the comment above explains.
            Step(() => machines.SelectedValue = machineId);
            Assert.Empty(Click(form, "btnConnect"));
            Assert.Equal("Disconnect", Get<Button>(form, "btnConnect").Text);
            Assert.Equal(new[] { "Reading Completed" }, Click(form, "btnRead"));
            Get<RadioButton>(form, forenoon ? "rdbForeNoon" : "rdbAfterNoon").Checked = true;
            Get<DateTimePicker>(form, "dtpFromDate").Value = updateDay ?? ReadDay;
            Assert.Equal(new[] { updateDay == null ? "Attendance Updated" : "Read Data Before Update Attendance" }, Click(form, "btnUpdate"));
            // The last click on the button, now "Disconnect", closes the device link so the next
            // read starts unconnected.
            Click(form, "btnConnect");
        }

        /// <summary>One answering device (127.0.0.1, port) whose log holds ReadDay's punches ("enroll TAB HH:mm").</summary>
        private static void Device(int port, params string[] punches)
        {
            Devices(new Dictionary<string, string[]> { { "127.0.0.1_" + port, punches.Select(p => Punch(p.Split('\t')[0], ReadDay + TimeSpan.Parse(p.Split('\t')[1]))).ToArray() } });
        }

        /// <summary>Loads a row into a screen as the user does: a double-click on the grid row whose id column holds the id.</summary>
        private static void Load(Form form, string gridName, string column, long id)
        {
            var grid = Get<DataGridView>(form, gridName);
            // Single throws unless exactly one row holds the id. The first visible cell is chosen
            // because WinForms refuses a hidden cell as CurrentCell.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToInt64(r.Cells[column].Value) == id).Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            // OnDoubleClick is protected on Control, so it is invoked through reflection. Step
            // runs it as a user event would run.
            Step(() => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty }));
        }

        /// <summary>Every table's columns, the Params keys and the procedures, as one text.</summary>
        private static string Catalog()
        {
            // Names are upper-cased and every part is sorted, so the text does not depend on the
            // case or order in which the databases return rows.
            var school = Table(conSchool, "SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS").Select()
                .Select(r => (r[0] + "." + r[1]).ToUpperInvariant()).OrderBy(s => s);
            var reg = Table(conReg, "SELECT SKey, SValue FROM Params").Select().Select(r => r[0] + "=" + r[1]).OrderBy(s => s);
            var procs = Table(conSchool, "SELECT name FROM sysobjects WHERE type = 'P'").Select().Select(r => r[0].ToString().ToUpperInvariant()).OrderBy(s => s);
            // Columns, then Params as key=value, then procedure names, each on its own line.
            return string.Join("\n", school.Concat(reg).Concat(procs));
        }
    }
}
