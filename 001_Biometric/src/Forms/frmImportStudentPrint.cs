/*
 * Shows a local RDLC report of students in a report viewer when the form loads. The caller fills
 * dtPrint and sets section, course and division before showing the form. The Load handler then
 * binds the table as the report's dataset and passes those values, plus a company name built from
 * ClsGeneral, as report parameters. With no rows, nothing is bound.
 */
using Biometric.Class;
using Microsoft.Reporting.WinForms;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Biometric.Forms
{
    public partial class frmImportStudentPrint : Form
    {
        /// <summary>
        /// Starts empty, so the report stays unbound unless the caller fills or replaces it before
        /// Load.
        /// </summary>
        public DataTable dtPrint = new DataTable();
        public string section;
        public string course;
        public string division;
        string reportPath;
        public frmImportStudentPrint()
        {
            InitializeComponent();
        }

        private void frmImportStudentPrint_Load(object sender, EventArgs e)
        {
            ClsGeneral.showTitleIcon(this);
            Microsoft.Reporting.WinForms.ReportDataSource datasource = new Microsoft.Reporting.WinForms.ReportDataSource();
            // Report files are looked up in an Rdlc folder next to the executable.
            reportPath = Application.StartupPath + "\\Rdlc\\";

            rvImportStudents.RefreshReport();
            if (dtPrint.Rows.Count > 0)
            {
                // Parts are joined with single spaces, so an empty middle name leaves two spaces
                // in a row.
                string Company = ClsGeneral.gCompanyFirstName + ' ' + ClsGeneral.gCompanyMiddleName + ' ' + ClsGeneral.gCompanyLastName;
                rvImportStudents.Visible = true;

                datasource.Name = "dsImportStudentPrint";//RDLC Report DataSet
                datasource.Value = dtPrint;
                // Clearing first leaves this table as the only bound dataset.
                rvImportStudents.LocalReport.DataSources.Clear();
                rvImportStudents.LocalReport.ReportPath = reportPath + "rdlcImportStudentPrint.rdlc";

                Microsoft.Reporting.WinForms.ReportParameter paramCompany = new Microsoft.Reporting.WinForms.ReportParameter("StrCompany", Company);

                Microsoft.Reporting.WinForms.ReportParameter paramSection = new Microsoft.Reporting.WinForms.ReportParameter("StrSection", section);

                Microsoft.Reporting.WinForms.ReportParameter paramCourse = new Microsoft.Reporting.WinForms.ReportParameter("StrCourse", course);

                Microsoft.Reporting.WinForms.ReportParameter paramDivision = new Microsoft.Reporting.WinForms.ReportParameter("StrDivision", division);

                rvImportStudents.LocalReport.SetParameters(new Microsoft.Reporting.WinForms.ReportParameter[] { paramCompany, paramSection, paramCourse, paramDivision });
                rvImportStudents.LocalReport.DataSources.Add(datasource);
                // This second refresh renders the report with the data and parameters just set.
                rvImportStudents.RefreshReport();
            }
        }
    }
}
