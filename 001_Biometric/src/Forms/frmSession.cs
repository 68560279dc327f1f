/*
 * Edits the session settings kept as one row of BioSchoolSessionSetting. On load, refreshFrom puts
 * fixed default times into the eight pickers and clears the two boxes, then loaddata overwrites
 * them from the first stored row, if any, and switches the form to edit mode through
 * ClsGeneral.ChangeMode. Saving runs IsSavable, then delete and Save replace the table's contents
 * with the form's values, and refreshFrom reloads what was stored. All database work goes through
 * the shared ClsConnection.conSchool connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Biometric.Forms
{
    /// <summary>
    /// The students' session times: the single row of BioSchoolSessionSetting, with the read
    /// interval and the minimum gap (minutes) between two punches.
    /// </summary>
    public partial class frmSession : Form
    {
        /// <summary>
        /// Static, so every instance shares it; it holds what ClsGeneral.ChangeMode last returned,
        /// false after the reset in refreshFrom and true once loaddata finds a row.
        /// </summary>
        public static bool EditMode;
        string cnstFormCaption = "Student - Session";
        /// <summary>
        /// The eight pickers, gathered so the constructor can give them one display style.
        /// </summary>
        List<DateTimePicker> dateTimePicker = new List<DateTimePicker>();
        public frmSession()
        {
            InitializeComponent();
            dateTimePicker.Add(dtpFNStartTime);
            dateTimePicker.Add(dtpFNStartLimit);
            dateTimePicker.Add(dtpFNEndtime);
            dateTimePicker.Add(dtpFNEndLimit);
            dateTimePicker.Add(dtpANStartTime);
            dateTimePicker.Add(dtpANStartLimit);
            dateTimePicker.Add(dtpANEndTime);
            dateTimePicker.Add(dtpANEndLimit);
            foreach (DateTimePicker item in dateTimePicker)
            {
                // This overrides the Time format set in the Designer: each picker becomes an
                // up-down spinner showing 12-hour time with AM/PM, such as 08:30 AM.
                item.ShowUpDown = true;
                item.Format = DateTimePickerFormat.Custom;
                item.CustomFormat = "hh:mm tt";
            }
        }

        void initForm()
        {
            Class.ClsGeneral.showTitleIcon(this);
            refreshFrom();
        }

        void refreshFrom()
        {
            // Start in new mode; loaddata switches to edit mode only when a stored row exists.
            EditMode = Class.ClsGeneral.ChangeMode(this, this.cnstFormCaption, false);
            // A time-only string converts to that time on today's date, so the eight defaults
            // share one date and compare by time alone.
            dtpFNStartTime.Value = Convert.ToDateTime("08:30 AM");
            dtpFNStartLimit.Value = Convert.ToDateTime("09:00 AM");
            dtpFNEndtime.Value = Convert.ToDateTime("12:40 PM");
            dtpFNEndLimit.Value = Convert.ToDateTime("12:00 PM");
            dtpANStartTime.Value = Convert.ToDateTime("01:00 PM");
            dtpANStartLimit.Value = Convert.ToDateTime("01:30 PM");
            dtpANEndTime.Value = Convert.ToDateTime("03:30 PM");
            dtpANEndLimit.Value = Convert.ToDateTime("03:00 PM");
            // The boxes are cleared rather than defaulted, so with no stored row IsSavable refuses
            // to save until both are filled in.
            txtReadInterval.Text = "";
            txtMinGap.Text = "";
            loaddata();
            txtReadInterval.Select();
        }

        void loaddata()
        {
            // No WHERE clause: every row is read, and only the first is used below.
            SqlCommand sqlCmd = new SqlCommand(" SELECT FNStartTime, FNStartLimit, FNEndTime, FNEndLimit, " +
                " ANStartTime, ANStartLimit, ANEndTime, ANEndLimit, ReadInterval, MinGap FROM BioSchoolSessionSetting", Class.ClsConnection.conSchool);
            SqlDataAdapter sqlda = new SqlDataAdapter(sqlCmd);
            DataTable dt = new DataTable();
            sqlda.Fill(dt);
            // The table holds one row; a stored row puts the form in edit mode.
            if (dt.Rows.Count > 0)
            {
                EditMode = Class.ClsGeneral.ChangeMode(this, this.cnstFormCaption, true);
                dtpFNStartTime.Value = Convert.ToDateTime(dt.Rows[0]["FNStartTime"]);
                dtpFNStartLimit.Value = Convert.ToDateTime(dt.Rows[0]["FNStartLimit"]);
                dtpFNEndtime.Value = Convert.ToDateTime(dt.Rows[0]["FNEndTime"]);
                dtpFNEndLimit.Value = Convert.ToDateTime(dt.Rows[0]["FNEndLimit"]);
                dtpANStartTime.Value = Convert.ToDateTime(dt.Rows[0]["ANStartTime"]);
                dtpANStartLimit.Value = Convert.ToDateTime(dt.Rows[0]["ANStartLimit"]);
                dtpANEndTime.Value = Convert.ToDateTime(dt.Rows[0]["ANEndTime"]);
                dtpANEndLimit.Value = Convert.ToDateTime(dt.Rows[0]["ANEndLimit"]);
                txtReadInterval.Text = dt.Rows[0]["ReadInterval"].ToString();
                txtMinGap.Text = dt.Rows[0]["MinGap"].ToString();
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which shows a message,
        /// focuses the control concerned and returns false. The times must rise strictly from
        /// forenoon start to forenoon end to afternoon start to afternoon end; the four limit
        /// pickers are not checked. Example with the defaults: 08:30 AM &lt; 12:40 PM &lt; 01:00 PM
        /// &lt; 03:30 PM passes, but an afternoon start of 12:30 PM fails the second check.
        /// </summary>
        bool IsSavable()
        {
            bool retVal = false;
            // Trim makes a box holding only spaces count as empty.
            if (txtReadInterval.Text.Trim() == "")
            {
                MessageBox.Show("Enter Read Interval", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtReadInterval.Focus();
            }
            else if (txtMinGap.Text.Trim() == "")
            {
                MessageBox.Show("Enter Minimum Gap", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtMinGap.Focus();
            }
            else if (dtpFNStartTime.Value >= dtpFNEndtime.Value)
            {
                MessageBox.Show("Forenoon start time must be less than forenoon end time", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dtpFNStartTime.Focus();
            }
            else if (dtpFNEndtime.Value >= dtpANStartTime.Value)
            {
                MessageBox.Show("Forenoon end time must be less than afternoon start time", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dtpFNEndtime.Focus();
            }
            else if (dtpANStartTime.Value >= dtpANEndTime.Value)
            {
                MessageBox.Show("Afternoon start time must be less than afterenoon end time", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dtpANStartTime.Focus();
            }
            else
            {
                retVal = true;
            }
            return retVal;
        }

        void delete()
        {
            // Removes every row, so the insert in Save leaves the table with the single row this
            // form edits.
            SqlCommand sqlCmd = new SqlCommand("DELETE FROM BioSchoolSessionSetting", Class.ClsConnection.conSchool);
            sqlCmd.ExecuteNonQuery();
        }

        void Save()
        {
            SqlCommand sqlCmd = new SqlCommand(" INSERT INTO BioSchoolSessionSetting " +
            " ( FNStartTime, FNStartLimit, FNEndTime, FNEndLimit, " +
            " ANStartTime, ANStartLimit, ANEndTime, ANEndLimit, ReadInterval, MinGap ) " +
            " VALUES( @FNStartTime, @FNStartLimit, @FNEndTime, @FNEndLimit, " +
            " @ANStartTime, @ANStartLimit, @ANEndTime, @ANEndLimit, @ReadInterval, @MinGap )", Class.ClsConnection.conSchool);
            // Each time is stored as its short time text rather than as a DateTime value.
            sqlCmd.Parameters.AddWithValue("@FNStartTime", dtpFNStartTime.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@FNStartLimit", dtpFNStartLimit.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@FNEndTime", dtpFNEndtime.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@FNEndLimit", dtpFNEndLimit.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@ANStartTime", dtpANStartTime.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@ANStartLimit", dtpANStartLimit.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@ANEndTime", dtpANEndTime.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@ANEndLimit", dtpANEndLimit.Value.ToShortTimeString());
            // Both boxes are converted to whole numbers here; key entry is handled by
            // ClsProject.decimalTextBox and the Designer's MaxLength of 4.
            sqlCmd.Parameters.AddWithValue("@ReadInterval", Convert.ToInt32(txtReadInterval.Text.Trim()));
            sqlCmd.Parameters.AddWithValue("@MinGap", Convert.ToInt32(txtMinGap.Text.Trim()));
            sqlCmd.ExecuteNonQuery();
        }

        private void frmSession_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception from loading is caught below and shown under the form caption, and
                // the cursor is restored on both paths.
                this.Cursor = Cursors.WaitCursor;
                initForm();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsSavable())
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The one row is replaced: delete, then insert.
                    delete();
                    Save();
                    // Reloading from the table shows the values as stored and puts the form back
                    // in edit mode.
                    refreshFrom();
                    MessageBox.Show("Session Saved", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtReadInterval.Focus();
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                // A failure skips the cursor reset at the end of the try block, so it is repeated
                // here.
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtReadInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Both boxes use the same key handling with the same arguments.
            Class.ClsProject.decimalTextBox(txtReadInterval, e, 2, false);
        }

        private void txtMinGap_KeyPress(object sender, KeyPressEventArgs e)
        {
            Class.ClsProject.decimalTextBox(txtMinGap, e, 2, false);
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
