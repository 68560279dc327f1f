namespace Biometric.Forms
{
    partial class frmSettings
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
            this.lblReadInterval = new System.Windows.Forms.Label();
            this.txtReadInterval = new System.Windows.Forms.TextBox();
            this.lblMinGap = new System.Windows.Forms.Label();
            this.txtMinGap = new System.Windows.Forms.TextBox();
            this.chkSameMachine = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblReadInterval);
            this.groupBox1.Controls.Add(this.txtReadInterval);
            this.groupBox1.Controls.Add(this.lblMinGap);
            this.groupBox1.Controls.Add(this.txtMinGap);
            this.groupBox1.Controls.Add(this.chkSameMachine);
            this.groupBox1.Location = new System.Drawing.Point(1, -6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(420, 118);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblReadInterval
            // 
            this.lblReadInterval.AutoSize = true;
            this.lblReadInterval.Location = new System.Drawing.Point(12, 20);
            this.lblReadInterval.Name = "lblReadInterval";
            this.lblReadInterval.Size = new System.Drawing.Size(170, 16);
            this.lblReadInterval.TabIndex = 0;
            this.lblReadInterval.Text = "Staff Read Interval (Min)";
            // 
            // txtReadInterval
            // 
            this.txtReadInterval.Location = new System.Drawing.Point(290, 17);
            this.txtReadInterval.MaxLength = 4;
            this.txtReadInterval.Name = "txtReadInterval";
            this.txtReadInterval.Size = new System.Drawing.Size(110, 22);
            this.txtReadInterval.TabIndex = 1;
            this.txtReadInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtReadInterval_KeyPress);
            // 
            // lblMinGap
            // 
            this.lblMinGap.AutoSize = true;
            this.lblMinGap.Location = new System.Drawing.Point(12, 53);
            this.lblMinGap.Name = "lblMinGap";
            this.lblMinGap.Size = new System.Drawing.Size(270, 16);
            this.lblMinGap.TabIndex = 2;
            this.lblMinGap.Text = "Staff Min Gap Between Punches (Min)";
            // 
            // txtMinGap
            // 
            this.txtMinGap.Location = new System.Drawing.Point(290, 50);
            this.txtMinGap.MaxLength = 4;
            this.txtMinGap.Name = "txtMinGap";
            this.txtMinGap.Size = new System.Drawing.Size(110, 22);
            this.txtMinGap.TabIndex = 3;
            this.txtMinGap.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMinGap_KeyPress);
            // 
            // chkSameMachine
            // 
            this.chkSameMachine.AutoSize = true;
            this.chkSameMachine.Location = new System.Drawing.Point(15, 85);
            this.chkSameMachine.Name = "chkSameMachine";
            this.chkSameMachine.Size = new System.Drawing.Size(330, 20);
            this.chkSameMachine.TabIndex = 4;
            this.chkSameMachine.Text = "Students and Staffs Use the Same Machine";
            this.chkSameMachine.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_Save);
            this.groupBox2.Controls.Add(this.btn_Close);
            this.groupBox2.Location = new System.Drawing.Point(1, 106);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(420, 46);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.Location = new System.Drawing.Point(128, 12);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 28);
            this.btn_Save.TabIndex = 6;
            this.btn_Save.Text = "&Save";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Close.Location = new System.Drawing.Point(216, 12);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 28);
            this.btn_Close.TabIndex = 7;
            this.btn_Close.Text = "&Close";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(422, 152);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "System Settings";
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        internal System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblReadInterval;
        internal System.Windows.Forms.TextBox txtReadInterval;
        private System.Windows.Forms.Label lblMinGap;
        internal System.Windows.Forms.TextBox txtMinGap;
        internal System.Windows.Forms.CheckBox chkSameMachine;
        internal System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.Button btn_Save;
        internal System.Windows.Forms.Button btn_Close;
    }
}
