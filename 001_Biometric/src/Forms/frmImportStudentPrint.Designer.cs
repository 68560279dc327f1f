namespace Biometric.Forms
{
    partial class frmImportStudentPrint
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
            this.rvImportStudents.Location = new System.Drawing.Point(2, 1);
            this.rvImportStudents.Name = "rvImportStudents";
            this.rvImportStudents.Size = new System.Drawing.Size(713, 603);
            this.rvImportStudents.TabIndex = 0;
            // 
            // frmImportStudentPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(714, 606);
            this.Controls.Add(this.rvImportStudents);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmImportStudentPrint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export Student";
            this.Load += new System.EventHandler(this.frmImportStudentPrint_Load);
            this.ResumeLayout(false);
        }

        private Microsoft.Reporting.WinForms.ReportViewer rvImportStudents;
    }
}
