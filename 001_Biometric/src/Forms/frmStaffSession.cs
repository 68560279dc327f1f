/*
 * Lets a user pick a staff attendance group and set its forenoon (FN) and afternoon (AN) session
 * times and limits, stored in one BioStaffSessionSetting row per group. On load, refreshFrom
 * resets the eight pickers to defaults, fills the group combo and disables the pickers until a
 * group is chosen. Choosing a group enables them and loads that group's saved row, if any. Save
 * checks that the session times are in order, deletes the group's existing rows and inserts the
 * current values, then resets the form through refreshFrom again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Biometric.Forms
{
    public partial class frmStaffSession : Form
    {
        /// <summary>
        /// Set on every refreshFrom from ClsGeneral.ChangeMode called with false; it is static, so
        /// all instances of this form share one value.
        /// </summary>
        public static bool EditMode;
        /// <summary>
        /// Used as the caption of every message box here and passed to ChangeMode.
        /// </summary>
        string cnstFormCaption = "Staff - Session";
        /// <summary>
        /// Holds the eight time pickers so they can be enabled or disabled together; refreshFrom
        /// rebuilds it and cboStaffType_SelectedIndexChanged uses it.
        /// </summary>
        List<DateTimePicker> dateTimePicker = new List<DateTimePicker>();
        public frmStaffSession()
        {
            InitializeComponent();
            // Each picker is switched from the designer's Time format to an up-down spinner with
            // the 12-hour "hh:mm tt" pattern, so it edits hours, minutes and AM/PM only.
            this.dtpFNStartTime.ShowUpDown = true;
            this.dtpFNStartTime.Format = DateTimePickerFormat.Custom;
            this.dtpFNStartTime.CustomFormat = "hh:mm tt";
            this.dtpFNStartLimit.ShowUpDown = true;
            this.dtpFNStartLimit.Format = DateTimePickerFormat.Custom;
            this.dtpFNStartLimit.CustomFormat = "hh:mm tt";
            this.dtpFNEndtime.ShowUpDown = true;
            this.dtpFNEndtime.Format = DateTimePickerFormat.Custom;
            this.dtpFNEndtime.CustomFormat = "hh:mm tt";
            this.dtpFNEndLimit.ShowUpDown = true;
            this.dtpFNEndLimit.Format = DateTimePickerFormat.Custom;
            this.dtpFNEndLimit.CustomFormat = "hh:mm tt";
            this.dtpANStartTime.ShowUpDown = true;
            this.dtpANStartTime.Format = DateTimePickerFormat.Custom;
            this.dtpANStartTime.CustomFormat = "hh:mm tt";
            this.dtpANStartLimit.ShowUpDown = true;
            this.dtpANStartLimit.Format = DateTimePickerFormat.Custom;
            this.dtpANStartLimit.CustomFormat = "hh:mm tt";
            this.dtpANEndTime.ShowUpDown = true;
            this.dtpANEndTime.Format = DateTimePickerFormat.Custom;
            this.dtpANEndTime.CustomFormat = "hh:mm tt";
            this.dtpANEndLimit.ShowUpDown = true;
            this.dtpANEndLimit.Format = DateTimePickerFormat.Custom;
            this.dtpANEndLimit.CustomFormat = "hh:mm tt";
        }


        void initForm()
        {
            Class.ClsGeneral.showTitleIcon(this);
            refreshFrom();
        }

        /// <summary>
        /// Sets Enabled to the given value on each picker in the list; an empty list changes
        /// nothing.
        /// </summary>
        public static void DisableTextbox(List<DateTimePicker> dateTimePicker, bool value)
        {
            foreach (DateTimePicker item in dateTimePicker)
            {

                item.Enabled = value;

            }
        }

        void refreshFrom()
        {
            //Init
            EditMode = Class.ClsGeneral.ChangeMode(this, this.cnstFormCaption, false);
            // Convert.ToDateTime on a time-only string yields today's date at that time, so all
            // eight defaults share one date part and IsSavable compares only their times; the
            // defaults pass it (08:30 < 12:40, 12:40 < 01:00 PM, 01:00 PM < 03:30 PM).
            dtpFNStartTime.Value = Convert.ToDateTime("08:30 AM");
            dtpFNStartLimit.Value = Convert.ToDateTime("09:00 AM");
            dtpFNEndtime.Value = Convert.ToDateTime("12:40 PM");
            dtpFNEndLimit.Value = Convert.ToDateTime("12:00 PM");
            dtpANStartTime.Value = Convert.ToDateTime("01:00 PM");
            dtpANStartLimit.Value = Convert.ToDateTime("01:30 PM");
            dtpANEndTime.Value = Convert.ToDateTime("03:30 PM");
            dtpANEndLimit.Value = Convert.ToDateTime("03:00 PM");
            //Loadata
            loaddata();
            // Cleared first because refreshFrom runs again after each save; without it the list
            // would gain eight duplicate entries each time.
            dateTimePicker.Clear();
            dateTimePicker.Add(dtpFNStartTime);
            dateTimePicker.Add(dtpFNStartLimit);
            dateTimePicker.Add(dtpFNEndtime);
            dateTimePicker.Add(dtpFNEndLimit);
            dateTimePicker.Add(dtpANStartTime);
            dateTimePicker.Add(dtpANStartLimit);
            dateTimePicker.Add(dtpANEndTime);
            dateTimePicker.Add(dtpANEndLimit);
            // Pickers stay disabled until a group is selected, which enables them again.
            Class.ClsProject.DisableTextbox(dateTimePicker, false);
            //Focus Control
            cboStaffType.Select();
        }

        void loaddata()
        {
            // Fills cboStaffType from the StaffAttendanceGroup table, with StaffAttendanceGroupId
            // as the value and AttendanceGroup as the display text, sorted by GroupOrder.
            Biometric.Class.ClsProject.ucboFillBySort("StaffAttendanceGroupId", "AttendanceGroup", "StaffAttendanceGroup", cboStaffType, Class.ClsConnection.conSchool, false, false, 2,"GroupOrder");
        }

        /// <summary>
        /// Returns true only when a group is selected and FN start &lt; FN end &lt; AN start &lt;
        /// AN end; the four limit pickers are not checked. On the first failing rule it shows a
        /// message, focuses the offending control and returns false.
        /// </summary>
        bool IsSavable()
        {
            bool retVal = false;
            if (cboStaffType.SelectedValue == null)
            {
                MessageBox.Show("Select Staff Type", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                cboStaffType.Focus();
            }
            else if (dtpFNStartTime.Value>=dtpFNEndtime.Value)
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

        void delete() {
            // Removes every stored session row for the selected group, so the insert in Save that
            // follows leaves the group with only the new row.
            SqlCommand sqlCmd = new SqlCommand("DELETE FROM BioStaffSessionSetting WHERE StaffAttendanceGroupId=@StaffAttendanceGroupId", Class.ClsConnection.conSchool);
            sqlCmd.Parameters.AddWithValue("@StaffAttendanceGroupId", cboStaffType.SelectedValue ?? DBNull.Value);
            sqlCmd.ExecuteNonQuery();
        }
        void Save()
        {
            // Inserts one row holding all eight times plus the group id.
            SqlCommand sqlCmd = new SqlCommand(" INSERT INTO BioStaffSessionSetting " +
            " ( FNStartTime, " +
            " FNStartLimit, " +
            " FNEndTime, " +
            " FNEndLimit, " +
            " ANStartTime, " +
            " ANStartLimit, " +
            " ANEndTime, " +
            " ANEndLimit,StaffAttendanceGroupId " +
            " )  " +
            " VALUES( " +
            "@FNStartTime," +
            "@FNStartLimit," +
            "@FNEndTime," +
            "@FNEndLimit," +
            "@ANStartTime," +
            "@ANStartLimit," +
            "@ANEndTime," +
            "@ANEndLimit," +
            "@StaffAttendanceGroupId" +
            ")",Class.ClsConnection.conSchool);
            // Times are written as short time strings in the current culture's format, and the
            // selection handler reads them back with Convert.ToDateTime.
            sqlCmd.Parameters.AddWithValue("@FNStartTime", dtpFNStartTime.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@FNStartLimit", dtpFNStartLimit.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@FNEndTime", dtpFNEndtime.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@FNEndLimit", dtpFNEndLimit.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@ANStartTime", dtpANStartTime.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@ANStartLimit", dtpANStartLimit.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@ANEndTime", dtpANEndTime.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@ANEndLimit", dtpANEndLimit.Value.ToShortTimeString());
            sqlCmd.Parameters.AddWithValue("@StaffAttendanceGroupId", cboStaffType.SelectedValue ?? DBNull.Value);
            sqlCmd.ExecuteNonQuery();
        }


        private void frmStaffSession_Load(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is reset on both the success and the failure path, so an
                // exception in initForm does not leave it showing.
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

        private void cboStaffType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then the pickers are disabled
            // instead.
            if(cboStaffType.SelectedIndex !=-1)
            {
                Class.ClsProject.DisableTextbox(dateTimePicker, true);
                SqlCommand sqlCmd = new SqlCommand(" SELECT " +
                " FNStartTime, "+
                " FNStartLimit, "+
                " FNEndTime, "+
                " FNEndLimit, "+
                " ANStartTime, "+
                " ANStartLimit, "+
                " ANEndTime, "+
                " ANEndLimit "+
                " FROM BioStaffSessionSetting WHERE StaffAttendanceGroupId=@StaffAttendanceGroupId",Class.ClsConnection.conSchool);
                sqlCmd.Parameters.AddWithValue("@StaffAttendanceGroupId", cboStaffType.SelectedValue ?? DBNull.Value);
                SqlDataAdapter sqlda = new SqlDataAdapter(sqlCmd);
                DataTable dt = new DataTable();
                sqlda.Fill(dt);
                // When the group has no stored row, the pickers keep whatever they already show:
                // the defaults, or the previous group's loaded values. Only the first row is read
                // if several exist.
                if (dt.Rows.Count > 0)
                {
                    dtpFNStartTime.Value = Convert.ToDateTime(dt.Rows[0]["FNStartTime"]);
                    dtpFNStartLimit.Value = Convert.ToDateTime(dt.Rows[0]["FNStartLimit"]);
                    dtpFNEndtime.Value = Convert.ToDateTime(dt.Rows[0]["FNEndTime"]);
                    dtpFNEndLimit.Value = Convert.ToDateTime(dt.Rows[0]["FNEndLimit"]);
                    dtpANStartTime.Value = Convert.ToDateTime(dt.Rows[0]["ANStartTime"]);
                    dtpANStartLimit.Value = Convert.ToDateTime(dt.Rows[0]["ANStartLimit"]);
                    dtpANEndTime.Value = Convert.ToDateTime(dt.Rows[0]["ANEndTime"]);
                    dtpANEndLimit.Value = Convert.ToDateTime(dt.Rows[0]["ANEndLimit"]);
                }
            }
            else
            {
                Class.ClsProject.DisableTextbox(dateTimePicker, false);
            }
        }
        private void btn_Save_Click(object sender, EventArgs e)
        {
            try {
                // Failed validation has already shown its own message, so nothing more happens
                // here.
                if (IsSavable())
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Delete must come before Save; in the reverse order the new row would be
                    // deleted along with the old one.
                    delete();
                    Save();
                    // Resets the pickers to defaults, reloads the group list and disables the
                    // pickers, so the user must pick a group again to view or edit its settings.
                    refreshFrom();
                    MessageBox.Show("Session Saved", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    dtpFNStartTime.Focus();
                    this.Cursor = Cursors.Default;
                }
            }
            catch(Exception ex)
            {
                // Any database or conversion error lands here; the cursor is restored and the
                // exception text is shown.
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Closes the form without saving.
            this.Close();
        }
    }
}
