namespace Biometric.Forms
{
    partial class frmSession
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbDetails = new System.Windows.Forms.GroupBox();
            this.dtpANEndLimit = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpANStartLimit = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpFNEndLimit = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpFNStartLimit = new System.Windows.Forms.DateTimePicker();
            this.lblStartLimit = new System.Windows.Forms.Label();
            this.dtpFNStartTime = new System.Windows.Forms.DateTimePicker();
            this.lblFNStartime = new System.Windows.Forms.Label();
            this.dtpANEndTime = new System.Windows.Forms.DateTimePicker();
            this.lblANEndtime = new System.Windows.Forms.Label();
            this.dtpANStartTime = new System.Windows.Forms.DateTimePicker();
            this.lblANStartime = new System.Windows.Forms.Label();
            this.dtpFNEndtime = new System.Windows.Forms.DateTimePicker();
            this.lblFNEndtime = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtReadInterval = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtMinGap = new System.Windows.Forms.TextBox();
            this.gbDetails.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDetails
            // 
            this.gbDetails.Controls.Add(this.dtpANEndLimit);
            this.gbDetails.Controls.Add(this.label3);
            this.gbDetails.Controls.Add(this.dtpANStartLimit);
            this.gbDetails.Controls.Add(this.label2);
            this.gbDetails.Controls.Add(this.dtpFNEndLimit);
            this.gbDetails.Controls.Add(this.label1);
            this.gbDetails.Controls.Add(this.dtpFNStartLimit);
            this.gbDetails.Controls.Add(this.lblStartLimit);
            this.gbDetails.Controls.Add(this.dtpFNStartTime);
            this.gbDetails.Controls.Add(this.lblFNStartime);
            this.gbDetails.Controls.Add(this.dtpANEndTime);
            this.gbDetails.Controls.Add(this.lblANEndtime);
            this.gbDetails.Controls.Add(this.dtpANStartTime);
            this.gbDetails.Controls.Add(this.lblANStartime);
            this.gbDetails.Controls.Add(this.dtpFNEndtime);
            this.gbDetails.Controls.Add(this.lblFNEndtime);
            this.gbDetails.Location = new System.Drawing.Point(1, 34);
            this.gbDetails.Name = "gbDetails";
            this.gbDetails.Size = new System.Drawing.Size(450, 151);
            this.gbDetails.TabIndex = 6;
            this.gbDetails.TabStop = false;
            // 
            // dtpANEndLimit
            // 
            this.dtpANEndLimit.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpANEndLimit.Location = new System.Drawing.Point(334, 115);
            this.dtpANEndLimit.Name = "dtpANEndLimit";
            this.dtpANEndLimit.Size = new System.Drawing.Size(98, 22);
            this.dtpANEndLimit.TabIndex = 9;
            this.dtpANEndLimit.Value = new System.DateTime(2017, 1, 13, 17, 40, 0, 0);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(235, 115);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 16);
            this.label3.TabIndex = 18;
            this.label3.Text = "AN End Limit";
            // 
            // dtpANStartLimit
            // 
            this.dtpANStartLimit.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpANStartLimit.Location = new System.Drawing.Point(334, 51);
            this.dtpANStartLimit.Name = "dtpANStartLimit";
            this.dtpANStartLimit.Size = new System.Drawing.Size(98, 22);
            this.dtpANStartLimit.TabIndex = 7;
            this.dtpANStartLimit.Value = new System.DateTime(2017, 1, 13, 17, 40, 0, 0);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(234, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 16);
            this.label2.TabIndex = 16;
            this.label2.Text = "AN Start Limit";
            // 
            // dtpFNEndLimit
            // 
            this.dtpFNEndLimit.CustomFormat = "";
            this.dtpFNEndLimit.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpFNEndLimit.Location = new System.Drawing.Point(107, 115);
            this.dtpFNEndLimit.Name = "dtpFNEndLimit";
            this.dtpFNEndLimit.Size = new System.Drawing.Size(98, 22);
            this.dtpFNEndLimit.TabIndex = 5;
            this.dtpFNEndLimit.Value = new System.DateTime(2017, 1, 13, 17, 40, 0, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 115);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 16);
            this.label1.TabIndex = 14;
            this.label1.Text = "FN End Limit";
            // 
            // dtpFNStartLimit
            // 
            this.dtpFNStartLimit.CustomFormat = "";
            this.dtpFNStartLimit.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpFNStartLimit.Location = new System.Drawing.Point(107, 51);
            this.dtpFNStartLimit.Name = "dtpFNStartLimit";
            this.dtpFNStartLimit.Size = new System.Drawing.Size(98, 22);
            this.dtpFNStartLimit.TabIndex = 3;
            this.dtpFNStartLimit.Value = new System.DateTime(2017, 1, 13, 17, 40, 0, 0);
            // 
            // lblStartLimit
            // 
            this.lblStartLimit.AutoSize = true;
            this.lblStartLimit.Location = new System.Drawing.Point(12, 51);
            this.lblStartLimit.Name = "lblStartLimit";
            this.lblStartLimit.Size = new System.Drawing.Size(86, 16);
            this.lblStartLimit.TabIndex = 11;
            this.lblStartLimit.Text = "FN Start Limit";
            // 
            // dtpFNStartTime
            // 
            this.dtpFNStartTime.CustomFormat = "";
            this.dtpFNStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpFNStartTime.Location = new System.Drawing.Point(107, 19);
            this.dtpFNStartTime.Name = "dtpFNStartTime";
            this.dtpFNStartTime.Size = new System.Drawing.Size(98, 22);
            this.dtpFNStartTime.TabIndex = 2;
            this.dtpFNStartTime.Value = new System.DateTime(2017, 1, 13, 17, 40, 0, 0);
            // 
            // lblFNStartime
            // 
            this.lblFNStartime.AutoSize = true;
            this.lblFNStartime.Location = new System.Drawing.Point(12, 19);
            this.lblFNStartime.Name = "lblFNStartime";
            this.lblFNStartime.Size = new System.Drawing.Size(90, 16);
            this.lblFNStartime.TabIndex = 8;
            this.lblFNStartime.Text = "FN Start Time";
            // 
            // dtpANEndTime
            // 
            this.dtpANEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpANEndTime.Location = new System.Drawing.Point(334, 83);
            this.dtpANEndTime.Name = "dtpANEndTime";
            this.dtpANEndTime.Size = new System.Drawing.Size(98, 22);
            this.dtpANEndTime.TabIndex = 8;
            this.dtpANEndTime.Value = new System.DateTime(2017, 1, 13, 17, 40, 0, 0);
            // 
            // lblANEndtime
            // 
            this.lblANEndtime.AutoSize = true;
            this.lblANEndtime.Location = new System.Drawing.Point(234, 83);
            this.lblANEndtime.Name = "lblANEndtime";
            this.lblANEndtime.Size = new System.Drawing.Size(88, 16);
            this.lblANEndtime.TabIndex = 6;
            this.lblANEndtime.Text = "AN End Time";
            // 
            // dtpANStartTime
            // 
            this.dtpANStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpANStartTime.Location = new System.Drawing.Point(334, 19);
            this.dtpANStartTime.Name = "dtpANStartTime";
            this.dtpANStartTime.Size = new System.Drawing.Size(98, 22);
            this.dtpANStartTime.TabIndex = 6;
            this.dtpANStartTime.Value = new System.DateTime(2017, 1, 13, 17, 40, 0, 0);
            // 
            // lblANStartime
            // 
            this.lblANStartime.AutoSize = true;
            this.lblANStartime.Location = new System.Drawing.Point(235, 19);
            this.lblANStartime.Name = "lblANStartime";
            this.lblANStartime.Size = new System.Drawing.Size(91, 16);
            this.lblANStartime.TabIndex = 4;
            this.lblANStartime.Text = "AN Start Time";
            // 
            // dtpFNEndtime
            // 
            this.dtpFNEndtime.CustomFormat = "";
            this.dtpFNEndtime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpFNEndtime.Location = new System.Drawing.Point(107, 83);
            this.dtpFNEndtime.Name = "dtpFNEndtime";
            this.dtpFNEndtime.Size = new System.Drawing.Size(98, 22);
            this.dtpFNEndtime.TabIndex = 4;
            this.dtpFNEndtime.Value = new System.DateTime(2017, 1, 13, 17, 40, 0, 0);
            // 
            // lblFNEndtime
            // 
            this.lblFNEndtime.AutoSize = true;
            this.lblFNEndtime.Location = new System.Drawing.Point(12, 83);
            this.lblFNEndtime.Name = "lblFNEndtime";
            this.lblFNEndtime.Size = new System.Drawing.Size(87, 16);
            this.lblFNEndtime.TabIndex = 2;
            this.lblFNEndtime.Text = "FN End Time";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_Save);
            this.groupBox2.Controls.Add(this.btn_Close);
            this.groupBox2.Location = new System.Drawing.Point(1, 179);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(450, 46);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.Location = new System.Drawing.Point(144, 12);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 28);
            this.btn_Save.TabIndex = 10;
            this.btn_Save.Text = "&Save";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Close.Location = new System.Drawing.Point(232, 12);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 28);
            this.btn_Close.TabIndex = 11;
            this.btn_Close.Text = "&Close";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.txtReadInterval);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.txtMinGap);
            this.groupBox3.Location = new System.Drawing.Point(1, -6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(450, 46);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "Read Interval";
            // 
            // txtReadInterval
            // 
            this.txtReadInterval.Location = new System.Drawing.Point(107, 15);
            this.txtReadInterval.MaxLength = 4;
            this.txtReadInterval.Name = "txtReadInterval";
            this.txtReadInterval.Size = new System.Drawing.Size(98, 22);
            this.txtReadInterval.TabIndex = 0;
            this.txtReadInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtReadInterval_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(235, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(94, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "Min Gap (Min)";
            // 
            // txtMinGap
            // 
            this.txtMinGap.Location = new System.Drawing.Point(334, 15);
            this.txtMinGap.MaxLength = 4;
            this.txtMinGap.Name = "txtMinGap";
            this.txtMinGap.Size = new System.Drawing.Size(98, 22);
            this.txtMinGap.TabIndex = 1;
            this.txtMinGap.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMinGap_KeyPress);
            // 
            // frmSession
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(452, 225);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.gbDetails);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "frmSession";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Student - Session";
            this.Load += new System.EventHandler(this.frmSession_Load);
            this.gbDetails.ResumeLayout(false);
            this.gbDetails.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox gbDetails;
        internal System.Windows.Forms.DateTimePicker dtpANEndLimit;
        private System.Windows.Forms.Label label3;
        internal System.Windows.Forms.DateTimePicker dtpANStartLimit;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.DateTimePicker dtpFNEndLimit;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.DateTimePicker dtpFNStartLimit;
        private System.Windows.Forms.Label lblStartLimit;
        internal System.Windows.Forms.DateTimePicker dtpFNStartTime;
        private System.Windows.Forms.Label lblFNStartime;
        internal System.Windows.Forms.DateTimePicker dtpANEndTime;
        private System.Windows.Forms.Label lblANEndtime;
        internal System.Windows.Forms.DateTimePicker dtpANStartTime;
        private System.Windows.Forms.Label lblANStartime;
        internal System.Windows.Forms.DateTimePicker dtpFNEndtime;
        private System.Windows.Forms.Label lblFNEndtime;
        internal System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.Button btn_Save;
        internal System.Windows.Forms.Button btn_Close;
        internal System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label4;
        internal System.Windows.Forms.TextBox txtReadInterval;
        private System.Windows.Forms.Label label5;
        internal System.Windows.Forms.TextBox txtMinGap;
    }
}
