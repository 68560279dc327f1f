/*
 * Shows, in a report viewer, how many forenoons and afternoons each staff member was marked
 * present or absent over a chosen date range, optionally for one attendance group. Loading the
 * form sets both dates to the login date and fills the group list. The Show button runs one
 * grouped SQL query with the dates and group as parameters and loads the rows into a DataTable. It
 * then hands that table to ClsReport.showReport with the RDLC file, its data set name, the caption
 * and a subtitle built from the filters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    public partial class frmStaffPresent_AbsentStatistics : Form
    {
        /// <summary>
        /// Used both as the report title and as the title of every error message box on this form.
        /// </summary>
        private string cnstFormCaption = "Staff Attendance Statistics Report";

        public frmStaffPresent_AbsentStatistics()
        {
            InitializeComponent();
        }

        private void initForm()
        {
            ClsGeneral.showTitleIcon(this);
            // Both dates start at ClsGeneral.gTranDate, which Program.Start takes from the server
            // at login, so the first report covers that one day.
            dtpFromDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);
            dtpToDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);
            ClsProject.ucboFillBySort("StaffAttendanceGroupId", "AttendanceGroup", "StaffAttendanceGroup", cboStaffGroup, ClsConnection.conSchool, true, true, 2, "GroupOrder");
        }

        /// <summary>
        /// For each staff member, the forenoons and afternoons marked present ('P') and absent
        /// ('A') in the staff attendance register between the two dates.
        /// </summary>
        private void showReport()
        {
            // Each SUM counts one mark per attendance day: forenoons P, P, A over three days give
            // FNPresent 2 and FNAbsent 1, and a mark other than P or A counts in neither column.
            // Group order and staff order are in GROUP BY so ORDER BY can use them. A staff member
            // linked to two groups therefore yields one row per group.
            SqlCommand cmd = new SqlCommand("SELECT Staffs.StaffID, Staffs.Name, StaffAttendanceGroup.AttendanceGroup," +
                " SUM(CASE WHEN StaffAttendanceDetails.ForNoon = 'P' THEN 1 ELSE 0 END) AS FNPresent, SUM(CASE WHEN StaffAttendanceDetails.ForNoon = 'A' THEN 1 ELSE 0 END) AS FNAbsent," +
                " SUM(CASE WHEN StaffAttendanceDetails.AfterNoon = 'P' THEN 1 ELSE 0 END) AS ANPresent, SUM(CASE WHEN StaffAttendanceDetails.AfterNoon = 'A' THEN 1 ELSE 0 END) AS ANAbsent" +
                " FROM StaffAttendanceMaster INNER JOIN StaffAttendanceDetails ON StaffAttendanceMaster.AttendanceId = StaffAttendanceDetails.AttendanceId" +
                " INNER JOIN Staffs ON StaffAttendanceDetails.StaffID = Staffs.StaffID INNER JOIN StaffAttendanceGroupDetails ON Staffs.StaffID = StaffAttendanceGroupDetails.StaffID" +
                " INNER JOIN StaffAttendanceGroup ON StaffAttendanceGroupDetails.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId" +
                " WHERE StaffAttendanceMaster.AttDate BETWEEN @FromDate AND @ToDate AND (@GroupID = 0 OR StaffAttendanceGroup.StaffAttendanceGroupId = @GroupID)" +
                " GROUP BY Staffs.StaffID, Staffs.Name, StaffAttendanceGroup.AttendanceGroup, StaffAttendanceGroup.GroupOrder, StaffAttendanceGroupDetails.StaffOrder" +
                " ORDER BY StaffAttendanceGroup.GroupOrder, StaffAttendanceGroupDetails.StaffOrder", ClsConnection.conSchool);
            // Only the date part is sent and BETWEEN includes both ends, so equal From and To
            // dates select that single day.
            cmd.Parameters.AddWithValue("@FromDate", dtpFromDate.Value.Date);
            cmd.Parameters.AddWithValue("@ToDate", dtpToDate.Value.Date);
            // A value of 0 makes the group condition true for every row, so all groups are
            // reported.
            cmd.Parameters.AddWithValue("@GroupID", ClsReport.filterId(cboStaffGroup));
            DataTable dtReport = new DataTable();
            new SqlDataAdapter(cmd).Fill(dtReport);
            // The data set name must match the one the RDLC declares; the subtitle repeats the
            // dates in the pickers' dd/MMM/yyyy format and the shown group text.
            ClsReport.showReport(rvReport, "rdlcStaffPresent_AbsentStatistics.rdlc", "dsStaffPresentAbsentStatistics", dtReport, cnstFormCaption,
                "From: " + dtpFromDate.Value.ToString("dd/MMM/yyyy") + "   To: " + dtpToDate.Value.ToString("dd/MMM/yyyy") + "   Group: " + cboStaffGroup.Text);
        }

        private void frmStaffPresent_AbsentStatistics_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                initForm();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // The cursor is reset here too, so a failed load does not leave the wait cursor
                // showing.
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
                // Any query or report error lands here, and the form stays open for another try.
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
