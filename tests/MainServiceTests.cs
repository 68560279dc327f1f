using System;
using System.Text.RegularExpressions;
using MainService.Class;
using Xunit;
using static Biometric.Tests.ServiceRun;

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
                string log = Start(service, "Mainlog.txt");

                Assert.Equal(2, Regex.Matches(log, @"Read Service scheduled to run after: 0 day\(s\) 0 hour\(s\) (9|10) minute\(s\)").Count);
            }
            finally
            {
                StopTimer(service, "Schedular");
                StopTimer(service, "StaffSchedular");
            }
        }

        [Fact]
        public void OnStartStartsBothDueReadsAndOnStopStopsThem()
        {
            SetStarts(-5);
            var service = new MainService.Service1();
            try
            {
                Start(service, "Mainlog.txt");

                Assert.True(Wait(true, "BioRead", "BioStaffRead"));
                Call(service, "OnStop");
                Assert.True(Wait(false, "BioRead", "BioStaffRead"));
            }
            finally
            {
                StopTimer(service, "Schedular");
                StopTimer(service, "StaffSchedular");
                Kill("BioRead", "BioStaffRead");
            }
        }

        /// <summary>Read interval 10 minutes; every forenoon start the given minutes from now, every afternoon start a minute later.</summary>
        internal static void SetStarts(int minutes)
        {
            clsMainConnection.GetRegistry();
            clsMainConnection.initConnection();
            Ready(clsMainConnection.conReg, clsMainConnection.conSchool);
            object[] start = Times(DateTime.Now, minutes, minutes + 1);
            Exec(clsMainConnection.conSchool, "UPDATE BioSchoolSessionSetting SET FNStartTime = @p0, ANStartTime = @p1, ReadInterval = 10", start);
            Exec(clsMainConnection.conSchool, "UPDATE BioStaffSessionSetting SET FNStartTime = @p0, ANStartTime = @p1", start);
        }
    }
}
