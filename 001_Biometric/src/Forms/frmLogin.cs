/*
 * Runs the login dialog. On load it fills the academic year list and focuses the user name box.
 * Login first checks the inputs, then looks up the user by name and compares the stored password
 * with ClsGeneral.encrypt of the typed one. Only after both pass does it store the user, power and
 * academic year ids in ClsGeneral globals and close with DialogResult.OK. Cancel closes with
 * DialogResult.Cancel, so the caller decides what to do from the dialog result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    public partial class frmLogin : Form
    {
        private string cnstFormCaption = "Login";

        public frmLogin()
        {
            InitializeComponent();
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ClsGeneral.showTitleIcon(this);
                // The newest academic year comes first and is selected.
                ClsProject.ucboFillBySort("AcademicYearID", "Description", "AcademicYear", cboAcademicYear, ClsConnection.conReg, true);
                txtUserName.Select();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool IsSavable()
        {
            // Trim makes a name of only spaces count as empty; the password box is not checked
            // here.
            if (txtUserName.Text.Trim() == "")
            {
                MessageBox.Show("Enter User Name", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtUserName.Focus();
                return false;
            }
            // SelectedValue is null when the list is empty or has no selection.
            if (cboAcademicYear.SelectedValue == null)
            {
                MessageBox.Show("Select Academic Year", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboAcademicYear.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The stored password is the ClsGeneral.encrypt form of the typed one.
        /// </summary>
        private bool IsValidUser()
        {
            // If several rows share the name, only the first row is checked.
            SqlCommand cmd = new SqlCommand("SELECT UserId, UserPowerId, Password FROM Users WHERE UserName = @UserName", ClsConnection.conReg);
            cmd.Parameters.AddWithValue("@UserName", txtUserName.Text.Trim());
            DataTable dt = new DataTable();
            new SqlDataAdapter(cmd).Fill(dt);
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("Invalid User Name", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtUserName.Focus();
                return false;
            }
            // The typed password is not trimmed, unlike the user name.
            if (dt.Rows[0]["Password"].ToString() != ClsGeneral.encrypt(txtPassword.Text))
            {
                MessageBox.Show("Invalid Password", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Only the password is cleared, so the user can retry without retyping the name.
                txtPassword.Text = "";
                txtPassword.Focus();
                return false;
            }
            // The globals change only after both checks pass, so a failed attempt leaves earlier
            // values untouched.
            ClsGeneral.gLoginUserId = Convert.ToInt64(dt.Rows[0]["UserId"]);
            ClsGeneral.gUserPowerId = Convert.ToInt64(dt.Rows[0]["UserPowerId"]);
            ClsGeneral.gAcademicYearID = Convert.ToInt32(cboAcademicYear.SelectedValue);
            return true;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // && short-circuits, so the database is queried only after IsSavable passes.
                if (IsSavable() && IsValidUser())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
