extern alias StaffReadService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;
using Staff = StaffReadService::StaffReadService.Class.clsStaffReadConnection;

namespace Biometric.Tests
{
    [Collection("Services")]
    public class StaffReadServiceTests
    {
        [Fact]
        public void OnStartKeepsThePunchesOfEveryAnsweringStaffMachine()
        {
            DataRow[] machines = Open(-5, -1, 4, 5, 4, 6, 8, 7);
            DateTime now = DateTime.Now;
            ServiceRun.Devices(new[] {
                new KeyValuePair<DataRow, string[]>(machines[0], new[] { ServiceRun.Punch(Enroll(machines[0], 1), now.AddMinutes(-4)) }),
                new KeyValuePair<DataRow, string[]>(machines[1], new[] { ServiceRun.Punch(Enroll(machines[1], 2), now.AddMinutes(-3)) }) });

            string log = ServiceRun.Start(new StaffReadService::StaffReadService.Service1(), "StaffReadlog.txt");

            Assert.Contains("Can't connect machine no.", log);
            Assert.Equal("N", ServiceRun.Scalar(Staff.conSchool, "SELECT MachineStatus FROM BioAttendanceMachineConfig WHERE MachineId = @p0", machines.Last()["MachineId"]));
            DataTable checkins = ServiceRun.Table(Staff.conSchool, "SELECT StaffId, CheckinMachineId FROM BioStaffAttendanceDet INNER JOIN BioStaffAttendanceMaster ON BioStaffAttendanceDet.AttendanceId = BioStaffAttendanceMaster.AttendanceId " +
                "WHERE AttDate = @p0 ORDER BY StaffId", now.Date);
            Assert.Equal(new[] { "1:" + machines[0]["MachineId"], "2:" + machines[1]["MachineId"] },
                checkins.Select().Select(r => r["StaffId"] + ":" + r["CheckinMachineId"]).ToArray());
            Assert.Equal("PP", Sessions(1));
            Assert.Equal("PP", Sessions(2));
        }

        [Fact]
        public void AfterTheForenoonEndTimeTheAfternoonRulesApply()
        {
            DataRow[] machines = Open(-6, -3, -2, 4, -2, 3, 6, 5);
            ServiceRun.Devices(new[] { new KeyValuePair<DataRow, string[]>(machines[0], new[] { ServiceRun.Punch(Enroll(machines[0], 1), DateTime.Now.AddMinutes(-5)) }) });

            ServiceRun.Start(new StaffReadService::StaffReadService.Service1(), "StaffReadlog.txt");

            Assert.Equal("AP", Sessions(1));
        }

        /// <summary>Connects as the service does, sets every group's session times (minutes from now), clears today's staff rows.</summary>
        private static DataRow[] Open(params int[] minutes)
        {
            ServiceRun.Ready();
            Staff.GetRegistry();
            Staff.initConnection();
            ServiceRun.Exec(Staff.conSchool, "UPDATE BioStaffSessionSetting SET FNStartTime = @p0, FNStartLimit = @p1, FNEndTime = @p2, FNEndLimit = @p3, " +
                "ANStartTime = @p4, ANStartLimit = @p5, ANEndTime = @p6, ANEndLimit = @p7", ServiceRun.Times(DateTime.Now, minutes));
            ServiceRun.Exec(Staff.conSchool, "DELETE FROM StaffAttendanceDetails FROM StaffAttendanceDetails INNER JOIN StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId WHERE AttDate = @p0", DateTime.Today);
            ServiceRun.Exec(Staff.conSchool, "DELETE FROM BioStaffAttendanceDet FROM BioStaffAttendanceDet INNER JOIN BioStaffAttendanceMaster ON BioStaffAttendanceDet.AttendanceId = BioStaffAttendanceMaster.AttendanceId WHERE AttDate = @p0", DateTime.Today);
            return ServiceRun.Machines(Staff.conSchool, "MemberType <> 'Y'");
        }

        private static object Enroll(DataRow machine, int staffId)
        {
            return machine["MemberType"].ToString() == "B" ? staffId + 50000 : staffId;
        }

        private static string Sessions(int staffId)
        {
            DataRow row = ServiceRun.Table(Staff.conSchool, "SELECT ForNoon, AfterNoon FROM StaffAttendanceDetails INNER JOIN StaffAttendanceMaster ON StaffAttendanceDetails.AttendanceId = StaffAttendanceMaster.AttendanceId " +
                "WHERE StaffAttendanceDetails.StaffID = @p0 AND AttDate = @p1", staffId, DateTime.Today).Rows[0];
            return row["ForNoon"].ToString() + row["AfterNoon"];
        }
    }
}
