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
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Biometric::Biometric.Class;
using static Biometric::Biometric.Class.ClsConnection;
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

        // No window manager gives the main window the focus that makes it Form.ActiveForm (the menus' MdiParent): Open does.
        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11")] private static extern int XSync(IntPtr display, bool discard);
        private static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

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

        /// <summary>Program.Start with its login dialog handed to the action; whether it went through, and the messages.</summary>
        internal static Tuple<bool, List<string>> Start(Action<frmLogin> use)
        {
            bool started = false;
            List<string> seen = Step(() => started = (bool)typeof(frmLogin).Assembly.GetType("Biometric.Program")
                .GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null), DialogResult.OK, f =>
            {
                var login = (frmLogin)f;
                use(login);
                if (login.Visible)
                    login.btnCancel.PerformClick();
            });
            return Tuple.Create(started, seen);
        }

        /// <summary>Logs in through the program's start and shows the main window, as Program.Main does.</summary>
        internal static MDIBioMetric Login(string user, string password)
        {
            if (!Start(login =>
            {
                login.txtUserName.Text = user;
                login.txtPassword.Text = password;
                login.btnLogin.PerformClick();
            }).Item1)
                throw new InvalidOperationException("The login did not go through.");
            return Show(new MDIBioMetric());
        }

        /// <summary>Logs in as the administrator; first, System Admin -> Patch and the sample rows of its tables.</summary>
        internal static MDIBioMetric Admin()
        {
            MDIBioMetric mdi = Login("admin", "admin");
            if (ServiceRun.Scalar(conSchool, "SELECT OBJECT_ID('[dbo].[BioAttendanceMachineConfig]')") == DBNull.Value)
            {
                Click(Open<frmPatch>(mdi, "mnuPatch"), "btnPatch");
                Script(conSchool, "SCHOOL2627-bio.sql");
                Script(conReg, "REGISTER-bio.sql");
            }
            return mdi;
        }

        /// <summary>Clicks the main window's menu item and returns the screen it opened as its child.</summary>
        internal static T Open<T>(MDIBioMetric mdi, string menu) where T : Form
        {
            XSetInputFocus(display, mdi.Handle, 2, IntPtr.Zero);
            XSync(display, false);
            Step(() => Get<ToolStripMenuItem>(mdi, menu).PerformClick());
            return mdi.MdiChildren.OfType<T>().Single();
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
