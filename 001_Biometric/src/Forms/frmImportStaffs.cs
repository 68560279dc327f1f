/*
 * Lists staff in a tickable grid, filtered by section and attendance group. The ticked staff are
 * then either written as users to a chosen biometric machine or handed to a print form. The
 * machine list holds rows whose MemberType is 'E', plus 'B' rows when the shared-machine parameter
 * is "TRUE". getSelected reads the chosen machine's IP, port and MemberType into fields before it
 * builds the rows, and export connects with those fields, so export relies on getSelected running
 * first. Each handler catches exceptions, puts the cursor back where it set the wait cursor, and
 * shows the exception text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    public partial class frmImportStaffs : Form
    {
        /// <summary>
        /// Caption of every message box this form shows.
        /// </summary>
        private string cnstFormCaption = "Export Staff";
        /// <summary>
        /// Set only by initForm; refreshFrom reads it to choose which machine rows the combo
        /// offers.
        /// </summary>
        private bool isDeviceBothTypeAccepted = false;
        /// <summary>
        /// machineIP, machinePort and memberType are filled by getMachineDetals and keep their last
        /// values when the lookup finds no row; export uses the IP and port both to connect and in
        /// its error text.
        /// </summary>
        private string machineIP = "";
        private string machinePort = "";
        /// <summary>
        /// Cleared by getSelected before each lookup, so a machine that is not found gives plain
        /// StaffIDs rather than an offset left over from an earlier machine.
        /// </summary>
        private string memberType = "";

        public frmImportStaffs()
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
            // Staff go to staff machines, and to shared ones when both kinds use the same machines.
            string strAcceptedLogType = isDeviceBothTypeAccepted ? " WHERE (MemberType = 'E' OR  MemberType = 'B') " : " WHERE MemberType = 'E'";
            // The WHERE clause is appended to the table name, so the helper receives the filter as
            // part of its table argument.
            ClsProject.ucboFillBySort("MachineId", "MachineNo", "BioAttendanceMachineConfig" + strAcceptedLogType, cboMachine, ClsConnection.conSchool, false, false, 2, "MachineNo");
            ClsProject.ucboFillBySort("SectionID", "ShortName", "Sections", cboSection, ClsConnection.conSchool, true, true, 2, "SlOrder");
            ClsProject.ucboFillBySort("StaffAttendanceGroupId", "AttendanceGroup", "StaffAttendanceGroup", cboStaffGroup, ClsConnection.conSchool, true, true, 2, "GroupOrder");
            // Unticking comes before fillGrid because fillGrid copies this box's state into each
            // new row; if the box was ticked, its handler also unticks the old rows before they
            // are cleared.
            chkSelectAll.Checked = false;
            fillGrid();
        }

        /// <summary>
        /// Lists the staff of the chosen section and attendance group; "All" leaves that
        /// filter out.
        /// </summary>
        private void fillGrid()
        {
            // Clearing first stops rows from an earlier Show from piling up.
            dgvStaffs.Rows.Clear();
            // A parameter of 0 makes its OR branch true, so that filter matches every row. The
            // inner joins leave out staff with no group entry and list a staff member once for
            // each group they belong to. Rows come in group order, then in the staff order within
            // each group.
            SqlCommand cmd = new SqlCommand("SELECT Staffs.StaffID, Staffs.Name, Sections.ShortName AS Section, StaffAttendanceGroup.AttendanceGroup" +
                " FROM Staffs INNER JOIN Sections ON Staffs.SectionID = Sections.SectionID INNER JOIN StaffAttendanceGroupDetails ON Staffs.StaffID = StaffAttendanceGroupDetails.StaffID" +
                " INNER JOIN StaffAttendanceGroup ON StaffAttendanceGroupDetails.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId" +
                " WHERE (@SectionID = 0 OR Staffs.SectionID = @SectionID) AND (@GroupID = 0 OR StaffAttendanceGroup.StaffAttendanceGroupId = @GroupID)" +
                " ORDER BY StaffAttendanceGroup.GroupOrder, StaffAttendanceGroupDetails.StaffOrder", ClsConnection.conSchool);
            cmd.Parameters.AddWithValue("@SectionID", ClsReport.filterId(cboSection));
            cmd.Parameters.AddWithValue("@GroupID", ClsReport.filterId(cboStaffGroup));
            DataTable dt = new DataTable();
            new SqlDataAdapter(cmd).Fill(dt);
            foreach (DataRow row in dt.Rows)
            {
                // New rows take the current Select All state.
                dgvStaffs.Rows.Add(chkSelectAll.Checked, row["StaffID"], row["Name"], row["Section"], row["AttendanceGroup"]);
            }
        }

        /// <summary>
        /// Looks up the selected machine. A null selection is sent as DBNull, which matches no
        /// MachineId under the usual null comparison, so the fields are left as they were.
        /// </summary>
        private void getMachineDetals()
        {
            SqlCommand cmdMachine = new SqlCommand(" SELECT MachineIP, MachinePort, MemberType from BioAttendanceMachineConfig Where MachineId = @MachineId", ClsConnection.conSchool);
            cmdMachine.Parameters.AddWithValue("@MachineId", cboMachine.SelectedValue ?? DBNull.Value);
            DataTable dt = new DataTable();
            new SqlDataAdapter(cmdMachine).Fill(dt);
            if (dt.Rows.Count > 0)
            {
                machineIP = dt.Rows[0]["MachineIP"].ToString();
                machinePort = dt.Rows[0]["MachinePort"].ToString();
                memberType = dt.Rows[0]["MemberType"].ToString();
            }
        }

        /// <summary>
        /// The ticked rows, with the columns of the print-out. A shared ('B') machine knows staff
        /// 50000 above their StaffID, as the staff reads undo; without a chosen machine the
        /// enroll number is the StaffID.
        /// </summary>
        private DataTable getSelected()
        {
            // Commits a pending cell edit, so a tick clicked just before the button press is
            // counted.
            dgvStaffs.EndEdit();
            // Reset before the lookup so that a missing machine row cannot leave a 'B' from
            // before.
            memberType = "";
            getMachineDetals();
            DataTable dt = new DataTable();
            dt.Columns.Add("EnrollNo", typeof(int));
            dt.Columns.Add("StaffID", typeof(int));
            dt.Columns.Add("Name");
            dt.Columns.Add("Section");
            dt.Columns.Add("AttendanceGroup");
            foreach (DataGridViewRow row in dgvStaffs.Rows)
            {
                if (Convert.ToBoolean(row.Cells["dgv_Select"].Value))
                {
                    int staffId = Convert.ToInt32(row.Cells["dgv_StaffID"].Value);
                    // Example: StaffID 123 gives enroll number 50123 on a 'B' machine and 123 on
                    // an 'E' machine.
                    dt.Rows.Add(memberType == "B" ? staffId + 50000 : staffId, staffId, row.Cells["dgv_Name"].Value, row.Cells["dgv_Section"].Value, row.Cells["dgv_AttendanceGroup"].Value);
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
                MessageBox.Show("Select any Staff", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                dgvStaffs.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends each ticked staff member to the machine as a user: the enroll number of
        /// getSelected, the name, no password, normal privilege, enabled.
        /// </summary>
        private void export(DataTable dtSelected)
        {
            // Connects with the IP and port that getSelected just read; the selected MachineId is
            // passed both here and to each user write.
            if (!ClsConnection.isBioMatrixConneted(machineIP, machinePort, Convert.ToInt32(cboMachine.SelectedValue)))
            {
                throw new Exception("The device at " + machineIP + ":" + machinePort + " did not respond!!");
            }
            // Rows are sent one at a time and the first refusal stops the loop, so users written
            // before it stay on the machine; the finally disconnects in either case.
            try
            {
                foreach (DataRow row in dtSelected.Rows)
                {
                    if (!ClsConnection.objZkeeper.SSR_SetUserInfo(Convert.ToInt32(cboMachine.SelectedValue), row["EnrollNo"].ToString(), row["Name"].ToString(), "", 0, true))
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

        private void frmImportStaffs_Load(object sender, EventArgs e)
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
            foreach (DataGridViewRow row in dgvStaffs.Rows)
            {
                // Overwrites every row's tick, including ticks made by hand.
                row.Cells["dgv_Select"].Value = chkSelectAll.Checked;
            }
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            try
            {
                // The rows are built before validation because IsExportable counts them; this also
                // refreshes the machine fields that export uses.
                DataTable dtSelected = getSelected();
                if (IsExportable(dtSelected))
                {
                    Cursor = Cursors.WaitCursor;
                    export(dtSelected);
                    Cursor = Cursors.Default;
                    // Reached only when export returned without throwing, that is, after every row
                    // was accepted.
                    MessageBox.Show("Staffs Exported", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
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
                // Printing does not require a machine, so the enroll numbers printed follow
                // whatever machine is selected at this moment.
                DataTable dtSelected = getSelected();
                if (dtSelected.Rows.Count == 0)
                {
                    MessageBox.Show("Select any Staff", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                frmImportStaffPrint frmPrint = new frmImportStaffPrint();
                frmPrint.dtPrint = dtSelected;
                // The combo texts are passed as they read now, which can differ from the filters
                // the grid was last filled with if they were changed after Show.
                frmPrint.section = cboSection.Text;
                frmPrint.StaffGroup = cboStaffGroup.Text;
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
