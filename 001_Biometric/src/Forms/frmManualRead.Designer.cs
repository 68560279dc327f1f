namespace Biometric.Forms
{
    partial class frmManualRead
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
            this.btnPing = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.cboMachine = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tbxPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxDeviceIP = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblReading = new System.Windows.Forms.Label();
            this.btnRead = new System.Windows.Forms.Button();
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.lblFNStartime = new System.Windows.Forms.Label();
            this.grpAtte = new System.Windows.Forms.GroupBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.rdbAfterNoon = new System.Windows.Forms.RadioButton();
            this.rdbForeNoon = new System.Windows.Forms.RadioButton();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnClearData = new System.Windows.Forms.Button();
            this.grpAtte.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPing
            // 
            this.btnPing.BackColor = System.Drawing.SystemColors.Control;
            this.btnPing.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPing.Location = new System.Drawing.Point(99, 157);
            this.btnPing.Name = "btnPing";
            this.btnPing.Size = new System.Drawing.Size(202, 31);
            this.btnPing.TabIndex = 8;
            this.btnPing.Text = "C&heck Device Status";
            this.btnPing.UseVisualStyleBackColor = false;
            this.btnPing.Click += new System.EventHandler(this.btnPing_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.SystemColors.Control;
            this.btnConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnect.Location = new System.Drawing.Point(99, 225);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(78, 31);
            this.btnConnect.TabIndex = 10;
            this.btnConnect.Text = "&Connect";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // cboMachine
            // 
            this.cboMachine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMachine.FormattingEnabled = true;
            this.cboMachine.Location = new System.Drawing.Point(99, 68);
            this.cboMachine.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.cboMachine.Name = "cboMachine";
            this.cboMachine.Size = new System.Drawing.Size(71, 24);
            this.cboMachine.TabIndex = 3;
            this.cboMachine.SelectedIndexChanged += new System.EventHandler(this.cboMachine_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 72);
            this.label4.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "Machine No.";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(6, 200);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(45, 16);
            this.lblStatus.TabIndex = 9;
            this.lblStatus.Text = "label7";
            // 
            // tbxPort
            // 
            this.tbxPort.Enabled = false;
            this.tbxPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxPort.Location = new System.Drawing.Point(99, 127);
            this.tbxPort.Name = "tbxPort";
            this.tbxPort.ReadOnly = true;
            this.tbxPort.Size = new System.Drawing.Size(107, 22);
            this.tbxPort.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 130);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Port";
            // 
            // tbxDeviceIP
            // 
            this.tbxDeviceIP.Enabled = false;
            this.tbxDeviceIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxDeviceIP.Location = new System.Drawing.Point(99, 98);
            this.tbxDeviceIP.Name = "tbxDeviceIP";
            this.tbxDeviceIP.ReadOnly = true;
            this.tbxDeviceIP.Size = new System.Drawing.Size(238, 22);
            this.tbxDeviceIP.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Device IP";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // lblReading
            // 
            this.lblReading.AutoSize = true;
            this.lblReading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReading.ForeColor = System.Drawing.Color.Green;
            this.lblReading.Location = new System.Drawing.Point(99, 271);
            this.lblReading.Name = "lblReading";
            this.lblReading.Size = new System.Drawing.Size(103, 16);
            this.lblReading.TabIndex = 12;
            this.lblReading.Text = "Reading.........";
            this.lblReading.Visible = false;
            // 
            // btnRead
            // 
            this.btnRead.BackColor = System.Drawing.SystemColors.Control;
            this.btnRead.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRead.Location = new System.Drawing.Point(188, 225);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(78, 31);
            this.btnRead.TabIndex = 11;
            this.btnRead.Text = "Read";
            this.btnRead.UseVisualStyleBackColor = false;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.CustomFormat = "";
            this.dtpFromDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFromDate.Location = new System.Drawing.Point(99, 40);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(101, 22);
            this.dtpFromDate.TabIndex = 1;
            this.dtpFromDate.Value = new System.DateTime(2017, 1, 13, 17, 40, 0, 0);
            this.dtpFromDate.ValueChanged += new System.EventHandler(this.dtpFromDate_ValueChanged);
            // 
            // lblFNStartime
            // 
            this.lblFNStartime.AutoSize = true;
            this.lblFNStartime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFNStartime.Location = new System.Drawing.Point(6, 43);
            this.lblFNStartime.Name = "lblFNStartime";
            this.lblFNStartime.Size = new System.Drawing.Size(37, 16);
            this.lblFNStartime.TabIndex = 0;
            this.lblFNStartime.Text = "Date";
            // 
            // grpAtte
            // 
            this.grpAtte.Controls.Add(this.btnUpdate);
            this.grpAtte.Controls.Add(this.rdbAfterNoon);
            this.grpAtte.Controls.Add(this.rdbForeNoon);
            this.grpAtte.ForeColor = System.Drawing.Color.DarkRed;
            this.grpAtte.Location = new System.Drawing.Point(9, 295);
            this.grpAtte.Name = "grpAtte";
            this.grpAtte.Size = new System.Drawing.Size(368, 65);
            this.grpAtte.TabIndex = 13;
            this.grpAtte.TabStop = false;
            this.grpAtte.Text = "Update Attendance";
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = System.Drawing.SystemColors.Control;
            this.btnUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.ForeColor = System.Drawing.Color.Black;
            this.btnUpdate.Location = new System.Drawing.Point(250, 21);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(78, 31);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "&Update";
            this.btnUpdate.UseVisualStyleBackColor = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // rdbAfterNoon
            // 
            this.rdbAfterNoon.AutoSize = true;
            this.rdbAfterNoon.ForeColor = System.Drawing.Color.Black;
            this.rdbAfterNoon.Location = new System.Drawing.Point(111, 28);
            this.rdbAfterNoon.Name = "rdbAfterNoon";
            this.rdbAfterNoon.Size = new System.Drawing.Size(86, 20);
            this.rdbAfterNoon.TabIndex = 1;
            this.rdbAfterNoon.TabStop = true;
            this.rdbAfterNoon.Text = "AfterNoon";
            this.rdbAfterNoon.UseVisualStyleBackColor = true;
            this.rdbAfterNoon.CheckedChanged += new System.EventHandler(this.rdbAfterNoon_CheckedChanged);
            // 
            // rdbForeNoon
            // 
            this.rdbForeNoon.AutoSize = true;
            this.rdbForeNoon.ForeColor = System.Drawing.Color.Black;
            this.rdbForeNoon.Location = new System.Drawing.Point(15, 28);
            this.rdbForeNoon.Name = "rdbForeNoon";
            this.rdbForeNoon.Size = new System.Drawing.Size(87, 20);
            this.rdbForeNoon.TabIndex = 0;
            this.rdbForeNoon.TabStop = true;
            this.rdbForeNoon.Text = "ForeNoon";
            this.rdbForeNoon.UseVisualStyleBackColor = true;
            this.rdbForeNoon.CheckedChanged += new System.EventHandler(this.rdbForeNoon_CheckedChanged);
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Refresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Refresh.Location = new System.Drawing.Point(114, 370);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(78, 31);
            this.btn_Refresh.TabIndex = 14;
            this.btn_Refresh.Text = "&Refresh";
            this.btn_Refresh.UseVisualStyleBackColor = false;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Close.Location = new System.Drawing.Point(197, 370);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(78, 31);
            this.btn_Close.TabIndex = 15;
            this.btn_Close.Text = "&Close";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Maroon;
            this.label3.Location = new System.Drawing.Point(3, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(381, 16);
            this.label3.TabIndex = 16;
            this.label3.Text = "Note : Manual reading is done only after checkin and  check out";
            // 
            // btnClearData
            // 
            this.btnClearData.BackColor = System.Drawing.SystemColors.Control;
            this.btnClearData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearData.Location = new System.Drawing.Point(223, 36);
            this.btnClearData.Name = "btnClearData";
            this.btnClearData.Size = new System.Drawing.Size(114, 31);
            this.btnClearData.TabIndex = 17;
            this.btnClearData.Text = "Clear Data";
            this.btnClearData.UseVisualStyleBackColor = false;
            this.btnClearData.Click += new System.EventHandler(this.btnClearData_Click);
            // 
            // frmManualRead
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(389, 405);
            this.Controls.Add(this.btnClearData);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btn_Refresh);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.grpAtte);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.dtpFromDate);
            this.Controls.Add(this.btnPing);
            this.Controls.Add(this.tbxPort);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblFNStartime);
            this.Controls.Add(this.tbxDeviceIP);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboMachine);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblReading);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmManualRead";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manual Read - Student";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmManualRead_FormClosed);
            this.Load += new System.EventHandler(this.frmManualRead_Load);
            this.grpAtte.ResumeLayout(false);
            this.grpAtte.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnPing;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.ComboBox cboMachine;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxDeviceIP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxPort;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblReading;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.DateTimePicker dtpFromDate;
        private System.Windows.Forms.Label lblFNStartime;
        private System.Windows.Forms.GroupBox grpAtte;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.RadioButton rdbAfterNoon;
        private System.Windows.Forms.RadioButton rdbForeNoon;
        internal System.Windows.Forms.Button btn_Refresh;
        internal System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnClearData;
    }
}
