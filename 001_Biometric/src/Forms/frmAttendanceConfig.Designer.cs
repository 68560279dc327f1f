namespace Biometric.Forms
{
    partial class frmAttendanceConfig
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbnStaff = new System.Windows.Forms.RadioButton();
            this.rbnStudent = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.chkAutoConnect = new System.Windows.Forms.CheckBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMachineno = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvAtConfig = new System.Windows.Forms.DataGridView();
            this.dgv_MID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_No = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_MIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_MPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_Autoconnect = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_MemberType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_Delete = new System.Windows.Forms.Button();
            this.btn_Edit = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.txtIP = new iptb.IPTextBox();
            this.rbnBoth = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtConfig)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbnBoth);
            this.groupBox1.Controls.Add(this.rbnStaff);
            this.groupBox1.Controls.Add(this.rbnStudent);
            this.groupBox1.Controls.Add(this.txtIP);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.chkAutoConnect);
            this.groupBox1.Controls.Add(this.txtPort);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtMachineno);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(578, 116);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // rbnStaff
            // 
            this.rbnStaff.AutoSize = true;
            this.rbnStaff.Location = new System.Drawing.Point(508, 87);
            this.rbnStaff.Name = "rbnStaff";
            this.rbnStaff.Size = new System.Drawing.Size(52, 20);
            this.rbnStaff.TabIndex = 9;
            this.rbnStaff.TabStop = true;
            this.rbnStaff.Text = "Staff";
            this.rbnStaff.UseVisualStyleBackColor = true;
            this.rbnStaff.CheckedChanged += new System.EventHandler(this.rbnStaff_CheckedChanged);
            // 
            // rbnStudent
            // 
            this.rbnStudent.AutoSize = true;
            this.rbnStudent.Location = new System.Drawing.Point(419, 87);
            this.rbnStudent.Name = "rbnStudent";
            this.rbnStudent.Size = new System.Drawing.Size(71, 20);
            this.rbnStudent.TabIndex = 8;
            this.rbnStudent.TabStop = true;
            this.rbnStudent.Text = "Student";
            this.rbnStudent.UseVisualStyleBackColor = true;
            this.rbnStudent.CheckedChanged += new System.EventHandler(this.rbnStudent_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "Auto Connect";
            // 
            // chkAutoConnect
            // 
            this.chkAutoConnect.AutoSize = true;
            this.chkAutoConnect.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAutoConnect.Location = new System.Drawing.Point(106, 93);
            this.chkAutoConnect.Name = "chkAutoConnect";
            this.chkAutoConnect.Size = new System.Drawing.Size(15, 14);
            this.chkAutoConnect.TabIndex = 3;
            this.chkAutoConnect.UseVisualStyleBackColor = true;
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(106, 63);
            this.txtPort.MaxLength = 10;
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(71, 22);
            this.txtPort.TabIndex = 2;
            this.txtPort.TextChanged += new System.EventHandler(this.txtPort_TextChanged);
            this.txtPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPort_KeyDown);
            this.txtPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPort_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "Machine Port";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Machine IP";
            // 
            // txtMachineno
            // 
            this.txtMachineno.Location = new System.Drawing.Point(106, 15);
            this.txtMachineno.MaxLength = 3;
            this.txtMachineno.Name = "txtMachineno";
            this.txtMachineno.Size = new System.Drawing.Size(71, 22);
            this.txtMachineno.TabIndex = 0;
            this.txtMachineno.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMachineno_KeyDown);
            this.txtMachineno.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMachineno_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Machine No.";
            // 
            // dgvAtConfig
            // 
            this.dgvAtConfig.AllowUserToAddRows = false;
            this.dgvAtConfig.AllowUserToDeleteRows = false;
            this.dgvAtConfig.AllowUserToResizeColumns = false;
            this.dgvAtConfig.AllowUserToResizeRows = false;
            this.dgvAtConfig.BackgroundColor = System.Drawing.Color.White;
            this.dgvAtConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvAtConfig.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgv_MID,
            this.dgv_No,
            this.dgv_MIP,
            this.dgv_MPort,
            this.dgv_Autoconnect,
            this.dgv_MemberType});
            this.dgvAtConfig.Location = new System.Drawing.Point(4, 119);
            this.dgvAtConfig.Name = "dgvAtConfig";
            this.dgvAtConfig.ReadOnly = true;
            this.dgvAtConfig.RowHeadersVisible = false;
            this.dgvAtConfig.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvAtConfig.Size = new System.Drawing.Size(577, 199);
            this.dgvAtConfig.TabIndex = 0;
            this.dgvAtConfig.TabStop = false;
            this.dgvAtConfig.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAtConfig_CellContentClick);
            this.dgvAtConfig.DoubleClick += new System.EventHandler(this.dgvAtConfig_DoubleClick);
            // 
            // dgv_MID
            // 
            this.dgv_MID.HeaderText = "Machine Id";
            this.dgv_MID.Name = "dgv_MID";
            this.dgv_MID.ReadOnly = true;
            this.dgv_MID.Visible = false;
            this.dgv_MID.Width = 80;
            // 
            // dgv_No
            // 
            this.dgv_No.DataPropertyName = "MachineNo";
            this.dgv_No.HeaderText = "Machine No.";
            this.dgv_No.Name = "dgv_No";
            this.dgv_No.ReadOnly = true;
            this.dgv_No.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgv_No.Width = 75;
            // 
            // dgv_MIP
            // 
            this.dgv_MIP.DataPropertyName = "MachineIP";
            this.dgv_MIP.HeaderText = "Machine IP";
            this.dgv_MIP.Name = "dgv_MIP";
            this.dgv_MIP.ReadOnly = true;
            this.dgv_MIP.Width = 150;
            // 
            // dgv_MPort
            // 
            this.dgv_MPort.DataPropertyName = "MachinePort";
            this.dgv_MPort.HeaderText = "Machine Port";
            this.dgv_MPort.Name = "dgv_MPort";
            this.dgv_MPort.ReadOnly = true;
            this.dgv_MPort.Width = 125;
            // 
            // dgv_Autoconnect
            // 
            this.dgv_Autoconnect.DataPropertyName = "AutoConnect";
            this.dgv_Autoconnect.HeaderText = "Auto Connect";
            this.dgv_Autoconnect.Name = "dgv_Autoconnect";
            this.dgv_Autoconnect.ReadOnly = true;
            this.dgv_Autoconnect.Width = 130;
            // 
            // dgv_MemberType
            // 
            this.dgv_MemberType.HeaderText = "Member Type";
            this.dgv_MemberType.Name = "dgv_MemberType";
            this.dgv_MemberType.ReadOnly = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_Delete);
            this.groupBox2.Controls.Add(this.btn_Edit);
            this.groupBox2.Controls.Add(this.btn_Save);
            this.groupBox2.Controls.Add(this.btn_Refresh);
            this.groupBox2.Controls.Add(this.btn_Close);
            this.groupBox2.Location = new System.Drawing.Point(5, 322);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(576, 59);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // btn_Delete
            // 
            this.btn_Delete.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Delete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Delete.Location = new System.Drawing.Point(251, 18);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(75, 28);
            this.btn_Delete.TabIndex = 2;
            this.btn_Delete.Text = "&Delete";
            this.btn_Delete.UseVisualStyleBackColor = false;
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // btn_Edit
            // 
            this.btn_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Edit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Edit.Location = new System.Drawing.Point(168, 18);
            this.btn_Edit.Name = "btn_Edit";
            this.btn_Edit.Size = new System.Drawing.Size(75, 28);
            this.btn_Edit.TabIndex = 1;
            this.btn_Edit.Text = "&Edit";
            this.btn_Edit.UseVisualStyleBackColor = false;
            this.btn_Edit.Click += new System.EventHandler(this.btn_Edit_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.Location = new System.Drawing.Point(85, 18);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 28);
            this.btn_Save.TabIndex = 0;
            this.btn_Save.Text = "&Save";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Refresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Refresh.Location = new System.Drawing.Point(334, 18);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(75, 28);
            this.btn_Refresh.TabIndex = 3;
            this.btn_Refresh.Text = "&Refresh";
            this.btn_Refresh.UseVisualStyleBackColor = false;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Close.Location = new System.Drawing.Point(417, 18);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 28);
            this.btn_Close.TabIndex = 4;
            this.btn_Close.Text = "&Close";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // txtIP
            // 
            this.txtIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIP.Location = new System.Drawing.Point(106, 39);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(208, 21);
            this.txtIP.TabIndex = 1;
            this.txtIP.ToolTipText = "";
            this.txtIP.Load += new System.EventHandler(this.txtIP_Load);
            this.txtIP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIP_KeyDown);
            // 
            // rbnBoth
            // 
            this.rbnBoth.AutoSize = true;
            this.rbnBoth.Location = new System.Drawing.Point(336, 87);
            this.rbnBoth.Name = "rbnBoth";
            this.rbnBoth.Size = new System.Drawing.Size(53, 20);
            this.rbnBoth.TabIndex = 10;
            this.rbnBoth.TabStop = true;
            this.rbnBoth.Text = "Both";
            this.rbnBoth.UseVisualStyleBackColor = true;
            this.rbnBoth.CheckedChanged += new System.EventHandler(this.rbnBoth_CheckedChanged);
            // 
            // frmAttendanceConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(581, 385);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.dgvAtConfig);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "frmAttendanceConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Machine Master";
            this.Load += new System.EventHandler(this.frmAttendanceConfig_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtConfig)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkAutoConnect;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtMachineno;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dgvAtConfig;
        internal System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btn_Delete;
        private System.Windows.Forms.Button btn_Edit;
        internal System.Windows.Forms.Button btn_Save;
        internal System.Windows.Forms.Button btn_Refresh;
        internal System.Windows.Forms.Button btn_Close;
        private iptb.IPTextBox txtIP;
        private System.Windows.Forms.RadioButton rbnStaff;
        private System.Windows.Forms.RadioButton rbnStudent;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_MID;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_No;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_MIP;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_MPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_Autoconnect;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_MemberType;
        private System.Windows.Forms.RadioButton rbnBoth;
    }
}
