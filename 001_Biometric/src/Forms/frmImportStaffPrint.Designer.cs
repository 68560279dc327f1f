namespace Biometric.Forms
{
    partial class frmImportStaffPrint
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
            this.rvImportStudents = new Microsoft.Reporting.WinForms.ReportViewer();
            this.SuspendLayout();
            // 
            // rvImportStudents
            // 
            this.rvImportStudents.Location = new System.Drawing.Point(0, 2);
            this.rvImportStudents.Name = "rvImportStudents";
            this.rvImportStudents.Size = new System.Drawing.Size(654, 437);
            this.rvImportStudents.TabIndex = 1;
            // 
            // frmImportStaffPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 439);
            this.Controls.Add(this.rvImportStudents);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmImportStaffPrint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Staff ";
            this.Load += new System.EventHandler(this.frmImportStaffPrint_Load);
            this.ResumeLayout(false);
        }

        private Microsoft.Reporting.WinForms.ReportViewer rvImportStudents;
    }
}
