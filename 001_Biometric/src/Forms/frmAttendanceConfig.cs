/*
 * Keeps the BioAttendanceMachineConfig table, which lists machines by number, IP, port,
 * auto-connect flag and member type, editable from one form. On load, a project parameter decides
 * whether the "Both" member type is offered, then refreshFrom clears the inputs, refills the grid
 * and puts the form back in new mode. A row enters edit mode through the picker dialog or a grid
 * double-click, and both paths go through loadmachine, which stores machineId. Save's UPDATE and
 * delete both act on that stored id. The form's state lives in EditMode and machineId: a save
 * inserts when EditMode is false and updates the row machineId names when it is true.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    public partial class frmAttendanceConfig : Form
    {
        /// <summary>
        /// Used as the caption of every warning box and passed to ChangeMode along with the mode
        /// flag.
        /// </summary>
        private string cnstFormCaption = "Machine Master";
        /// <summary>
        /// Id of the row loaded by loadmachine, or the id just handed out by getNewId when
        /// inserting. The UPDATE, the delete and the IP check's exclusion clause all use it.
        /// </summary>
        private long machineId;
        /// <summary>
        /// Static, so one value is shared by every instance of this form. It always holds whatever
        /// ClsGeneral.ChangeMode last returned, and the save, delete and IP-check paths branch on
        /// it.
        /// </summary>
        public static bool EditMode;

        public frmAttendanceConfig()
        {
            InitializeComponent();
        }

        private void initForm()
        {
            ClsGeneral.showTitleIcon(this);
            // Only the exact string "TRUE" shows the Both option. Any other value, including a
            // missing one, hides it.
            if (ClsProject.getParams("BOTH_STUDENTS_AND_STAFFS_USE_SAME_MACHINE", ClsConnection.conReg) == "TRUE")
            {
                rbnBoth.Visible = true;
            }
            else
            {
                rbnBoth.Visible = false;
            }
            // Called after rbnBoth's visibility is set, because fillGrid reads that visibility to
            // decide whether rows of type 'B' are listed.
            refreshFrom();
        }

        private void refreshFrom()
        {
            // Passing false asks ChangeMode for new mode. After this, a save inserts a new row
            // instead of updating the last loaded one.
            EditMode = ClsGeneral.ChangeMode(this, cnstFormCaption, false);
            ClsProject.ClearTextbox(new System.Collections.Generic.List<TextBox> { txtMachineno, txtPort });
            txtIP.Text = "";
            chkAutoConnect.Checked = false;
            Cleargrid();
            fillGrid();
           
                // The default choice is Staff. Setting Checked here also fires the CheckedChanged
                // handlers below, which set the bold font again.
                rbnStudent.Checked = false;
                rbnStaff.Checked = true;
                rbnBoth.Checked = false;
                rbnStudent.Font = new Font(rbnStudent.Font.Name, rbnStudent.Font.Size, FontStyle.Regular);
                rbnStaff.Font = new Font(rbnStaff.Font.Name, rbnStaff.Font.Size, FontStyle.Bold);
                rbnBoth.Font = new Font(rbnStaff.Font.Name, rbnStaff.Font.Size, FontStyle.Regular);
            
            // The two visibility checks run in this order, so if both flags are off, Staff is
            // checked last and wins even though it is hidden. If only staff is allowed, Student is
            // hidden and Staff stays checked.
            if (ClsGeneral.gIsStaff == "TRUE")
            {
                rbnStaff.Visible = true;
            }
            else
            {
                rbnStaff.Visible = false;
                rbnStudent.Checked = true;
            }

            if (ClsGeneral.gIsStudent == "TRUE")
            {
                rbnStudent.Visible = true;
            }
            else
            {
                rbnStudent.Visible = false;
                rbnStaff.Checked = true;
            }
        }

        /// <summary>
        /// Empties the grid before fillGrid, which adds rows counting up from zero.
        /// </summary>
        private void Cleargrid()
        {
            dgvAtConfig.Rows.Clear();
        }

        private void fillGrid()
        {
            int i;
            // The query turns the stored codes into display text. AutoConnect 'Y' becomes True and
            // anything else False. MemberType 'Y' becomes Student, 'B' becomes Both, and any other
            // code, including the 'E' that Save writes, becomes Staff.
            string strSql = " SELECT MachineId, MachineNo, MachineIP, MachinePort,  CASE WHEN AutoConnect = 'Y' THEN 'True' ELSE 'False' END AS AutoConnect, CASE WHEN MemberType = 'Y' THEN 'Student' WHEN MemberType = 'B' THEN 'Both' ELSE 'Staff' END AS MemberType  FROM BioAttendanceMachineConfig";
            // While the Both option is hidden, machines shared by both member types are left out
            // of the list.
            if (!rbnBoth.Visible)
            {
                strSql += " WHERE MemberType <> 'B' ";
            }

            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(strSql, ClsConnection.conSchool));
            DataSet ds = new DataSet();
            da.Fill(ds);

            if (ds.Tables[0].Rows.Count > 0)
            {
                for (i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // The grid is not data-bound, so a row is added before each record is copied
                    // in. Starting from an empty grid: at i=0 the RowCount goes from 0 to 1, and
                    // at i=1 it goes from 1 to 2. The grid ends up with exactly one row per
                    // record.
                    if (i <= dgvAtConfig.RowCount)
                    {
                        dgvAtConfig.RowCount = dgvAtConfig.RowCount + 1;
                    }

                    // The machine id goes into the hidden column so that a double-click can
                    // recover which record the row shows.
                    dgvAtConfig.Rows[i].Cells["dgv_MID"].Value = ds.Tables[0].Rows[i]["MachineId"];
                    dgvAtConfig.Rows[i].Cells["dgv_No"].Value = ds.Tables[0].Rows[i]["MachineNo"];
                    dgvAtConfig.Rows[i].Cells["dgv_MIP"].Value = ds.Tables[0].Rows[i]["MachineIP"];
                    dgvAtConfig.Rows[i].Cells["dgv_MPort"].Value = ds.Tables[0].Rows[i]["MachinePort"];
                    dgvAtConfig.Rows[i].Cells["dgv_Autoconnect"].Value = ds.Tables[0].Rows[i]["AutoConnect"];
                    dgvAtConfig.Rows[i].Cells["dgv_MemberType"].Value = ds.Tables[0].Rows[i]["MemberType"];
                }
            }
        }

        /// <summary>
        /// Checks the three required fields in screen order. It stops at the first empty one,
        /// warns, and moves focus to that field. It returns true only when all three hold text.
        /// </summary>
        private bool IsSavable()
        {
            bool functionReturnValue = false;

            if (txtMachineno.Text == "")
            {
                MessageBox.Show("Enter Machine No.", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMachineno.Focus();
                return functionReturnValue;
            }

            if (txtIP.Text == "")
            {
                MessageBox.Show("Enter IP", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtIP.Focus();
                return functionReturnValue;
            }

            if (txtPort.Text == "")
            {
                MessageBox.Show("Enter Port", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPort.Focus();
                return functionReturnValue;
            }

            functionReturnValue = true;
            return functionReturnValue;
        }

        /// <summary>
        /// Returns true, after warning and focusing the IP box, when another row already uses the
        /// typed IP.
        /// </summary>
        private bool IsIPExists()
        {
            bool functionReturnValue = false;
            string strSql;
            // In edit mode the loaded machine's own row is excluded, so saving a record with its
            // IP unchanged does not count as a duplicate.
            if (EditMode)
            {
                strSql = " Select 1 from BioAttendanceMachineConfig where MachineIP = @MachineIP And MachineId <> " + machineId.ToString();
            }
            else
            {
                strSql = " Select 1 from BioAttendanceMachineConfig where MachineIP = @MachineIP";
            }

            SqlCommand cmd = new SqlCommand(strSql, ClsConnection.conSchool);
            cmd.Parameters.AddWithValue("@MachineIP", txtIP.Text);
            SqlDataReader dr = cmd.ExecuteReader();

            if (dr.Read() == true)
            {
                MessageBox.Show("IP Address Exists.", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                functionReturnValue = true;
                txtIP.Focus();
            }

            // The reader is closed before returning because the command runs on the shared
            // conSchool connection. A SqlConnection without multiple active result sets accepts no
            // further command while a reader is still open on it.
            dr.Close();

            return functionReturnValue;
        }

        private bool IsPortExists()
        {
            bool functionReturnValue = false;
            string strSql;
            if (EditMode)
            {
                strSql = " Select 1 from BioAttendanceMachineConfig where MachinePort = @MachinePort And MachineId <> " + machineId.ToString();
            }
            else
            {
                strSql = " Select 1 from BioAttendanceMachineConfig where MachinePort = @MachinePort";
            }

            SqlCommand cmd = new SqlCommand(strSql, ClsConnection.conSchool);
            cmd.Parameters.AddWithValue("@MachinePort", txtPort.Text);
            SqlDataReader dr = cmd.ExecuteReader();

            if (dr.Read() == true)
            {
                MessageBox.Show("Port Exists.", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                functionReturnValue = true;
                txtPort.Focus();
            }

            dr.Close();

            return functionReturnValue;
        }

        private void Save()
        {
            string strSql;
            string strAutoConnect;
            string strMemberType;

            // The check box is stored as 'Y' or 'N', the same codes fillGrid and loadmachine test
            // for.
            if (chkAutoConnect.Checked)
            {
                strAutoConnect = "Y";
            }
            else
            {
                strAutoConnect = "N";
            }

            // Member type codes: 'B' is Both, 'Y' is Student, and 'E' is Staff. Both is tested
            // first because its button can be checked only when visible.
            if (rbnBoth.Checked)
            {
                strMemberType = "B";
            }
            else if (rbnStudent.Checked)
            {
                strMemberType = "Y";
            }
            else
            {
                strMemberType = "E";
            }

            // In new mode a fresh id comes from getNewId and is kept in machineId before the
            // INSERT runs. In edit mode the UPDATE targets the machineId set by loadmachine.
            if (!EditMode)
            {
                machineId = ClsProject.getNewId("MachineId", "BioAttendanceMachineConfig", ClsConnection.conSchool);
                strSql = " INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect,MemberType) VALUES  ( " + machineId.ToString() + ", @MachineNo, @MachineIP, @MachinePort, @AutoConnect, @MemberType)";
            }
            else
            {
                strSql = " UPDATE BioAttendanceMachineConfig SET MachineNo = @MachineNo, MachineIP = @MachineIP, MachinePort = @MachinePort, AutoConnect = @AutoConnect, MemberType = @MemberType WHERE MachineId = " + machineId.ToString();
            }

            SqlCommand cmd = new SqlCommand(strSql, ClsConnection.conSchool);
            cmd.Parameters.AddWithValue("@MachineNo", txtMachineno.Text);
            cmd.Parameters.AddWithValue("@MachineIP", txtIP.Text);
            cmd.Parameters.AddWithValue("@MachinePort", txtPort.Text);
            cmd.Parameters.AddWithValue("@AutoConnect", strAutoConnect);
            cmd.Parameters.AddWithValue("@MemberType", strMemberType);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Opens the shared picker dialog modally over this table, sorted by machine number and
        /// placed 150 pixels right of this form. It shows five columns: number, IP, port,
        /// auto-connect and member type. The chosen id comes back through
        /// ClsGeneral.gSelectReturnId, which btn_Edit_Click reads.
        /// </summary>
        public void SelectMachine()
        {
            frmSelect frmS = new frmSelect();
            frmS.LoadSelectDet("MachineId", "MachineNo", "MachineIP", "MachinePort", "AutoConnect", "CASE WHEN MemberType = 'Y' THEN 'Student' ELSE 'Staff' END AS MemberType ", "''", "''", "''", "''", "''");
            frmS.currTable = "BioAttendanceMachineConfig";
            frmS.currOrderBy = "MachineNo";
            frmS.IsExtendedSearch = true;
            frmS.currLeft = Location.X + 150;
            frmS.currTop = Location.Y;
            frmS.currWhere = "1=1 ";
            frmS.currFormHW(300, 600);
            frmS.currCapName1 = "Machine No.";
            frmS.currCapName2 = "IP";
            frmS.currCapName3 = "Port";
            frmS.currCapName4 = "Auto Connect";
            frmS.currCapName5 = "Member Type";
            frmS.currColWidth(2, 3, 2, 2, 2, 0, 0, 0, 0, 0);
            frmS.currCols = 5;
            frmS.ShowDialog();
        }

        /// <summary>
        /// Fills the inputs from one row of the table. Edit mode and machineId are set only when
        /// the row exists, so an id with no row leaves the form as it was.
        /// </summary>
        public void loadmachine(long Id)
        {
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("SELECT MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MemberType from BioAttendanceMachineConfig Where MachineId = '" + Id.ToString() + "'", ClsConnection.conSchool));
            DataSet ds = new DataSet();
            da.Fill(ds);
            da.Dispose();
            if (ds.Tables[0].Rows.Count > 0)
            {
                EditMode = ClsGeneral.ChangeMode(this, cnstFormCaption, true);
                machineId = Id;
                txtMachineno.Text = ds.Tables[0].Rows[0]["MachineNo"].ToString();
                txtIP.Text = ds.Tables[0].Rows[0]["MachineIP"].ToString();
                txtPort.Text = ds.Tables[0].Rows[0]["MachinePort"].ToString();
                if (ds.Tables[0].Rows[0]["AutoConnect"].ToString() == "Y")
                {
                    chkAutoConnect.Checked = true;
                }
                else
                {
                    chkAutoConnect.Checked = false;
                }

                // These tests decode the codes Save writes. A 'B' row checks Both even while that
                // button is hidden.
                if (ds.Tables[0].Rows[0]["MemberType"].ToString() == "B")
                {
                    rbnBoth.Checked = true;
                }
                else if (ds.Tables[0].Rows[0]["MemberType"].ToString() == "Y")
                {
                    rbnStudent.Checked = true;
                }
                else
                {
                    rbnStaff.Checked = true;
                }
            }
        }

        /// <summary>
        /// Removes the row machineId names. btn_Delete_Click calls it only in edit mode, so
        /// machineId then comes from the last loadmachine call.
        /// </summary>
        private void delete()
        {
            string strSql = " DELETE BioAttendanceMachineConfig WHERE MachineId = " + machineId.ToString();
            SqlCommand cmd = new SqlCommand(strSql, ClsConnection.conSchool);
            cmd.ExecuteNonQuery();
        }

        private void frmAttendanceConfig_Load(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is reset in both branches, so a failed database read during
                // setup does not leave it showing.
                Cursor = Cursors.WaitCursor;
                initForm();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            }
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves only if the required fields are filled and the IP is not in use by another
                // row. After saving, refreshFrom reloads the grid and returns the form to new
                // mode.
                if (IsSavable())
                {
                    if (!IsIPExists())
                    {
                        Cursor = Cursors.WaitCursor;
                        Save();
                        refreshFrom();
                        txtMachineno.Focus();
                        Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            try
            {
                SelectMachine();
                // The picker is taken to have returned a machine only when the returned id is not
                // -1.
                if (ClsGeneral.gSelectReturnId != -1)
                {
                    loadmachine(ClsGeneral.gSelectReturnId);
                    txtMachineno.Focus();
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // In new mode no row is loaded, so there is no machineId to delete.
                if (!EditMode)
                {
                    MessageBox.Show("Deletion Not Possible in New Mode", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtMachineno.Focus();
                    return;
                }

                if (MessageBox.Show("Are you sure you want to Delete Machine" + txtMachineno.Text + "?", cnstFormCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Cursor = Cursors.WaitCursor;
                    delete();
                    refreshFrom();
                    txtMachineno.Focus();
                    Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                refreshFrom();
                txtMachineno.Focus();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dgvAtConfig_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dgvAtConfig_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The row count is checked before CurrentRow is read, so double-clicking an empty
                // grid does nothing.
                if (dgvAtConfig.RowCount > 0 && dgvAtConfig.CurrentRow.Index != -1)
                {
                    // Conversion.Val reads the hidden Machine Id cell as a number, and the result
                    // is cast to long for loadmachine.
                    loadmachine((long)Microsoft.VisualBasic.Conversion.Val(dgvAtConfig.CurrentRow.Cells["dgv_MID"].Value));
                    // Edit mode stays as loadmachine left it: set only when it found the row.
                    EditMode = ClsGeneral.ChangeMode(this, cnstFormCaption, EditMode);
                    txtMachineno.Focus();
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Enter moves focus from Machine No. to IP, then to Port, then to Save, so a record can be
        /// typed and saved from the keyboard.
        /// </summary>
        private void txtMachineno_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                txtIP.Focus();
            }
        }

        private void txtPort_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtPort_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btn_Save.Focus();
            }
        }

        private void txtIP_Load(object sender, EventArgs e)
        {

        }

        private void txtIP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                txtPort.Focus();
            }
        }

        /// <summary>
        /// Key presses in the Machine No. and Port boxes go through ClsProject.decimalTextBox,
        /// which may reject a keystroke before it reaches the box.
        /// </summary>
        private void txtMachineno_KeyPress(object sender, KeyPressEventArgs e)
        {
            ClsProject.decimalTextBox(txtMachineno, e, 2, false);
        }

        private void txtPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            ClsProject.decimalTextBox(txtPort, e, 2, false);
        }

        /// <summary>
        /// Each handler acts only when its button becomes checked, and ignores the event when the
        /// button is unchecked. It unchecks the other choices and shows the chosen one in bold.
        /// That is how the selection stays visible in refreshFrom, loadmachine and user clicks
        /// alike.
        /// </summary>
        private void rbnStudent_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnStudent.Checked)
            {
                rbnStudent.Checked = true;
                rbnStaff.Checked = false;
                rbnStudent.Font = new Font(rbnStudent.Font.Name, rbnStudent.Font.Size, FontStyle.Bold);
                rbnStaff.Font = new Font(rbnStaff.Font.Name, rbnStaff.Font.Size, FontStyle.Regular);
                // Both is reset only while it is visible. While hidden it stays unchecked, since
                // only a 'B' row loaded by loadmachine can check it.
                if (rbnBoth.Visible == true)
                {
                    rbnBoth.Checked = false;
                    rbnBoth.Font = new Font(rbnBoth.Font.Name, rbnBoth.Font.Size, FontStyle.Regular);
                }
            }
        }

        private void rbnStaff_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnStaff.Checked)
            {
                rbnStudent.Checked = false;
                rbnStaff.Checked = true;
                rbnStudent.Font = new Font(rbnStudent.Font.Name, rbnStudent.Font.Size, FontStyle.Regular);
                rbnStaff.Font = new Font(rbnStaff.Font.Name, rbnStaff.Font.Size, FontStyle.Bold);
                
                if (rbnBoth.Visible == true)
                {
                    rbnBoth.Checked = false;
                    rbnBoth.Font = new Font(rbnBoth.Font.Name, rbnBoth.Font.Size, FontStyle.Regular);
                }
            }
        }

        private void rbnBoth_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnBoth.Checked)
            {
                rbnBoth.Checked = true;
                rbnStaff.Checked = false;
                rbnStudent.Checked = false;
                rbnBoth.Font = new Font(rbnBoth.Font.Name, rbnBoth.Font.Size, FontStyle.Bold);
                rbnStaff.Font = new Font(rbnStaff.Font.Name, rbnStaff.Font.Size, FontStyle.Regular);
                rbnStudent.Font = new Font(rbnStudent.Font.Name, rbnStudent.Font.Size, FontStyle.Regular);
            }
        }
    }
}
