/*
 * Previews a local RDLC report of the rows the caller puts in dtPrint. On load, if the table has
 * rows, it binds them under the name dsImportStaffPrint and passes the company name plus the
 * section, staff group and designation strings as parameters, so callers set those fields before
 * showing the form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Biometric.Class;
using Microsoft.Reporting.WinForms;

namespace Biometric.Forms
{
    public partial class frmImportStaffPrint : Form
    {
        private string cnstFormCaption = "Import Staffs";
        /// <summary>
        /// With no rows, the viewer is only refreshed and shows no report.
        /// </summary>
        public DataTable dtPrint = new DataTable();
        public string section;
        public string StaffGroup;
        public string Designation;
        private string reportPath;

        public frmImportStaffPrint()
        {
            InitializeComponent();
        }

        private void frmImportStaffPrint_Load(object sender, EventArgs e)
        {
            ClsGeneral.showTitleIcon(this);
            ReportDataSource rptdataSource = new ReportDataSource();
            // Resolved from the executable's folder, not the working directory.
            reportPath = Application.StartupPath + @"\Rdlc\";
            rvImportStudents.RefreshReport();
            if (dtPrint.Rows.Count > 0)
            {
                // An empty middle name leaves a double space between first and last names.
                var companyName = ClsGeneral.gCompanyFirstName + " " + ClsGeneral.gCompanyMiddleName + " " + ClsGeneral.gCompanyLastName;
                rvImportStudents.Visible = true;
                rptdataSource.Name = "dsImportStaffPrint";
                rptdataSource.Value = dtPrint;
                rvImportStudents.LocalReport.DataSources.Clear();
                rvImportStudents.LocalReport.ReportPath = reportPath + "rdlcImportStaffPrint.rdlc"; // Path of our Report
                var paramCompany = new ReportParameter("StrCompany", companyName);
                var paramSection = new ReportParameter("StrSection", section);
                var paramStaffGroup = new ReportParameter("StrStaffGroup", StaffGroup);
                var paramDesignation = new ReportParameter("StrDesignation", Designation);
                rvImportStudents.LocalReport.SetParameters(new ReportParameter[] { paramCompany, paramSection, paramStaffGroup, paramDesignation });
                rvImportStudents.LocalReport.DataSources.Add(rptdataSource);
                // This refresh renders with the bound data and parameters.
                rvImportStudents.RefreshReport();
            }
        }
    }
}
