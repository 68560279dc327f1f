extern alias ReadService;
extern alias StaffReadService;
using System;
using Xunit;
using Read = ReadService::ReadService.Class.clsReadConnection;
using Staff = StaffReadService::StaffReadService.Class.clsStaffReadConnection;

namespace Biometric.Tests
{
    /// <summary>The services' connection and lookup rules, on the catalogs stubs/setup.sh makes (REGISTER, SCHOOL2627).</summary>
    [Collection("Services")]
    public class DatabaseTests
    {
        [Fact]
        public void InitConnectionOpensRegisterAndTheNewestYearsSchoolCatalog()
        {
            Read.GetRegistry();
            Read.initConnection();
            ServiceRun.Exec(Read.conReg, "INSERT INTO AcademicYear (AcademicYearID, Description) VALUES (@p0, @p1)", 0, "2025-2026");
            try
            {
                Assert.True(Read.initConnection());

                Assert.Equal("REGISTER", Read.conReg.Database, true);
                Assert.Equal("SCHOOL2627", Read.conSchool.Database, true);
                Assert.Equal(6, Convert.ToInt32(ServiceRun.Scalar(Read.conSchool, "SELECT COUNT(*) FROM Students")));
            }
            finally
            {
                ServiceRun.Exec(Read.conReg, "DELETE FROM AcademicYear WHERE AcademicYearID = @p0", 0);
            }
        }

        // The server's date decides, so a weekday run checks the weekday rule and a weekend run the weekend rule.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ACalendarRowTurnsTodayFromItsDefault(bool calendarRow)
        {
            Read.GetRegistry();
            Read.initConnection();
            DateTime today = Convert.ToDateTime(Read.getServerDate()).Date;
            if (calendarRow)
                ServiceRun.Exec(Read.conSchool, "INSERT INTO StudentCalendarDetails (CourseId, Calendardate, Holiday) VALUES (@p0, @p1, @p2)", 1, today, "Y");
            try
            {
                Assert.Equal(Read.IsWeekend(today) == calendarRow, Read.isWorkingDay(1));
            }
            finally
            {
                ServiceRun.Exec(Read.conSchool, "DELETE FROM StudentCalendarDetails WHERE CourseId = @p0 AND Calendardate = @p1", 1, today);
            }
        }

        [Fact]
        public void GetParamsFindsTheKeyLookedUpWithItsTrailingSpace()
        {
            Staff.GetRegistry();
            Staff.initConnection();
            ServiceRun.Exec(Staff.conReg, "INSERT INTO Params (SKey, SValue, Description, SAccess, ForWhat) VALUES (@p0, @p1, @p2, @p3, @p4)",
                "BIOMETRIC-TEST-KEY", "7", "test key", "U", "BIOMETRIC");
            try
            {
                Assert.Equal("7", Staff.getParams("BIOMETRIC-TEST-KEY", Staff.conReg));
                Assert.Equal("", Staff.getParams("BIOMETRIC-MISSING-KEY", Staff.conReg));
            }
            finally
            {
                ServiceRun.Exec(Staff.conReg, "DELETE FROM Params WHERE SKey = @p0", "BIOMETRIC-TEST-KEY");
            }
        }
    }
}
