/*
 * Drives the Export Student and Export Staff screens through the logged-in main window against
 * simulated devices, and checks the message texts, the users file each device receives and the
 * rows behind the print report. Each test runs its whole flow in one Run body on the shared UI
 * thread, so the forms it opens are disposed when it ends. Device starts a device on its own port
 * and returns the path where its exported users land. Rows reads the report's data table and also
 * checks it against the RDLC definition.
 */
extern alias Biometric;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Biometric::Biometric.Class;
using static Biometric::Biometric.Class.ClsConnection;
using Biometric::Biometric.Forms;
using Microsoft.Reporting.WinForms;
using Xunit;
using static Biometric.Tests.BiometricUi;
using static Biometric.Tests.ServiceRun;

namespace Biometric.Tests
{
    /// <summary>Export Student and Export Staff: the chosen people go to the device's users, and the print lists them.</summary>
    [Collection("Services")]
    public class ExportFormsTests
    {
        [Fact]
        public void ExportStudentSendsTheTickedStudentsOfTheDivisionAndPrintsThem()
        {
            Run(() =>
            {
                var mdi = Admin();
                // Each test uses its own port, so the users files never mix between tests.
                string users = Device(4370);
                var form = Open<frmImportStudent>(mdi, "mnuExportStudent");
                // Click returns every message box text seen during the click; exporting with no
                // machine chosen gives only "Select Machine".
                Assert.Equal(new[] { "Select Machine" }, Click(form, "btn_Export"));
                // The selection runs inside Step, so its change handlers run on the UI thread
                // while message boxes are answered.
                Step(() => Get<ComboBox>(form, "cboMachine").SelectedValue = 1);
                Assert.Equal(new[] { "Select any Student" }, Click(form, "btn_Export"));
                Step(() => Get<ComboBox>(form, "cboDivision").SelectedValue = 1);
                Click(form, "btn_Show");
                // This is set outside Step because ticking the box is not expected to raise a
                // message box.
                Get<CheckBox>(form, "chkSelectAll").Checked = true;
                Assert.Equal(new[] { "Students Exported" }, Click(form, "btn_Export"));
                // Each line of the users file is tab-separated, and the ID comes first.
                Assert.Equal(new[] { "101\tAarav Menon\t\t0\t1", "102\tDiya Pillai\t\t0\t1" }, File.ReadAllLines(users));

                Click(form, "btn_Print");
                // The print screen is not an MDI child, so it is found among the open forms rather
                // than under mdi.
                var print = Application.OpenForms.OfType<frmImportStudentPrint>().Single();
                Assert.Equal("1 A", print.division);
                Assert.Equal(new[] { "101 GM101 Aarav Menon", "102 GM102 Diya Pillai" }, Rows(Get<ReportViewer>(print, "rvImportStudents"), "AdmissionNo", "AdmissionNoActual", "Name"));
            });
        }

        [Fact]
        public void ExportStaffTellsOfADeviceThatDoesNotAnswerAndSendsTheGroupToOneThatDoes()
        {
            Run(() =>
            {
                var mdi = Admin();
                string users = Device(4371);
                var form = Open<frmImportStaffs>(mdi, "mnuExportStaff");
                Step(() => Get<ComboBox>(form, "cboStaffGroup").SelectedValue = 1);
                Click(form, "btn_Show");
                Get<CheckBox>(form, "chkSelectAll").Checked = true;
                // Machine 6 is configured for port 4375, where no device was started, so the
                // export reports that address.
                Step(() => Get<ComboBox>(form, "cboMachine").SelectedValue = 6);
                Assert.Equal(new[] { "The device at 127.0.0.1:4375 did not respond!!" }, Click(form, "btn_Export"));
                Step(() => Get<ComboBox>(form, "cboMachine").SelectedValue = 2);
                Assert.Equal(new[] { "Staffs Exported" }, Click(form, "btn_Export"));
                // Only the first tab field, the ID, is compared for each exported staff member.
                Assert.Equal(new[] { "1", "2", "3" }, File.ReadAllLines(users).Select(l => l.Split('\t')[0]));

                Click(form, "btn_Print");
                var print = Application.OpenForms.OfType<frmImportStaffPrint>().Single();
                Assert.Equal(new[] { "1 Anita George Teaching", "2 Biju Varghese Teaching", "3 Lakshmi Rao Teaching" },
                    Rows(Get<ReportViewer>(print, "rvImportStudents"), "StaffID", "Name", "AttendanceGroup"));
            });
        }

        [Fact]
        public void AMachineSharedWithStudentsKnowsStaff50000AboveTheirId()
        {
            Run(() =>
            {
                var mdi = Admin();
                string users = Device(4376);
                // The shared-machine setting and machine 7 (member type 'B', port 4376) are added
                // only for this test and are undone in the finally block.
                Exec(conReg, "UPDATE Params SET SValue = 'TRUE' WHERE SKey = 'BOTH_STUDENTS_AND_STAFFS_USE_SAME_MACHINE'");
                Exec(conSchool, "INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MemberType) VALUES (7, 7, '127.0.0.1', 4376, 'Y', 'B')");
                try
                {
                    var form = Open<frmImportStaffs>(mdi, "mnuExportStaff");
                    Step(() => Get<ComboBox>(form, "cboMachine").SelectedValue = 7);
                    // Only the fourth grid row is ticked, so exactly one staff member is sent.
                    Get<DataGridView>(form, "dgvStaffs").Rows[3].Cells["dgv_Select"].Value = true;
                    Assert.Equal(new[] { "Staffs Exported" }, Click(form, "btn_Export"));
                    // This staff member is exported as 50004, which is 50000 above an ID of 4.
                    Assert.Equal(new[] { "50004\tSuresh Kumar\t\t0\t1" }, File.ReadAllLines(users));
                }
                finally
                {
                    Exec(conSchool, "DELETE FROM BioAttendanceMachineConfig WHERE MachineId = 7");
                    Exec(conReg, "UPDATE Params SET SValue = 'FALSE' WHERE SKey = 'BOTH_STUDENTS_AND_STAFFS_USE_SAME_MACHINE'");
                }
            });
        }

        /// <summary>One answering device (127.0.0.1, port); returns its users file.</summary>
        private static string Device(int port)
        {
            // Devices gets one "ip_port" entry with no users, and its result is combined with that
            // folder and users.txt.
            return Path.Combine(Devices(new Dictionary<string, string[]> { { "127.0.0.1_" + port, new string[0] } }), "127.0.0.1_" + port, "users.txt");
        }

        /// <summary>
        /// The rows the form handed to its report, the given columns joined by spaces, after checking that
        /// the data source is the RDLC's data set and holds every field the RDLC reads.
        /// </summary>
        internal static string[] Rows(ReportViewer viewer, params string[] columns)
        {
            // Single throws unless the viewer has exactly one data source.
            ReportDataSource source = viewer.LocalReport.DataSources.Single();
            var table = (DataTable)source.Value;
            // ReportPath may contain backslashes, so only the file name is kept, and the RDLC is
            // loaded from the Rdlc folder next to the test binaries.
            var rdlc = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rdlc", viewer.LocalReport.ReportPath.Split('\\').Last()));
            XElement dataSet = rdlc.Descendants().Single(e => e.Name.LocalName == "DataSet");
            Assert.Equal((string)dataSet.Attribute("Name"), source.Name);
            // Every DataField the RDLC reads must be a column of the table; otherwise the report
            // would show blanks.
            Assert.All(dataSet.Descendants().Where(e => e.Name.LocalName == "DataField"), field => Assert.Contains(field.Value, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            // Each row becomes its chosen column values joined by single spaces, for example "101
            // GM101 Aarav Menon".
            return table.Rows.Cast<DataRow>().Select(r => string.Join(" ", columns.Select(c => r[c]))).ToArray();
        }
    }
}
