using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

namespace Biometric.Tests
{
    /// <summary>What the service tests share: a pass started as mono-service starts it, device folders, SQL.</summary>
    internal static class ServiceRun
    {
        // The services' log folder C:\LORRATRA\BioMetric as MONO_IOMAP=all maps it: below the working folder.
        internal const string LogFolder = "C:/LORRATRA/BioMetric";

        private static bool patched;

        /// <summary>The log folder; once, the Patch and sample rows (patch.sh), and today a working day: a school opens on a weekend by a calendar row.</summary>
        internal static void Ready(SqlConnection reg, SqlConnection school)
        {
            UseSmsGateway();
            Directory.CreateDirectory(LogFolder);
            if (patched)
                return;
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Biometric.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            var run = Process.Start(new ProcessStartInfo("bash", "-c \". stubs/SampleData/patch.sh\"") { WorkingDirectory = root, UseShellExecute = false });
            run.WaitForExit();
            if (DateTime.Today.DayOfWeek == DayOfWeek.Saturday || DateTime.Today.DayOfWeek == DayOfWeek.Sunday)
            {
                Exec(school, "INSERT INTO StudentCalendarDetails (CourseId, Calendardate, Holiday) SELECT DISTINCT CourseID, @p0, 'N' FROM Divisions", DateTime.Today);
                foreach (DataRow staff in Table(reg, "SELECT StaffID FROM StaffRegister").Rows)
                    Exec(school, "INSERT INTO StaffCalendarDetails (StaffId, Calendardate, Holiday) VALUES (@p0, @p1, 'N')", staff[0], DateTime.Today);
            }
            patched = true;
        }

        // ReadService reaches the SMS gateway stand-in as its http_proxy (README's start command).
        private static void UseSmsGateway()
        {
            string proxy = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SMS_GATEWAY_PORT") ?? "3128");
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
        }

        /// <summary>Runs OnStart as mono-service does, and returns what the pass added to its log.</summary>
        internal static string Start(ServiceBase service, string logName)
        {
            string log = Path.Combine(LogFolder, logName);
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            return Added(log, before);
        }

        internal static object Call(object target, string method)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);
        }

        internal static string Added(string file, long before)
        {
            if (!File.Exists(file))
                return "";
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(before, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }

        internal static string Outbox
        {
            get { return Environment.GetEnvironmentVariable("SMS_OUTBOX") ?? Path.GetFullPath("Sms/outbox.txt"); }
        }

        internal static long Size(string file)
        {
            return File.Exists(file) ? new FileInfo(file).Length : 0;
        }

        /// <summary>Auto-connect machines of the given kind, in MachineId order: MachineId, MachineIP, MachinePort, MemberType.</summary>
        internal static DataRow[] Machines(SqlConnection con, string where)
        {
            return Table(con, "SELECT MachineId, MachineIP, MachinePort, MemberType FROM BioAttendanceMachineConfig WHERE AutoConnect = 'Y' AND " + where + " ORDER BY MachineId").Select();
        }

        /// <summary>A fresh device root holding a folder ("IP_port") and punch log for each device given; the others do not answer.</summary>
        internal static string Devices(Dictionary<string, string[]> logs)
        {
            string root = Path.Combine(Path.GetTempPath(), "bio-devices-" + Guid.NewGuid().ToString("N"));
            foreach (var log in logs)
            {
                Directory.CreateDirectory(Path.Combine(root, log.Key));
                File.WriteAllLines(Path.Combine(root, log.Key, "attlog.txt"), log.Value);
            }
            Environment.SetEnvironmentVariable("BIO_DEVICE_ROOT", root);
            return root;
        }

        internal static string Folder(DataRow machine)
        {
            return machine["MachineIP"].ToString().Trim() + "_" + machine["MachinePort"];
        }

        internal static string Punch(object enroll, DateTime time)
        {
            return enroll + "\t" + time.ToString("yyyy-MM-dd HH:mm:ss") + "\t1\t0";
        }

        /// <summary>Session texts as the session forms save them, minutes from now (read as times of today: a run near midnight fails).</summary>
        internal static object[] Times(DateTime now, params int[] minutes)
        {
            return minutes.Select(m => (object)now.AddMinutes(m).ToShortTimeString()).ToArray();
        }

        /// <summary>Every row's session times: forenoon start, start limit, end, end limit, then the afternoon's; a ninth value is the MinGap.</summary>
        internal static void Sessions(SqlConnection school, string table, params object[] times)
        {
            Exec(school, "UPDATE " + table + " SET FNStartTime = @p0, FNStartLimit = @p1, FNEndTime = @p2, FNEndLimit = @p3, ANStartTime = @p4, " +
                "ANStartLimit = @p5, ANEndTime = @p6, ANEndLimit = @p7" + (times.Length > 8 ? ", MinGap = @p8" : ""), times);
        }

        /// <summary>Deletes the day's "Student" or "Staff" attendance.</summary>
        internal static void Clear(SqlConnection school, string kind, DateTime day)
        {
            Exec(school, "DELETE FROM " + kind + "AttendanceDetails FROM " + kind + "AttendanceDetails INNER JOIN " + kind + "AttendanceMaster ON " +
                kind + "AttendanceDetails.AttendanceId = " + kind + "AttendanceMaster.AttendanceId WHERE AttDate = @p0", day);
            Exec(school, "DELETE FROM " + kind + "AttendanceMaster WHERE AttDate = @p0", day);
        }

        /// <summary>ForNoon + AfterNoon of the day's "Student" or "Staff" attendance, by member.</summary>
        internal static Dictionary<int, string> Marks(SqlConnection school, string kind, DateTime day)
        {
            return Table(school, "SELECT " + (kind == "Staff" ? "StaffID" : "AdmissionNo") + ", ForNoon, AfterNoon FROM " + kind + "AttendanceDetails INNER JOIN " + kind + "AttendanceMaster ON " +
                kind + "AttendanceDetails.AttendanceId = " + kind + "AttendanceMaster.AttendanceId WHERE AttDate = @p0", day).Select()
                .ToDictionary(r => Convert.ToInt32(r[0]), r => r[1].ToString().Trim() + r[2].ToString().Trim());
        }

        internal static int Exec(SqlConnection con, string sql, params object[] values)
        {
            return Command(con, sql, values).ExecuteNonQuery();
        }

        internal static object Scalar(SqlConnection con, string sql, params object[] values)
        {
            return Command(con, sql, values).ExecuteScalar();
        }

        internal static DataTable Table(SqlConnection con, string sql, params object[] values)
        {
            var table = new DataTable();
            new SqlDataAdapter(Command(con, sql, values)).Fill(table);
            return table;
        }

        private static SqlCommand Command(SqlConnection con, string sql, object[] values)
        {
            var cmd = new SqlCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }

        /// <summary>Whether the process in the service's lock file (ServiceController's Start) runs.</summary>
        private static bool Running(string service)
        {
            string file = Path.Combine(Path.GetTempPath(), service + ".lock");
            string stat = File.Exists(file) ? "/proc/" + File.ReadAllText(file).Trim() + "/stat" : "";
            return File.Exists(stat) && !File.ReadAllText(stat).Contains(") Z ");
        }

        /// <summary>Waits up to 30 seconds for every service to run (or to end); false if one does not.</summary>
        internal static bool Wait(bool running, params string[] services)
        {
            for (int i = 0; i < 300 && services.Any(s => Running(s) != running); i++)
                Thread.Sleep(100);
            return services.All(s => Running(s) == running);
        }

        /// <summary>Ends the services still running.</summary>
        internal static void Kill(params string[] services)
        {
            foreach (string service in services.Where(Running))
                Process.GetProcessById(int.Parse(File.ReadAllText(Path.Combine(Path.GetTempPath(), service + ".lock")).Trim())).Kill();
        }

        /// <summary>Stops a timer that a pass armed.</summary>
        internal static void StopTimer(object service, string field)
        {
            var timer = (Timer)service.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            if (timer != null)
                timer.Dispose();
        }
    }
}
