/*
 * Reconciles a purchase register against GSTR-2B JSON downloads, either on its own or linked to a
 * firm's data folders. With no software type, the Shown handler asks for a GSTIN; with type R or
 * S, SetDBPath reads the firm from its folder instead. Excel rows are read through OLE DB, their
 * headers are cleaned of symbols, and they are mapped in a column-matching dialog. JSON files are
 * merged month by month into Data.JSONDataTable; in linked mode each new month also starts
 * GetALTAVEXPurchase on a background thread. Once both sides are present, the compared rows fill
 * the grid, which the filter boxes narrow and whose supplier-wise summary can be saved to Excel;
 * state shared across dialogs lives in static members of Data and Firm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Data.OleDb;

namespace QualaVan
{
    public partial class PKSGSTR2BReconciliationUI : Form
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private HeadingBar headingBar1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel17;
        private System.Windows.Forms.Label label_source_path;
        private System.Windows.Forms.LinkLabel linkLabel_source;
        private System.Windows.Forms.Label label_json_path;
        private System.Windows.Forms.LinkLabel linkLabel_json;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label_filter;
        private ALTAVEXComboBox altavexComboBox_filter;
        private ALTAVEXTextBox altavexTextBox_supplierInvNo;
        private System.Windows.Forms.Label label_invoiceNo;
        private ALTAVEXTextBox altavexTextBox_supplierName;
        private System.Windows.Forms.Label label_supplierName;
        private ALTAVEXTextBox altavexTextBox_supplierGSTIN;
        private System.Windows.Forms.Label label_supplierGSTIN;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel16;
        private System.Windows.Forms.LinkLabel linkLabel_help;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
        private System.Windows.Forms.Label label_gstin;
        private System.Windows.Forms.Label label_period;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel14;
        private ALTAVEXButton altavexButton_saveToExcel;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;

        /// <summary>
        /// Empty means the form runs on its own and asks for a GSTIN. R or S selects which firm
        /// tables SetDBPath reads, and any other value makes SetDBPath fail and the form close.
        /// </summary>
        private string _altavexSoftType = "";
        /// <summary>
        /// Firm code: SetDBPath uses it both as the data folder name and as the key of the firm
        /// query. For type S, its first digit also starts the four-character year of the DATA
        /// folder.
        /// </summary>
        private string _dataFolderName = "";
        private DataTable _matchDataTable = null;
        private bool _isQuarterly = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Standalone mode: the software type stays empty, so Shown asks for a GSTIN.
        /// </summary>
        public PKSGSTR2BReconciliationUI()
        {
            this.InitializeComponent();
            // The invariant thread culture makes number parsing and month names, such as those in
            // the JSON link label, the same whatever the machine's regional settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Linked mode: the type and folder name are kept for SetDBPath, which runs when the form
        /// is first shown.
        /// </summary>
        public PKSGSTR2BReconciliationUI(string altavexSoftType, string dbFolderName)
        {
            this.InitializeComponent();
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            _altavexSoftType = altavexSoftType;
            _dataFolderName = dbFolderName;
        }

        #region Events

        private void PKSGSTR2BReconciliationUI_Load(object sender, EventArgs e)
        {
        }

        private void PKSGSTR2BReconciliationUI_Shown(object sender, EventArgs e)
        {
            if (_altavexSoftType == "")
            {
                altavexComboBox_filter.SelectedIndex = 0;

                GetGSTINUI gstinUI = new GetGSTINUI();
                gstinUI.ShowDialog();

                // A blank GSTIN after the dialog closes ends the application.
                if (string.IsNullOrWhiteSpace(Data.UserGSTIN)) Application.Exit();

                label_gstin.Text = Data.UserGSTIN.Trim();
            }
            else
            {
                altavexComboBox_filter.SelectedIndex = 0;
                // Here the GSTIN comes from the firm table instead of a prompt, and the form
                // closes if the firm cannot be loaded.
                if (!SetDBPath()) this.Close();
            }
        }

        /// <summary>
        /// Escape asks before quitting, and the question defaults to No, so pressing Enter on it
        /// keeps the tool open. The key is consumed either way, while all other keys go to the base
        /// handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) //To Activate Shortcut keys
        {
            try
            {
                switch (keyData)
                {
                    case (Keys.Escape):
                        DialogResult exit = MessageBox.Show("Exit ALTAVEX GSTR-2 Matching Tool?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (exit == DialogResult.Yes)
                        {
                            Application.Exit();
                        }
                        return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void linkLabel_Excel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Data.ExcelFilePath is overwritten even when the pick is cancelled; a blank path
                // stops here.
                Data.ExcelFilePath = GetFileName("EXCEL");
                if (string.IsNullOrWhiteSpace(Data.ExcelFilePath)) return;
                List<string> sheets = GetSheetsInExcel(Data.ExcelFilePath);
                // A null list means GetSheetsInExcel has already shown its error.
                if (sheets == null || sheets.Count == 0) return;
                // The sheet is read and its columns matched while this dialog is still open.
                SelectExcelSheetUI sheetUI = new SelectExcelSheetUI(sheets);
                sheetUI.ExcelSheetAndHeaderRowSelected += new EventHandler(SelectExcelSheetUI_ExcelSheetAndHeaderRowSelected);
                sheetUI.ShowDialog();
                // Only one register is loaded: the link is locked once its data is accepted.
                if (Data.ExcelDataTable != null) linkLabel_source.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Each chosen GSTR-2B file adds one return period. The link is disabled while the file is
        /// read and is restored on every exit path, including a caught error.
        /// </summary>
        private void linkLabel_JSON_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                linkLabel_json.Text = "Please Wait...";
                linkLabel_json.Enabled = false;

                Data.JSONFilePath = GetFileName("JSON");
                if (!string.IsNullOrWhiteSpace(Data.JSONFilePath))
                {
                    DataTable dt = GetJSONPurchase(Data.JSONFilePath);
                    // An unreadable or empty file leaves Data.JSONDataTable as it was.
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        linkLabel_json.Text = "Add JSON";
                        linkLabel_json.Enabled = true;
                        return;
                    }
                    // The first file becomes the table, and later ones are merged into it so that
                    // several months sit side by side.
                    if (Data.JSONDataTable == null || Data.JSONDataTable.Rows.Count == 0) Data.JSONDataTable = dt; else Data.JSONDataTable.Merge(dt);

                    if (Data.JSONDataTable != null)
                    {
                        // The placeholder containing "<-" is dropped on the first load, and after
                        // that each month is appended. With the invariant culture, month 4 adds "
                        // | APR", and a second file for month 5 gives " | APR | MAY".
                        if (label_json_path.Text.Contains("<-")) label_json_path.Text = "";
                        label_json_path.Text = label_json_path.Text + " | " + CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(Data.Month)).ToUpper().Substring(0, 3);
                        // Only the year of the latest file is shown.
                        label_period.Text = Data.Year;

                        Task.Factory.StartNew(() =>
                        {
                        });

                        // Standalone mode compares only once an Excel register is also loaded. If
                        // the JSON comes first, the Excel handler does the comparison instead.
                        if (Data.JSONDataTable != null && Data.ExcelDataTable != null && string.IsNullOrWhiteSpace(_altavexSoftType))
                        {
                            dataGridView1.DataSource = GetMismatch(Data.ExcelDataTable, Data.JSONDataTable);
                            SetDGVColumnsProperties();
                        }
                        else if (!string.IsNullOrWhiteSpace(_altavexSoftType))
                        {
                            // Linked mode fetches the JSON month's purchases from the firm's own
                            // data, off the UI thread.
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    int month = Convert.ToInt32(Data.Month);
                                    int year = Convert.ToInt32(Data.Year);
                                    // The range covers the whole month: month 4 runs from day 1 to
                                    // day 30, and month 2 ends on day 28 or 29 depending on the
                                    // year.
                                    GetALTAVEXPurchase(new DateTime(year, month, 1), new DateTime(year, month, DateTime.DaysInMonth(year, month)));
                                }
                                catch (Exception ex)
                                {
                                    // This runs on a thread-pool thread, so the message box is not
                                    // owned by the form. Any grid update inside GetALTAVEXPurchase
                                    // must marshal back to the UI thread.
                                    MessageBox.Show(ex.ToString());
                                }
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            // Reached after success and after a caught error; the empty-file branch restores the
            // link itself before it returns.
            linkLabel_json.Text = "Add JSON";
            linkLabel_json.Enabled = true;
        }

        private void altavexTextBox_filter_TextChanged(object sender, EventArgs e)
        {
            FilterDGV();
        }

        private void altavexComboBox_filter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Filtering waits for a match table, so setting the index in Shown, before any data
            // exists, does nothing.
            if (altavexComboBox_filter.SelectedIndex >= 0 && _matchDataTable != null) FilterDGV();
        }

        private void altavexButton_SaveToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds the supplier-wise comparison and exports it in one step, and a failure in
                // either is shown as a message.
                ExportGSTR2BRecon(GetSupplierWiseComparison());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void linkLabel_help_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            HelpUI help = new HelpUI();
            help.ShowDialog();
        }

        /// <summary>
        /// Lists a workbook's sheets through the ACE OLE DB provider. HDR=YES takes the first row
        /// as headers, and IMEX=1 reads mixed-type columns as text.
        /// </summary>
        private List<string> GetSheetsInExcel(string filePath)
        {
            try
            {
                OleDbConnectionStringBuilder connectionString = new OleDbConnectionStringBuilder();
                connectionString.Provider = "Microsoft.ACE.OLEDB.12.0";
                connectionString.DataSource = filePath;
                connectionString.Add("Extended Properties", "Excel 12.0 Xml;HDR=YES;IMEX=1");
                List<string> sheetList = new List<string>();

                using (OleDbConnection conn = new OleDbConnection(connectionString.ConnectionString))
                {
                    conn.Open();

                    DataTable dtSheet = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    foreach (DataRow row in dtSheet.Rows)
                    {
                        // Sheet tables end in $, or in $' when the name is quoted, which the trim
                        // allows for; named ranges have no trailing $ and are skipped. Sheet1$
                        // becomes SHEET1, while a quoted name keeps its quotes, as in 'MY SHEET'.
                        if (row["TABLE_NAME"].ToString().TrimEnd('\'').EndsWith("$"))
                        {
                            sheetList.Add(row["TABLE_NAME"].ToString().Replace("$", "").ToUpper());
                        }
                    }
                }

                return sheetList;
            }
            catch (Exception ex)
            {
                // That provider error gets a hint to open and re-save the file, and every other
                // error is shown in full. Both return null, which the caller treats as no sheets.
                if (Convert.ToString(ex).ToUpper().Contains("0X80004005"))
                    MessageBox.Show("Please open and SAVE the excel file once and then try again.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ex.ToString());

                return null;
            }
        }

        /// <summary>
        /// Runs when the sheet dialog reports a sheet and header row. Each step shows its own error
        /// and returns null, and any null ends the chain quietly. The link is relabelled only if
        /// Data.ExcelDataTable is set once the match dialog closes.
        /// </summary>
        private void SelectExcelSheetUI_ExcelSheetAndHeaderRowSelected(object sender, EventArgs e)
        {
            DataTable dt = ReadExcel();
            if (dt != null)
            {
                // The list is built before the renaming but uses the same rule, so it holds the
                // names that the renamed columns will carry.
                List<string> excelColumnList = GetExcelColumnNames(dt);
                if (excelColumnList != null && excelColumnList.Count > 0)
                {
                    dt = RemoveSpecialCharsFromDataTableColumnNames(dt);
                    if (dt != null)
                    {
                        MatchColumnsUI match = new MatchColumnsUI(excelColumnList, dt);
                        match.ShowDialog();

                        if (Data.ExcelDataTable != null)
                        {
                            linkLabel_source.Text = "Excel";
                            label_source_path.Text = Data.ExcelFilePath;

                            if (Data.JSONDataTable != null && Data.ExcelDataTable != null)
                            {
                                // Unlike the JSON handler, this path compares whatever the
                                // software type is.
                                dataGridView1.DataSource = GetMismatch(Data.ExcelDataTable, Data.JSONDataTable);

                                SetDGVColumnsProperties();
                                tableLayoutPanel12.Visible = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads columns A to Z of the chosen sheet, starting at the header row. With sheet SHEET1
        /// and header row 3, the query reads [SHEET1$A3:Z], and any column beyond Z is not read.
        /// </summary>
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

                    using (var oleDbDataAdapter = new OleDbDataAdapter("SELECT * FROM [" + Data.ExcelSheetName + "$A" + Data.ExcelHeaderRowNo + ":Z]", conn))
                    {
                        oleDbDataAdapter.Fill(dt);
                    }

                    conn.Close();
                }

                dt.AcceptChanges();

                return dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }

        private List<string> GetExcelColumnNames(DataTable dt)
        {
            try
            {
                List<string> excelColumnList = new List<string>();

                foreach (DataColumn dc in dt.Columns)
                {
                    // Keeps only ASCII letters and digits, upper-cased, so "Supplier GSTIN"
                    // becomes SUPPLIERGSTIN. A header with none of these is left out of the list.
                    string colName = Regex.Replace(dc.ColumnName, "[^a-zA-Z0-9]", "").ToUpper().Trim();
                    if (!string.IsNullOrWhiteSpace(colName))
                    {
                        excelColumnList.Add(colName);
                    }
                }

                return excelColumnList;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Renames the columns in place with the same rule as GetExcelColumnNames and returns the
        /// same table, so the table and the name list agree when both go to the match dialog.
        /// </summary>
        private DataTable RemoveSpecialCharsFromDataTableColumnNames(DataTable dt)
        {
            try
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    // Two headers that reduce to the same name, such as "GST-IN" and "GSTIN", make
                    // the rename throw a DuplicateNameException. That is caught below and returns
                    // null, which aborts the load. A header that reduces to nothing keeps its name.
                    string colName = Regex.Replace(dc.ColumnName, "[^a-zA-Z0-9]", "").ToUpper().Trim();
                    if (!string.IsNullOrWhiteSpace(colName)) dc.ColumnName = colName;
                }

                dt.AcceptChanges();
                return dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Points both connection strings at the data folders, as QualaVanUI's SetDBPath does,
        /// and loads the firm. Returns false for an unknown software type or on any error.
        /// </summary>
        private bool SetDBPath()
        {
            try
            {
                // The main folder is taken as the parent of the working directory, not of the
                // executable's folder.
                ConnectionInfo.MainFolderPath = System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).FullName;
                // This connection points at the main folder for both types; only the data
                // connection changes with the type.
                Properties.Settings.Default["ConnectionStringPharma5"] = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.MainFolderPath;
                DataTable firms;
                if (_altavexSoftType == "R")
                {
                    // Type R: the firm folder sits directly under the main folder and is named by
                    // the firm code.
                    ConnectionInfo.FirmDataFolderPath = ConnectionInfo.MainFolderPath + @"\" + _dataFolderName;
                    Properties.Settings.Default["ConnectionStringData"] = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath;
                    firms = new ALTAVEXDataSetRetailTableAdapters.FirmsTableAdapter().GetDataByFirmCode(_dataFolderName);
                }
                else if (_altavexSoftType == "S")
                {
                    // The four characters from the first digit of the code name the DATA folder.
                    string year = _dataFolderName.Substring(_dataFolderName.IndexOfAny("1234567890".ToCharArray()), 4);
                    // Code AB2023X gives year 2023 and the folder DATA2023\AB2023X. A code with no
                    // digit, or with fewer than four characters from its first digit, makes
                    // Substring throw, and the catch returns false.
                    ConnectionInfo.FirmDataFolderPath = ConnectionInfo.MainFolderPath + @"\DATA" + year + @"\" + _dataFolderName;
                    Properties.Settings.Default["ConnectionStringData"] = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath;
                    firms = new ALTAVEXDataSetStockistTableAdapters.FirmsTableAdapter().GetDataByFirmCode(_dataFolderName);
                }
                else
                    return false;

                // Rows[0] throws when no firm has the code, and the form then closes.
                DataRow firm = firms.Rows[0];
                // Name, GSTIN, state code and year are trimmed; the two series values are kept as
                // stored.
                Firm.FirmName = Convert.ToString(firm["firm_name"]).Trim();
                Firm.FirmGSTIN = Convert.ToString(firm["firm_gstin"]).Trim();
                Firm.FirmStateCode = Convert.ToString(firm["firm_state_code"]).Trim();
                Firm.FirmYear = Convert.ToString(firm["firm_year"]).Trim();
                Firm.SaleSeries = Convert.ToString(firm["sale_series"]);
                Firm.PurchaseSeries = Convert.ToString(firm["purchase_series"]);
                Firm.FirmCode = _dataFolderName;
                // Data then holds the firm's GSTIN and state code as the user's, in the same field
                // the standalone prompt fills.
                Data.UserGSTIN = Firm.FirmGSTIN;
                Data.UserStateCode = Firm.FirmStateCode;
                UpdateALTAVEXFirmLabels();
                return true;
            }
            catch (Exception ex)
            {
                // Only the exception's message is shown here, not the full exception.
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        private string GetFileName(string fileType)
        {
            // Callers treat a blank result as nothing chosen and stop.
            return QualaVanUI.GetFileName(fileType);
        }

        /// <summary>
        /// A GSTR-2B file from the portal has data with its GSTIN, return period and documents.
        /// </summary>
        private bool CheckGSTR2JSONFormat(dynamic jsonObject)
        {
            // The checks run in order, so a missing data object stops before gstin is read. If
            // reading any member throws, the file is treated as not GSTR-2B.
            try { return jsonObject.data != null && jsonObject.data.gstin != null && jsonObject.data.rtnprd != null && jsonObject.data.docdata != null; }
            catch { return false; }
        }

        /// <summary>
        /// Joins the match type filter and the prefix filters of the three boxes with AND; a
        /// label turns orange while its part is in use.
        /// </summary>
        private void FilterDGV()
        {
            try
            {
                List<string> parts = new List<string>();
                // Each AddFilter call both appends its part and returns the label colour:
                // OrangeRed when the part is used, Black otherwise.
                label_filter.ForeColor = AddFilter(parts, GetDisplayFilterText());
                label_supplierName.ForeColor = AddFilter(parts, PrefixFilter("supplier_name", altavexTextBox_supplierName.Text));
                label_supplierGSTIN.ForeColor = AddFilter(parts, PrefixFilter("supplier_gstin", altavexTextBox_supplierGSTIN.Text));
                // With name "ab" and invoice "7" typed, and no match type filter, the view filter
                // is (supplier_name LIKE 'ab%') AND (invoice_no LIKE '7%'). With nothing set, the
                // filter is empty and all rows show.
                label_invoiceNo.ForeColor = AddFilter(parts, PrefixFilter("invoice_no", altavexTextBox_supplierInvNo.Text));
                (dataGridView1.DataSource as DataTable).DefaultView.RowFilter = string.Join(" AND ", parts);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private static string PrefixFilter(string column, string text)
        {
            // Matches values that start with the text. Quotes are doubled, so O'1 becomes 'O''1%'.
            return string.IsNullOrWhiteSpace(text) ? "" : column + " LIKE '" + text.Replace("'", "''") + "%'";
        }

        private static System.Drawing.Color AddFilter(List<string> parts, string filter)
        {
            if (string.IsNullOrWhiteSpace(filter)) return System.Drawing.Color.Black;
            parts.Add("(" + filter + ")");
            return System.Drawing.Color.OrangeRed;
        }

        /// <summary>
        /// Sizes and formats the grid's columns, whichever of them the match table has: dates
        /// as dd-MM-yy, amounts as ###0.00. Runs on the form's thread through BeginInvoke.
        /// </summary>
        private void SetDGVColumnsProperties()
        {
            // The caller does not wait: it returns before the columns are formatted.
            this.BeginInvoke(new Action(() =>
            {
                try
                {
                    tableLayoutPanel12.Visible = true;
                    foreach (DataGridViewColumn column in dataGridView1.Columns)
                    {
                        string name = column.Name.ToLower();
                        // In fill mode the weights are relative: one error, one name and one GSTIN
                        // column plus five others total 90 parts, of which the error column takes
                        // 20.
                        column.FillWeight = name == "match_error" ? 20 : name == "supplier_name" ? 18 : name == "supplier_gstin" ? 12 : 8;
                        // ValueType follows the bound DataTable column type, so only DateTime and
                        // decimal columns get formats. A value of 1234.5 shows as 1234.50, with no
                        // group separator.
                        if (column.ValueType == typeof(DateTime))
                        {
                            column.DefaultCellStyle.Format = "dd-MM-yy";
                            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        }
                        else if (column.ValueType == typeof(decimal))
                        {
                            column.DefaultCellStyle.Format = "###0.00";
                            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        }
                    }
                    dataGridView1.Focus();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }));
        }
    }
}
