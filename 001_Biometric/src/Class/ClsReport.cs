using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace Biometric.Class
{
    /// <summary>
    /// What the report screens share: the filter value of a combo filled with the "All" row, and
    /// showing a result table through its RDLC in the Rdlc folder beside the program.
    /// </summary>
    internal class ClsReport
    {
        /// <summary>
        /// The chosen id, or 0, the procedures' "no filter", when "All" (gCnstAll) or nothing is
        /// chosen.
        /// </summary>
        public static int filterId(ComboBox cbo)
        {
            if (cbo.SelectedValue == null || Convert.ToInt32(cbo.SelectedValue) == ClsGeneral.gCnstAll)
            {
                return 0;
            }
            return Convert.ToInt32(cbo.SelectedValue);
        }

        /// <summary>
        /// Loads the RDLC with the school's name, the report title and the criteria text as its
        /// parameters and dtReport as its data set dataSetName.
        /// </summary>
        public static void showReport(ReportViewer rvReport, string rdlcName, string dataSetName, DataTable dtReport, string title, string criteria)
        {
            string Company = ClsGeneral.gCompanyFirstName + " " + ClsGeneral.gCompanyMiddleName + " " + ClsGeneral.gPlace;
            ReportDataSource datasource = new ReportDataSource();
            datasource.Name = dataSetName;
            datasource.Value = dtReport;
            rvReport.LocalReport.DataSources.Clear();
            rvReport.LocalReport.ReportPath = Application.StartupPath + "\\Rdlc\\" + rdlcName;
            rvReport.LocalReport.SetParameters(new ReportParameter[] { new ReportParameter("StrCompany", Company), new ReportParameter("StrReportTitle", title), new ReportParameter("StrCriteria", criteria) });
            rvReport.LocalReport.DataSources.Add(datasource);
            rvReport.RefreshReport();
        }
    }
}
