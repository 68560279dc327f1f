/*
 * Shows each student's check-in and check-out for one day, filtered by section, course and
 * division. Loading the form sets the date to the login date and fills the three filter lists,
 * each sorted by its own order column. Show calls the stored procedure
 * sp_StudentCheckin_CheckoutReport with the date and the three filter ids and fills a DataTable.
 * That table goes to ClsReport.showReport with the RDLC and data set names and a subtitle of the
 * chosen filters. Errors in either step are shown in a message box.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    public partial class frmStudentCheckin_CheckOutReport : Form
    {
        private string cnstFormCaption = "Student Check in - Check out Report";

        public frmStudentCheckin_CheckOutReport()
        {
            InitializeComponent();
        }

        private void initForm()
        {
            ClsGeneral.showTitleIcon(this);
            // Starts at the login date that Program.Start read from the server.
            dtpDate.Value = Convert.ToDateTime(ClsGeneral.gTranDate);
            ClsProject.ucboFillBySort("SectionID", "ShortName", "Sections", cboSection, ClsConnection.conSchool, true, true, 2, "SlOrder");
            ClsProject.ucboFillBySort("CourseID", "Description", "Courses", cboCourse, ClsConnection.conSchool, true, true, 2, "CourseOrder");
            ClsProject.ucboFillBySort("DivisionID", "Description", "Divisions", cboDivision, ClsConnection.conSchool, true, true, 2, "SlOrder");
        }

        /// <summary>Each student's check-in and check-out of the day, with the machines.</summary>
        private void showReport()
        {
            SqlCommand cmd = new SqlCommand("sp_StudentCheckin_CheckoutReport", ClsConnection.conSchool);
            cmd.CommandType = CommandType.StoredProcedure;
            // Only the date part is passed, so any time held by the picker does not reach the
            // procedure.
            cmd.Parameters.AddWithValue("@date", dtpDate.Value.Date);
            // Each id comes from ClsReport.filterId for its own list; how the procedure treats
            // each value is decided there.
            cmd.Parameters.AddWithValue("@SectionId", ClsReport.filterId(cboSection));
            cmd.Parameters.AddWithValue("@CourseId", ClsReport.filterId(cboCourse));
            cmd.Parameters.AddWithValue("@DivisionId", ClsReport.filterId(cboDivision));
            DataTable dtReport = new DataTable();
            new SqlDataAdapter(cmd).Fill(dtReport);
            // The data set name must match the RDLC's data set, and the subtitle echoes the date
            // and the shown text of all three lists.
            ClsReport.showReport(rvReport, "rdlcStudentCheckin_CheckOutReport.rdlc", "dsStudentCheckinCheckout", dtReport, cnstFormCaption,
                "Date: " + dtpDate.Value.ToString("dd/MMM/yyyy") + "   Section: " + cboSection.Text + "   Course: " + cboCourse.Text + "   Division: " + cboDivision.Text);
        }

        private void frmStudentCheckin_CheckOutReport_Load(object sender, EventArgs e)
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
                // Resetting the cursor before the message box keeps the wait cursor from staying
                // after a failure.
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
