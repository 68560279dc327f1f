/*
 * Exercises the student read service, loaded under the ReadService extern alias, against the
 * shared database and device folders. Each test opens conReg and conSchool through
 * clsReadConnection, runs Ready and rewrites the BioSchoolSessionSetting times. It then either
 * runs OnStart through Start or calls the non-public save, FNUpdate and ANUpdate methods by
 * reflection, and reads the resulting marks with Marks. Punches reach the service either as device
 * logs written by Devices or as rows inserted straight into BioTMPAttendance. The last test checks
 * getCorrectMobNo on its own.
 */
extern alias ReadService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static Biometric.Tests.ServiceRun;
using Read = ReadService::ReadService.Class.clsReadConnection;
using ReadSMS = ReadService::ReadService.Class.SMS.clsReadSMS;

namespace Biometric.Tests
{
    /// <summary>
    /// Shares the serial xUnit collection of the other service tests.
    /// </summary>
    [Collection("Services")]
    public class ReadServiceTests
    {
        [Fact]
        public void OnStartReadsTheStudentMachinesMarksTheForenoonAndSendsTheCheckInSms()
        {
            Read.GetRegistry();
            Read.initConnection();
            Ready(Read.conReg, Read.conSchool);
            DateTime now = DateTime.Now;
            // Forenoon: start 5 minutes ago, start limit 1 minute ago, end in 4, end limit in 3.
            // Afternoon: start in 4, start limit in 5, end in 7, end limit in 6. The appended 10
            // is the MinGap. The punches at -4, -3 and -2 minutes all fall between the forenoon
            // start and its limit.
            Sessions(Read.conSchool, "BioSchoolSessionSetting", Times(now, -5, -1, 4, 3, 4, 5, 7, 6).Concat(new object[] { 10 }).ToArray());
            // Automatic SMS and check-in SMS are on and absent SMS is off, so only check-in
            // messages are expected.
            Exec(Read.conReg, "UPDATE BioSMSSetting SET EnableAutoSMS = 'Y', EnableAutoInSMS = 'Y', EnbleAutoAbsentSMS = 'N'");
            string today = " FROM BioStudentAttendanceDet INNER JOIN BioStudentAttendance ON BioStudentAttendanceDet.AttendanceId = BioStudentAttendance.AttendanceId WHERE AttDate = @p0";
            // Today's detail rows go first, found through the join on the master's AttDate,
            // because deleting the masters first would leave nothing to join on.
            Exec(Read.conSchool, "DELETE FROM BioStudentAttendanceDet" + today, now.Date);
            Exec(Read.conSchool, "DELETE FROM BioStudentAttendance WHERE AttDate = @p0", now.Date);
            DataRow[] machines = Machines(Read.conSchool, "MemberType <> 'E'");
            // The last machine is marked answering beforehand but gets no device folder. Its
            // status is expected to turn to N while the two answering machines show Y.
            Exec(Read.conSchool, "UPDATE BioAttendanceMachineConfig SET MachineStatus = 'Y' WHERE MachineId = @p0", machines.Last()["MachineId"]);
            Devices(new Dictionary<string, string[]> {
                { Folder(machines[0]), new[] { Punch(101, now.AddMinutes(-4)), Punch(102, now.AddMinutes(-2)) } },
                { Folder(machines[1]), new[] { Punch(104, now.AddMinutes(-3)) } } });
            // The outbox size before the run, so only messages this run appends are checked.
            long outbox = Size(Outbox);

            Start(new ReadService::ReadService.Service1(), "Readlog.txt");

            Assert.Equal("YYN", string.Concat(new[] { machines[0], machines[1], machines.Last() }.Select(m =>
                Scalar(Read.conSchool, "SELECT MachineStatus FROM BioAttendanceMachineConfig WHERE MachineId = @p0", m["MachineId"]))));
            Assert.StartsWith("P", Marks(Read.conSchool, "Student", now.Date)[101]);
            // Each row reads DivisionId:AdmissionNo:CheckInSMS. Students 101 and 102 punched on
            // the first machine and 104 on the second.
            Assert.Equal(new[] { "1:101:Y", "1:102:Y", "3:104:Y" }, Table(Read.conSchool, "SELECT DivisionId, AdmissionNo, CheckInSMS" + today + " ORDER BY AdmissionNo", now.Date)
                .Select().Select(r => r["DivisionId"] + ":" + r["AdmissionNo"] + ":" + r["CheckInSMS"]).ToArray());
            // Two master rows for today, matching the two divisions, 1 and 3, of the detail rows.
            Assert.Equal(2L, Convert.ToInt64(Scalar(Read.conSchool, "SELECT COUNT(*) FROM BioStudentAttendance WHERE AttDate = @p0", now.Date)));
            string sent = Added(Outbox, outbox);
            // Each number must appear between tabs in the text the run added to the outbox.
            Assert.All(new[] { "919000000101", "919000000102", "919000000104" }, number => Assert.Contains("\t" + number + "\t", sent));
        }

        /// <summary>
        /// Each row gives the method to call, the first punch, an optional last punch in 24-hour
        /// form, and the expected ForNoon and AfterNoon marks of student 101. For example, 09:30 is
        /// past the 9:15 AM start limit and the forenoon is expected to stay A. A 09:00 punch with
        /// 12:40, past the 12:30 PM end limit, expects P.
        /// </summary>
        [Theory]
        [InlineData("FNUpdate", "09:30", "", "A", "P")]
        [InlineData("FNUpdate", "09:00", "11:00", "A", "A")]
        [InlineData("FNUpdate", "09:00", "12:40", "P", "A")]
        [InlineData("ANUpdate", "13:30", "", "A", "P")]
        [InlineData("ANUpdate", "13:30", "16:10", "A", "P")]
        [InlineData("ANUpdate", "13:30", "15:00", "A", "A")]
        public void ForenoonAndAfternoonFollowTheSessionLimits(string update, string first, string last, string forNoon, string afterNoon)
        {
            Read.GetRegistry();
            Read.initConnection();
            Ready(Read.conReg, Read.conSchool);
            // Forenoon: start 8:30 AM, start limit 9:15, end 12:45 PM, end limit 12:30 PM.
            // Afternoon: start 1:00 PM, start limit 1:45, end 4:30, end limit 4:00. MinGap is 10.
            Sessions(Read.conSchool, "BioSchoolSessionSetting", "8:30 AM", "9:15 AM", "12:45 PM", "12:30 PM", "1:00 PM", "1:45 PM", "4:30 PM", "4:00 PM", 10);
            var service = new ReadService::ReadService.Service1();
            Call(service, "save");
            Exec(Read.conSchool, "DELETE FROM BioTMPAttendance");
            foreach (string punch in new[] { first, last }.Where(p => p != ""))
                Exec(Read.conSchool, "INSERT INTO BioTMPAttendance (AdmissionId, PunchTime, MachineId) VALUES (101, @p0, 1)", DateTime.Today.Add(TimeSpan.Parse(punch)).ToString("hh:mm tt"));
            // Both halves start at A, so any P must come from the update call.
            Exec(Read.conSchool, "UPDATE StudentAttendanceDetails SET ForNoon = 'A', AfterNoon = 'A' WHERE AdmissionNo = 101");

            // update names FNUpdate or ANUpdate, reached by reflection like save.
            Call(service, update);

            Assert.Equal(forNoon + afterNoon, Marks(Read.conSchool, "Student", DateTime.Today)[101]);
        }

        [Fact]
        public void AnAfternoonPunchStaysInTheAfternoonUnderGermanWindowsCulture()
        {
            Read.GetRegistry();
            Read.initConnection();
            Ready(Read.conReg, Read.conSchool);
            Sessions(Read.conSchool, "BioSchoolSessionSetting", "8:30 AM", "9:15 AM", "12:45 PM", "12:30 PM", "1:00 PM", "1:45 PM", "4:30 PM", "4:00 PM", 10);
            // Today's student marks and the temporary punches are cleared, so the single punch
            // below alone decides the marks.
            Clear(Read.conSchool, "Student", DateTime.Today);
            Exec(Read.conSchool, "DELETE FROM BioTMPAttendance");
            DataRow machine = Machines(Read.conSchool, "MemberType <> 'E'")[0];
            // 13.5 hours past midnight is 13:30 today, inside the 1:00 to 1:45 PM afternoon start
            // window.
            Devices(new Dictionary<string, string[]> { { Folder(machine), new[] { Punch(101, DateTime.Today.AddHours(13.5)) } } });
            var device = new ReadService::BioMetrixCore.ZkemClient((sender, action) => { });
            // Devices has already written this machine's folder, so the connection finds its punch
            // log.
            device.Connect_Net(machine["MachineIP"].ToString(), Convert.ToInt32(machine["MachinePort"]));
            var service = new ReadService::ReadService.Service1();
            // de-DE as Windows has it: month names of its own, no AM/PM designators
            var culture = (CultureInfo)CultureInfo.GetCultureInfo("de-DE").Clone();
            culture.DateTimeFormat.AMDesignator = culture.DateTimeFormat.PMDesignator = "";
            // The thread culture is put back in finally even when a call throws, so later tests do
            // not run under the altered culture.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = culture;
            try
            {
                Call(service, "save");
                // Reads the device log under the altered culture. The FN and AN updates that
                // follow take their marks from what it stored.
                service.GetLogData(device, 1, Convert.ToInt32(machine["MachineId"]), "Y");
                Call(service, "FNUpdate");
                Call(service, "ANUpdate");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }

            // Absent in the forenoon and present in the afternoon: the 13:30 punch must not count
            // as a morning punch.
            Assert.Equal("AP", Marks(Read.conSchool, "Student", DateTime.Today)[101]);
        }

        [Theory]
        [InlineData("919876543210", "919876543210")]
        [InlineData("9876543210;9123456780", "919876543210")]
        [InlineData("98765 43210", null)]
        [InlineData("987654321", null)]
        [InlineData("00987654321", null)]
        [InlineData("98765abcde", null)]
        [InlineData("+919876543210", null)]
        public void MobileNumberIsReducedToTwelveDigitIndianForm(string stored, string expected)
        {
            // A 12-digit number passes unchanged. Of two numbers joined by a semicolon, the first
            // is expected with 91 in front. A space, nine digits, leading zeros, letters or a
            // leading plus sign all yield null.
            Assert.Equal(expected, ReadSMS.getCorrectMobNo(stored));
        }
    }
}
