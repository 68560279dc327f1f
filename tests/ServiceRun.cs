using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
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

        /// <summary>The services' log folder; the program's Patch and the sample rows of its tables (stubs/SampleData/patch.sh), once.</summary>
        internal static void Ready()
        {
            Directory.CreateDirectory(LogFolder);
            if (patched)
                return;
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Biometric.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            var run = Process.Start(new ProcessStartInfo("bash", "-c \". stubs/SampleData/patch.sh\"") { WorkingDirectory = root, UseShellExecute = false });
            run.WaitForExit();
            patched = true;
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

        /// <summary>A fresh device root holding a folder (and punch log) for each machine given; the others do not answer.</summary>
        internal static void Devices(IEnumerable<KeyValuePair<DataRow, string[]>> devices)
        {
            string root = Path.Combine(Path.GetTempPath(), "bio-devices-" + Guid.NewGuid().ToString("N"));
            foreach (var device in devices)
            {
                string folder = Path.Combine(root, device.Key["MachineIP"].ToString().Trim() + "_" + device.Key["MachinePort"]);
                Directory.CreateDirectory(folder);
                File.WriteAllLines(Path.Combine(folder, "attlog.txt"), device.Value);
            }
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("BIO_DEVICE_ROOT", root);
        }

        internal static string Punch(object enroll, DateTime time)
        {
            return enroll + "\t" + time.ToString("yyyy-MM-dd HH:mm:ss") + "\t1\t0";
        }

        /// <summary>Session texts as the session forms save them (ToShortTimeString), minutes from now. The services read them
        /// as times of today, so the tests keep them within minutes of now: only a run that close to midnight sees them cross it.</summary>
        internal static object[] Times(DateTime now, params int[] minutes)
        {
            return minutes.Select(m => (object)now.AddMinutes(m).ToShortTimeString()).ToArray();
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

        /// <summary>Stops a System.Threading.Timer field that a pass armed, so no timed run outlives the test.</summary>
        internal static void StopTimer(object service, string field)
        {
            var timer = (Timer)service.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            if (timer != null)
                timer.Dispose();
        }
    }
}
