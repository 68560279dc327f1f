/*
 * Lists active students in a tickable grid, filtered by section, course and division. The ticked
 * students are then either written as users to a chosen biometric machine or passed to a print
 * form. The machine list holds rows whose MemberType is 'Y', plus shared 'B' rows when the
 * BOTH_STUDENTS_AND_STAFFS_USE_SAME_MACHINE parameter is "TRUE". The enroll number sent is the
 * AdmissionNo unchanged. export reads the machine's IP and port itself just before it connects.
 * Each handler catches exceptions, puts the cursor back where it set the wait cursor, and shows
 * the exception text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    public partial class frmImportStudent : Form
    {
        /// <summary>
        /// Caption of every message box this form shows.
        /// </summary>
        private string cnstFormCaption = "Export Student";
        /// <summary>
        /// Set only by initForm; refreshFrom reads it to choose which machine rows the combo
        /// offers.
        /// </summary>
        private bool isDeviceBothTypeAccepted = false;
        /// <summary>
        /// machineIP and machinePort are filled by getMachineDetals and keep their last values when
        /// the lookup finds no row; export uses them to connect and in its error text.
        /// </summary>
        private string machineIP = "";
        private string machinePort = "";

        public frmImportStudent()
        {
            InitializeComponent();
        }

        private void initForm()
        {
            ClsGeneral.showTitleIcon(this);
            // Only the exact string "TRUE" turns on shared machines; any other value leaves the
            // flag false.
            if (ClsProject.getParams("BOTH_STUDENTS_AND_STAFFS_USE_SAME_MACHINE", ClsConnection.conReg) == "TRUE")
            {
                isDeviceBothTypeAccepted = true;
            }
            // Runs after the flag is set, because refreshFrom builds the machine filter from it.
            refreshFrom();
        }

        private void refreshFrom()
        {
            // Students go to student machines, and to shared ones when both kinds use the same
            // machines.
            string strAcceptedLogType = isDeviceBothTypeAccepted ? " WHERE (MemberType = 'Y' OR  MemberType = 'B') " : " WHERE MemberType = 'Y'";
            // The WHERE clause is appended to the table name, so the helper receives the filter as
            // part of its table argument.
            ClsProject.ucboFillBySort("MachineId", "MachineNo", "BioAttendanceMachineConfig" + strAcceptedLogType, cboMachine, ClsConnection.conSchool, false, false, 2, "MachineNo");
            ClsProject.ucboFillBySort("SectionID", "ShortName", "Sections", cboSection, ClsConnection.conSchool, true, true, 2, "SlOrder");
            ClsProject.ucboFillBySort("CourseID", "Description", "Courses", cboCourse, ClsConnection.conSchool, true, true, 2, "CourseOrder");
            ClsProject.ucboFillBySort("DivisionID", "Description", "Divisions", cboDivision, ClsConnection.conSchool, true, true, 2, "SlOrder");
            // Unticking comes before fillGrid because fillGrid copies this box's state into each
            // new row; if the box was ticked, its handler also unticks the old rows before they
            // are cleared.
            chkSelectAll.Checked = false;
            fillGrid();
        }

        /// <summary>
        /// Lists the active students of the chosen section, course and division; "All" leaves that
        /// filter out.
        /// </summary>
        private void fillGrid()
        {
            // Clearing first stops rows from an earlier Show from piling up.
            dgvStudents.Rows.Clear();
            // Only rows with TerminationStatus 0 are listed. A parameter of 0 makes its OR branch
            // true, so that filter matches every row. Section is matched through the course's
            // SectionID, since students are joined only to Courses and Divisions. Rows come by
            // course order, then division order, then class number and name.
            SqlCommand cmd = new SqlCommand("SELECT Students.AdmissionNo, Students.AdmissionNoActual, Students.Name, Courses.Description AS Course, Divisions.Description AS Division" +
                " FROM Students INNER JOIN Courses ON Students.CourseID = Courses.CourseID INNER JOIN Divisions ON Students.DivisionID = Divisions.DivisionID" +
                " WHERE Students.TerminationStatus = 0 AND (@SectionID = 0 OR Courses.SectionID = @SectionID) AND (@CourseID = 0 OR Students.CourseID = @CourseID)" +
                " AND (@DivisionID = 0 OR Students.DivisionID = @DivisionID) ORDER BY Courses.CourseOrder, Divisions.SlOrder, Students.ClassNo, Students.Name", ClsConnection.conSchool);
            cmd.Parameters.AddWithValue("@SectionID", ClsReport.filterId(cboSection));
            cmd.Parameters.AddWithValue("@CourseID", ClsReport.filterId(cboCourse));
            cmd.Parameters.AddWithValue("@DivisionID", ClsReport.filterId(cboDivision));
            DataTable dt = new DataTable();
            new SqlDataAdapter(cmd).Fill(dt);
            foreach (DataRow row in dt.Rows)
            {
                // New rows take the current Select All state.
                dgvStudents.Rows.Add(chkSelectAll.Checked, row["AdmissionNo"], row["AdmissionNoActual"], row["Name"], row["Course"], row["Division"]);
            }
        }

        /// <summary>
        /// Looks up the selected machine. A null selection is sent as DBNull, which matches no
        /// MachineId under the usual null comparison, so the fields are left as they were.
        /// </summary>
        private void getMachineDetals()
        {
            SqlCommand cmdMachine = new SqlCommand(" SELECT MachineIP, MachinePort from BioAttendanceMachineConfig Where MachineId = @MachineId", ClsConnection.conSchool);
            cmdMachine.Parameters.AddWithValue("@MachineId", cboMachine.SelectedValue ?? DBNull.Value);
            DataTable dt = new DataTable();
            new SqlDataAdapter(cmdMachine).Fill(dt);
            if (dt.Rows.Count > 0)
            {
                machineIP = dt.Rows[0]["MachineIP"].ToString();
                machinePort = dt.Rows[0]["MachinePort"].ToString();
            }
        }

        /// <summary>The ticked rows, with the columns of the print-out.</summary>
        private DataTable getSelected()
        {
            // Commits a pending cell edit, so a tick clicked just before the button press is
            // counted.
            dgvStudents.EndEdit();
            DataTable dt = new DataTable();
            // The int column makes Rows.Add convert each AdmissionNo; a grid value that cannot
            // convert throws, and the calling click handler reports the error.
            dt.Columns.Add("AdmissionNo", typeof(int));
            dt.Columns.Add("AdmissionNoActual");
            dt.Columns.Add("Name");
            dt.Columns.Add("Course");
            dt.Columns.Add("Division");
            foreach (DataGridViewRow row in dgvStudents.Rows)
            {
                if (Convert.ToBoolean(row.Cells["dgv_Select"].Value))
                {
                    // AdmissionNoActual is carried for the print-out; export sends only
                    // AdmissionNo and Name.
                    dt.Rows.Add(row.Cells["dgv_AdmissionNo"].Value, row.Cells["dgv_AdmissionNoActual"].Value, row.Cells["dgv_Name"].Value, row.Cells["dgv_Course"].Value, row.Cells["dgv_Division"].Value);
                }
            }
            return dt;
        }

        /// <summary>
        /// Checks the machine first, so with neither a machine nor any ticks only the machine
        /// warning appears; each failure focuses the control to correct.
        /// </summary>
        private bool IsExportable(DataTable dtSelected)
        {
            if (cboMachine.SelectedValue == null)
            {
                MessageBox.Show("Select Machine", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboMachine.Focus();
                return false;
            }
            if (dtSelected.Rows.Count == 0)
            {
                MessageBox.Show("Select any Student", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                dgvStudents.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends each ticked student to the machine as a user: enroll number AdmissionNo, the
        /// student's name, no password, normal privilege, enabled.
        /// </summary>
        private void export(DataTable dtSelected)
        {
            // Read here, after IsExportable has made sure a machine is selected, so the connection
            // uses the current choice.
            getMachineDetals();
            // The selected MachineId is passed both here and to each user write.
            if (!ClsConnection.isBioMatrixConneted(machineIP, machinePort, Convert.ToInt32(cboMachine.SelectedValue)))
            {
                throw new Exception("The device at " + machineIP + ":" + machinePort + " did not respond!!");
            }
            // Rows are sent one at a time and the first refusal stops the loop, so students
            // written before it stay on the machine; the finally disconnects in either case.
            try
            {
                foreach (DataRow row in dtSelected.Rows)
                {
                    if (!ClsConnection.objZkeeper.SSR_SetUserInfo(Convert.ToInt32(cboMachine.SelectedValue), row["AdmissionNo"].ToString(), row["Name"].ToString(), "", 0, true))
                    {
                        throw new Exception("The device at " + machineIP + ":" + machinePort + " did not respond!!");
                    }
                }
            }
            finally
            {
                ClsConnection.objZkeeper.Disconnect();
            }
        }

        private void frmImportStudent_Load(object sender, EventArgs e)
        {
            try
            {
                // The catch repeats the cursor reset because a throw skips the one in the try.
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
                fillGrid();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvStudents.Rows)
            {
                // Overwrites every row's tick, including ticks made by hand.
                row.Cells["dgv_Select"].Value = chkSelectAll.Checked;
            }
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            try
            {
                // The rows are built before validation because IsExportable counts them.
                DataTable dtSelected = getSelected();
                if (IsExportable(dtSelected))
                {
                    Cursor = Cursors.WaitCursor;
                    export(dtSelected);
                    Cursor = Cursors.Default;
                    // Reached only when export returned without throwing, that is, after every row
                    // was accepted.
                    MessageBox.Show("Students Exported", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Print_Click(object sender, EventArgs e)
        {
            try
            {
                // Printing does not require a machine; the rows carry the same enroll numbers that
                // export would send.
                DataTable dtSelected = getSelected();
                if (dtSelected.Rows.Count == 0)
                {
                    MessageBox.Show("Select any Student", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                frmImportStudentPrint frmPrint = new frmImportStudentPrint();
                frmPrint.dtPrint = dtSelected;
                // The combo texts are passed as they read now, which can differ from the filters
                // the grid was last filled with if they were changed after Show.
                frmPrint.section = cboSection.Text;
                frmPrint.course = cboCourse.Text;
                frmPrint.division = cboDivision.Text;
                frmPrint.MdiParent = MdiParent;
                frmPrint.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Rebuilds the combos and the grid, leaving every row unticked.
                refreshFrom();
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
