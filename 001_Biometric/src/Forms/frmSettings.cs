/*
 * Loads three REGISTER parameter values into the controls when the form opens and writes them back
 * together on Save. initForm calls refreshFrom, which reads each value through
 * ClsProject.getParams on ClsConnection.conReg. Save runs IsSavable first, then Save writes all
 * three rows in one transaction on that connection, and refreshFrom re-reads them so the form
 * shows what was stored. Every failure ends in an error box titled with cnstFormCaption.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    /// <summary>
    /// The system settings kept in REGISTER.Params: the staff read interval, the minimum gap (minutes)
    /// between two consecutive staff punches, and whether students and staff share machines. The
    /// Patch writes the three rows; this form only changes their values.
    /// </summary>
    public partial class frmSettings : Form
    {
        private string cnstFormCaption = "System Settings";
        private const string cnstReadInterval = "BIOMETRIC-STAFF-READ-INTERVAL";
        /// <summary>
        /// The report form reads this row by the same literal string, so changing this key's text
        /// breaks that reader as well.
        /// </summary>
        private const string cnstMinGap = "BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE";
        private const string cnstSameMachine = "BOTH_STUDENTS_AND_STAFFS_USE_SAME_MACHINE";

        public frmSettings()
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
            ClsGeneral.ChangeMode(this, cnstFormCaption, true);
            txtReadInterval.Text = ClsProject.getParams(cnstReadInterval, ClsConnection.conReg);
            txtMinGap.Text = ClsProject.getParams(cnstMinGap, ClsConnection.conReg);
            // Checked only for the exact text "TRUE"; "true", an empty value or anything else
            // leaves it unchecked, matching the two strings Save writes.
            chkSameMachine.Checked = ClsProject.getParams(cnstSameMachine, ClsConnection.conReg) == "TRUE";
            txtReadInterval.Select();
        }

        private bool IsSavable()
        {
            // Trim makes a blank-only entry count as empty; only emptiness is checked here, so
            // other content is left to the KeyPress filters.
            if (txtReadInterval.Text.Trim() == "")
            {
                MessageBox.Show("Enter Read Interval", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtReadInterval.Focus();
                return false;
            }
            if (txtMinGap.Text.Trim() == "")
            {
                MessageBox.Show("Enter Minimum Gap", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtMinGap.Focus();
                return false;
            }
            return true;
        }

        private void Save()
        {
            // SqlConnection.BeginTransaction needs conReg to be open already; a closed connection
            // throws before any write.
            SqlTransaction tran = ClsConnection.conReg.BeginTransaction();
            try
            {
                ClsProject.saveParams(cnstReadInterval, txtReadInterval.Text.Trim(), ClsConnection.conReg, tran);
                ClsProject.saveParams(cnstMinGap, txtMinGap.Text.Trim(), ClsConnection.conReg, tran);
                ClsProject.saveParams(cnstSameMachine, chkSameMachine.Checked ? "TRUE" : "FALSE", ClsConnection.conReg, tran);
                // Commit comes only after all three writes, so a failure in the second or third
                // rolls back the first as well and the rows never hold a mix of old and new
                // values; the rethrow then lets btn_Save_Click show the error and skip the reload.
                tran.Commit();
            }
            catch (Exception)
            {
                tran.Rollback();
                throw;
            }
        }

        private void frmSettings_Load(object sender, EventArgs e)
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

        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsSavable())
                {
                    Cursor = Cursors.WaitCursor;
                    Save();
                    // Reloading after the commit puts the stored, trimmed values back in the
                    // controls and moves focus to the read-interval box.
                    refreshFrom();
                    MessageBox.Show("Settings Saved", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtReadInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Both boxes pass every keystroke to ClsProject.decimalTextBox with the same
            // arguments, so they accept the same input.
            ClsProject.decimalTextBox(txtReadInterval, e, 2, false);
        }

        private void txtMinGap_KeyPress(object sender, KeyPressEventArgs e)
        {
            ClsProject.decimalTextBox(txtMinGap, e, 2, false);
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
