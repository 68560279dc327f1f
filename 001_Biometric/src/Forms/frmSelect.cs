/*
 * The caller sets the public fields and calls LoadSelectDet and currColWidth before the form
 * loads, because frmSelect_Load reads them to place the form and fillGrid builds its one query
 * from them. fillGrid selects the display columns plus the id column, binds the result to the grid
 * and hides the id. txtSearch_TextChanged then filters that loaded table in memory, without going
 * back to the database. SelectRow is reached by the button or by a double-click; it copies the
 * hidden id into the shared ClsGeneral field and closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Biometric.Class;

namespace Biometric.Forms
{
    /// <summary>
    /// Pick list over one table: the caller names the id column and ten column slots
    /// (LoadSelectDet), of which the first currCols (up to five, one caption each) are shown, the
    /// table, filter and order, the captions and relative widths. The chosen row's id is left in
    /// ClsGeneral.gSelectReturnId, or -1 when the form closes without a choice.
    /// </summary>
    public partial class frmSelect : Form
    {
        private string cnstFormCaption = "Select";
        /// <summary>
        /// Slot 0 holds the id column and slots 1 to 10 the display columns, in LoadSelectDet's
        /// argument order.
        /// </summary>
        private string[] selectCols = new string[11];
        /// <summary>
        /// One relative weight per display slot; fillGrid passes on only the first currCols of
        /// them.
        /// </summary>
        private double[] colWidths = new double[10];
        private DataTable dtSelect = new DataTable();

        public string currTable = "";
        /// <summary>
        /// Defaults to an always-true condition so the generated SELECT has a valid WHERE clause
        /// when the caller sets no filter.
        /// </summary>
        public string currWhere = "1=1 ";
        public string currOrderBy = "";
        public bool IsExtendedSearch = false;
        public int currLeft;
        public int currTop;
        /// <summary>
        /// Besides counting the display columns, this is also the grid index of the hidden id
        /// column, which is appended after them.
        /// </summary>
        public int currCols = 1;
        public string currCapName1 = "";
        public string currCapName2 = "";
        public string currCapName3 = "";
        public string currCapName4 = "";
        public string currCapName5 = "";

        public frmSelect()
        {
            InitializeComponent();
        }

        public void LoadSelectDet(string idCol, string col1, string col2, string col3, string col4, string col5,
            string col6, string col7, string col8, string col9, string col10)
        {
            selectCols = new string[] { idCol, col1, col2, col3, col4, col5, col6, col7, col8, col9, col10 };
        }

        public void currFormHW(int height, int width)
        {
            // Size takes width first, the reverse of this method's height, width order.
            Size = new Size(width, height);
        }

        public void currColWidth(double w1, double w2, double w3, double w4, double w5,
            double w6, double w7, double w8, double w9, double w10)
        {
            colWidths = new double[] { w1, w2, w3, w4, w5, w6, w7, w8, w9, w10 };
        }

        private void frmSelect_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Reset first, so closing without a choice, or a failure below, leaves -1 rather
                // than an id from an earlier use.
                ClsGeneral.gSelectReturnId = -1;
                ClsGeneral.showTitleIcon(this);
                Location = new Point(currLeft, currTop);
                lblSearch.Visible = IsExtendedSearch;
                txtSearch.Visible = IsExtendedSearch;
                fillGrid();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void fillGrid()
        {
            string[] captions = { currCapName1, currCapName2, currCapName3, currCapName4, currCapName5 };
            // The display columns come first and the id column last, hidden.
            List<string> cols = new List<string>();
            // Example: with currCols 2 the list is col1, col2, idCol, joined by ClsProject.strCSV
            // into the SELECT list, so grid columns 0 and 1 are shown and column 2 holds the id.
            for (int i = 1; i <= currCols; i++)
            {
                cols.Add(selectCols[i]);
            }
            cols.Add(selectCols[0]);
            string strSql = "SELECT " + ClsProject.strCSV(cols.ToArray()) + " FROM " + currTable + " WHERE " + currWhere;
            if (currOrderBy != "")
            {
                strSql += " ORDER BY " + currOrderBy;
            }
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(strSql, ClsConnection.conSchool));
            dtSelect = new DataTable();
            da.Fill(dtSelect);
            dgvSelect.DataSource = dtSelect;

            // The display columns share the grid by their weights.
            List<double> widths = new List<double>();
            for (int i = 0; i < currCols; i++)
            {
                // Captions match display columns by position, the i-th caption naming the i-th
                // column.
                dgvSelect.Columns[i].HeaderText = captions[i];
                widths.Add(colWidths[i]);
            }
            // The id column stays in the data so SelectRow can read it from the current row.
            dgvSelect.Columns[currCols].Visible = false;
            ClsProject.uDgdSetColumnWidthAuto(dgvSelect, widths);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Quotes are doubled for the filter's string literal, and [, * and % are wrapped in
            // brackets so LIKE treats them as plain characters; for example 50% becomes 50[%].
            string text = txtSearch.Text.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
            List<string> filters = new List<string>();
            for (int i = 0; i < currCols; i++)
            {
                // Each display column is turned into text so number or date columns match by
                // substring too; the id column at index currCols is left out.
                filters.Add("Convert([" + dtSelect.Columns[i].ColumnName + "], 'System.String') LIKE '%" + text + "%'");
            }
            // An empty box clears the filter; otherwise a row stays if any display column contains
            // the text.
            dtSelect.DefaultView.RowFilter = text == "" ? "" : string.Join(" OR ", filters);
        }

        private void SelectRow()
        {
            if (dgvSelect.CurrentRow == null)
            {
                MessageBox.Show("Select a Row", cnstFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The warning path above keeps the form open and leaves gSelectReturnId at -1.
            ClsGeneral.gSelectReturnId = Convert.ToInt32(dgvSelect.CurrentRow.Cells[currCols].Value);
            Close();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            SelectRow();
        }

        private void dgvSelect_DoubleClick(object sender, EventArgs e)
        {
            SelectRow();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
