// Stand-in for the Windows service control manager as the Biometric program and MainService use it
// (System.ServiceProcess.ServiceController and ServiceControllerStatus; Biometric references this project,
// MainService compiles this file in). Mono's own ServiceController throws NotImplementedException for
// every member. Here a service is the program that services.conf (beside the assembly) names for the
// service name; Start runs it under mono-service with a lock file in the temp folder, Stop ends the
// process whose id mono-service wrote to that lock file, and Status tells whether that process runs (Running
// once it handles SIGTERM, so that Stop reaches OnStop).
// Only the members MDIBioMetric and MainService use.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4
    }

    public class ServiceController
    {
        private string serviceName;
        private ServiceControllerStatus? status;
        private bool startRequested;
        private bool stopRequested;
        private Process launcher;

        public ServiceController()
        {
        }

        public ServiceController(string name)
        {
            serviceName = name;
        }

        public string ServiceName
        {
            set { serviceName = value; }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                if (status == null)
                {
                    status = ReadStatus();
                }
                return status.Value;
            }
        }

        public void Refresh()
        {
            status = null;
        }

        public void Start()
        {
            string program = ProgramPath();
            if (Status != ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException("An instance of the service is already running.");
            }
            if (File.Exists(LockFile))
            {
                File.Delete(LockFile);
            }
            var info = new ProcessStartInfo("mono-service",
                "-l:\"" + LockFile + "\" -d:\"" + Environment.CurrentDirectory + "\" \"" + program + "\"");
            info.UseShellExecute = false;
            launcher = Process.Start(info);
            startRequested = true;
            stopRequested = false;
            status = null;
        }

        public void Stop()
        {
            int pid = LockedPid();
            if (pid <= 0 || !IsAlive(pid))
            {
                throw new InvalidOperationException("The service has not been started.");
            }
            using (Process kill = Process.Start(new ProcessStartInfo("kill", "-TERM " + pid) { UseShellExecute = false }))
            {
                kill.WaitForExit();
            }
            stopRequested = true;
            startRequested = false;
            status = null;
        }

        private string LockFile
        {
            get { return Path.Combine(Path.GetTempPath(), serviceName + ".lock"); }
        }

        private ServiceControllerStatus ReadStatus()
        {
            ProgramPath();
            int pid = LockedPid();
            bool alive = pid > 0 && IsAlive(pid);
            if (alive)
            {
                return stopRequested ? ServiceControllerStatus.StopPending
                    : HandlesStop(pid) ? ServiceControllerStatus.Running : ServiceControllerStatus.StartPending;
            }
            if (startRequested && (!launcher.HasExited || StartRunning()))
            {
                return ServiceControllerStatus.StartPending;
            }
            startRequested = false;
            stopRequested = false;
            return ServiceControllerStatus.Stopped;
        }

        // mono-service (the script that Start runs, then the mono process it sends to the background) writes
        // the service's process id to the lock file once it runs; until then the script or a mono-service
        // process for this lock file is still starting.
        private bool StartRunning()
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                string cmdline = Path.Combine(dir, "cmdline");
                try
                {
                    if (File.Exists(cmdline) && File.ReadAllText(cmdline).Contains("-l:" + LockFile))
                    {
                        return true;
                    }
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            return false;
        }

        private int LockedPid()
        {
            int pid;
            try
            {
                if (File.Exists(LockFile) && int.TryParse(File.ReadAllText(LockFile).Trim(), out pid))
                {
                    return pid;
                }
            }
            catch (IOException)
            {
            }
            return 0;
        }

        // mono-service writes the lock file as it starts, but runs OnStop on SIGTERM only once it handles that
        // signal (bit 15 of SigCgt in /proc/<pid>/status); until then SIGTERM ends it without OnStop.
        private static bool HandlesStop(int pid)
        {
            foreach (string line in File.ReadAllLines("/proc/" + pid + "/status"))
            {
                if (line.StartsWith("SigCgt:"))
                {
                    return (Convert.ToUInt64(line.Substring(7).Trim(), 16) & (1UL << 14)) != 0;
                }
            }
            return false;
        }

        private static bool IsAlive(int pid)
        {
            string stat = "/proc/" + pid + "/stat";
            if (!File.Exists(stat))
            {
                return false;
            }
            // A process that has ended but is not yet reaped shows state Z.
            string text = File.ReadAllText(stat);
            int close = text.LastIndexOf(')');
            return close < 0 || close + 2 >= text.Length || text[close + 2] != 'Z';
        }

        private string ProgramPath()
        {
            // CodeBase is where the assembly was loaded from, also when a test runner shadow-copies it.
            string baseDir = Path.GetDirectoryName(new Uri(typeof(ServiceController).Assembly.CodeBase).LocalPath);
            string settings = Path.Combine(baseDir, "services.conf");
            var programs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(settings))
            {
                foreach (string line in File.ReadAllLines(settings))
                {
                    int eq = line.IndexOf('=');
                    if (line.TrimStart().StartsWith("#") || eq <= 0)
                    {
                        continue;
                    }
                    programs[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            string program;
            if (!programs.TryGetValue(serviceName, out program))
            {
                throw new InvalidOperationException("Service " + serviceName + " was not found on computer '.'.");
            }
            for (string dir = baseDir; dir != null; dir = Path.GetDirectoryName(dir))
            {
                string candidate = Path.Combine(dir, program);
                if (File.Exists(candidate))
                {
                    return Path.GetFullPath(candidate);
                }
            }
            throw new InvalidOperationException("Cannot open " + serviceName + " service on computer '.'.");
        }
    }
}
