extern alias Biometric;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Biometric::Biometric.Class;
using Biometric::Biometric.Forms;

namespace Biometric.Tests
{
    /// <summary>
    /// What the WinForms tests share: one UI thread for every form, a watcher that answers the message
    /// boxes (and drives a modal form) while a step runs, the program's own start, and SQL.
    /// </summary>
    internal static class BiometricUi
    {
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        static BiometricUi()
        {
            var thread = new Thread(() => { foreach (Action action in queue.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs the body on the UI thread; the forms it leaves open are closed afterwards. The other
        /// helpers run inside such a body.
        /// </summary>
        internal static void Run(Action body)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                finally
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.MdiParent == null).ToArray())
                        f.Dispose();
                    done.Set();
                }
            });
            if (!done.Wait(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("The UI step did not finish.");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Runs a step on the UI thread while a watcher answers each message box with the answer given
        /// and hands any other modal form to the modal action once; returns the message texts seen.
        /// </summary>
        internal static List<string> Step(Action step, DialogResult answer = DialogResult.OK, Action<Form> modal = null)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            bool stop = false;
            var watcher = new Thread(() =>
            {
                while (!Volatile.Read(ref stop))
                {
                    Form[] forms;
                    try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                    catch (InvalidOperationException) { continue; }
                    foreach (Form f in forms)
                    {
                        if (handled.Contains(f) || !f.Visible || !f.IsHandleCreated)
                            continue;
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            handled.Add(f);
                            lock (seen)
                                seen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                            f.BeginInvoke((Action)(() => f.DialogResult = answer));
                        }
                        else if (modal != null && f.Modal)
                        {
                            handled.Add(f);
                            f.BeginInvoke((Action)(() => modal(f)));
                        }
                    }
                    Thread.Sleep(50);
                }
            });
            watcher.IsBackground = true;
            watcher.Start();
            try
            {
                step();
                Application.DoEvents();
            }
            finally
            {
                Volatile.Write(ref stop, true);
                watcher.Join();
            }
            return seen;
        }

        /// <summary>Shows a form (its Load runs) and returns it.</summary>
        internal static T Show<T>(T form) where T : Form
        {
            Step(() => form.Show());
            return form;
        }

        internal static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        internal static List<string> Click(object form, string button, DialogResult answer = DialogResult.OK, Action<Form> modal = null)
        {
            return Step(() => Get<Button>(form, button).PerformClick(), answer, modal);
        }

        /// <summary>The program's start (Program.Start) with the login dialog filled in and sent.</summary>
        internal static void Login(string user, string password)
        {
            bool started = false;
            Step(() => started = (bool)typeof(frmLogin).Assembly.GetType("Biometric.Program")
                .GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null), DialogResult.OK, f =>
            {
                var login = (frmLogin)f;
                login.txtUserName.Text = user;
                login.txtPassword.Text = password;
                login.btnLogin.PerformClick();
                if (login.Visible)
                    login.btnCancel.PerformClick();
            });
            if (!started)
                throw new InvalidOperationException("The login did not go through.");
        }

        /// <summary>
        /// Logs in as the sample administrator; on the first call the program's Patch makes the Bio*
        /// tables and the sample devices, sessions and SMS rows are loaded.
        /// </summary>
        internal static void Admin()
        {
            Login("admin", "admin");
            if (ServiceRun.Scalar(ClsConnection.conSchool, "SELECT OBJECT_ID('[dbo].[BioAttendanceMachineConfig]')") == DBNull.Value)
            {
                Click(Show(new frmPatch()), "btnPatch");
                Script(ClsConnection.conSchool, "SCHOOL2627-bio.sql");
                Script(ClsConnection.conReg, "REGISTER-bio.sql");
            }
        }

        private static void Script(SqlConnection con, string name)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "SampleData", name)))
                dir = Path.GetDirectoryName(dir);
            foreach (string batch in Regex.Split(File.ReadAllText(Path.Combine(dir, "stubs", "SampleData", name)), @"^GO\s*$", RegexOptions.Multiline))
                if (batch.Trim() != "" && !batch.Split('\n').All(l => l.Trim() == "" || l.TrimStart().StartsWith("--")))
                    new SqlCommand(batch, con).ExecuteNonQuery();
        }
    }
}
