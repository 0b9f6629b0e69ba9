/*
 * Compares purchase invoices from GSTR-2 JSON files with a second source: an Excel sheet when no
 * software type is given, or purchases fetched for the JSON month when one is given (the database
 * mode). Loaded data lives in the shared Data members, which this form and its modal dialogs
 * (GSTIN entry, sheet choice, column matching, export type) all read and write. In Excel mode the
 * mismatch grid is built by GetMismatch once both tables are present, whichever of the two is
 * loaded last. JSON files can be added repeatedly and later ones are merged into the first.
 * Invoice and supplier counts and tax totals are pushed to labels through BeginInvoke, and the
 * export button writes either a supplier-wise comparison or the match table.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace QualaVan
{
    public partial class QualaVanUI : Form
    {
        private DataGridView dataGridView1;
        private TableLayoutPanel tableLayoutPanel1;
        private HeadingBar headingBar1;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label_supplierName;
        private Label label_supplierGSTIN;
        private Label label_invoiceNo;
        private Label label_filter;
        private ALTAVEXComboBox altavexComboBox_filter;
        private ALTAVEXTextBox altavexTextBox_supplierName;
        private ALTAVEXTextBox altavexTextBox_supplierGSTIN;
        private ALTAVEXTextBox altavexTextBox_supplierInvNo;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel8;
        private TableLayoutPanel tableLayoutPanel9;
        private TableLayoutPanel tableLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel7;
        private LinkLabel linkLabel_source;
        private LinkLabel linkLabel_json;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label_full_match_inv;
        private Label label_partial_match_inv;
        private Label label_no_match_inv;
        private Label label_gst_excel;
        private Label label_gst_json;
        private Label label_gst_diff;
        private Label label15;
        private Label label16;
        private Label label17;
        private TableLayoutPanel tableLayoutPanel10;
        private TableLayoutPanel tableLayoutPanel11;
        private Label label18;
        private Label label_count_excel;
        private Label label_count_json;
        private Label label_no_of_inv_excel;
        private Label label_no_of_inv_json;
        private Label label_source_path;
        private Label label_json_path;
        private TableLayoutPanel tableLayoutPanel12;
        private TableLayoutPanel tableLayoutPanel13;
        private Label label2;
        private Label label_no_of_suppliers_excel;
        private Label label_no_of_suppliers_json;
        private Label label_sgst_excel;
        private Label label_sgst_json;
        private Label label_sgst_diff;
        private Label label_cgst_excel;
        private Label label_cgst_json;
        private Label label_cgst_diff;
        private Label label_igst_excel;
        private Label label_igst_json;
        private Label label_igst_diff;
        private Label label27;
        private Label label_cess_excel;
        private Label label_cess_json;
        private Label label_cess_diff;
        private ALTAVEXButton altavexButton_saveToExcel;
        private TableLayoutPanel tableLayoutPanel14;
        private LinkLabel linkLabel_help;
        private TableLayoutPanel tableLayoutPanel15;
        private TableLayoutPanel tableLayoutPanel16;
        private TableLayoutPanel tableLayoutPanel17;
        private TableLayoutPanel tableLayoutPanel18;
        private Label label_period;
        private Label label_gstin;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;

        /// <summary>
        /// Empty means Excel-versus-JSON mode; any other value switches Shown, the JSON handler and
        /// the labels to database mode.
        /// </summary>
        string _altavexSoftType = "";
        string _dataFolderName = "";
        /// <summary>
        /// Stays null until a comparison is stored here; the filter combo handler and the "match
        /// table" export both depend on it.
        /// </summary>
        DataTable _matchDataTable = null;
        private IContainer components = null;

        public QualaVanUI()
        {
            InitializeComponent();
            // The form and the grid are both double-buffered so that redrawing large result sets
            // does not flicker.
            this.DoubleBuffered = true;
            DGVDoubleBuffered(dataGridView1, true);
            // Only the UI thread's culture is set. Invariant formatting keeps '.' as the decimal
            // separator in the "###0.00" totals and keeps month names in English.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public QualaVanUI(string altavexSoftType, string dbFolderName)
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            DGVDoubleBuffered(dataGridView1, true);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            _altavexSoftType = altavexSoftType;
            _dataFolderName = dbFolderName;
        }

        private void QualaVanUI_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs once the form is visible, so the modal dialogs opened here appear on top of it.
        /// </summary>
        private void QualaVanUI_Shown(object sender, EventArgs e)
        {
            //If GST Mode
            if (_altavexSoftType == "")
            {
                // Setting the index raises SelectedIndexChanged. Because no comparison exists yet,
                // that handler's null check on _matchDataTable keeps it from filtering.
                altavexComboBox_filter.SelectedIndex = 0;
                // The GSTIN dialog stores its result in Data.UserGSTIN. A blank result ends the
                // application.
                GetGSTINUI objGetGSTINUI = new GetGSTINUI();
                objGetGSTINUI.ShowDialog();
                if (string.IsNullOrWhiteSpace(Data.UserGSTIN)) Application.Exit();
                label_gstin.Text = Data.UserGSTIN.Trim();
            }
            else
            {
                altavexComboBox_filter.SelectedIndex = 0;
                // If the database path cannot be set, the form closes. The Excel-side labels then
                // show "ALTAVEX" because the source is the database, not a spreadsheet.
                if (!SetDBPath()) this.Close();
                label_count_excel.Text = "ALTAVEX";
                label_gst_excel.Text = "ALTAVEX";
            }
        }

        /// <summary>
        /// Up and Down are taken over to move the grid row by row, staying on the first visible
        /// column. They pass through unchanged while the filter combo has focus, so its list can
        /// still be scrolled. Returning true marks the key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        // No is the default button, so pressing Enter at the prompt does not quit.
                        DialogResult exit = MessageBox.Show("Exit ALTAVEX GSTR-2 Matching Tool?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (exit == DialogResult.Yes) Application.Exit();
                        return true;
                    case Keys.Up:
                        if (altavexComboBox_filter.ContainsFocus == false)
                        {
                            try
                            {
                                // At the first row, index -1 throws. With no current cell,
                                // CurrentCell is null and throws. The empty catch leaves the
                                // selection where it was.
                                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex - 1].Cells[dataGridView1.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index];
                            }
                            catch { }
                            return true;
                        }
                        else { return false; }
                    case Keys.Down:
                        if (altavexComboBox_filter.ContainsFocus == false)
                        {
                            try
                            {
                                // Past the last row the index is out of range, and the exception
                                // is ignored the same way.
                                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex + 1].Cells[dataGridView1.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index];
                            }
                            catch { }
                            return true;
                        }
                        else { return false; }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void linkLabel_Excel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // An empty path means the file dialog was cancelled, and nothing further happens.
                Data.ExcelFilePath = GetFileName("EXCEL");
                if (!string.IsNullOrWhiteSpace(Data.ExcelFilePath))
                {
                    List<string> sheetNames = GetSheetsInExcel(Data.ExcelFilePath);
                    if (sheetNames != null && sheetNames.Count > 0)
                    {
                        SelectExcelSheetUI objSelectExcelSheetUI = new SelectExcelSheetUI(sheetNames);
                        // The handler is attached before ShowDialog because it runs while the
                        // sheet dialog is still open, once a sheet and header row are chosen.
                        objSelectExcelSheetUI.ExcelSheetAndHeaderRowSelected += new EventHandler(SelectExcelSheetUI_ExcelSheetAndHeaderRowSelected);
                        objSelectExcelSheetUI.ShowDialog();

                        if (Data.ExcelDataTable != null)
                        {
                            // A non-null Data.ExcelDataTable means the column matching finished.
                            // The source link is then disabled, so only one Excel sheet can be
                            // loaded.
                            linkLabel_source.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); }
        }

        private void linkLabel_JSON_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The link is disabled while the file loads. The early return below and the tail
                // of the method both restore it.
                linkLabel_json.Text = "Please Wait...";
                linkLabel_json.Enabled = false;
                Data.JSONFilePath = GetFileName("JSON");
                if (!string.IsNullOrWhiteSpace(Data.JSONFilePath))
                {
                    DataTable tempJSONDataTable = GetJSONPurchase(Data.JSONFilePath);
                    if (tempJSONDataTable == null || tempJSONDataTable.Rows.Count == 0)
                    {
                        linkLabel_json.Text = "Add JSON";
                        linkLabel_json.Enabled = true;
                        return;
                    }

                    // The first file becomes the JSON table, and each later file is merged into
                    // it, so several periods can be loaded side by side.
                    if (Data.JSONDataTable == null || Data.JSONDataTable.Rows.Count == 0) Data.JSONDataTable = tempJSONDataTable;
                    else Data.JSONDataTable.Merge(tempJSONDataTable);
                    if (Data.JSONDataTable != null)
                    {
                        // The initial prompt text (containing "<-") is cleared once, and then each
                        // file appends its month. For example, Data.Month "4" gives "APRIL" and
                        // then " | APR".
                        if (label_json_path.Text.Contains("<-")) label_json_path.Text = "";
                        label_json_path.Text += " | " + CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(Data.Month)).ToUpper().Substring(0, 3);
                        label_period.Text = Data.Year;
                        // Label updates run on a pool thread. UpdateJSONLabels marshals its writes
                        // back with BeginInvoke.
                        Task.Factory.StartNew(() =>
                        {
                            UpdateJSONLabels();
                        });

                        // A comparison is built here only in GST mode, where _altavexSoftType is
                        // empty, and only once the Excel data has also been loaded. In database
                        // mode the purchases are fetched for the whole calendar month of the JSON
                        // period.
                        if (Data.JSONDataTable != null && Data.ExcelDataTable != null && string.IsNullOrWhiteSpace(_altavexSoftType))
                        {
                            this.dataGridView1.DataSource = GetMismatch(Data.ExcelDataTable, Data.JSONDataTable);
                            SetDGVColumnsProperties();
                        }
                        else if (!string.IsNullOrWhiteSpace(_altavexSoftType))
                        {
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    // A non-numeric Month or Year makes Convert.ToInt32 throw, and
                                    // the catch shows the error. For example, month 2 of a leap
                                    // year asks for day 1 to day 29.
                                    int m = Convert.ToInt32(Data.Month);
                                    int y = Convert.ToInt32(Data.Year);
                                    GetALTAVEXPurchase(new DateTime(y, m, 1), new DateTime(y, m, DateTime.DaysInMonth(y, m)));
                                }
                                catch (Exception ex) { MessageBox.Show(ex.ToString()); return; }
                            });
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); }
            // The early return above skips this and resets the link itself.
            linkLabel_json.Text = "Add JSON";
            linkLabel_json.Enabled = true;
        }

        private void altavexTextBox_filter_TextChanged(object sender, EventArgs e)
        {
            // Filtering runs again on every text change, with no delay.
            FilterDGV();
        }

        private void altavexComboBox_filter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 (cleared combo) or a missing comparison skips filtering.
            if (altavexComboBox_filter.SelectedIndex >= 0 && _matchDataTable != null) FilterDGV();
        }

        private void altavexButton_SaveToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // The value is reset before the dialog opens, so closing it without a choice
                // leaves -1 and nothing is exported. A value of 0 exports the supplier-wise
                // comparison, and 1 exports the match table.
                Data.ExportReportType = -1;
                SelectExportReportTypeUI objSelectExportReportTypeUI = new SelectExportReportTypeUI();
                objSelectExportReportTypeUI.ShowDialog();
                if (Data.ExportReportType == 0) ExportToExcel(GetSupplierWiseComparison());
                else if (Data.ExportReportType == 1) ExportToExcel(_matchDataTable);
                altavexComboBox_filter.Focus();
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); }
        }

        private void linkLabel_help_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            HelpUI objHelpUI = new HelpUI();
            objHelpUI.ShowDialog();
        }

        private List<string> GetSheetsInExcel(string filePath)
        {
            try
            {
                // The ACE provider reads .xlsx files. HDR=YES treats the first row of the range as
                // column names, and IMEX=1 reads columns of mixed type as text.
                OleDbConnectionStringBuilder connectionString = new OleDbConnectionStringBuilder();
                connectionString.Provider = "Microsoft.ACE.OLEDB.12.0";
                connectionString.DataSource = filePath;
                connectionString.Add("Extended Properties", "Excel 12.0 Xml;HDR=YES;IMEX=1");
                List<string> sheets = new List<string>();

                using (OleDbConnection conn = new OleDbConnection(connectionString.ConnectionString))
                {
                    conn.Open();
                    // The Tables schema lists one row per worksheet, plus named ranges and filter
                    // ranges.
                    DataTable dtSheet = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    foreach (System.Data.DataRow drSheet in dtSheet.Rows)
                    {
                        // Real worksheet names end with "$" (before the closing quote of a quoted
                        // name). Other entries, such as filter ranges, are skipped.
                        if (drSheet["TABLE_NAME"].ToString().TrimEnd('\'').EndsWith("$")) //Checks whether row contains '_xlnm#_FilterDatabase' or sheet name(i.e. sheet name always ends with $ sign)
                        {
                            // For example, "Sheet1$" becomes "SHEET1". This is the name ReadExcel
                            // later puts in its query.
                            sheets.Add(drSheet["TABLE_NAME"].ToString().Replace("$", "").ToUpper());
                        }
                    }
                }
                return sheets;
            }
            catch (Exception ex) {
                // When the provider error text contains this code, the user is told to re-save the
                // file instead of seeing the raw exception. In both cases null is returned, so the
                // caller opens no sheet dialog.
                if (Convert.ToString(ex).ToUpper().Contains("0X80004005")) MessageBox.Show("Please open and SAVE the excel file once and then try again.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else MessageBox.Show(ex.ToString()); return null; }
        }

        private void SelectExcelSheetUI_ExcelSheetAndHeaderRowSelected(object sender, EventArgs e)
        {
            // Steps run in a fixed order: read the sheet, collect the cleaned header names, rename
            // the columns to match them, then let MatchColumnsUI map the columns and fill
            // Data.ExcelDataTable.
            DataTable excelDataTable = ReadExcel();
            if (excelDataTable != null)
            {
                List<string> headerCols = GetExcelColumnNames(excelDataTable);
                if (headerCols != null && headerCols.Count > 0)
                {
                    excelDataTable = RemoveSpecialCharsFromDataTableColumnNames(excelDataTable);
                    if (excelDataTable != null)
                    {
                        MatchColumnsUI objMatchColumnsUI = new MatchColumnsUI(headerCols, excelDataTable);
                        objMatchColumnsUI.ShowDialog();

                        if (Data.ExcelDataTable != null)
                        {
                            linkLabel_source.Text = "Excel";
                            label_source_path.Text = Data.ExcelFilePath;

                            // If a JSON file was loaded first, the comparison is built here.
                            // Otherwise the JSON handler builds it later.
                            if (Data.JSONDataTable != null && Data.ExcelDataTable != null)
                            {
                                this.dataGridView1.DataSource = GetMismatch(Data.ExcelDataTable, Data.JSONDataTable);
                                SetDGVColumnsProperties();
                            }
                            UpdateExcelLabels();
                        }
                    }
                }
            }
        }

        public DataTable ReadExcel()
        {
            try
            {
                DataTable dt = new DataTable();

                OleDbConnectionStringBuilder connectionString = new OleDbConnectionStringBuilder();
                connectionString.Provider = "Microsoft.ACE.OLEDB.12.0";
                connectionString.DataSource = Data.ExcelFilePath;
                connectionString.Add("Extended Properties", "Excel 12.0 Xml;HDR=YES;IMEX=1");

                using (OleDbConnection conn = new OleDbConnection(connectionString.ConnectionString))
                {
                    conn.Open();
                    // For example, sheet "SHEET1" with header row 3 gives [SHEET1$A3:Z]. Rows
                    // above the header are skipped, row 3 supplies the column names, and only
                    // columns A to Z are read.
                    string queryData = "SELECT * FROM [" + Data.ExcelSheetName + "$A" + Data.ExcelHeaderRowNo + ":Z]";
                    using (OleDbDataAdapter dataAdapter = new OleDbDataAdapter(queryData, conn))
                    {
                        dataAdapter.Fill(dt);
                    }
                    conn.Close();
                }
                dt.AcceptChanges();
                return dt;
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); return null; }
        }

        private List<string> GetExcelColumnNames(DataTable dt)
        {
            try
            {
                List<string> excelHeaders = new List<string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    // Everything but letters and digits is removed and the result is upper-cased.
                    // For example, "Invoice No." becomes "INVOICENO". A header such as "#" cleans
                    // to nothing and is left out of the list.
                    string cName = Regex.Replace(dc.ColumnName, "[^a-zA-Z0-9]", "").ToUpper().Trim();
                    if (!string.IsNullOrWhiteSpace(cName))
                    {
                        excelHeaders.Add(cName);
                    }
                }
                return excelHeaders;
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); return null; }
        }

        private DataTable RemoveSpecialCharsFromDataTableColumnNames(DataTable dt)
        {
            try
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    // This applies the same cleaning as GetExcelColumnNames, so the names shown
                    // for matching agree with the table's real column names. A header that cleans
                    // to nothing keeps its name. If two headers clean to the same text, the rename
                    // throws, and the catch returns null.
                    string cName = Regex.Replace(dc.ColumnName, "[^a-zA-Z0-9]", "").ToUpper().Trim();
                    if (!string.IsNullOrWhiteSpace(cName)) dc.ColumnName = cName;
                }

                // Renaming changes only the schema. AcceptChanges also marks any loaded rows as
                // unchanged.
                dt.AcceptChanges();
                return dt;
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); return null; }
        }

        private void UpdateExcelLabels()
        {
            // The counts and the difference labels are written on the UI thread through the form's
            // message queue.
            this.BeginInvoke((MethodInvoker)(() =>
            {
                label_no_of_inv_excel.Text = Convert.ToString(GetInvoiceCount(Data.ExcelDataTable));
                label_no_of_suppliers_excel.Text = Convert.ToString(GetSuppliersCount(Data.ExcelDataTable));

                UpdateGSTAmtsExcel();
                UpdateGSTDifferenceAmt();
            }));
        }

        private void UpdateGSTAmtsExcel()
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                try
                {
                    // Each total needs a column named sgst_amt, cgst_amt, igst_amt or cess_amt. A
                    // missing column, or an empty table whose SUM is DBNull, makes the line throw,
                    // and the catch shows the error. The format drops thousands separators and
                    // keeps two decimals, so 1234.5 shows as "1234.50".
                    label_sgst_excel.Text = Convert.ToDecimal(Data.ExcelDataTable.Compute("SUM(sgst_amt)", "")).ToString("###0.00");
                    label_cgst_excel.Text = Convert.ToDecimal(Data.ExcelDataTable.Compute("SUM(cgst_amt)", "")).ToString("###0.00");
                    label_igst_excel.Text = Convert.ToDecimal(Data.ExcelDataTable.Compute("SUM(igst_amt)", "")).ToString("###0.00");
                    label_cess_excel.Text = Convert.ToDecimal(Data.ExcelDataTable.Compute("SUM(cess_amt)", "")).ToString("###0.00");
                }
                catch (Exception ex) { MessageBox.Show(ex.ToString()); }
            }));
        }

        /// <summary>
        /// The JSON side of UpdateExcelLabels: invoice and supplier counts and the tax totals of
        /// Data.JSONDataTable, then the differences. It is called off the UI thread, so the
        /// control writes are marshalled with BeginInvoke.
        /// </summary>
        private void UpdateJSONLabels()
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                try
                {
                    label_no_of_inv_json.Text = Convert.ToString(GetInvoiceCount(Data.JSONDataTable));
                    label_no_of_suppliers_json.Text = Convert.ToString(GetSuppliersCount(Data.JSONDataTable));
                    label_sgst_json.Text = Convert.ToDecimal(Data.JSONDataTable.Compute("SUM(sgst_amt)", "")).ToString("###0.00");
                    label_cgst_json.Text = Convert.ToDecimal(Data.JSONDataTable.Compute("SUM(cgst_amt)", "")).ToString("###0.00");
                    label_igst_json.Text = Convert.ToDecimal(Data.JSONDataTable.Compute("SUM(igst_amt)", "")).ToString("###0.00");
                    label_cess_json.Text = Convert.ToDecimal(Data.JSONDataTable.Compute("SUM(cess_amt)", "")).ToString("###0.00");
                }
                catch (Exception ex) { MessageBox.Show(ex.ToString()); }
                // This runs after the JSON totals are set, including when one of them failed.
                UpdateGSTDifferenceAmt();
            }));
        }

        /// <summary>
        /// A GSTR-2 file from the portal names its GSTIN, its period (fp) and its B2B invoices.
        /// </summary>
        private bool CheckGSTR2JSONFormat(dynamic jsonObject)
        {
            // A missing member on the dynamic object either yields null or throws. Either way the
            // result is false, so a file counts as GSTR-2 only when all three members are present.
            try { return jsonObject.gstin != null && jsonObject.fp != null && jsonObject.b2b != null; }
            catch { return false; }
        }

        /// <summary>DoubleBuffered is protected on DataGridView, so it is set through reflection.</summary>
        private void DGVDoubleBuffered(DataGridView dataGridView, bool setting)
        {
            typeof(DataGridView).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dataGridView, setting, null);
        }
    }
}
