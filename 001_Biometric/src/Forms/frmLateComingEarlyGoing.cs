/*
 * Sets up a report form for staff late check-ins and early check-outs. On load it fills the two
 * date pickers and the interval from stored settings, and loads the section, group and staff lists
 * from the school database. Clicking Show turns the chosen filters into parameters for a stored
 * procedure. The resulting table goes to the report viewer with a subtitle made from the displayed
 * filter texts. Any error during load or Show goes to a message box, and the cursor is put back to
 * the default.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    public partial class frmLateComingEarlyGoing : Form
    {
        /// <summary>
        /// Serves as the title of error message boxes and as the report title passed to
        /// ClsReport.showReport.
        /// </summary>
        private string cnstFormCaption = "Staff Late Coming - Early Going Report";

        public frmLateComingEarlyGoing()
        {
            InitializeComponent();
        }

        private void initForm()
        {
            ClsGeneral.showTitleIcon(this);
            // Both pickers start on the same gTranDate, so the default range is one day.
            dtpFromDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);
            dtpToDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);
            // A check-out counts only when it comes more than this many minutes after the check-in;
            // the staff reads use the same gap between consecutive punches.
            nudInterval.Value = Convert.ToDecimal(ClsProject.getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", ClsConnection.conReg));
            // The three filter lists come from conSchool, while the interval setting above is read
            // through conReg.
            ClsProject.ucboFillBySort("SectionID", "ShortName", "Sections", cboSection, ClsConnection.conSchool, true, true, 2, "SlOrder");
            ClsProject.ucboFillBySort("StaffAttendanceGroupId", "AttendanceGroup", "StaffAttendanceGroup", cboStaffGroup, ClsConnection.conSchool, true, true, 2, "GroupOrder");
            ClsProject.ucboFillBySort("StaffID", "Name", "Staffs", cboStaff, ClsConnection.conSchool, true, true, 2, "StaffID");
            // Keep the order of these items: showReport maps the session index through its array
            // and sends the option index unchanged, so reordering changes the codes the procedure
            // receives.
            cboSession.Items.AddRange(new object[] { "Both", "Forenoon", "Afternoon" });
            cboSession.SelectedIndex = 0;
            cboOption.Items.AddRange(new object[] { "All", "Late Coming", "Early Going" });
            cboOption.SelectedIndex = 0;
        }

        /// <summary>
        /// The late check-ins and early check-outs between the two dates, by session. The
        /// procedure takes session 0 for both, 2 for forenoon and 3 for afternoon, and option 0
        /// for all, 1 for late coming and 2 for early going.
        /// </summary>
        private void showReport()
        {
            // Indexed by cboSession.SelectedIndex, so Afternoon at index 2 sends 3.
            int[] sessions = { 0, 2, 3 };
            SqlCommand cmd = new SqlCommand("SP_Bio_rptLateComingEarlyComing", ClsConnection.conSchool);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@SectionId", ClsReport.filterId(cboSection));
            cmd.Parameters.AddWithValue("@GroupId", ClsReport.filterId(cboStaffGroup));
            cmd.Parameters.AddWithValue("@Session", sessions[cboSession.SelectedIndex]);
            cmd.Parameters.AddWithValue("@StaffId", ClsReport.filterId(cboStaff));
            // .Date removes the time part, so both bounds reach the procedure as midnight of the
            // chosen days.
            cmd.Parameters.AddWithValue("@FromDate", dtpFromDate.Value.Date);
            cmd.Parameters.AddWithValue("@ToDate", dtpToDate.Value.Date);
            // The designer limits the picker to whole numbers from 0 to 600, so this conversion
            // gives that same range.
            cmd.Parameters.AddWithValue("@Interval", Convert.ToInt32(nudInterval.Value));
            cmd.Parameters.AddWithValue("@Option", cboOption.SelectedIndex);
            DataTable dtReport = new DataTable();
            // SqlDataAdapter.Fill opens the connection if it is closed and closes it again
            // afterwards.
            new SqlDataAdapter(cmd).Fill(dtReport);
            ClsReport.showReport(rvReport, "rdlcLateComingEarlyGoing.rdlc", "dsLateComingEarlyGoing", dtReport, cnstFormCaption,
                "From: " + dtpFromDate.Value.ToString("dd/MMM/yyyy") + "   To: " + dtpToDate.Value.ToString("dd/MMM/yyyy") + "   Section: " + cboSection.Text +
                "   Group: " + cboStaffGroup.Text + "   Staff: " + cboStaff.Text + "   Session: " + cboSession.Text + "   Option: " + cboOption.Text);
        }

        private void frmLateComingEarlyGoing_Load(object sender, EventArgs e)
        {
            try
            {
                // An exception skips the next reset, so the catch block also restores the default
                // cursor.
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
                Cursor = Cursors.WaitCursor;
                // The report reads the current combo selections each time, so changing a filter
                // needs another click on Show.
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
