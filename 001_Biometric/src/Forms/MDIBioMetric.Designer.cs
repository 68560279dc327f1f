namespace Biometric.Forms
{
    partial class MDIBioMetric
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIBioMetric));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.staMain = new System.Windows.Forms.StatusStrip();
            this.stripDate = new System.Windows.Forms.ToolStripStatusLabel();
            this.stripVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.stripUs = new System.Windows.Forms.ToolStripStatusLabel();
            this.popupNotifier1 = new NotificationWindow.PopupNotifier();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuMaster = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMachine = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSessionSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSessionStudent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSessionStaff = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEntry = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportStudent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuManualReadStudent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportStaff = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuManualReadStaff = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSMS = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSMSSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSMSFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSMSLog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStart = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStudentreport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStudentCheckinCheckoutReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStaffReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStaffCheckinCheckoutReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStaffLateEarlyReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStaffPresentAbsentStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSystemAdmin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStaffSystemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPatch = new System.Windows.Forms.ToolStripMenuItem();
            this.lblMessage = new System.Windows.Forms.Label();
            this.staMain.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // staMain
            // 
            this.staMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(240)))), ((int)(((byte)(250)))));
            this.staMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.staMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripDate,
            this.stripVersion,
            this.stripUs});
            this.staMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.staMain.Location = new System.Drawing.Point(0, 418);
            this.staMain.Name = "staMain";
            this.staMain.Size = new System.Drawing.Size(819, 21);
            this.staMain.TabIndex = 21;
            this.staMain.Text = "StatusStrip";
            // 
            // stripDate
            // 
            this.stripDate.AutoSize = false;
            this.stripDate.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stripDate.ForeColor = System.Drawing.Color.Black;
            this.stripDate.Margin = new System.Windows.Forms.Padding(22, 3, 0, 3);
            this.stripDate.Name = "stripDate";
            this.stripDate.Size = new System.Drawing.Size(75, 15);
            this.stripDate.Text = "Login Date";
            // 
            // stripVersion
            // 
            this.stripVersion.AutoSize = false;
            this.stripVersion.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stripVersion.ForeColor = System.Drawing.Color.Black;
            this.stripVersion.Margin = new System.Windows.Forms.Padding(5, 3, 0, 3);
            this.stripVersion.Name = "stripVersion";
            this.stripVersion.Size = new System.Drawing.Size(130, 15);
            this.stripVersion.Text = "Application Version";
            // 
            // stripUs
            // 
            this.stripUs.AutoToolTip = true;
            this.stripUs.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stripUs.ForeColor = System.Drawing.Color.Black;
            this.stripUs.Margin = new System.Windows.Forms.Padding(5, 3, 0, 3);
            this.stripUs.Name = "stripUs";
            this.stripUs.Size = new System.Drawing.Size(54, 15);
            this.stripUs.Text = "About Us";
            this.stripUs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // popupNotifier1
            // 
            this.popupNotifier1.BodyColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.popupNotifier1.ContentFont = new System.Drawing.Font("Tahoma", 8F);
            this.popupNotifier1.ContentText = null;
            this.popupNotifier1.GradientPower = ((short)(300));
            this.popupNotifier1.HeaderHeight = 20;
            this.popupNotifier1.Image = null;
            this.popupNotifier1.OptionsMenu = null;
            this.popupNotifier1.Size = new System.Drawing.Size(400, 100);
            this.popupNotifier1.TitleFont = new System.Drawing.Font("Segoe UI", 9F);
            this.popupNotifier1.TitleText = null;
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.AliceBlue;
            this.menuStrip.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMaster,
            this.mnuSessionSettings,
            this.mnuEntry,
            this.mnuSMS,
            this.mnuStart,
            this.mnuStop,
            this.mnuReport,
            this.mnuSystemAdmin});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(819, 24);
            this.menuStrip.TabIndex = 23;
            this.menuStrip.Text = "menuStrip1";
            // 
            // mnuMaster
            // 
            this.mnuMaster.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMachine});
            this.mnuMaster.Image = ((System.Drawing.Image)(resources.GetObject("mnuMaster.Image")));
            this.mnuMaster.Name = "mnuMaster";
            this.mnuMaster.Size = new System.Drawing.Size(74, 20);
            this.mnuMaster.Text = "Master";
            // 
            // mnuMachine
            // 
            this.mnuMachine.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuMachine.Name = "mnuMachine";
            this.mnuMachine.Size = new System.Drawing.Size(163, 22);
            this.mnuMachine.Text = "Machine Master";
            this.mnuMachine.Click += new System.EventHandler(this.mnuMachine_Click);
            // 
            // mnuSessionSettings
            // 
            this.mnuSessionSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSessionStudent,
            this.mnuSessionStaff});
            this.mnuSessionSettings.Image = ((System.Drawing.Image)(resources.GetObject("mnuSessionSettings.Image")));
            this.mnuSessionSettings.Name = "mnuSessionSettings";
            this.mnuSessionSettings.Size = new System.Drawing.Size(127, 20);
            this.mnuSessionSettings.Text = "Session Settings";
            // 
            // mnuSessionStudent
            // 
            this.mnuSessionStudent.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuSessionStudent.Name = "mnuSessionStudent";
            this.mnuSessionStudent.Size = new System.Drawing.Size(169, 22);
            this.mnuSessionStudent.Text = "Student - Session";
            this.mnuSessionStudent.Click += new System.EventHandler(this.mnuSessionStudent_Click);
            // 
            // mnuSessionStaff
            // 
            this.mnuSessionStaff.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuSessionStaff.Name = "mnuSessionStaff";
            this.mnuSessionStaff.Size = new System.Drawing.Size(169, 22);
            this.mnuSessionStaff.Text = "Staff - Session";
            this.mnuSessionStaff.Click += new System.EventHandler(this.mnuSessionStaff_Click);
            // 
            // mnuEntry
            // 
            this.mnuEntry.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExportStudent,
            this.mnuManualReadStudent,
            this.mnuExportStaff,
            this.mnuManualReadStaff});
            this.mnuEntry.Image = ((System.Drawing.Image)(resources.GetObject("mnuEntry.Image")));
            this.mnuEntry.Name = "mnuEntry";
            this.mnuEntry.Size = new System.Drawing.Size(75, 20);
            this.mnuEntry.Text = "Entries";
            // 
            // mnuExportStudent
            // 
            this.mnuExportStudent.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuExportStudent.Name = "mnuExportStudent";
            this.mnuExportStudent.Size = new System.Drawing.Size(197, 22);
            this.mnuExportStudent.Text = "Export Student";
            this.mnuExportStudent.Click += new System.EventHandler(this.mnuExportStudent_Click);
            // 
            // mnuManualReadStudent
            // 
            this.mnuManualReadStudent.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuManualReadStudent.Name = "mnuManualReadStudent";
            this.mnuManualReadStudent.Size = new System.Drawing.Size(197, 22);
            this.mnuManualReadStudent.Text = "Manual Read - Student";
            this.mnuManualReadStudent.Click += new System.EventHandler(this.mnuManualReadStudent_Click);
            // 
            // mnuExportStaff
            // 
            this.mnuExportStaff.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuExportStaff.Name = "mnuExportStaff";
            this.mnuExportStaff.Size = new System.Drawing.Size(197, 22);
            this.mnuExportStaff.Text = "Export Staff";
            this.mnuExportStaff.Click += new System.EventHandler(this.mnuExportStaff_Click);
            // 
            // mnuManualReadStaff
            // 
            this.mnuManualReadStaff.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuManualReadStaff.Name = "mnuManualReadStaff";
            this.mnuManualReadStaff.Size = new System.Drawing.Size(197, 22);
            this.mnuManualReadStaff.Text = "Manual Read - Staff";
            this.mnuManualReadStaff.Click += new System.EventHandler(this.mnuManualReadStaff_Click);
            // 
            // mnuSMS
            // 
            this.mnuSMS.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSMSSettings,
            this.mnuSMSFormat,
            this.mnuSMSLog});
            this.mnuSMS.Image = ((System.Drawing.Image)(resources.GetObject("mnuSMS.Image")));
            this.mnuSMS.Name = "mnuSMS";
            this.mnuSMS.Size = new System.Drawing.Size(62, 20);
            this.mnuSMS.Text = "SMS";
            // 
            // mnuSMSSettings
            // 
            this.mnuSMSSettings.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuSMSSettings.Name = "mnuSMSSettings";
            this.mnuSMSSettings.Size = new System.Drawing.Size(150, 22);
            this.mnuSMSSettings.Text = "SMS Settings";
            this.mnuSMSSettings.Click += new System.EventHandler(this.mnuSMSSettings_Click);
            // 
            // mnuSMSFormat
            // 
            this.mnuSMSFormat.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuSMSFormat.Name = "mnuSMSFormat";
            this.mnuSMSFormat.Size = new System.Drawing.Size(150, 22);
            this.mnuSMSFormat.Text = "SMS Format";
            this.mnuSMSFormat.Click += new System.EventHandler(this.mnuSMSFormat_Click);
            // 
            // mnuSMSLog
            // 
            this.mnuSMSLog.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuSMSLog.Name = "mnuSMSLog";
            this.mnuSMSLog.Size = new System.Drawing.Size(150, 22);
            this.mnuSMSLog.Text = "SMS Log";
            this.mnuSMSLog.Click += new System.EventHandler(this.mnuSMSLog_Click);
            // 
            // mnuStart
            // 
            this.mnuStart.Image = ((System.Drawing.Image)(resources.GetObject("mnuStart.Image")));
            this.mnuStart.Name = "mnuStart";
            this.mnuStart.Size = new System.Drawing.Size(63, 20);
            this.mnuStart.Text = "Start";
            this.mnuStart.Click += new System.EventHandler(this.mnuStart_Click);
            // 
            // mnuStop
            // 
            this.mnuStop.Image = ((System.Drawing.Image)(resources.GetObject("mnuStop.Image")));
            this.mnuStop.Name = "mnuStop";
            this.mnuStop.Size = new System.Drawing.Size(59, 20);
            this.mnuStop.Text = "Stop";
            this.mnuStop.Click += new System.EventHandler(this.mnuStop_Click);
            // 
            // mnuReport
            // 
            this.mnuReport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuStudentreport,
            this.mnuStaffReport});
            this.mnuReport.Image = ((System.Drawing.Image)(resources.GetObject("mnuReport.Image")));
            this.mnuReport.Name = "mnuReport";
            this.mnuReport.Size = new System.Drawing.Size(72, 20);
            this.mnuReport.Text = "Report";
            // 
            // mnuStudentreport
            // 
            this.mnuStudentreport.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuStudentreport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuStudentCheckinCheckoutReport});
            this.mnuStudentreport.Name = "mnuStudentreport";
            this.mnuStudentreport.Size = new System.Drawing.Size(116, 22);
            this.mnuStudentreport.Text = "Student";
            // 
            // mnuStudentCheckinCheckoutReport
            // 
            this.mnuStudentCheckinCheckoutReport.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuStudentCheckinCheckoutReport.Name = "mnuStudentCheckinCheckoutReport";
            this.mnuStudentCheckinCheckoutReport.Size = new System.Drawing.Size(275, 22);
            this.mnuStudentCheckinCheckoutReport.Text = "Student Check in - Check out Report";
            this.mnuStudentCheckinCheckoutReport.Click += new System.EventHandler(this.mnuStudentCheckinCheckoutReport_Click);
            // 
            // mnuStaffReport
            // 
            this.mnuStaffReport.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuStaffReport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuStaffCheckinCheckoutReport,
            this.mnuStaffLateEarlyReport,
            this.mnuStaffPresentAbsentStatistics});
            this.mnuStaffReport.Name = "mnuStaffReport";
            this.mnuStaffReport.Size = new System.Drawing.Size(116, 22);
            this.mnuStaffReport.Text = "Staff";
            // 
            // mnuStaffCheckinCheckoutReport
            // 
            this.mnuStaffCheckinCheckoutReport.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuStaffCheckinCheckoutReport.Name = "mnuStaffCheckinCheckoutReport";
            this.mnuStaffCheckinCheckoutReport.Size = new System.Drawing.Size(288, 22);
            this.mnuStaffCheckinCheckoutReport.Text = "Staff Check in - Check out Report";
            this.mnuStaffCheckinCheckoutReport.Click += new System.EventHandler(this.mnuStaffCheckinCheckoutReport_Click);
            // 
            // mnuStaffLateEarlyReport
            // 
            this.mnuStaffLateEarlyReport.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuStaffLateEarlyReport.Name = "mnuStaffLateEarlyReport";
            this.mnuStaffLateEarlyReport.Size = new System.Drawing.Size(288, 22);
            this.mnuStaffLateEarlyReport.Text = "Staff Late Coming - Early Going Report";
            this.mnuStaffLateEarlyReport.Click += new System.EventHandler(this.mnuStaffLateEarlyReport_Click);
            // 
            // mnuStaffPresentAbsentStatistics
            // 
            this.mnuStaffPresentAbsentStatistics.Name = "mnuStaffPresentAbsentStatistics";
            this.mnuStaffPresentAbsentStatistics.Size = new System.Drawing.Size(288, 22);
            this.mnuStaffPresentAbsentStatistics.Text = "Staff Attendance Statistics Report";
            this.mnuStaffPresentAbsentStatistics.Click += new System.EventHandler(this.mnuStaffPresentAbsentStatistics_Click);
            // 
            // mnuSystemAdmin
            // 
            this.mnuSystemAdmin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuStaffSystemSettings,
            this.mnuPatch});
            this.mnuSystemAdmin.Image = ((System.Drawing.Image)(resources.GetObject("mnuSystemAdmin.Image")));
            this.mnuSystemAdmin.Name = "mnuSystemAdmin";
            this.mnuSystemAdmin.Size = new System.Drawing.Size(113, 20);
            this.mnuSystemAdmin.Text = "System Admin";
            // 
            // mnuStaffSystemSettings
            // 
            this.mnuStaffSystemSettings.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuStaffSystemSettings.Name = "mnuStaffSystemSettings";
            this.mnuStaffSystemSettings.Size = new System.Drawing.Size(180, 22);
            this.mnuStaffSystemSettings.Text = "System Settings";
            this.mnuStaffSystemSettings.Click += new System.EventHandler(this.mnuStaffSystemSettings_Click);
            // 
            // mnuPatch
            // 
            this.mnuPatch.BackColor = System.Drawing.Color.AliceBlue;
            this.mnuPatch.Name = "mnuPatch";
            this.mnuPatch.Size = new System.Drawing.Size(180, 22);
            this.mnuPatch.Text = "Patch";
            this.mnuPatch.Click += new System.EventHandler(this.mnuPatch_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.SystemColors.Control;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(174, 34);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(351, 24);
            this.lblMessage.TabIndex = 25;
            this.lblMessage.Text = "Bio metric main service is starting...  ";
            this.lblMessage.Visible = false;
            // 
            // MDIBioMetric
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(819, 439);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.staMain);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "MDIBioMetric";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BIO METRIC";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MDIBioMetric_Load);
            this.staMain.ResumeLayout(false);
            this.staMain.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolTip toolTip;
        internal System.Windows.Forms.StatusStrip staMain;
        internal System.Windows.Forms.ToolStripStatusLabel stripDate;
        internal System.Windows.Forms.ToolStripStatusLabel stripVersion;
        internal System.Windows.Forms.ToolStripStatusLabel stripUs;
        private NotificationWindow.PopupNotifier popupNotifier1;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem mnuMaster;
        private System.Windows.Forms.ToolStripMenuItem mnuMachine;
        private System.Windows.Forms.ToolStripMenuItem mnuSessionSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuSessionStudent;
        private System.Windows.Forms.ToolStripMenuItem mnuSessionStaff;
        private System.Windows.Forms.ToolStripMenuItem mnuEntry;
        private System.Windows.Forms.ToolStripMenuItem mnuExportStudent;
        private System.Windows.Forms.ToolStripMenuItem mnuManualReadStudent;
        private System.Windows.Forms.ToolStripMenuItem mnuExportStaff;
        private System.Windows.Forms.ToolStripMenuItem mnuManualReadStaff;
        private System.Windows.Forms.ToolStripMenuItem mnuSMS;
        private System.Windows.Forms.ToolStripMenuItem mnuStart;
        private System.Windows.Forms.ToolStripMenuItem mnuStop;
        private System.Windows.Forms.ToolStripMenuItem mnuReport;
        private System.Windows.Forms.ToolStripMenuItem mnuStudentreport;
        private System.Windows.Forms.ToolStripMenuItem mnuStudentCheckinCheckoutReport;
        private System.Windows.Forms.ToolStripMenuItem mnuStaffReport;
        private System.Windows.Forms.ToolStripMenuItem mnuStaffCheckinCheckoutReport;
        private System.Windows.Forms.ToolStripMenuItem mnuStaffLateEarlyReport;
        private System.Windows.Forms.ToolStripMenuItem mnuSystemAdmin;
        private System.Windows.Forms.ToolStripMenuItem mnuStaffSystemSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuPatch;
        private System.Windows.Forms.ToolStripMenuItem mnuSMSSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuSMSFormat;
        private System.Windows.Forms.ToolStripMenuItem mnuSMSLog;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ToolStripMenuItem mnuStaffPresentAbsentStatistics;

        #endregion
    }
}
