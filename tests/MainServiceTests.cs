using System;
using System.Text.RegularExpressions;
using MainService.Class;
using Xunit;

namespace Biometric.Tests
{
    [Collection("Services")]
    public class MainServiceTests
    {
        [Fact]
        public void OnStartSchedulesBothReadsOneIntervalAheadBeforeTheSessionsStart()
        {
            SetStarts(13);
            var service = new MainService.Service1();
            try
            {
                string log = ServiceRun.Start(service, "Mainlog.txt");

                Assert.Contains("ScheduleService", log);
                Assert.Contains("Staff Service Sheduled", log);
                Assert.Equal(2, Regex.Matches(log, @"Read Service scheduled to run after: 0 day\(s\) 0 hour\(s\) (9|10) minute\(s\)").Count);
            }
            finally
            {
                ServiceRun.StopTimer(service, "Schedular");
                ServiceRun.StopTimer(service, "StaffSchedular");
            }
        }

        [Fact]
        public void OnStartReachesTheServiceControllerWhenAReadIsDue()
        {
            SetStarts(-5);

            string log = ServiceRun.Start(new MainService.Service1(), "Mainlog.txt");

            Assert.Contains("Main Service Error: The method or operation is not implemented.", log);
            Assert.DoesNotContain("scheduled to run after", log);
        }

        /// <summary>Read interval 10 minutes; every forenoon start the given minutes from now, every afternoon start a minute later.</summary>
        private static void SetStarts(int minutes)
        {
            ServiceRun.Ready();
            clsMainConnection.GetRegistry();
            clsMainConnection.initConnection();
            object[] start = ServiceRun.Times(DateTime.Now, minutes, minutes + 1);
            ServiceRun.Exec(clsMainConnection.conSchool, "UPDATE BioSchoolSessionSetting SET FNStartTime = @p0, ANStartTime = @p1, ReadInterval = 10", start);
            ServiceRun.Exec(clsMainConnection.conSchool, "UPDATE BioStaffSessionSetting SET FNStartTime = @p0, ANStartTime = @p1", start);
        }
    }
}
