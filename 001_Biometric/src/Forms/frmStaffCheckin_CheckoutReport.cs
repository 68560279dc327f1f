/*
 * Shows staff check-in and check-out data for a date range in a ReportViewer. On load, both
 * pickers take ClsGeneral.gTranDate, the interval takes the min-gap parameter from conReg, and the
 * section, group and machine lists are filled from conSchool. Show passes every filter to
 * SP_StaffCheckin_CheckoutReport, fills one DataTable and hands it with a filter summary to
 * ClsReport.showReport.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    public partial class frmStaffCheckin_CheckoutReport : Form
    {
        private string cnstFormCaption = "Staff Check in - Check out Report";

        public frmStaffCheckin_CheckoutReport()
        {
            InitializeComponent();
        }

        private void initForm()
        {
            ClsGeneral.showTitleIcon(this);
            dtpFromDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);
            dtpToDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);
            // A check-out counts only when it comes more than this many minutes after the check-in;
            // the staff reads use the same gap between consecutive punches.
            nudInterval.Value = Convert.ToDecimal(ClsProject.getParams("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", ClsConnection.conReg));
            ClsProject.ucboFillBySort("SectionID", "ShortName", "Sections", cboSection, ClsConnection.conSchool, true, true, 2, "SlOrder");
            ClsProject.ucboFillBySort("StaffAttendanceGroupId", "AttendanceGroup", "StaffAttendanceGroup", cboStaffGroup, ClsConnection.conSchool, true, true, 2, "GroupOrder");
            // Only machines whose MemberType is not 'Y' are listed, each shown by its number
            // converted to text.
            ClsProject.ucboFillBySort("MachineId", "CONVERT(VARCHAR(10), MachineNo)", "BioAttendanceMachineConfig WHERE MemberType <> 'Y'", cboMachine, ClsConnection.conSchool, true, true, 2, "MachineNo");
            // These exact strings reach the procedure as @Type through cboType.Text, so rewording
            // an item changes the value sent.
            cboType.Items.AddRange(new object[] { "All", "CheckIn", "Checkout" });
            cboType.SelectedIndex = 0;
        }

        /// <summary>
        /// Each staff member's check-in and check-out on the days between the two dates; the
        /// machine filter applies to the check-in, the check-out or both, as Type says.
        /// </summary>
        private void showReport()
        {
            SqlCommand cmd = new SqlCommand("SP_StaffCheckin_CheckoutReport", ClsConnection.conSchool);
            cmd.CommandType = CommandType.StoredProcedure;
            // @date carries the To date and @fromDate the From date, both with the time cut off;
            // the form does not check their order.
            cmd.Parameters.AddWithValue("@date", dtpToDate.Value.Date);
            cmd.Parameters.AddWithValue("@fromDate", dtpFromDate.Value.Date);
            // Convert.ToInt32 rounds a fractional value to the nearest integer, halves to even:
            // 2.5 becomes 2, 3.5 becomes 4.
            cmd.Parameters.AddWithValue("@interval", Convert.ToInt32(nudInterval.Value));
            cmd.Parameters.AddWithValue("@SectionId", ClsReport.filterId(cboSection));
            cmd.Parameters.AddWithValue("@GroupId", ClsReport.filterId(cboStaffGroup));
            cmd.Parameters.AddWithValue("@machineId", ClsReport.filterId(cboMachine));
            cmd.Parameters.AddWithValue("@Type", cboType.Text);
            DataTable dtReport = new DataTable();
            // Fill opens conSchool itself if it is closed and returns it to that state afterwards.
            new SqlDataAdapter(cmd).Fill(dtReport);
            // The header repeats each filter's displayed text and the dates in the pickers' own
            // dd/MMM/yyyy format.
            ClsReport.showReport(rvReport, "rdlcStaffCheckin_CheckoutReport.rdlc", "dsStaffCheckinCheckout", dtReport, cnstFormCaption,
                "From: " + dtpFromDate.Value.ToString("dd/MMM/yyyy") + "   To: " + dtpToDate.Value.ToString("dd/MMM/yyyy") + "   Section: " + cboSection.Text +
                "   Group: " + cboStaffGroup.Text + "   Machine: " + cboMachine.Text + "   Type: " + cboType.Text);
        }

        private void frmStaffCheckin_CheckoutReport_Load(object sender, EventArgs e)
        {
            try
            {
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
