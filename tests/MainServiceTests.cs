/*
 * Drives MainService.Service1 through the shared ServiceRun helpers. SetStarts writes session
 * start times relative to now and opens the connections. Start invokes OnStart by reflection and
 * returns the text it added to Mainlog.txt. The assertions read that text or the lock-file state
 * of the read processes. The private timers Schedular and StaffSchedular are reached by
 * reflection, either to fire one at once or to dispose both in every finally block, so no armed
 * timer is left for a later test.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MainService.Class;
using Xunit;
using static Biometric.Tests.ServiceRun;

namespace Biometric.Tests
{
    /// <summary>
    /// The xUnit collection runs this class one test at a time with the other service test classes,
    /// which share the database, the log folder and the lock files.
    /// </summary>
    [Collection("Services")]
    public class MainServiceTests
    {
        [Fact]
        public void OnStartSchedulesBothReadsOneIntervalAheadBeforeTheSessionsStartAlsoWhenTheLocalClockRunsAhead()
        {
            // The forenoon starts 13 minutes from now and the afternoon 14, with a read interval
            // of 10. These are written before TZ changes, so the texts follow the original zone's
            // clock.
            SetStarts(13);
            var service = new MainService.Service1();
            string zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Etc/GMT-1");  // this machine's clock an hour ahead of the server's
            // TimeZoneInfo caches the local zone, so the cache is cleared for the new TZ to take
            // effect. The finally block restores TZ, which a null value removes, and clears the
            // cache again.
            TimeZoneInfo.ClearCachedData();
            try
            {
                string log = Start(service, "Mainlog.txt");

                // Exactly two log lines must match. The pattern admits 9 or 10 minutes, so a
                // minute boundary passing during the run does not fail the test.
                Assert.Equal(2, Regex.Matches(log, @"Read Service scheduled to run after: 0 day\(s\) 0 hour\(s\) (9|10) minute\(s\)").Count);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
                // Disposes the timers that OnStart armed, so neither fires during a later test.
                StopTimer(service, "Schedular");
                StopTimer(service, "StaffSchedular");
            }
        }

        [Fact]
        public void OnStartStartsBothDueReadsAndOnStopStopsThem()
        {
            // The forenoon start is already 5 minutes past and the afternoon start 4, so both
            // reads are due when OnStart runs.
            SetStarts(-5);
            var service = new MainService.Service1();
            try
            {
                Start(service, "Mainlog.txt");

                // Wait polls the processes named in the lock files for up to 30 seconds.
                Assert.True(Wait(true, "BioRead", "BioStaffRead"));
                Call(service, "OnStop");
                Assert.True(Wait(false, "BioRead", "BioStaffRead"));
            }
            finally
            {
                StopTimer(service, "Schedular");
                StopTimer(service, "StaffSchedular");
                // Ends any read process still running when an assertion failed before OnStop.
                Kill("BioRead", "BioStaffRead");
            }
        }

        [Fact]
        public void AnErrorInAScheduledRunIsLoggedAndLeavesTheServiceRunning()
        {
            SetStarts(13);
            var service = new MainService.Service1();
            string log = Path.Combine(LogFolder, "Mainlog.txt");
            try
            {
                Start(service, "Mainlog.txt");
                // Measured after Start, so only lines written by the timer run below are searched.
                long before = new FileInfo(log).Length;
                // Clears every row's forenoon start. The next statement fires the Schedular timer
                // once at once on a pool thread, and that run is expected to log a Main Service
                // Error.
                Exec(clsMainConnection.conSchool, "UPDATE BioSchoolSessionSetting SET FNStartTime = ''");
                ((Timer)typeof(MainService.Service1).GetField("Schedular", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service)).Change(0, Timeout.Infinite);

                // Polls up to 100 times at 100 ms, about 10 seconds, because the timer callback
                // runs apart from this thread.
                for (int i = 0; i < 100 && !Added(log, before).Contains("Main Service Error"); i++)
                    Thread.Sleep(100);
                Assert.Contains("Main Service Error", Added(log, before));
            }
            finally
            {
                StopTimer(service, "Schedular");
                StopTimer(service, "StaffSchedular");
            }
        }

        [Fact]
        public void AReadThatFailsToStartEndsTheWaitAndIsNotLoggedAsStarted()
        {
            SetStarts(-5);
            var service = new MainService.Service1();
            string[] locks = { Path.Combine(Path.GetTempPath(), "BioRead.lock"), Path.Combine(Path.GetTempPath(), "BioStaffRead.lock") };
            try
            {
                foreach (string path in locks)
                {
                    // File.Delete ignores a missing file, so any lock file left by an earlier run
                    // is removed before the directory takes its path.
                    File.Delete(path);
                    Directory.CreateDirectory(path);  // a lock file mono-service cannot write: the service ends as it starts
                }
                // OnStart runs on a task, so a pass that hangs fails the one-minute wait instead
                // of stalling the whole run.
                Task<string> start = Task.Run(() => Start(service, "Mainlog.txt"));

                Assert.True(start.Wait(TimeSpan.FromMinutes(1)));
                Assert.Contains("Attempting to Start Staff Read Service!", start.Result);
                Assert.DoesNotContain("Started!!", start.Result);
            }
            finally
            {
                // Removes the directories so later tests can write their lock files again.
                foreach (string path in locks)
                    if (Directory.Exists(path))
                        Directory.Delete(path);
                StopTimer(service, "Schedular");
                StopTimer(service, "StaffSchedular");
            }
        }

        /// <summary>Read interval 10 minutes; every forenoon start the given minutes from now, every afternoon start a minute later.</summary>
        internal static void SetStarts(int minutes)
        {
            // Loads the registry settings and opens conReg and conSchool, which Ready and Exec use
            // next.
            clsMainConnection.GetRegistry();
            clsMainConnection.initConnection();
            Ready(clsMainConnection.conReg, clsMainConnection.conSchool);
            // With minutes 13 this yields the short time texts of now+13 and now+14 minutes as @p0
            // and @p1. The UPDATEs carry no WHERE, so every session row gets them.
            object[] start = Times(DateTime.Now, minutes, minutes + 1);
            Exec(clsMainConnection.conSchool, "UPDATE BioSchoolSessionSetting SET FNStartTime = @p0, ANStartTime = @p1, ReadInterval = 10", start);
            Exec(clsMainConnection.conSchool, "UPDATE BioStaffSessionSetting SET FNStartTime = @p0, ANStartTime = @p1", start);
        }
    }
}
