extern alias ReadService;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;
using Read = ReadService::ReadService.Class.clsReadConnection;
using ReadSMS = ReadService::ReadService.Class.SMS.clsReadSMS;
using SMSPack = ReadService::ReadService.Class.SMS.clsSMSPack;

namespace Biometric.Tests
{
    [Collection("Services")]
    public class ReadServiceTests
    {
        [Fact]
        public void OnStartReadsTheStudentMachinesMarksTheForenoonAndSendsTheCheckInSms()
        {
            UseSmsGateway();
            ServiceRun.Ready();
            Read.GetRegistry();
            Read.initConnection();
            DateTime now = DateTime.Now;
            ServiceRun.Exec(Read.conSchool, "UPDATE BioSchoolSessionSetting SET FNStartTime = @p0, FNStartLimit = @p1, FNEndTime = @p2, FNEndLimit = @p3, " +
                "ANStartTime = @p4, ANStartLimit = @p5, ANEndTime = @p6, ANEndLimit = @p7, MinGap = 10", ServiceRun.Times(now, -5, -1, 4, 3, 4, 5, 7, 6));
            ServiceRun.Exec(Read.conReg, "UPDATE BioSMSSetting SET EnableAutoSMS = 'Y', EnableAutoInSMS = 'Y', EnbleAutoAbsentSMS = 'N'");
            string today = " FROM BioStudentAttendanceDet INNER JOIN BioStudentAttendance ON BioStudentAttendanceDet.AttendanceId = BioStudentAttendance.AttendanceId WHERE AttDate = @p0";
            ServiceRun.Exec(Read.conSchool, "DELETE FROM BioStudentAttendanceDet" + today, now.Date);
            ServiceRun.Exec(Read.conSchool, "DELETE FROM BioStudentAttendance WHERE AttDate = @p0", now.Date);
            DataRow[] machines = ServiceRun.Machines(Read.conSchool, "MemberType <> 'E'");
            ServiceRun.Devices(new[] {
                new KeyValuePair<DataRow, string[]>(machines[0], new[] { ServiceRun.Punch(101, now.AddMinutes(-4)), ServiceRun.Punch(102, now.AddMinutes(-2)) }),
                new KeyValuePair<DataRow, string[]>(machines[1], new[] { ServiceRun.Punch(104, now.AddMinutes(-3)) }) });
            long outbox = ServiceRun.Size(ServiceRun.Outbox);

            string log = ServiceRun.Start(new ReadService::ReadService.Service1(), "Readlog.txt");

            Assert.Equal("YYN", string.Concat(new[] { machines[0], machines[1], machines.Last() }.Select(m =>
                ServiceRun.Scalar(Read.conSchool, "SELECT MachineStatus FROM BioAttendanceMachineConfig WHERE MachineId = @p0", m["MachineId"]))));
            Assert.Contains("Can't connect machine no.", log);
            Assert.Equal("P", ServiceRun.Scalar(Read.conSchool, "SELECT ForNoon FROM StudentAttendanceDetails INNER JOIN StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId " +
                "WHERE AdmissionNo = 101 AND AttDate = @p0", now.Date));
            Assert.Equal(new[] { "1:101:Y", "1:102:Y", "3:104:Y" }, ServiceRun.Table(Read.conSchool, "SELECT DivisionId, AdmissionNo, CheckInSMS" + today + " ORDER BY AdmissionNo", now.Date)
                .Select().Select(r => r["DivisionId"] + ":" + r["AdmissionNo"] + ":" + r["CheckInSMS"]).ToArray());
            Assert.Equal(2L, Convert.ToInt64(ServiceRun.Scalar(Read.conSchool, "SELECT COUNT(*) FROM BioStudentAttendance WHERE AttDate = @p0", now.Date)));
            string sent = ServiceRun.Added(ServiceRun.Outbox, outbox);
            Assert.All(new[] { "919000000101", "919000000102", "919000000104" }, number => Assert.Contains("\t" + number + "\t", sent));
        }

        [Theory]
        [InlineData("FNUpdate", "09:00", "", "P", "P")]
        [InlineData("FNUpdate", "09:30", "", "A", "P")]
        [InlineData("FNUpdate", "09:00", "11:00", "A", "A")]
        [InlineData("FNUpdate", "09:00", "12:40", "P", "A")]
        [InlineData("ANUpdate", "13:30", "", "A", "P")]
        [InlineData("ANUpdate", "13:30", "16:10", "A", "P")]
        [InlineData("ANUpdate", "13:30", "15:00", "A", "A")]
        public void ForenoonAndAfternoonFollowTheSessionLimits(string update, string first, string last, string forNoon, string afterNoon)
        {
            ServiceRun.Ready();
            Read.GetRegistry();
            Read.initConnection();
            ServiceRun.Exec(Read.conSchool, "UPDATE BioSchoolSessionSetting SET FNStartTime = '8:30 AM', FNStartLimit = '9:15 AM', FNEndTime = '12:45 PM', FNEndLimit = '12:30 PM', " +
                "ANStartTime = '1:00 PM', ANStartLimit = '1:45 PM', ANEndTime = '4:30 PM', ANEndLimit = '4:00 PM', MinGap = 10");
            var service = new ReadService::ReadService.Service1();
            ServiceRun.Call(service, "save");
            ServiceRun.Exec(Read.conSchool, "DELETE FROM BioTMPAttendance");
            foreach (string punch in new[] { first, last }.Where(p => p != ""))
                ServiceRun.Exec(Read.conSchool, "INSERT INTO BioTMPAttendance (AdmissionId, PunchTime, MachineId) VALUES (101, @p0, 1)", DateTime.Today.Add(TimeSpan.Parse(punch)).ToString("hh:mm tt"));
            string detail = " FROM StudentAttendanceDetails INNER JOIN StudentAttendanceMaster ON StudentAttendanceDetails.AttendanceId = StudentAttendanceMaster.AttendanceId WHERE AdmissionNo = 101 AND AttDate = @p0";
            ServiceRun.Exec(Read.conSchool, "UPDATE StudentAttendanceDetails SET ForNoon = 'A', AfterNoon = 'A'" + detail, DateTime.Today);

            ServiceRun.Call(service, update);

            DataRow row = ServiceRun.Table(Read.conSchool, "SELECT ForNoon, AfterNoon" + detail, DateTime.Today).Rows[0];
            Assert.Equal(forNoon + afterNoon, row["ForNoon"].ToString() + row["AfterNoon"]);
        }

        [Theory]
        [InlineData("9876543210", "919876543210")]
        [InlineData("09876543210", "919876543210")]
        [InlineData("919876543210", "919876543210")]
        [InlineData("9876543210, 9123456780", "919876543210")]
        [InlineData("9876543210;9123456780", "919876543210")]
        [InlineData("98765 43210", null)]
        [InlineData("987654321", null)]
        [InlineData("00987654321", null)]
        [InlineData("98765abcde", null)]
        [InlineData("+919876543210", null)]
        public void MobileNumberIsReducedToTwelveDigitIndianForm(string stored, string expected)
        {
            Assert.Equal(expected, ReadSMS.getCorrectMobNo(stored));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(5)]
        [InlineData(7)]
        [InlineData(8)]
        [InlineData(14)]
        public void ProviderAnswerCountsAsSentOnlyWithANumberAndAText(int providerId)
        {
            UseSmsGateway();
            SMSPack.setProviderId = providerId;
            SMSPack.setuserName = "school";
            SMSPack.setPwd = "token";
            SMSPack.setSenderId = "SCHOOL";
            SMSPack.setSID = "SCHOOL";

            Assert.True(SMSPack.isSMSServerReady());
            Assert.True(SMSPack.sendInstMessage("919876543210", "Test message " + providerId));
            Assert.False(SMSPack.sendInstMessage("", "Test message " + providerId));
        }

        // ReadService reaches the SMS gateway stand-in as its http_proxy (README's start command).
        internal static void UseSmsGateway()
        {
            string proxy = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SMS_GATEWAY_PORT") ?? "3128");
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
        }
    }
}
