/*
 * Shows a day's SMS log report. On load it takes the date from ClsGeneral.gTranDate, offers the
 * statuses IN, OUT and Absent, and fills the machine, section, course and division combos with an
 * "All" row. Show runs SP_Bio_rptSMSLog with these choices, turning each combo into an id or 0
 * through ClsReport.filterId. The resulting table goes to rdlcSMSLog.rdlc through
 * ClsReport.showReport, along with a criteria line built from the visible texts. Load and Show
 * both catch any exception and show its message in a box titled with the form caption.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms.SMS.Reports
{
    public partial class rptSMSLog : Form
    {
        /// <summary>
        /// Serves as the report title passed to the RDLC and as the caption of error boxes.
        /// </summary>
        private string cnstFormCaption = "SMS Log";

        public rptSMSLog()
        {
            InitializeComponent();
        }

        private void initForm()
        {
            ClsGeneral.showTitleIcon(this);
            // A gTranDate value that cannot be converted throws here, and the load handler shows
            // that message instead.
            dtpDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);
            // The chosen text is sent unchanged as @status and also appears in the criteria line.
            cboStatus.Items.AddRange(new object[] { "IN", "OUT", "Absent" });
            // Index 0 makes IN the default, so @status is never empty.
            cboStatus.SelectedIndex = 0;
            // Machine numbers are listed as text, so they unite with the "All" row's description.
            ClsProject.ucboFillBySort("MachineId", "CONVERT(VARCHAR(10), MachineNo)", "BioAttendanceMachineConfig WHERE MemberType <> 'E'", cboMachine, ClsConnection.conSchool, true, true, 2, "MachineNo");
            ClsProject.ucboFillBySort("SectionID", "ShortName", "Sections", cboSection, ClsConnection.conSchool, true, true, 2, "SlOrder");
            ClsProject.ucboFillBySort("CourseID", "Description", "Courses", cboCourse, ClsConnection.conSchool, true, true, 2, "CourseOrder");
            ClsProject.ucboFillBySort("DivisionID", "Description", "Divisions", cboDivision, ClsConnection.conSchool, true, true, 2, "SlOrder");
        }

        /// <summary>
        /// The check-ins (IN), check-outs (OUT) or absentees (Absent) of the day and whether their
        /// SMS went out.
        /// </summary>
        private void showReport()
        {
            SqlCommand cmd = new SqlCommand("SP_Bio_rptSMSLog", ClsConnection.conSchool);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@status", cboStatus.Text);
            // .Date drops the time part, so a picked value of 14:30 on a day is sent as 00:00 of
            // that day.
            cmd.Parameters.AddWithValue("@date", dtpDate.Value.Date);
            // The "All" row or no selection becomes 0, the procedure's "no filter".
            cmd.Parameters.AddWithValue("@machineId", ClsReport.filterId(cboMachine));
            cmd.Parameters.AddWithValue("@sectionId", ClsReport.filterId(cboSection));
            cmd.Parameters.AddWithValue("@courseId", ClsReport.filterId(cboCourse));
            cmd.Parameters.AddWithValue("@divisionId", ClsReport.filterId(cboDivision));
            DataTable dtReport = new DataTable();
            // Fill opens conSchool itself when it is closed and closes it again afterwards.
            new SqlDataAdapter(cmd).Fill(dtReport);
            // The absentee list has no punch time or machine; the report keeps those columns empty.
            if (!dtReport.Columns.Contains("PunchTime"))
            {
                // Columns added this way are string typed and hold DBNull in every existing row.
                dtReport.Columns.Add("PunchTime");
            }
            if (!dtReport.Columns.Contains("MachineNo"))
            {
                dtReport.Columns.Add("MachineNo");
            }
            // The criteria line uses combo texts rather than ids, so the printed filters read as
            // the user chose them.
            ClsReport.showReport(rvReport, "rdlcSMSLog.rdlc", "dsSMSLog", dtReport, cnstFormCaption,
                "Date: " + dtpDate.Value.ToString("dd/MMM/yyyy") + "   Status: " + cboStatus.Text + "   Machine: " + cboMachine.Text +
                "   Section: " + cboSection.Text + "   Course: " + cboCourse.Text + "   Division: " + cboDivision.Text);
        }

        private void rptSMSLog_Load(object sender, EventArgs e)
        {
            try
            {
                // The cursor is reset on both the success and the error path, so a failure in
                // initForm does not leave the wait cursor showing.
                Cursor = Cursors.WaitCursor;
                initForm();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Show_Click(object sender, EventArgs e)
        {
            try
            {
                // The same reset on both paths covers a failing query or report load.
                Cursor = Cursors.WaitCursor;
                showReport();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
