/*
 * Checks how the read service picks its catalogs and decides working days, against the live
 * REGISTER and SCHOOL2627 databases. Each test changes rows and then puts them back in a finally
 * block, so later tests see the same data.
 */
extern alias ReadService;
using System;
using Xunit;
using static Biometric.Tests.ServiceRun;
using Read = ReadService::ReadService.Class.clsReadConnection;

namespace Biometric.Tests
{
    /// <summary>The services' connection and lookup rules, on the catalogs stubs/setup.sh makes (REGISTER, SCHOOL2627).</summary>
    [Collection("Services")]
    public class DatabaseTests
    {
        [Fact]
        public void InitConnectionOpensRegisterAndTheNewestYearsSchoolCatalog()
        {
            // GetRegistry runs before initConnection, and this first initConnection opens conReg
            // so the insert below has a connection.
            Read.GetRegistry();
            Read.initConnection();
            // An extra AcademicYear row with ID 0 must not change the school catalog; the
            // assertions still expect SCHOOL2627.
            Exec(Read.conReg, "INSERT INTO AcademicYear (AcademicYearID, Description) VALUES (@p0, @p1)", 0, "2025-2026");
            try
            {
                Assert.True(Read.initConnection());

                Assert.Equal("REGISTER", Read.conReg.Database, true);
                Assert.Equal("SCHOOL2627", Read.conSchool.Database, true);
            }
            finally
            {
                // Only the added row is deleted, so the seeded years stay for other tests.
                Exec(Read.conReg, "DELETE FROM AcademicYear WHERE AcademicYearID = @p0", 0);
            }
        }

        [Fact]
        public void TodaysCalendarRowDecidesWhetherTheSchoolWorks()
        {
            Read.GetRegistry();
            Read.initConnection();
            Ready(Read.conReg, Read.conSchool);
            DateTime today = DateTime.Today;
            string row = " FROM StudentCalendarDetails WHERE CourseId = 1 AND Calendardate = @p0";
            // A null result means today has no calendar row for course 1.
            object holiday = Scalar(Read.conSchool, "SELECT Holiday" + row, today);
            Assert.True(Read.isWorkingDay(1));
            // Today's state is flipped: a missing row becomes a 'Y' holiday, and an existing row
            // is removed. Either flip must make isWorkingDay false.
            if (holiday == null)
                Exec(Read.conSchool, "INSERT INTO StudentCalendarDetails (CourseId, Calendardate, Holiday) VALUES (1, @p0, 'Y')", today);
            else
                Exec(Read.conSchool, "DELETE" + row, today);
            try
            {
                Assert.False(Read.isWorkingDay(1));
            }
            finally
            {
                // The row is deleted first and then put back with its old Holiday value, if there
                // was one.
                Exec(Read.conSchool, "DELETE" + row, today);
                if (holiday != null)
                    Exec(Read.conSchool, "INSERT INTO StudentCalendarDetails (CourseId, Calendardate, Holiday) VALUES (1, @p0, @p1)", today, holiday);
            }
        }
    }
}
