/*
 * Maintains the SMS text formats in BioSMSFormat through one form, reading and writing them over
 * the shared ClsConnection.conReg connection. refreshFrom resets the editor to new mode with Check
 * In ticked and reloads the grid. Double-clicking a grid row calls loadFormat, which switches to
 * edit mode and remembers the row's id in formatId. Save and delete then act on that id. Saving
 * first checks that both text fields are filled and that no other row already has the chosen type,
 * then inserts or updates, depending on EditMode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    /// <summary>
    /// The SMS texts (REGISTER.BioSMSFormat): one format for each type, 'I' check in, 'O' check
    /// out, 'A' absent. The read service fills {Name}, {Date} and {Time} in the format's content.
    /// </summary>
    public partial class frmSMSFormat : Form
    {
        private string cnstFormCaption = "SMS Format";
        /// <summary>
        /// Id of the format being edited: set by loadFormat, or by Save in new mode just before the
        /// insert. Save and delete use it as the target row.
        /// </summary>
        private long formatId;
        /// <summary>
        /// Holds whatever ClsGeneral.ChangeMode returns: refreshFrom passes false and loadFormat
        /// passes true. It decides INSERT versus UPDATE in Save, which id IsFormatTypeExists
        /// excludes, and whether delete is allowed.
        /// </summary>
        public static bool EditMode;

        public frmSMSFormat()
        {
            InitializeComponent();
        }

        private void initForm()
        {
            ClsGeneral.showTitleIcon(this);
            refreshFrom();
        }

        private void refreshFrom()
        {
            // Puts the form back in new mode before the fields are cleared, so a following Save
            // inserts rather than updates the last loaded row.
            EditMode = ClsGeneral.ChangeMode(this, cnstFormCaption, false);
            ClsProject.ClearTextbox(new System.Collections.Generic.List<TextBox> { txtFormatName, txtFormatContent });
            // Ticking Check In raises rbnType_CheckedChanged, so the bold label follows the reset
            // as well.
            rbnCheckIn.Checked = true;
            // fillGrid only appends rows, so the old rows must go first or every refresh would
            // duplicate the list.
            dgvFormat.Rows.Clear();
            fillGrid();
        }

        private void fillGrid()
        {
            // The CASE turns 'I' and 'O' into labels and shows every other stored code as
            // 'Absent'. Rows come back in id order.
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(" SELECT SMSFormatId, FormatName, CASE WHEN FormatType = 'I' THEN 'Check In' WHEN FormatType = 'O' THEN 'Check Out' ELSE 'Absent' END AS FormatType, FormatContent FROM BioSMSFormat ORDER BY SMSFormatId", ClsConnection.conReg));
            DataSet ds = new DataSet();
            da.Fill(ds);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Values are added in the grid's column order. The hidden dgv_ID column keeps the
                // id that dgvFormat_DoubleClick reads back.
                dgvFormat.Rows.Add(row["SMSFormatId"], row["FormatName"], row["FormatType"], row["FormatContent"]);
            }
        }

        private string getFormatType()
        {
            if (rbnCheckOut.Checked)
            {
                return "O";
            }
            else if (rbnAbsent.Checked)
            {
                return "A";
            }
            // With neither Check Out nor Absent ticked, the type falls back to 'I'.
            return "I";
        }

        private bool IsSavable()
        {
            // Trim makes a name of only spaces count as empty. The name is checked before the
            // content, so only the first missing field is reported and focused.
            if (txtFormatName.Text.Trim() == "")
            {
                MessageBox.Show("Enter Format Name", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtFormatName.Focus();
                return false;
            }
            if (txtFormatContent.Text.Trim() == "")
            {
                MessageBox.Show("Enter Format Content", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtFormatContent.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The read service uses the first format of a type, so a type may have one format only.
        /// </summary>
        private bool IsFormatTypeExists()
        {
            SqlCommand cmd = new SqlCommand(" SELECT 1 FROM BioSMSFormat WHERE FormatType = @FormatType AND SMSFormatId <> @SMSFormatId", ClsConnection.conReg);
            cmd.Parameters.AddWithValue("@FormatType", getFormatType());
            // In new mode -1 is passed, so every row whose id is not -1 counts. In edit mode the
            // row being edited is excluded. Example: editing format 3 and keeping type 'O' finds
            // no clash, but switching it to 'A' while format 5 is 'A' reports the type as
            // existing.
            cmd.Parameters.AddWithValue("@SMSFormatId", EditMode ? formatId : -1);
            SqlDataReader dr = cmd.ExecuteReader();
            bool exists = dr.Read();
            // The reader is closed before returning because ADO.NET allows only one open reader on
            // a connection without MARS, and Save reuses conReg.
            dr.Close();
            if (exists)
            {
                MessageBox.Show("Format Type Exists.", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                rbnCheckIn.Focus();
            }
            return exists;
        }

        private void Save()
        {
            string strSql;
            if (!EditMode)
            {
                // The new id is stored in formatId, so the single parameter set below serves both
                // the INSERT and the UPDATE.
                formatId = ClsProject.getNewId("SMSFormatId", "BioSMSFormat", ClsConnection.conReg);
                strSql = " INSERT INTO BioSMSFormat (SMSFormatId, FormatName, FormatType, FormatContent) VALUES (@SMSFormatId, @FormatName, @FormatType, @FormatContent)";
            }
            else
            {
                strSql = " UPDATE BioSMSFormat SET FormatName = @FormatName, FormatType = @FormatType, FormatContent = @FormatContent WHERE SMSFormatId = @SMSFormatId";
            }
            SqlCommand cmd = new SqlCommand(strSql, ClsConnection.conReg);
            cmd.Parameters.AddWithValue("@SMSFormatId", formatId);
            // Values are saved trimmed, matching the trimmed test in IsSavable.
            cmd.Parameters.AddWithValue("@FormatName", txtFormatName.Text.Trim());
            cmd.Parameters.AddWithValue("@FormatType", getFormatType());
            cmd.Parameters.AddWithValue("@FormatContent", txtFormatContent.Text.Trim());
            cmd.ExecuteNonQuery();
        }

        private void loadFormat(long Id)
        {
            SqlCommand cmd = new SqlCommand("SELECT FormatName, FormatType, FormatContent FROM BioSMSFormat WHERE SMSFormatId = @SMSFormatId", ClsConnection.conReg);
            cmd.Parameters.AddWithValue("@SMSFormatId", Id);
            DataTable dt = new DataTable();
            new SqlDataAdapter(cmd).Fill(dt);
            // If the row has gone, for example deleted since the grid was filled, the form stays
            // exactly as it was, mode included.
            if (dt.Rows.Count > 0)
            {
                EditMode = ClsGeneral.ChangeMode(this, cnstFormCaption, true);
                formatId = Id;
                txtFormatName.Text = dt.Rows[0]["FormatName"].ToString();
                txtFormatContent.Text = dt.Rows[0]["FormatContent"].ToString();
                string type = dt.Rows[0]["FormatType"].ToString();
                rbnCheckOut.Checked = type == "O";
                rbnAbsent.Checked = type == "A";
                // All three radios are assigned so the ticked one always matches the stored code.
                // Any code other than 'O' or 'A' ticks Check In.
                rbnCheckIn.Checked = type != "O" && type != "A";
            }
        }

        private void delete()
        {
            SqlCommand cmd = new SqlCommand(" DELETE FROM BioSMSFormat WHERE SMSFormatId = @SMSFormatId", ClsConnection.conReg);
            // Uses the id set by loadFormat. btn_Delete_Click only reaches this in edit mode.
            cmd.Parameters.AddWithValue("@SMSFormatId", formatId);
            cmd.ExecuteNonQuery();
        }

        private void frmSMSFormat_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                initForm();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // The cursor is reset on the error path too, since initForm may throw after the
                // wait cursor was set.
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Because of short-circuit evaluation, the type query only runs once both fields
                // are filled. Each check shows its own warning and returns false.
                if (IsSavable() && !IsFormatTypeExists())
                {
                    Cursor = Cursors.WaitCursor;
                    Save();
                    // After saving, the form returns to new mode, and the grid reloads to show the
                    // inserted or changed row.
                    refreshFrom();
                    MessageBox.Show("SMS Format Saved", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtFormatName.Focus();
                    Cursor = Cursors.Default;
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
                // In new mode formatId may still hold an earlier id, so deleting is refused rather
                // than removing that row.
                if (!EditMode)
                {
                    MessageBox.Show("Deletion Not Possible in New Mode", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtFormatName.Focus();
                    return;
                }

                // Deletes only after the user confirms. Answering No leaves the form and the data
                // untouched.
                if (MessageBox.Show("Are you sure you want to Delete Format " + txtFormatName.Text + "?", cnstFormCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Cursor = Cursors.WaitCursor;
                    delete();
                    refreshFrom();
                    txtFormatName.Focus();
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
                refreshFrom();
                txtFormatName.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dgvFormat_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The CurrentRow check stops a double-click on an empty grid or its headers from
                // reading a missing row.
                if (dgvFormat.RowCount > 0 && dgvFormat.CurrentRow != null)
                {
                    // The id is read from the hidden dgv_ID cell, which fillGrid filled from
                    // SMSFormatId.
                    loadFormat(Convert.ToInt64(dgvFormat.CurrentRow.Cells["dgv_ID"].Value));
                    txtFormatName.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Ticking one type bolds its label, as the member types do on the Machine Master.
        /// </summary>
        private void rbnType_CheckedChanged(object sender, EventArgs e)
        {
            // Switching types raises CheckedChanged on both the old and the new radio. Restyling
            // all three each time leaves exactly the ticked one bold.
            foreach (RadioButton rbn in new[] { rbnCheckIn, rbnCheckOut, rbnAbsent })
            {
                rbn.Font = new Font(rbn.Font.Name, rbn.Font.Size, rbn.Checked ? FontStyle.Bold : FontStyle.Regular);
            }
        }
    }
}
