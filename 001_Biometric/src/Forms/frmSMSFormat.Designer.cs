namespace Biometric.Forms
{
    partial class frmSMSFormat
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
            this.lblFormatName = new System.Windows.Forms.Label();
            this.txtFormatName = new System.Windows.Forms.TextBox();
            this.lblFormatType = new System.Windows.Forms.Label();
            this.rbnCheckIn = new System.Windows.Forms.RadioButton();
            this.rbnCheckOut = new System.Windows.Forms.RadioButton();
            this.rbnAbsent = new System.Windows.Forms.RadioButton();
            this.lblFormatContent = new System.Windows.Forms.Label();
            this.txtFormatContent = new System.Windows.Forms.TextBox();
            this.lblHint = new System.Windows.Forms.Label();
            this.dgvFormat = new System.Windows.Forms.DataGridView();
            this.dgv_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_Content = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Delete = new System.Windows.Forms.Button();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormat)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblFormatName);
            this.groupBox1.Controls.Add(this.txtFormatName);
            this.groupBox1.Controls.Add(this.lblFormatType);
            this.groupBox1.Controls.Add(this.rbnCheckIn);
            this.groupBox1.Controls.Add(this.rbnCheckOut);
            this.groupBox1.Controls.Add(this.rbnAbsent);
            this.groupBox1.Controls.Add(this.lblFormatContent);
            this.groupBox1.Controls.Add(this.txtFormatContent);
            this.groupBox1.Controls.Add(this.lblHint);
            this.groupBox1.Location = new System.Drawing.Point(1, -6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(500, 176);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblFormatName
            // 
            this.lblFormatName.AutoSize = true;
            this.lblFormatName.Location = new System.Drawing.Point(12, 20);
            this.lblFormatName.Name = "lblFormatName";
            this.lblFormatName.Size = new System.Drawing.Size(91, 16);
            this.lblFormatName.TabIndex = 0;
            this.lblFormatName.Text = "Format Name";
            // 
            // txtFormatName
            // 
            this.txtFormatName.Location = new System.Drawing.Point(120, 17);
            this.txtFormatName.MaxLength = 50;
            this.txtFormatName.Name = "txtFormatName";
            this.txtFormatName.Size = new System.Drawing.Size(250, 22);
            this.txtFormatName.TabIndex = 1;
            // 
            // lblFormatType
            // 
            this.lblFormatType.AutoSize = true;
            this.lblFormatType.Location = new System.Drawing.Point(12, 51);
            this.lblFormatType.Name = "lblFormatType";
            this.lblFormatType.Size = new System.Drawing.Size(86, 16);
            this.lblFormatType.TabIndex = 2;
            this.lblFormatType.Text = "Format Type";
            // 
            // rbnCheckIn
            // 
            this.rbnCheckIn.AutoSize = true;
            this.rbnCheckIn.Location = new System.Drawing.Point(120, 49);
            this.rbnCheckIn.Name = "rbnCheckIn";
            this.rbnCheckIn.Size = new System.Drawing.Size(78, 20);
            this.rbnCheckIn.TabIndex = 2;
            this.rbnCheckIn.TabStop = true;
            this.rbnCheckIn.Text = "Check In";
            this.rbnCheckIn.UseVisualStyleBackColor = true;
            this.rbnCheckIn.CheckedChanged += new System.EventHandler(this.rbnType_CheckedChanged);
            // 
            // rbnCheckOut
            // 
            this.rbnCheckOut.AutoSize = true;
            this.rbnCheckOut.Location = new System.Drawing.Point(220, 49);
            this.rbnCheckOut.Name = "rbnCheckOut";
            this.rbnCheckOut.Size = new System.Drawing.Size(88, 20);
            this.rbnCheckOut.TabIndex = 3;
            this.rbnCheckOut.Text = "Check Out";
            this.rbnCheckOut.UseVisualStyleBackColor = true;
            this.rbnCheckOut.CheckedChanged += new System.EventHandler(this.rbnType_CheckedChanged);
            // 
            // rbnAbsent
            // 
            this.rbnAbsent.AutoSize = true;
            this.rbnAbsent.Location = new System.Drawing.Point(330, 49);
            this.rbnAbsent.Name = "rbnAbsent";
            this.rbnAbsent.Size = new System.Drawing.Size(68, 20);
            this.rbnAbsent.TabIndex = 4;
            this.rbnAbsent.Text = "Absent";
            this.rbnAbsent.UseVisualStyleBackColor = true;
            this.rbnAbsent.CheckedChanged += new System.EventHandler(this.rbnType_CheckedChanged);
            // 
            // lblFormatContent
            // 
            this.lblFormatContent.AutoSize = true;
            this.lblFormatContent.Location = new System.Drawing.Point(12, 82);
            this.lblFormatContent.Name = "lblFormatContent";
            this.lblFormatContent.Size = new System.Drawing.Size(100, 16);
            this.lblFormatContent.TabIndex = 5;
            this.lblFormatContent.Text = "Format Content";
            // 
            // txtFormatContent
            // 
            this.txtFormatContent.Location = new System.Drawing.Point(120, 79);
            this.txtFormatContent.MaxLength = 500;
            this.txtFormatContent.Multiline = true;
            this.txtFormatContent.Name = "txtFormatContent";
            this.txtFormatContent.Size = new System.Drawing.Size(370, 66);
            this.txtFormatContent.TabIndex = 5;
            // 
            // lblHint
            // 
            this.lblHint.AutoSize = true;
            this.lblHint.ForeColor = System.Drawing.Color.Gray;
            this.lblHint.Location = new System.Drawing.Point(117, 151);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(250, 16);
            this.lblHint.TabIndex = 6;
            this.lblHint.Text = "Use {Name}, {Date} and {Time} in the content";
            // 
            // dgvFormat
            // 
            this.dgvFormat.AllowUserToAddRows = false;
            this.dgvFormat.AllowUserToDeleteRows = false;
            this.dgvFormat.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dgvFormat.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFormat.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgv_ID,
            this.dgv_Name,
            this.dgv_Type,
            this.dgv_Content});
            this.dgvFormat.Location = new System.Drawing.Point(1, 172);
            this.dgvFormat.MultiSelect = false;
            this.dgvFormat.Name = "dgvFormat";
            this.dgvFormat.ReadOnly = true;
            this.dgvFormat.RowHeadersVisible = false;
            this.dgvFormat.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFormat.Size = new System.Drawing.Size(500, 150);
            this.dgvFormat.TabIndex = 7;
            this.dgvFormat.DoubleClick += new System.EventHandler(this.dgvFormat_DoubleClick);
            // 
            // dgv_ID
            // 
            this.dgv_ID.HeaderText = "ID";
            this.dgv_ID.Name = "dgv_ID";
            this.dgv_ID.ReadOnly = true;
            this.dgv_ID.Visible = false;
            // 
            // dgv_Name
            // 
            this.dgv_Name.HeaderText = "Format Name";
            this.dgv_Name.Name = "dgv_Name";
            this.dgv_Name.ReadOnly = true;
            this.dgv_Name.Width = 130;
            // 
            // dgv_Type
            // 
            this.dgv_Type.HeaderText = "Type";
            this.dgv_Type.Name = "dgv_Type";
            this.dgv_Type.ReadOnly = true;
            this.dgv_Type.Width = 80;
            // 
            // dgv_Content
            // 
            this.dgv_Content.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgv_Content.HeaderText = "Content";
            this.dgv_Content.Name = "dgv_Content";
            this.dgv_Content.ReadOnly = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_Save);
            this.groupBox2.Controls.Add(this.btn_Delete);
            this.groupBox2.Controls.Add(this.btn_Refresh);
            this.groupBox2.Controls.Add(this.btn_Close);
            this.groupBox2.Location = new System.Drawing.Point(1, 318);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(500, 46);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.Location = new System.Drawing.Point(80, 12);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 28);
            this.btn_Save.TabIndex = 9;
            this.btn_Save.Text = "&Save";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Delete
            // 
            this.btn_Delete.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Delete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Delete.Location = new System.Drawing.Point(168, 12);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(75, 28);
            this.btn_Delete.TabIndex = 10;
            this.btn_Delete.Text = "&Delete";
            this.btn_Delete.UseVisualStyleBackColor = false;
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Refresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Refresh.Location = new System.Drawing.Point(256, 12);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(75, 28);
            this.btn_Refresh.TabIndex = 11;
            this.btn_Refresh.Text = "&Refresh";
            this.btn_Refresh.UseVisualStyleBackColor = false;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Close.Location = new System.Drawing.Point(344, 12);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 28);
            this.btn_Close.TabIndex = 12;
            this.btn_Close.Text = "&Close";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // frmSMSFormat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(502, 364);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dgvFormat);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "frmSMSFormat";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SMS Format";
            this.Load += new System.EventHandler(this.frmSMSFormat_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormat)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        internal System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblFormatName;
        internal System.Windows.Forms.TextBox txtFormatName;
        private System.Windows.Forms.Label lblFormatType;
        internal System.Windows.Forms.RadioButton rbnCheckIn;
        internal System.Windows.Forms.RadioButton rbnCheckOut;
        internal System.Windows.Forms.RadioButton rbnAbsent;
        private System.Windows.Forms.Label lblFormatContent;
        internal System.Windows.Forms.TextBox txtFormatContent;
        private System.Windows.Forms.Label lblHint;
        internal System.Windows.Forms.DataGridView dgvFormat;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgv_Content;
        internal System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.Button btn_Save;
        internal System.Windows.Forms.Button btn_Delete;
        internal System.Windows.Forms.Button btn_Refresh;
        internal System.Windows.Forms.Button btn_Close;
    }
}
