/*
 * Exercises the staff read service under the StaffReadService alias. Open connects through
 * clsStaffReadConnection, sets every staff group's session times as minute offsets from now and
 * clears today's staff rows. Each test then runs OnStart through Start or calls Process directly.
 * Punches come from device folders written by Devices, with Enroll picking the number written for
 * each machine. Results are read from BioStaffAttendanceDet and from the staff marks. Tests that
 * change machine flags, academic years or the thread culture undo them in finally blocks.
 */
extern alias StaffReadService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static Biometric.Tests.ServiceRun;
using Staff = StaffReadService::StaffReadService.Class.clsStaffReadConnection;

namespace Biometric.Tests
{
    /// <summary>
    /// Shares the serial xUnit collection of the other service tests.
    /// </summary>
    [Collection("Services")]
    public class StaffReadServiceTests
    {
        [Fact]
        public void OnStartKeepsThePunchesOfEveryAnsweringStaffMachine()
        {
            // Forenoon: start 5 minutes ago, start limit 1 ago, end in 4, end limit in 5.
            // Afternoon: start in 4, start limit in 6, end in 8, end limit in 7. The punches at -4
            // and -3 minutes fall between the forenoon start and its limit.
            DataRow[] machines = Open(-5, -1, 4, 5, 4, 6, 8, 7);
            // The last machine is flagged Y but gets no device folder, so its status is expected
            // to become N.
            Exec(Staff.conSchool, "UPDATE BioAttendanceMachineConfig SET MachineStatus = 'Y' WHERE MachineId = @p0", machines.Last()["MachineId"]);
            DateTime now = DateTime.Now;
            Devices(new Dictionary<string, string[]> {
                { Folder(machines[0]), new[] { Punch(Enroll(machines[0], 1), now.AddMinutes(-4)) } },
                { Folder(machines[1]), new[] { Punch(Enroll(machines[1], 2), now.AddMinutes(-3)) } } });

            Start(new StaffReadService::StaffReadService.Service1(), "StaffReadlog.txt");

            Assert.Equal("N", Scalar(Staff.conSchool, "SELECT MachineStatus FROM BioAttendanceMachineConfig WHERE MachineId = @p0", machines.Last()["MachineId"]));
            DataTable checkins = Table(Staff.conSchool, "SELECT StaffId, CheckinMachineId FROM BioStaffAttendanceDet INNER JOIN BioStaffAttendanceMaster ON BioStaffAttendanceDet.AttendanceId = BioStaffAttendanceMaster.AttendanceId " +
                "WHERE AttDate = @p0 ORDER BY StaffId", now.Date);
            // Each staff member's check-in is tied to the machine whose log held the punch.
            Assert.Equal(new[] { "1:" + machines[0]["MachineId"], "2:" + machines[1]["MachineId"] },
                checkins.Select().Select(r => r["StaffId"] + ":" + r["CheckinMachineId"]).ToArray());
            Assert.Equal("PP", Marks(Staff.conSchool, "Staff", DateTime.Today)[1]);
            Assert.Equal("PP", Marks(Staff.conSchool, "Staff", DateTime.Today)[2]);
        }

        [Fact]
        public void AfterTheForenoonEndTimeTheAfternoonRulesApply()
        {
            // Forenoon: start 6 minutes ago, start limit 3 ago, end already 2 minutes past, end
            // limit in 4. Afternoon: start 2 ago, start limit in 3, end in 6, end limit in 5. The
            // punch 5 minutes ago lies in the forenoon start window, yet with the forenoon end
            // passed the expected marks are AP.
            DataRow[] machines = Open(-6, -3, -2, 4, -2, 3, 6, 5);
            Devices(new Dictionary<string, string[]> { { Folder(machines[0]), new[] { Punch(Enroll(machines[0], 1), DateTime.Now.AddMinutes(-5)) } } });

            Start(new StaffReadService::StaffReadService.Service1(), "StaffReadlog.txt");

            Assert.Equal("AP", Marks(Staff.conSchool, "Staff", DateTime.Today)[1]);
        }

        [Fact]
        public void ProcessWithNoAutoConnectStaffMachineCommitsTheDaysAbsentRows()
        {
            // The ids of the machines Open returned. They are switched off here and back on in
            // finally.
            string ids = string.Join(",", Open(-5, -1, 4, 5, 4, 6, 8, 7).Select(m => m["MachineId"]));
            Exec(Staff.conSchool, "UPDATE BioAttendanceMachineConfig SET AutoConnect = 'N' WHERE MachineId IN (" + ids + ")");
            try
            {
                // Process runs directly, without OnStart, so no timer is armed and nothing needs
                // stopping.
                new StaffReadService::StaffReadService.Service1().Process();

                // With no machine to read, staff 1 is expected to be absent in both halves.
                Assert.Equal("AA", Marks(Staff.conSchool, "Staff", DateTime.Today)[1]);
            }
            finally
            {
                Exec(Staff.conSchool, "UPDATE BioAttendanceMachineConfig SET AutoConnect = 'Y' WHERE MachineId IN (" + ids + ")");
            }
        }

        [Fact]
        public void ProcessLogsWhyTheNewestYearsSchoolCatalogCannotOpen()
        {
            Staff.GetRegistry();
            Staff.initConnection();
            Ready(Staff.conReg, Staff.conSchool);
            string log = Path.Combine(LogFolder, "StaffReadlog.txt");
            long before = Size(log);
            // Adds a second academic year row with id 2. Process is expected to log the failure to
            // open that year's school catalog, and finally removes the row.
            Exec(Staff.conReg, "INSERT INTO AcademicYear (AcademicYearID, Description) VALUES (@p0, @p1)", 2, "2027-2028");
            try
            {
                new StaffReadService::StaffReadService.Service1().Process();

                // Only text added since before is searched, so errors from earlier runs do not
                // count.
                Assert.Contains("Cannot open database \"SCHOOL2728\"", Added(log, before));
            }
            finally
            {
                Exec(Staff.conReg, "DELETE FROM AcademicYear WHERE AcademicYearID = @p0", 2);
            }
        }

        [Fact]
        public void OnStartUnderAFrenchCultureKeepsTheDaysAttendance()
        {
            DataRow[] machines = Open(-5, -1, 4, 5, 4, 6, 8, 7);
            Devices(new Dictionary<string, string[]> { { Folder(machines[0]), new[] { Punch(Enroll(machines[0], 1), DateTime.Now.AddMinutes(-4)) } } });
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Only this thread's culture changes, and it is restored before the assertion reads
            // the marks.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                Start(new StaffReadService::StaffReadService.Service1(), "StaffReadlog.txt");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal("PP", Marks(Staff.conSchool, "Staff", DateTime.Today)[1]);
        }

        /// <summary>Connects as the service does, sets every group's session times (minutes from now), clears today's staff rows.</summary>
        private static DataRow[] Open(params int[] minutes)
        {
            Staff.GetRegistry();
            Staff.initConnection();
            Ready(Staff.conReg, Staff.conSchool);
            Sessions(Staff.conSchool, "BioStaffSessionSetting", Times(DateTime.Now, minutes));
            Clear(Staff.conSchool, "Staff", DateTime.Today);
            // Clear covers StaffAttendanceDetails and StaffAttendanceMaster only. Today's
            // BioStaffAttendanceDet rows are removed here through the same AttDate join.
            Exec(Staff.conSchool, "DELETE FROM BioStaffAttendanceDet FROM BioStaffAttendanceDet INNER JOIN BioStaffAttendanceMaster ON BioStaffAttendanceDet.AttendanceId = BioStaffAttendanceMaster.AttendanceId WHERE AttDate = @p0", DateTime.Today);
            // Auto-connect machines whose MemberType is not Y, in MachineId order.
            return Machines(Staff.conSchool, "MemberType <> 'Y'");
        }

        private static object Enroll(DataRow machine, int staffId)
        {
            // Machines of MemberType B get staffId + 50000, so staff 1 punches as 50001. Other
            // machines use the staff id itself.
            return machine["MemberType"].ToString() == "B" ? staffId + 50000 : staffId;
        }
    }
}
