/*
 * Form and data helpers built on the shared connections in ClsConnection. ucboFillBySort writes a
 * SELECT from table and column names, can union in a row from the Alls table, and binds a ComboBox
 * to a sorted DataView of the result; strCSV and left assemble its column lists. Other members
 * read values from the databases: new ids, the server clock, session limits in
 * BioSchoolSessionSetting and key/value pairs in Params. isWorkingDay and isStaffWorkingDay
 * combine IsWeekend with calendar rows to decide whether a day counts for attendance. The rest
 * size grid columns, reset text boxes and filter numeric key presses.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using BioMetrixCore;
using Biometric;
using System.Collections.Generic;
using Microsoft.VisualBasic;

namespace Biometric.Class
{

    internal class ClsProject
    {
        /// <summary>
        /// Table and column names go into the SQL as text, so they must be valid identifiers. With
        /// addAll, the query is a UNION whose first branch is the Alls table's id, Description and
        /// -9999, so the other table's columns must line up with those three. The bound and display
        /// columns are then renamed to Id and Description to match the union's column names.
        /// </summary>
        public static void ucboFillBySort(string strBoundColumn, string strlistField, string strTable,
        ComboBox cbo, SqlConnection conVal, bool PointToFirst = false, bool addAll = false, int SortOrderFieldInDBC = 2,
                string SortOrderFieldNotInDBC = "''")
        {

            string strSql;
            DataSet dtSet;
            DataView dtView;
            string strSortOrder;

            // The default argument is the two-character text '' (two quote marks), not an empty
            // string. That makes this branch the default, and the literal '' becomes a constant
            // sort column in the select list, named SortOrderField like the sort field below.
            if (SortOrderFieldNotInDBC.Length != 0) //Sort Order Field Not In DBC
            {

                if (addAll == true)
                {
                    // The -9999 row sorts ahead of every table row whose SortOrderField value is
                    // greater, which puts the Alls entry at the top.
                    strSql = " SELECT Id, Description, SortOrderField "
                        + " FROM (SELECT id,  Description, -9999 AS SortOrderField "
                        + " FROM Alls UNION ALL SELECT "
                        + strCSV(strBoundColumn, strlistField, SortOrderFieldNotInDBC)
                        + " FROM " + strTable + ") as Qry ";

                    strSortOrder = "SortOrderField";
                    strBoundColumn = "Id";
                    strlistField = "Description";

                }
                else
                {
                    // The given sort expression is aliased SortOrderField so the DataView below
                    // can sort on a fixed name.
                    strSql = "SELECT " + strCSV(strBoundColumn, strlistField, SortOrderFieldNotInDBC + " AS SortOrderField")
                            + " FROM " + strTable;
                    strSortOrder = "SortOrderField";

                }
            }
            else //Sort Order Field In DBC
            {

                if (addAll == true)
                {

                    // Table rows all get SortOrder -1 and the Alls row gets -9999, so the Alls row
                    // comes first and the second sort key orders the rest.
                    strSql = "SELECT Id, Description, SortOrder "
                        + " FROM (SELECT id, Description,"
                        + "-9999 AS SortOrder FROM Alls"
                        + " UNION ALL SELECT " + strCSV(strBoundColumn, strlistField)
                        + ", -1 AS SortOrder FROM " + strTable + ") AS Qry ";

                    strBoundColumn = "Id";
                    strlistField = "Description";

                    // SortOrderFieldInDBC 1 sorts by the bound column and any other value sorts by
                    // the display column; both names are already Id and Description here.
                    if (SortOrderFieldInDBC == 1)
                    {
                        strSortOrder = "SortOrder," + strBoundColumn;
                    }
                    else
                    {
                        strSortOrder = "SortOrder," + strlistField; ;
                    }

                }
                else
                {
                    strSql = "SELECT " + strCSV(strBoundColumn, strlistField) + " FROM " + strTable;
                    if (SortOrderFieldInDBC == 1)
                    {
                        strSortOrder = strBoundColumn;
                    }
                    else
                    {
                        strSortOrder = strlistField;

                    }
                }


            }

            SqlDataAdapter dAdapter = new SqlDataAdapter(new SqlCommand(strSql, conVal));
            dtSet = new DataSet();

            dAdapter.Fill(dtSet);

            // Academic years are listed newest first. In the addAll branches strBoundColumn has
            // already become Id, so this case applies only without addAll.
            if (strBoundColumn == "AcademicYearID")
            {
                dtView = new DataView(dtSet.Tables[0], " ", "AcademicYearID desc", DataViewRowState.OriginalRows);//sorted in descending order
            }
            else
            {
                // A blank row filter keeps every row, and OriginalRows still shows them all
                // because Fill leaves the rows unchanged.
                dtView = new DataView(dtSet.Tables[0], " ", strSortOrder, DataViewRowState.OriginalRows);
            }
            cbo.DisplayMember = strlistField;
            cbo.ValueMember = strBoundColumn;
            cbo.DataSource = dtView;


            // Binding selects the first item, so PointToFirst false clears that selection to leave
            // the box empty.
            if (PointToFirst == false)
                cbo.SelectedIndex = -1;
        }


        /// <summary>
        /// Same quoting as ClsGeneral.strSQL: quotes doubled, text trimmed and enclosed in single
        /// quotes.
        /// </summary>
        public static string strSQL(string str)
        {
            // when a single quote is encountered in a SQL string, it must be 
            //    doubled to avoid it being perceived as a delimiter
            string strN2Q = Strings.Trim(Strings.Replace(str, "'", "''", 1, -1, CompareMethod.Binary));

            // return the string correctly bounded with enclosing quotes
            return "'" + strN2Q + "'";
        }

        /// <summary>
        /// Joins the arguments with commas, e.g. ("Id","Name","''") gives "Id,Name,''". With no
        /// arguments the text is empty and left receives -1, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string strCSV(params string[] strValues)
        {
            //Returns strring passed to it separated by a comma as the delimiter
            string strCSVs = string.Empty;
            foreach (var item in strValues)
            {
                strCSVs += item + ",";
            }
            return strCSVs = left(strCSVs, strCSVs.Length - 1);

        }
        /// <summary>
        /// Returns the first left characters; a count below zero or past the length throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string left(string s, int left)
        {
            return s.Substring(0, left);
        }

        /// <summary>
        /// Empties each box and resets its Tag to -1L, the value ClsGeneral.gCnstInitialState uses
        /// for no record.
        /// </summary>
        public static void ClearTextbox(List<TextBox> textboxes)
        {
            foreach (TextBox item in textboxes)
            {
                item.Text = "";
                item.Tag = -1L;
            }
        }



        /// <summary>
        /// Returns one more than the largest value in fldnm, or 1 for an empty table, e.g. a
        /// maximum of 41 gives 42. When tranOb is given it must be a SqlTransaction on conVal, or
        /// the cast or the command fails. The result passes through ToInt32 before widening to
        /// long, so a value above Int32.MaxValue throws OverflowException.
        /// </summary>
        public static long getNewId(string fldnm, string tableName, System.Data.SqlClient.SqlConnection conVal = null, object tranOb = null)
        {

            string strId = "SELECT ISNULL(MAX(" + fldnm + "),0) + 1" +
                " FROM " + tableName;
            SqlCommand cmd;

            if (conVal != null)
            {
                cmd = new SqlCommand(strId, conVal);
            }
            else
            {
                cmd = new SqlCommand(strId, conVal);
            }

            if (tranOb != null)
            {
                cmd.Transaction = (SqlTransaction)tranOb;
            }
            return Convert.ToInt32(cmd.ExecuteScalar());
        }
        /// <summary>
        /// Unlike ClsConnection.getServerDate, this reads the school server and returns date and
        /// time as text in the current culture; isWorkingDay parses it back with
        /// Convert.ToDateTime.
        /// </summary>
        public static string getServerDate()
        {
            return new SqlCommand("SELECT GETDATE() AS Date", ClsConnection.conSchool).ExecuteScalar().ToString();
        }

        /// <summary>
        /// Splits the grid width less 22 pixels among the columns in proportion to widths. For
        /// example, a 422-pixel grid with widths {1, 3} gives 400 / 4 = 100 pixels per unit, so
        /// columns of 100 and 300. Entry i sizes column i, so widths must not have more entries
        /// than the grid has columns, and a zero entry hides its column.
        /// </summary>
        public static void uDgdSetColumnWidthAuto(DataGridView dgv, List<double> widths)
        {
            //Sum the widths. So the total sum

            double totalwidthsUnits = 0;
            double totalwidthsUnitsPerPixel;
            int i = 0;

            foreach (double width in widths)
            {
                totalwidthsUnits = width + totalwidthsUnits;
            }

            totalwidthsUnitsPerPixel = (dgv.Width - 22) / totalwidthsUnits;
            foreach (double width in widths)
            {
                dgv.Columns[i].Width = (int)(width * totalwidthsUnitsPerPixel);
                if (width == 0)
                {
                    dgv.Columns[i].Visible = false;
                }
                i++;
            }

        }

        /// <summary>
        /// Key filter for numeric entry. Digits stop once decimalPlace digits follow the point, and
        /// a second separator is rejected. With NetgativeSign true, one negative sign is taken at
        /// the start of the text; with it false, the sign passes through. Group separators and
        /// backspace pass, and every other key is blocked. The checks look for "." in the text, so they only match a
        /// culture whose separator is ".".
        /// </summary>
        public static void decimalTextBox(TextBox txt,
            System.Windows.Forms.KeyPressEventArgs e, int decimalPlace = 2, bool NetgativeSign = false)
        {

            string keyText = e.KeyChar.ToString();
            System.Globalization.NumberFormatInfo currentCInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string numericSeparator = currentCInfo.NumberDecimalSeparator;
            string thousandSeparator = currentCInfo.NumberGroupSeparator;
            string netgativeSign = currentCInfo.NegativeSign;

            if (char.IsDigit(e.KeyChar)) // allow digit according to your formate
            {
                // The part from the point onward includes the point. With decimalPlace 2, the text
                // "12.3" gives ".3" (length 2) and still takes a digit, while "12.34" gives ".34"
                // (length 3) and refuses one. Digits typed with the caret at or before the point
                // are accepted.
                if (txt.Text.Contains(".") &&
                    txt.Text.Trim().Remove(0, txt.Text.Trim().IndexOf(".")).Length > decimalPlace &&
                    txt.SelectionStart > txt.Text.Trim().IndexOf("."))// allow two digit after .
                {
                    e.Handled = true; // not allow digit
                    return;
                }
            }
            else if (keyText.Equals(numericSeparator)) // allow only single .
            {
                if (txt.Text.Contains("."))
                {
                    e.Handled = true;
                    return;
                }
                else
                {
                    e.Handled = false;
                    return;
                }


            }
            else if (keyText.Equals(netgativeSign))
            {
                if (NetgativeSign == true)
                {
                    if (txt.Text.Contains("-"))
                    {
                        e.Handled = true;
                        return;
                    }
                    // The sign is accepted only with no '-' already in the text and the caret at
                    // position 0.
                    if (txt.SelectionStart != 0)
                    {
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        e.Handled = false;
                        return;
                    }
                }
            }
            else if (keyText.Equals(thousandSeparator)) // for thousand
            {

            }
            else if (Convert.ToInt32(e.KeyChar) == 8) // for backspace
            {

            }

            else
            {
                // Letters and other symbols end here, marked handled so they never reach the box.
                e.Handled = true; // other case are not allow
            }
        }

        /// <summary>
        /// Each of these getters reads one column of BioSchoolSessionSetting on the school
        /// connection, taking the first row. An empty table makes ExecuteScalar return null, so the
        /// getters that call ToString throw NullReferenceException. getFNEndtime and getMinGap
        /// instead convert null to DateTime.MinValue and 0.
        /// </summary>
        public static DateTime getFNStarttime()
        {
            return Convert.ToDateTime(new SqlCommand("SELECT FNStartTime FROM BioSchoolSessionSetting",
                ClsConnection.conSchool).ExecuteScalar().ToString());
        }

        public static DateTime getFNStartlimit()
        {
            return Convert.ToDateTime(new SqlCommand("SELECT FNStartLimit FROM " +
                            "BioSchoolSessionSetting", ClsConnection.conSchool).ExecuteScalar().ToString());
        }

        public static DateTime getFNEndtime()
        {
            return Convert.ToDateTime(new SqlCommand("SELECT FNEndTime FROM BioSchoolSessionSetting"
                , ClsConnection.conSchool).ExecuteScalar());
        }

        public static DateTime getFNEndlimit()
        {
            return Convert.ToDateTime(new SqlCommand("SELECT FNEndLimit FROM BioSchoolSessionSetting",
                ClsConnection.conSchool).ExecuteScalar().ToString());
        }

        public static DateTime getANStarttime()
        {
            return Convert.ToDateTime(new SqlCommand("SELECT ANStartTime FROM BioSchoolSessionSetting",
                ClsConnection.conSchool).ExecuteScalar().ToString());
        }

        public static DateTime getANStartlimit()
        {
            return Convert.ToDateTime(new SqlCommand("SELECT ANStartLimit FROM " +
                            "BioSchoolSessionSetting", ClsConnection.conSchool).ExecuteScalar().ToString());
        }

        public static DateTime getANEndtime()
        {
            return Convert.ToDateTime(new SqlCommand("SELECT ANEndTime FROM BioSchoolSessionSetting",
               ClsConnection.conSchool).ExecuteScalar().ToString());
        }

        public static DateTime getANEndlimit()
        {
            return Convert.ToDateTime(new SqlCommand("SELECT ANEndLimit FROM BioSchoolSessionSetting",
                ClsConnection.conSchool).ExecuteScalar().ToString());
        }

        public static string getReadInterval()
        {
            return new SqlCommand("SELECT ReadInterval FROM BioSchoolSessionSetting",
               ClsConnection.conSchool).ExecuteScalar().ToString();
        }

        public static double getMinGap()
        {
            return Convert.ToDouble(new SqlCommand("SELECT MinGap FROM BioSchoolSessionSetting",
                     ClsConnection.conSchool).ExecuteScalar());
        }

        /// <summary>
        /// Looks for a calendar row for the division's course on today's server date, written as
        /// dd/MMM/yyyy. A weekend with a row and a weekday without a row count as working, while a
        /// weekend without a row and a weekday with a row do not. Only the presence of a row
        /// matters; the Holiday value itself is not examined.
        /// </summary>
        public static bool isWorkingDay(int divisionId)
        {
            SqlDataAdapter dAdapter = new SqlDataAdapter(new SqlCommand(" SELECT StudentCalendarDetails.Holiday FROM Divisions INNER JOIN " +
                            " StudentCalendarDetails ON Divisions.CourseID = " +
                            " StudentCalendarDetails.CourseId Where Divisions.divisionID = " + divisionId.ToString() +
                            " And StudentCalendarDetails.Calendardate = '" + Convert.ToDateTime(getServerDate()).
                            ToString("dd/MMM/yyyy") + "'", ClsConnection.conSchool));
            DataSet Sed = new DataSet();
            dAdapter.Fill(Sed);
            Sed.Dispose();
            if (IsWeekend(Convert.ToDateTime(getServerDate())) && Sed.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else if (IsWeekend(Convert.ToDateTime(getServerDate())) && Sed.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            else if (!IsWeekend(Convert.ToDateTime(getServerDate())) && Sed.Tables[0].Rows.Count == 0)
            {
                return true;
            }
            return false;
        }

        public static bool IsWeekend(DateTime dateToCheck)
        {
            DayOfWeek dayVal = dateToCheck.DayOfWeek;
            // Only Saturday and Sunday count as weekend days.
            if (dayVal == DayOfWeek.Saturday || dayVal == DayOfWeek.Sunday)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates the value of an existing key only; a missing key changes no rows and nothing is
        /// added. A null value is stored as DBNull.
        /// </summary>
        public static void saveParams(string varnm, string value, System.Data.SqlClient.SqlConnection conVal, SqlTransaction tranOb = null)
        {

            string str;
            SqlCommand cmd;

            str = "UPDATE Params SET SValue=@SValue WHERE SKey=@SKey";

            cmd = new SqlCommand(str, conVal);
            cmd.Parameters.AddWithValue("@SValue", (object)value ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@SKey", (object)varnm ?? DBNull.Value);

            if (tranOb != null)
            {
                cmd.Transaction = tranOb;
            }

            cmd.ExecuteNonQuery();
            cmd.Dispose();

        }


        /// <summary>
        /// The key is sent with a space appended, and SQL Server ignores trailing spaces when
        /// comparing strings, so it still matches the stored key. With several matches the first
        /// row's value is returned; with none, InvalidOperationException is thrown.
        /// </summary>
        public static string getParams(string varnm, System.Data.SqlClient.SqlConnection conVal, SqlTransaction tranOb = null)
        {
            string str;
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand();
            str = "SELECT SValue FROM Params WHERE SKey=@SKey";
            cmd.CommandText = str;
            cmd.Connection = conVal;
            cmd.Parameters.AddWithValue("@SKey", varnm + " ");
            if (tranOb != null)
            {
                cmd.Transaction = tranOb;
            }
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
            da.Dispose();
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["SValue"].ToString();
            }
            else
            {
                throw new InvalidOperationException("Not found in Params,Contact Software Vendor");
            }
        }

        /// <summary>
        /// Sets Enabled to value on each picker, so passing true enables them.
        /// </summary>
        public static void DisableTextbox(List<DateTimePicker> dateTimePicker, bool value)
        {
            foreach (DateTimePicker item in dateTimePicker)
            {
                item.Enabled = value;
            }
        }

        /// <summary>
        /// Reads the staff member's dates from Register.dbo.StaffRegister on ClsConnection.conReg,
        /// whatever conVal is. Returns false when attDate is before the joining date or after the
        /// leaving date. The leaving date is checked only when a joining date is stored, and a
        /// staff id with no register row skips both checks.
        /// </summary>
        public static bool isStaffWorkingDay(int staffId, string attDate, System.Data.SqlClient.SqlConnection conVal)
        {
            SqlDataAdapter dAdapter = new SqlDataAdapter(new SqlCommand("SELECT DOAUnderMgmt, DateOfLeaving" +
                " FROM Register.dbo.StaffRegister" +
                " WHERE StaffID = " + staffId.ToString(), ClsConnection.conReg));

            DataSet Sed = new DataSet();
            dAdapter.Fill(Sed);

            // check joining and leaving date
            if (Sed != null && Sed.Tables[0].Rows.Count > 0)
            {
                if (Sed.Tables[0].Rows[0]["DOAUnderMgmt"] != DBNull.Value)
                {
                    if (Convert.ToDateTime(Sed.Tables[0].Rows[0]["DOAUnderMgmt"]) > Convert.ToDateTime(attDate))
                    {
                        return false;
                    }
                    if (Sed.Tables[0].Rows[0]["DateOfLeaving"] != DBNull.Value)
                    {
                        if (Convert.ToDateTime(Sed.Tables[0].Rows[0]["DateOfLeaving"]) < Convert.ToDateTime(attDate))
                        {
                            return false;
                        }
                    }
                }

            }

            // Get staff working days
            Sed.Dispose();
            // The calendar lookup runs on conVal. As in isWorkingDay, a weekend day with a row or
            // a weekday without one counts as working, e.g. a Saturday with a StaffCalendarDetails
            // row returns true; every other case returns false.
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("SELECT Holiday" +
                " FROM StaffCalendarDetails" +
                " WHERE StaffId = " + staffId.ToString() +
                " And Calendardate = " + ClsGeneral.strSQL(Convert.ToDateTime(attDate).ToString("dd/MMM/yyyy")), conVal));

            Sed = new DataSet();
            bool working = false;
            da.Fill(Sed);

            if (Sed.Tables[0].Rows.Count >= 0)
            {
                if (IsWeekend(Convert.ToDateTime(attDate)) && Sed.Tables[0].Rows.Count > 0)
                {
                    working = true;
                }
                else if (!IsWeekend(Convert.ToDateTime(attDate)) && Sed.Tables[0].Rows.Count == 0)
                {
                    working = true;
                }
            }
            return working;
        }


    }
}
