/*
 * Lets a user turn automatic SMS on or off, pick which events send one (check-in, check-out,
 * absentees) and set the send time for absentee messages, all stored in the BioSMSSetting table.
 * The constructor resets the controls through refreshFrom, and loaddata then copies the first
 * stored row onto them and sets the static EditMode flag. The two CheckedChanged handlers enable
 * the dependent controls as boxes are ticked. On save, btn_Save_Click checks IsSavable, calls
 * Update1 when a row exists or Save when none does, and reloads so EditMode matches the table
 * again. Every database call uses the shared ClsConnection.conReg connection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms {
    public class frmSMSSettings : Form
{
        /// <summary>
        /// Title used by every message box this form shows.
        /// </summary>
        private string cnstFormCaption = "SMS Settings";
        /// <summary>
        /// True when loaddata found a stored row; btn_Save_Click reads it to choose between an
        /// update and an insert.
        /// </summary>
        public static bool EditMode = false;
       

        public frmSMSSettings()
        {
            InitializeComponent();
            // Overrides the Time format set in InitializeComponent so the picker shows hours,
            // minutes and AM/PM, e.g. 09:00 AM, without seconds.
            dtpSendTime.Format = DateTimePickerFormat.Custom;
            dtpSendTime.CustomFormat = "hh:mm tt";
            // init must run before loaddata: refreshFrom resets everything to defaults, and
            // loaddata then overlays whatever row is stored.
            init();
            loaddata();
        }
        private void init()
        {
            this.refreshFrom();
            ClsGeneral.showTitleIcon(this);//show title icon
        }
        /// <summary>
        /// Returns every control to the SMS-off state: only the master checkbox is usable, the
        /// three options are unticked and disabled, and the send time goes back to 9:00 AM.
        /// Unticking the master box calls this too, so options never stay ticked while SMS is off.
        /// </summary>
        private void refreshFrom()
        {
            chkbSendSms.Checked = false;
            chkbCheckIn.Checked = false;
            chkbCheckOut.Checked = false;
            chkbAbsentees.Checked = false;

            chkbSendSms.Enabled = true;
            chkbCheckIn.Enabled = false;
            chkbCheckOut.Enabled = false;
            chkbAbsentees.Enabled = false;
            dtpSendTime.Enabled = false;

            lblCheckIn.Enabled = false;
            lblCheckOut.Enabled = false;
            lblAbsentees.Enabled = false;
            lblSendTime.Enabled = false;
            lblSmsSendFor.Enabled = false;
            // Parsing a time-only string gives that time on the current date; only the time part
            // is shown or saved.
            dtpSendTime.Value = Convert.ToDateTime("09:00 AM");
        }

        /// <summary>
        /// Ticking the master box enables the option checkboxes and labels but not the send-time
        /// picker, which waits for chkbAbsentees.
        /// </summary>
        private void chkbSendSms_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbSendSms.Checked == true)
            {
                chkbCheckIn.Enabled = true;
                chkbCheckOut.Enabled = true;
                chkbAbsentees.Enabled = true;
                lblSmsSendFor.Enabled = true;
                lblCheckIn.Enabled = true;
                lblCheckOut.Enabled = true;
                lblAbsentees.Enabled = true;
            }
            else
            {
                this.refreshFrom();
            }
        }

        /// <summary>
        /// Inserts a new settings row, used when none exists. Each checkbox becomes a 'Y' or 'N'
        /// flag, and the send time goes in as a parameter.
        /// </summary>
        private void Save()
        {
            char EnableAutoSMS = 'N', EnableAutoInSMS = 'N', EnableAutoOutSMS = 'N', EnbleAutoAbsentSMS = 'N';
            // ToShortTimeString formats by the current culture, e.g. 9:00 AM under US English.
            string dtime = dtpSendTime.Value.ToShortTimeString();
            if (chkbSendSms.Checked == true)
            {
                EnableAutoSMS = 'Y';
            }
            else
            {
                EnableAutoSMS = 'N';
            }

            if (chkbCheckIn.Checked == true)
            {
                EnableAutoInSMS = 'Y';

            }
            else
            {
                EnableAutoInSMS = 'N';
            }
            if (chkbCheckOut.Checked == true)
            {
                EnableAutoOutSMS = 'Y';

            }
            else
            {
                EnableAutoOutSMS = 'N';
            }
            if (chkbAbsentees.Checked == true)
            {
                EnbleAutoAbsentSMS = 'Y';
            }
            else
            {
                EnbleAutoAbsentSMS = 'N';
                dtime = null;
            }
            SqlCommand sm = new SqlCommand("insert into BioSMSSetting(EnableAutoSMS,EnbleAutoAbsentSMS,EnableAutoInSMS,EnableAutoOutSMS,AbsentSMSSendTime)" +
            "values('" + EnableAutoSMS + "','" + EnbleAutoAbsentSMS + "','" + EnableAutoInSMS + "','" + EnableAutoOutSMS + "',@AbsentSMSSendTime)", ClsConnection.conReg);
            // A null dtime, set when absentees is unticked, is passed as DBNull so
            // AbsentSMSSendTime is stored as NULL.
            sm.Parameters.AddWithValue("@AbsentSMSSendTime", (object)dtime ?? DBNull.Value);
            sm.ExecuteNonQuery();
        }
        /// <summary>
        /// Builds the same flags as Save but writes them with an UPDATE that has no WHERE clause,
        /// so every row in the table receives them.
        /// </summary>
        private void Update1()
        {
            char EnableAutoSMS = 'N', EnableAutoInSMS = 'N', EnableAutoOutSMS = 'N', EnbleAutoAbsentSMS = 'N';
            string dtime = dtpSendTime.Value.ToShortTimeString();
            if (chkbSendSms.Checked == true)
            {
                EnableAutoSMS = 'Y';
            }
            else
            {
                EnableAutoSMS = 'N';
            }

            if (chkbCheckIn.Checked == true)
            {
                EnableAutoInSMS = 'Y';

            }
            else
            {
                EnableAutoInSMS = 'N';
            }
            if (chkbCheckOut.Checked == true)
            {
                EnableAutoOutSMS = 'Y';

            }
            else
            {
                EnableAutoOutSMS = 'N';
            }
            if (chkbAbsentees.Checked == true)
            {
                EnbleAutoAbsentSMS = 'Y';
            }
            else
            {
                EnbleAutoAbsentSMS = 'N';
                dtime = null;
            }
            SqlCommand sm = new SqlCommand("UPDATE BioSMSSetting SET EnableAutoSMS='" + EnableAutoSMS + "',EnbleAutoAbsentSMS='" + EnbleAutoAbsentSMS + "',EnableAutoInSMS='" + EnableAutoInSMS + "',EnableAutoOutSMS='" + EnableAutoOutSMS + "',AbsentSMSSendTime=@AbsentSMSSendTime", ClsConnection.conReg);
            sm.Parameters.AddWithValue("@AbsentSMSSendTime", (object)dtime ?? DBNull.Value);
            sm.ExecuteNonQuery();
            // After the update, a row with SMS turned off is removed, so switching SMS off leaves
            // the table empty; the next loaddata then sets EditMode to false and the following
            // save inserts a fresh row.
            SqlCommand com = new SqlCommand("DELETE FROM BioSMSSetting WHERE EnableAutoSMS='N'", ClsConnection.conReg);
            com.ExecuteNonQuery();
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result has already shown its own message, so nothing else happens.
                if (IsSavable())
                {
                    this.Cursor = Cursors.WaitCursor;
                    if (EditMode == true)
                    {
                        Update1();
                    }
                    else
                    {
                        this.Save();
                    }
                    // Reloading re-reads the table and resets EditMode: after Save inserts, the
                    // next click updates; after Update1 deletes the row, the next click inserts.
                    this.loaddata();
                    MessageBox.Show("SMS Settings Saved", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    chkbSendSms.Focus();
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                // Any database or conversion error lands here; the cursor is restored, the
                // exception text is shown and nothing is reloaded.
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// With SMS on, at least one of check-in, check-out or absentees must be ticked; with SMS
        /// off, refreshFrom has already cleared them, so saving all 'N' flags is allowed.
        /// </summary>
        private bool IsSavable()
        {
            if (chkbSendSms.Checked == true)
            {
                if (chkbAbsentees.Checked == true || chkbCheckOut.Checked == true || chkbCheckIn.Checked == true)
                {
                    return true;
                }
                else
                {
                    MessageBox.Show("Select any SMS Option", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Reads only the first row returned; any further rows are ignored. With an empty table the
        /// controls keep the defaults set by refreshFrom.
        /// </summary>
        private void loaddata()
        {
            SqlCommand com = new SqlCommand(" SELECT EnableAutoSMS,EnbleAutoAbsentSMS,EnableAutoInSMS,EnableAutoOutSMS,AbsentSMSSendTime FROM BioSMSSetting", ClsConnection.conReg);
            SqlDataAdapter da = new SqlDataAdapter(com);
            DataSet ds = new DataSet();
            da.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["EnableAutoSMS"].ToString() == "Y")
                {
                    // When the value changes, setting Checked raises chkbSendSms_CheckedChanged,
                    // which enables the option boxes before they are set below; a change to false
                    // calls refreshFrom instead.
                    chkbSendSms.Checked = true;
                }
                else
                {
                    chkbSendSms.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["EnableAutoInSMS"].ToString() == "Y")
                {
                    chkbCheckIn.Checked = true;
                }
                else
                {
                    chkbCheckIn.Checked = false;
                }
                if (ds.Tables[0].Rows[0]["EnbleAutoAbsentSMS"].ToString() == "Y")
                {
                    chkbAbsentees.Checked = true;
                    // Read only when absentee messages are on, the one case in which Save and
                    // Update1 store a time rather than NULL.
                    dtpSendTime.Value = Convert.ToDateTime(ds.Tables[0].Rows[0]["AbsentSMSSendTime"]);
                }
                else
                {
                    chkbAbsentees.Checked = false;
                }

                if (ds.Tables[0].Rows[0]["EnableAutoOutSMS"].ToString() == "Y")
                {
                    chkbCheckOut.Checked = true;
                }
                else
                {
                    chkbCheckOut.Checked = false;
                }
                // A stored row means the next save updates it. With no row, EditMode stays false
                // and btn_Save_Click inserts one. EditMode is static, so every instance of this form
                // shares it.
                EditMode = true;
            }
            else
            {
                EditMode = false;
            }
            
        }

        /// <summary>
        /// Ties the send-time picker and its label to the absentee box, since the time applies only
        /// to absentee messages.
        /// </summary>
        private void chkbAbsentees_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbAbsentees.Checked == true)
            {
                dtpSendTime.Enabled = true;
                lblSendTime.Enabled = true;
            }
            else
            {
                dtpSendTime.Enabled = false;
                lblSendTime.Enabled = false;
            }
        }

        private void lblCheckOut_Click(object sender, EventArgs e)
        {

        }

        private void lblSendTime_Click(object sender, EventArgs e)
        {

        }

        #region windows form code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container if one was created, then lets the base Form
            // dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Controls created and laid out in InitializeComponent, which also wires the Click and
        /// CheckedChanged handlers above; groupBox3 holds the three options and the send time.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblSendSms;
        private System.Windows.Forms.Label lblCheckIn;
        private System.Windows.Forms.CheckBox chkbCheckIn;
        private System.Windows.Forms.CheckBox chkbSendSms;
        private System.Windows.Forms.CheckBox chkbCheckOut;
        private System.Windows.Forms.CheckBox chkbAbsentees;
        private System.Windows.Forms.Label lblAbsentees;
        private System.Windows.Forms.Label lblCheckOut;
        private System.Windows.Forms.Label lblSendTime;
        private System.Windows.Forms.DateTimePicker dtpSendTime;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblSmsSendFor;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblSmsSendFor = new System.Windows.Forms.Label();
            this.lblCheckIn = new System.Windows.Forms.Label();
            this.dtpSendTime = new System.Windows.Forms.DateTimePicker();
            this.chkbCheckIn = new System.Windows.Forms.CheckBox();
            this.lblSendTime = new System.Windows.Forms.Label();
            this.lblCheckOut = new System.Windows.Forms.Label();
            this.chkbAbsentees = new System.Windows.Forms.CheckBox();
            this.chkbCheckOut = new System.Windows.Forms.CheckBox();
            this.lblAbsentees = new System.Windows.Forms.Label();
            this.chkbSendSms = new System.Windows.Forms.CheckBox();
            this.lblSendSms = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.chkbSendSms);
            this.groupBox1.Controls.Add(this.lblSendSms);
            this.groupBox1.Location = new System.Drawing.Point(0, -1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(406, 190);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblSmsSendFor);
            this.groupBox3.Controls.Add(this.lblCheckIn);
            this.groupBox3.Controls.Add(this.dtpSendTime);
            this.groupBox3.Controls.Add(this.chkbCheckIn);
            this.groupBox3.Controls.Add(this.lblSendTime);
            this.groupBox3.Controls.Add(this.lblCheckOut);
            this.groupBox3.Controls.Add(this.chkbAbsentees);
            this.groupBox3.Controls.Add(this.chkbCheckOut);
            this.groupBox3.Controls.Add(this.lblAbsentees);
            this.groupBox3.Location = new System.Drawing.Point(14, 57);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(386, 127);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            // 
            // lblSmsSendFor
            // 
            this.lblSmsSendFor.AutoSize = true;
            this.lblSmsSendFor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblSmsSendFor.Location = new System.Drawing.Point(14, 0);
            this.lblSmsSendFor.Name = "lblSmsSendFor";
            this.lblSmsSendFor.Size = new System.Drawing.Size(95, 16);
            this.lblSmsSendFor.TabIndex = 10;
            this.lblSmsSendFor.Text = "SMS Send For";
            // 
            // lblCheckIn
            // 
            this.lblCheckIn.AutoSize = true;
            this.lblCheckIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblCheckIn.Location = new System.Drawing.Point(49, 27);
            this.lblCheckIn.Name = "lblCheckIn";
            this.lblCheckIn.Size = new System.Drawing.Size(59, 16);
            this.lblCheckIn.TabIndex = 1;
            this.lblCheckIn.Text = "Check In";
            // 
            // dtpSendTime
            // 
            this.dtpSendTime.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.dtpSendTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.dtpSendTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpSendTime.Location = new System.Drawing.Point(265, 92);
            this.dtpSendTime.Name = "dtpSendTime";
            this.dtpSendTime.ShowUpDown = true;
            this.dtpSendTime.Size = new System.Drawing.Size(94, 22);
            this.dtpSendTime.TabIndex = 4;
            this.dtpSendTime.Value = new System.DateTime(2017, 3, 4, 16, 54, 50, 0);
            // 
            // chkbCheckIn
            // 
            this.chkbCheckIn.AutoSize = true;
            this.chkbCheckIn.Location = new System.Drawing.Point(141, 27);
            this.chkbCheckIn.Name = "chkbCheckIn";
            this.chkbCheckIn.Size = new System.Drawing.Size(15, 14);
            this.chkbCheckIn.TabIndex = 1;
            this.chkbCheckIn.UseVisualStyleBackColor = true;
            // 
            // lblSendTime
            // 
            this.lblSendTime.AutoSize = true;
            this.lblSendTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblSendTime.Location = new System.Drawing.Point(171, 98);
            this.lblSendTime.Name = "lblSendTime";
            this.lblSendTime.Size = new System.Drawing.Size(74, 16);
            this.lblSendTime.TabIndex = 8;
            this.lblSendTime.Text = "Send Time";
            this.lblSendTime.Click += new System.EventHandler(this.lblSendTime_Click);
            // 
            // lblCheckOut
            // 
            this.lblCheckOut.AutoSize = true;
            this.lblCheckOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblCheckOut.Location = new System.Drawing.Point(49, 62);
            this.lblCheckOut.Name = "lblCheckOut";
            this.lblCheckOut.Size = new System.Drawing.Size(69, 16);
            this.lblCheckOut.TabIndex = 4;
            this.lblCheckOut.Text = "Check Out";
            this.lblCheckOut.Click += new System.EventHandler(this.lblCheckOut_Click);
            // 
            // chkbAbsentees
            // 
            this.chkbAbsentees.AutoSize = true;
            this.chkbAbsentees.Location = new System.Drawing.Point(141, 98);
            this.chkbAbsentees.Name = "chkbAbsentees";
            this.chkbAbsentees.Size = new System.Drawing.Size(15, 14);
            this.chkbAbsentees.TabIndex = 3;
            this.chkbAbsentees.UseVisualStyleBackColor = true;
            this.chkbAbsentees.CheckedChanged += new System.EventHandler(this.chkbAbsentees_CheckedChanged);
            // 
            // chkbCheckOut
            // 
            this.chkbCheckOut.AutoSize = true;
            this.chkbCheckOut.Location = new System.Drawing.Point(141, 65);
            this.chkbCheckOut.Name = "chkbCheckOut";
            this.chkbCheckOut.Size = new System.Drawing.Size(15, 14);
            this.chkbCheckOut.TabIndex = 2;
            this.chkbCheckOut.UseVisualStyleBackColor = true;
            // 
            // lblAbsentees
            // 
            this.lblAbsentees.AutoSize = true;
            this.lblAbsentees.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblAbsentees.Location = new System.Drawing.Point(49, 96);
            this.lblAbsentees.Name = "lblAbsentees";
            this.lblAbsentees.Size = new System.Drawing.Size(73, 16);
            this.lblAbsentees.TabIndex = 5;
            this.lblAbsentees.Text = "Absentees";
            // 
            // chkbSendSms
            // 
            this.chkbSendSms.AutoSize = true;
            this.chkbSendSms.Location = new System.Drawing.Point(105, 21);
            this.chkbSendSms.Name = "chkbSendSms";
            this.chkbSendSms.Size = new System.Drawing.Size(15, 14);
            this.chkbSendSms.TabIndex = 0;
            this.chkbSendSms.UseVisualStyleBackColor = true;
            this.chkbSendSms.CheckedChanged += new System.EventHandler(this.chkbSendSms_CheckedChanged);
            // 
            // lblSendSms
            // 
            this.lblSendSms.AutoSize = true;
            this.lblSendSms.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblSendSms.Location = new System.Drawing.Point(14, 18);
            this.lblSendSms.Name = "lblSendSms";
            this.lblSendSms.Size = new System.Drawing.Size(72, 16);
            this.lblSendSms.TabIndex = 0;
            this.lblSendSms.Text = "Send SMS";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnClose);
            this.groupBox2.Controls.Add(this.btn_Save);
            this.groupBox2.Location = new System.Drawing.Point(0, 188);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(406, 53);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(207, 13);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(87, 32);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // s
            // 
            this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.Location = new System.Drawing.Point(112, 13);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(87, 32);
            this.btn_Save.TabIndex = 5;
            this.btn_Save.Text = "&Save";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // frmSMSSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(407, 240);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmSMSSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SMS Settings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
