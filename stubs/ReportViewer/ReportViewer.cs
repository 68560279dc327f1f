// Stand-in for the ReportViewer WinForms control (assembly Microsoft.Reporting.WinForms): ReportViewer, its
// LocalReport, ReportDataSource and ReportParameter, with only the members the forms use. It is a plain
// stand-in for a renderer: RefreshReport reads the report definition (RDLC) at LocalReport.ReportPath and
// shows an error text when it cannot; otherwise it shows the parameters and, for each data set of the RDLC,
// the rows of the data source of the same name with the RDLC's fields, in a grid. The report body's layout
// and expressions are not rendered.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly LocalReport localReport = new LocalReport();

        public LocalReport LocalReport
        {
            get { return localReport; }
        }

        /// <summary>Renders the local report again; with no report path the viewer stays blank.</summary>
        public void RefreshReport()
        {
            SuspendLayout();
            var old = Controls.Cast<Control>().ToList();
            Controls.Clear();
            old.ForEach(c => c.Dispose());
            if (!string.IsNullOrEmpty(localReport.ReportPath))
            {
                Control page;
                try
                {
                    page = Render(XDocument.Load(localReport.ReportPath));
                }
                catch (Exception ex)
                {
                    page = new Label
                    {
                        Text = "An error occurred during local report processing." + Environment.NewLine + ex.Message,
                        ForeColor = Color.Red,
                        Dock = DockStyle.Fill
                    };
                }
                Controls.Add(page);
            }
            ResumeLayout();
        }

        private Control Render(XDocument definition)
        {
            XElement report = definition.Root;
            var page = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, AutoScroll = true };
            var parameterNames = Elements(report, "ReportParameters", "ReportParameter").Select(p => (string)p.Attribute("Name")).ToList();
            foreach (ReportParameter parameter in localReport.Parameters)
            {
                if (!parameterNames.Contains(parameter.Name))
                    throw new ArgumentException("An attempt was made to set a report parameter '" + parameter.Name + "' that is not defined in this report.");
            }
            var heading = new Label { AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            heading.Text = string.Join(Environment.NewLine, parameterNames.Select(name =>
            {
                ReportParameter parameter = localReport.Parameters.FirstOrDefault(p => p.Name == name);
                return name + ": " + (parameter == null ? "" : parameter.Value);
            }));
            page.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            page.Controls.Add(heading);
            foreach (XElement dataSet in Elements(report, "DataSets", "DataSet"))
            {
                string name = (string)dataSet.Attribute("Name");
                ReportDataSource source = localReport.DataSources.FirstOrDefault(s => s.Name == name);
                if (source == null)
                    throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + name + "'.");
                page.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
                page.Controls.Add(Grid(dataSet, (DataTable)source.Value));
            }
            return page;
        }

        /// <summary>One column per RDLC field, filled from the data table's column that the field names.</summary>
        private static DataGridView Grid(XElement dataSet, DataTable rows)
        {
            var grid = new DataGridView
            {
                Name = (string)dataSet.Attribute("Name"),
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false
            };
            var fields = Elements(dataSet, "Fields", "Field").ToList();
            foreach (XElement field in fields)
                grid.Columns.Add((string)field.Attribute("Name"), (string)field.Attribute("Name"));
            foreach (DataRow row in rows.Rows)
            {
                grid.Rows.Add(fields.Select(field =>
                {
                    string column = (string)field.Elements().First(e => e.Name.LocalName == "DataField");
                    return rows.Columns.Contains(column) ? row[column] : "#Error";
                }).ToArray());
            }
            return grid;
        }

        private static IEnumerable<XElement> Elements(XElement parent, string list, string item)
        {
            return parent.Elements().Where(e => e.Name.LocalName == list).Elements().Where(e => e.Name.LocalName == item);
        }
    }

    public class LocalReport
    {
        private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();
        internal readonly List<ReportParameter> Parameters = new List<ReportParameter>();

        public string ReportPath { get; set; }

        public Collection<ReportDataSource> DataSources
        {
            get { return dataSources; }
        }

        /// <summary>Sets the given parameters; a later value for the same name replaces the earlier one.</summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                Parameters.RemoveAll(p => p.Name == parameter.Name);
                Parameters.Add(parameter);
            }
        }
    }

    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        internal string Name { get; private set; }
        internal string Value { get; private set; }
    }
}
