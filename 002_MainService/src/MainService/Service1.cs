/*
 * Runs as a Windows service that restarts the student and staff reader services on a fixed
 * interval during session hours. OnStart loads registry settings and opens the connections, then
 * for each flag set to "TRUE" calls the matching Schedule method once. Each Schedule method
 * restarts its reader service when the next slot is at or after a session start, then arms a
 * one-shot timer for that slot whose callback runs the same method again, so each chain
 * reschedules itself. Both chains share the static connections and one log file; OnStop stops the
 * reader services.
 */
using MainService.Class;
using System;
using System.Data.SqlClient;
using System.IO;
using System.ServiceProcess;
using System.Threading;

namespace MainService
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// One-shot timer for the student chain, replaced on every run; holding it in a field keeps
        /// it from being garbage-collected.
        /// </summary>
        private Timer Schedular;
        /// <summary>
        /// Same role for the staff chain.
        /// </summary>
        private Timer StaffSchedular;
        string filePath = clsMainGenaeral.getFilePath();
        /// <summary>
        /// Serializes log writes from the two timer threads and the service thread.
        /// </summary>
        private readonly object logLock = new object();
        public Service1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Errors are logged, not rethrown, so the service still reports as started even when setup
        /// fails and no chain is scheduled.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                clsMainConnection.GetRegistry();
                // False means AcademicYear had no row, so no school catalog was opened.
                if (clsMainConnection.initConnection())
                {
                    if (clsMainGenaeral.gIsStudent == "TRUE")
                    {
                        AppendLine("ScheduleService");
                        ScheduleService();
                    }

                    if(clsMainGenaeral.gIsStaff=="TRUE")
                    {
                        AppendLine("Staff Service Sheduled");
                        ScheduleStaffService();
                    }
                    
                }
                else
                    AppendLine("Can't Connect Database..");
            }
            catch (Exception ex)
            {
                AppendLine("Main Service Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Re-reads the registry so the flags used here are current; only reader services in
        /// Running are stopped, and Stop returns without waiting.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                clsMainConnection.GetRegistry();
                if (clsMainGenaeral.gIsStudent == "TRUE")
                {
                    ServiceController sc = new ServiceController(clsMainGenaeral.getReadServiceName());

                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                    }
                    AppendLine("Main Service stopped....");
                }
                if (clsMainGenaeral.gIsStaff == "TRUE")
                {
                    ServiceController sc = new ServiceController(clsMainGenaeral.getStaffReadServiceName());

                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                    }
                    AppendLine("Main Service stopped....");
                }
            }
            catch (Exception ex)
            {
                AppendLine("Main Service Error: " + ex.Message);
            }
          }
        private void ScheduleService()
        {
            if (Schedular != null)
                Schedular.Dispose();
            Schedular = new Timer(new TimerCallback(SchedularCallback));
            DateTime myschedule = DateTime.MinValue;

            // Minutes; Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
            int myReadInterval = Convert.ToInt32(clsMainGenaeral.getReadInterval());

            // Next slot on the server clock, e.g. server time 8:55 AM with a 10-minute interval
            // gives 9:05 AM.
            myschedule = Convert.ToDateTime(clsMainConnection.getServerTime()).AddMinutes(myReadInterval);
            // With FN start 9:00 AM the 9:05 AM slot triggers a restart; a slot before both starts
            // skips it and only reschedules.
            if (myschedule >= Convert.ToDateTime(clsMainGenaeral.getFNStarttime()) || myschedule >= Convert.ToDateTime(clsMainGenaeral.getANStarttime()))
            {
                ServiceController ReadBioMachineServiceController = new ServiceController();
                ReadBioMachineServiceController.ServiceName = clsMainGenaeral.getReadServiceName();
                // Status is compared by enum name, so "Running" and "Stopped" match
                // ServiceControllerStatus.Running and Stopped.
                string ServiceStatus = ReadBioMachineServiceController.Status.ToString();

                if (ServiceStatus == "Running")
                {
                    AppendLine("Attempting to Stop!");

                    ReadBioMachineServiceController.Stop();
                    string previousStatus = "";

                    // Polls with Refresh until the reader reports Stopped; previousStatus keeps a
                    // status from being logged again while it is unchanged.
                    while (ServiceStatus != "Stopped")
                    {
                        if (ServiceStatus != previousStatus)
                            AppendLine("Status: " + ServiceStatus);

                        previousStatus = ServiceStatus;
                        ReadBioMachineServiceController.Refresh();
                        ServiceStatus = ReadBioMachineServiceController.Status.ToString();
                    }
                    AppendLine("Service Stopped!!");
                }
                // Also reached after the stop loop, so a running reader is restarted; a reader in
                // a pending or paused state is neither stopped nor started.
                if (ServiceStatus == "Stopped")
                {
                    AppendLine("Attempting to Start!");

                    ReadBioMachineServiceController.Start();

                    string previousStatus = "";
                    // A service that fails to start goes back to Stopped, which also ends the wait.
                    do
                    {
                        if (ServiceStatus != previousStatus)
                            AppendLine("Status: " + ServiceStatus);

                        previousStatus = ServiceStatus;
                        ReadBioMachineServiceController.Refresh();
                        ServiceStatus = ReadBioMachineServiceController.Status.ToString();
                    } while (ServiceStatus != "Running" && ServiceStatus != "Stopped");
                    AppendLine(ServiceStatus == "Running" ? "Service Started!!" : "Status: " + ServiceStatus);
                }
            }

            // Moves the schedule ahead by whole intervals when the restart outlasted the planned
            // time.
            DateTime myServerTime = Convert.ToDateTime(clsMainConnection.getServerTime());
            // E.g. slot 9:05 AM, server now 9:07 AM after the restart, 10-minute interval: the
            // slot moves to 9:15 AM, 8 minutes ahead.
            while (myServerTime > myschedule)
                myschedule = myschedule.AddMinutes(myReadInterval);

            // Delay is measured on the server clock the schedule came from; e.g. a 10-minute
            // interval gives 600000 ms.
            TimeSpan ts = myschedule.Subtract(myServerTime);

            string schedule = string.Format("{0} day(s) {1} hour(s) {2} minute(s) {3} seconds(s)", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            AppendLine("Read Service scheduled to run after: " + schedule + " {0}");

            // Convert.ToInt32 throws when the delay exceeds about 24.8 days of milliseconds.
            int dueTime = Convert.ToInt32(ts.TotalMilliseconds);
            // A period of Timeout.Infinite fires once; the callback arms the next run. A zero
            // delay fires at once.
            Schedular.Change(dueTime, Timeout.Infinite);
        }

        /// <summary>
        /// Mirrors ScheduleService with staff data: the interval comes from a Params key through
        /// conReg, the session starts are the earliest staff starts, and the staff reader service
        /// is restarted.
        /// </summary>
        private void ScheduleStaffService()
        {
            if (StaffSchedular != null)
                StaffSchedular.Dispose();
            StaffSchedular = new Timer(new TimerCallback(StaffSchedularCallback));
            DateTime myschedule = DateTime.MinValue;

            // getparams returns "" when the key is missing, and Convert.ToInt32 then throws
            // FormatException, which the caller logs.
            int myReadInterval = Convert.ToInt32(clsMainGenaeral.getparams("BIOMETRIC-STAFF-READ-INTERVAL"));

            myschedule = Convert.ToDateTime(clsMainConnection.getServerTime()).AddMinutes(myReadInterval);
            if (myschedule >= Convert.ToDateTime(clsMainGenaeral.getStaffFNStarttime()) || myschedule >= Convert.ToDateTime(clsMainGenaeral.getStaffANStarttime()))
            {
                ServiceController ReadBioMachineServiceController = new ServiceController();
                ReadBioMachineServiceController.ServiceName = clsMainGenaeral.getStaffReadServiceName();
                string ServiceStatus = ReadBioMachineServiceController.Status.ToString();

                if (ServiceStatus == "Running")
                {
                    AppendLine("Attempting to Stop Staff Read Service!");

                    ReadBioMachineServiceController.Stop();
                    string previousStatus = "";

                    while (ServiceStatus != "Stopped")
                    {
                        if (ServiceStatus != previousStatus)
                            AppendLine("Status: " + ServiceStatus);

                        previousStatus = ServiceStatus;
                        ReadBioMachineServiceController.Refresh();
                        ServiceStatus = ReadBioMachineServiceController.Status.ToString();
                    }
                    AppendLine("Staff Read Service Stopped!!");
                }
                if (ServiceStatus == "Stopped")
                {
                    AppendLine("Attempting to Start Staff Read Service!");

                    ReadBioMachineServiceController.Start();

                    string previousStatus = "";
                    // A service that fails to start goes back to Stopped, which also ends the wait.
                    do
                    {
                        if (ServiceStatus != previousStatus)
                            AppendLine("Status: " + ServiceStatus);

                        previousStatus = ServiceStatus;
                        ReadBioMachineServiceController.Refresh();
                        ServiceStatus = ReadBioMachineServiceController.Status.ToString();
                    } while (ServiceStatus != "Running" && ServiceStatus != "Stopped");
                    AppendLine(ServiceStatus == "Running" ? "Staff  Read Service Started!!" : "Status: " + ServiceStatus);
                }
            }

            DateTime myServerTime = Convert.ToDateTime(clsMainConnection.getServerTime());
            // Same catch-up step as in ScheduleService, keeping the staff slot on whole intervals
            // from the first one.
            while (myServerTime > myschedule)
                myschedule = myschedule.AddMinutes(myReadInterval);

            TimeSpan ts = myschedule.Subtract(myServerTime);

            string schedule = string.Format("{0} day(s) {1} hour(s) {2} minute(s) {3} seconds(s)", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            AppendLine("Read Service scheduled to run after: " + schedule + " {0}");

            int dueTime = Convert.ToInt32(ts.TotalMilliseconds);
            // One-shot, re-armed by StaffSchedularCallback.
            StaffSchedular.Change(dueTime, Timeout.Infinite);
        }
        /// <summary>
        /// Runs on a thread-pool thread; each run arms the next one. An error is logged, as in
        /// OnStart, since one left unhandled on this thread would end the service.
        /// </summary>
        private void SchedularCallback(object e)
        {
            try
            {
                ScheduleService();
            }
            catch (Exception ex)
            {
                AppendLine("Main Service Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Same as SchedularCallback, for the staff chain.
        /// </summary>
        private void StaffSchedularCallback(object e)
        {
            try
            {
                ScheduleStaffService();
            }
            catch (Exception ex)
            {
                AppendLine("Main Service Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Each entry gets a timestamp suffix; the folder in the path must already exist or
        /// AppendAllText throws. The student and staff runs append one at a time.
        /// </summary>
        private void AppendLine(string content)
        {
            // The timestamp uses the local machine clock, not the database server clock used for
            // scheduling.
            lock (logLock)
                File.AppendAllText(filePath, content + string.Format("   【{0}】{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), System.Environment.NewLine));
        }
        /// <summary>
        /// After OnStart the timers keep running on pool threads while the console waits for two
        /// lines of input before OnStop.
        /// </summary>
        internal void TestStartupAndStop(string[] args)
        {
            this.OnStart(args);
            Console.ReadLine();
            Console.ReadLine();
            this.OnStop();
        }
    }
}
