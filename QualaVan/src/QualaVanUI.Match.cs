/*
 * Reconciles a firm's purchase invoices against a GST return table and shows the result in a
 * filtered grid. SetDBPath builds the connection strings from the working directory and loads the
 * firm's details, and GetFileName lets the user pick an Excel or JSON input file. GetMismatch
 * gives each distinct purchase row a match_error text, adds return rows from
 * GetInvoicesNotFoundInALTAVEX, and stores the table in _matchDataTable before calling
 * UpdateMismatchCount. UpdateMismatchCount, GetDisplayFilterText and FilterDGV all rely on the
 * match_error prefixes written here, so they must change together. UI work goes through
 * BeginInvoke, so it can be called from a non-UI thread.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

using System.Diagnostics;
using System.Configuration;
using System.Globalization;

using DataTable = System.Data.DataTable;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace QualaVan
{
    public partial class QualaVanUI : Form
    {
        /// <summary>
        /// Points the connection string settings at the parent of the working directory and then at
        /// the firm data folder chosen by _altavexSoftType, and loads the firm's row into Firm and
        /// Data. It returns true only when the type is "R" or "S" and the firm row loads; any other
        /// type returns false before Firm is changed.
        /// </summary>
        private bool SetDBPath()
        {
            try
            {
                // The main folder is the parent of the working directory. For example, a working
                // directory of C:\X\BIN gives C:\X.
                ConnectionInfo.MainFolderPath = Directory.GetParent(Directory.GetCurrentDirectory()).FullName;
                Properties.Settings.Default["ConnectionStringPharma5"] = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.MainFolderPath;
                // RefreshSection drops the cached connectionStrings section, so its next read is
                // reloaded instead of served from the cache.
                ConfigurationManager.RefreshSection("connectionStrings");

                switch (_altavexSoftType)
                {
                    case "R":
                        // For this type the firm folder sits directly under the main folder and is
                        // named after _dataFolderName.
                        ConnectionInfo.FirmDataFolderPath = ConnectionInfo.MainFolderPath + @"\" + _dataFolderName;
                        Properties.Settings.Default["ConnectionStringData"] = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath;
                        ConfigurationManager.RefreshSection("connectionStrings");

                        ALTAVEXDataSetRetailTableAdapters.FirmsTableAdapter firmTA = new ALTAVEXDataSetRetailTableAdapters.FirmsTableAdapter();
                        // Rows[0] needs at least one firm row for the code. An empty result
                        // throws, and the catch below shows the message and returns false.
                        DataTable firmDT = firmTA.GetDataByFirmCode(_dataFolderName);
                        Firm.FirmName = Convert.ToString(firmDT.Rows[0]["firm_name"]).Trim();
                        Firm.FirmGSTIN = Convert.ToString(firmDT.Rows[0]["firm_gstin"]).Trim();
                        Firm.FirmStateCode = Convert.ToString(firmDT.Rows[0]["firm_state_code"]).Trim();
                        Firm.FirmYear = Convert.ToString(firmDT.Rows[0]["firm_year"]).Trim();
                        // Only this branch sets SaleSeries and PurchaseSeries, and they are not
                        // trimmed. The "S" branch leaves both fields as they were.
                        Firm.SaleSeries = Convert.ToString(firmDT.Rows[0]["sale_series"]);
                        Firm.PurchaseSeries = Convert.ToString(firmDT.Rows[0]["purchase_series"]);
                        Firm.FirmCode = _dataFolderName;
                        break;

                    case "S":
                        // Finds the first digit in the folder name, and the four characters from
                        // there name the year folder. For example, "AB2023X" gives index 2,
                        // Substring "2023", and path Main\DATA2023\AB2023X. A name with no digit
                        // (-1), or fewer than four characters after the digit, throws and lands in
                        // the catch.
                        int firstDigit = _dataFolderName.IndexOfAny("1234567890".ToCharArray());

                        ConnectionInfo.FirmDataFolderPath = ConnectionInfo.MainFolderPath + @"\DATA" + _dataFolderName.Substring(firstDigit, 4) + @"\" + _dataFolderName;
                        Properties.Settings.Default["ConnectionStringData"] = "Provider=VFPOLEDB.1;Data Source=" + ConnectionInfo.FirmDataFolderPath;
                        ConfigurationManager.RefreshSection("connectionStrings");

                        ALTAVEXDataSetStockistTableAdapters.FirmsTableAdapter firmstTA = new ALTAVEXDataSetStockistTableAdapters.FirmsTableAdapter();
                        DataTable firmstDT = firmstTA.GetDataByFirmCode(_dataFolderName);
                        Firm.FirmName = Convert.ToString(firmstDT.Rows[0]["firm_name"]).Trim();
                        Firm.FirmGSTIN = Convert.ToString(firmstDT.Rows[0]["firm_gstin"]).Trim();
                        Firm.FirmStateCode = Convert.ToString(firmstDT.Rows[0]["firm_state_code"]).Trim();
                        Firm.FirmYear = Convert.ToString(firmstDT.Rows[0]["firm_year"]).Trim();
                        Firm.FirmCode = _dataFolderName;
                        break;

                    default:
                        return false;
                }

                // Runs after either branch, so Data always mirrors the firm just loaded.
                Data.UserGSTIN = Firm.FirmGSTIN;
                Data.UserStateCode = Firm.FirmStateCode;
                UpdateALTAVEXFirmLabels();
                return true;
            }

            catch (Exception ex)
            {
                // When the error text names the OLE DB provider, the installer is started by a
                // relative name, which resolves against the working directory. Any other error is
                // shown in a message box, and both paths return false.
                if (ex.Message.Contains("VFPOLEDB.1"))
                    Process.Start("VFPOLEDBSetup.msi");
                else
                    MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Shows an open-file dialog set up for the requested type and returns the chosen path.
        /// Only "EXCEL" or "JSON" are accepted, compared case-insensitively through ToUpper. Any
        /// other value returns "" without a dialog, and so do cancel and any exception (a null
        /// fileType included), so callers must test for "".
        /// </summary>
        internal static string GetFileName(String fileType)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();

                if (fileType.ToUpper() == "EXCEL")
                {
                    fileDialog.Title = "Select Excel File (B2B Purchase)";
                    fileDialog.DefaultExt = "xls";
                    // The pattern *.xls* matches .xls as well as longer extensions such as .xlsx
                    // and .xlsm.
                    fileDialog.Filter = "Excel Files|*.xls*";
                }
                else if (fileType.ToUpper() == "JSON")
                {
                    fileDialog.Title = "Select GSTR-2 JSON File";
                    fileDialog.DefaultExt = "json";
                    fileDialog.Filter = "JSON Files|*.json";
                }
                else
                    return "";

                // The dialog opens on the desktop. Only existing files can be chosen.
                // RestoreDirectory puts the working directory back after the dialog closes, which
                // keeps it stable for SetDBPath, since that method derives its paths from it.
                fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                fileDialog.CheckFileExists = true;
                fileDialog.CheckPathExists = true;
                fileDialog.RestoreDirectory = true;
                fileDialog.ReadOnlyChecked = true;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    return fileDialog.FileName;
                }
                else
                {
                    return "";
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return "";
            }
        }
        /// <summary>
        /// Queues grid and layout formatting on the UI thread with BeginInvoke, so the method
        /// returns at once and the work runs later. It reads _matchDataTable, so GetMismatch must
        /// have set it first. The inner try swallows errors from the supplier check (for example a
        /// null _matchDataTable), so column formatting still runs.
        /// </summary>
        private void SetDGVColumnsProperties()
        {
            this.BeginInvoke(new Action(() =>
            {
                try
                {
                    try
                    {
                        // In a DataTable expression, null <> '' is not true, so rows with a null
                        // supplier_name are left out along with empty ones. Select returns an
                        // empty array, never null.
                        DataRow[] dr = _matchDataTable.Select("supplier_name<>''");
                        if (dr == null || dr.Count() == 0)
                        {
                            // With no supplier names, the supplier column and its layout cell are
                            // collapsed. The four percentages given below sum to 100 (51 + 24.75 +
                            // 16 + 8.25).
                            dataGridView1.Columns["supplier_name"].Visible = false;
                            tableLayoutPanel2.ColumnStyles[1].SizeType = SizeType.Percent;
                            tableLayoutPanel2.ColumnStyles[1].Width = 0;

                            tableLayoutPanel12.ColumnStyles[0].SizeType = SizeType.Percent;
                            tableLayoutPanel12.ColumnStyles[0].Width = 51F;
                            tableLayoutPanel12.ColumnStyles[1].SizeType = SizeType.Percent;
                            tableLayoutPanel12.ColumnStyles[1].Width = 24.75F;
                            tableLayoutPanel12.ColumnStyles[2].SizeType = SizeType.Percent;
                            tableLayoutPanel12.ColumnStyles[2].Width = 16F;
                            tableLayoutPanel12.ColumnStyles[3].SizeType = SizeType.Percent;
                            tableLayoutPanel12.ColumnStyles[3].Width = 8.25F;
                        }
                    }
                    catch { }
                    tableLayoutPanel12.Visible = true;
                    dataGridView1.Focus();

                    // FillWeight values are relative. With the supplier column shown they total
                    // 100 (21+20+12+4+8+8+8+5+8+6). Without it they total 80, and the other
                    // columns widen in proportion.
                    dataGridView1.Columns["match_error"].FillWeight = 21;
                    if (dataGridView1.Columns["supplier_name"].Visible)
                        dataGridView1.Columns["supplier_name"].FillWeight = 20;
                    dataGridView1.Columns["supplier_gstin"].FillWeight = 12;
                    dataGridView1.Columns["pos"].FillWeight = 4;
                    dataGridView1.Columns["invoice_date"].FillWeight = 8;
                    dataGridView1.Columns["invoice_no"].FillWeight = 8;
                    dataGridView1.Columns["invoice_value"].FillWeight = 8;
                    dataGridView1.Columns["gst_rate"].FillWeight = 5;
                    dataGridView1.Columns["taxable_amt"].FillWeight = 8;
                    dataGridView1.Columns["cess_amt"].FillWeight = 6;

                    // "###0.##" shows a rate of 18 as "18" and 12.5 as "12.5". "###0.00" shows
                    // 1234.5 as "1234.50", with no thousands separator.
                    dataGridView1.Columns["gst_rate"].DefaultCellStyle.Format = "###0.##";
                    dataGridView1.Columns["taxable_amt"].DefaultCellStyle.Format = "###0.00";
                    dataGridView1.Columns["invoice_value"].DefaultCellStyle.Format = "###0.00";
                    dataGridView1.Columns["cess_amt"].DefaultCellStyle.Format = "###0.00";
                    dataGridView1.Columns["invoice_date"].DefaultCellStyle.Format = "dd-MM-yy";

                    dataGridView1.Columns["supplier_gstin"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView1.Columns["invoice_date"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView1.Columns["pos"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView1.Columns["invoice_value"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dataGridView1.Columns["gst_rate"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridView1.Columns["taxable_amt"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dataGridView1.Columns["cess_amt"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }

                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }));
        }
        /// <summary>
        /// Builds one DataView RowFilter from the display combo plus prefix LIKE filters on the
        /// supplier name, GSTIN and invoice number boxes, joined with AND. It applies the filter to
        /// the grid source's DefaultView and clears any sort. Each active criterion turns its label
        /// OrangeRed. A grid source that is not a DataTable makes the cast null, and the resulting
        /// exception is shown.
        /// </summary>
        private void FilterDGV()
        {
            try
            {
                GetDisplayFilterText();

                String filter = "";
                // Set to 1 once any clause is written, so each later clause is prefixed with " AND
                // ".
                int condition = 0;

                if (!string.IsNullOrWhiteSpace(GetDisplayFilterText()))
                {
                    // The expressions returned by GetDisplayFilterText contain no braces, so
                    // string.Format returns them unchanged.
                    filter += string.Format(GetDisplayFilterText());
                    condition = 1;
                    label_filter.ForeColor = Color.OrangeRed;
                }
                else
                    label_filter.ForeColor = Color.Black;

                // Single quotes are doubled for the expression parser. For example, O'Neil becomes
                // supplier_name LIKE 'O''Neil%', which matches names starting with O'Neil.
                if (!string.IsNullOrWhiteSpace(altavexTextBox_supplierName.Text))
                {
                    if (condition == 0)
                        filter += string.Format("{0} LIKE '{1}%'", "supplier_name", altavexTextBox_supplierName.Text.Replace("'", "''"));
                    else
                        filter += string.Format(" AND {0} LIKE '{1}%'", "supplier_name", altavexTextBox_supplierName.Text.Replace("'", "''"));
                    condition = 1;
                    label_supplierName.ForeColor = Color.OrangeRed;
                }
                else
                    label_supplierName.ForeColor = Color.Black;

                if (!string.IsNullOrWhiteSpace(altavexTextBox_supplierGSTIN.Text))
                {
                    if (condition == 0)
                        filter += string.Format("{0} LIKE '{1}%'", "supplier_gstin", altavexTextBox_supplierGSTIN.Text.Replace("'", "''"));
                    else
                        filter += string.Format(" AND {0} LIKE '{1}%'", "supplier_gstin", altavexTextBox_supplierGSTIN.Text.Replace("'", "''"));
                    condition = 1;
                    label_supplierGSTIN.ForeColor = Color.OrangeRed;
                }
                else
                    label_supplierGSTIN.ForeColor = Color.Black;

                if (!string.IsNullOrWhiteSpace(altavexTextBox_supplierInvNo.Text))
                {
                    if (condition == 0)
                        filter += string.Format("{0} LIKE '{1}%'", "invoice_no", altavexTextBox_supplierInvNo.Text.Replace("'", "''"));
                    else
                        filter += string.Format(" AND {0} LIKE '{1}%'", "invoice_no", altavexTextBox_supplierInvNo.Text.Replace("'", "''"));
                    condition = 1;
                    label_invoiceNo.ForeColor = Color.OrangeRed;
                }
                else
                    label_invoiceNo.ForeColor = Color.Black;

                (dataGridView1.DataSource as DataTable).DefaultView.RowFilter = filter;
                (dataGridView1.DataSource as DataTable).DefaultView.Sort = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Maps the selected combo text to a RowFilter expression on match_error. The prefixes must
        /// match the texts GetMismatch writes, such as "GST RATE MISMATCH:  12.00". "ALL", an
        /// unknown text and no selection (GetItemText gives "") all return "", meaning no filter.
        /// </summary>
        private String GetDisplayFilterText()
        {
            switch (altavexComboBox_filter.GetItemText(altavexComboBox_filter.SelectedItem)) 
            {
                case "ALL":
                    return "";

                case "ALL MATCHES":
                    // LIKE without a wildcard matches only the empty string. Null match_error rows
                    // are excluded.
                    return "match_error LIKE ''";

                case "ALL MISMATCHES":
                    return "match_error <> ''";

                case "PARTIAL MATCHES":
                    // This excludes exactly the three no-match categories. "SAVED BUT NOT
                    // SUBMITTED" is therefore counted as a partial match, as it is in
                    // UpdateMismatchCount.
                    return "match_error<>'' AND match_error <> 'SUPPLIER RETURN MISSING' AND match_error NOT LIKE 'INVOICE MISSING%' AND match_error <> 'INVALID SUPPLIER GSTIN'";

                case "NO MATCH":
                    // This must match the no-match test in UpdateMismatchCount, so the counts and
                    // this filter agree.
                    return "(match_error LIKE 'SUPPLIER RETURN MISSING%' OR match_error LIKE 'INVOICE MISSING%' OR match_error LIKE 'INVALID SUPPLIER GSTIN%' )";

                case "CESS AMT DIFFERENCES":
                    // The prefix matches both "CESS AMT DIFF:" and "CESS AMT MISMATCH". By
                    // contrast, the taxable and invoice value options below match only the DIFF
                    // texts.
                    return "match_error LIKE 'CESS AMT%'";

                case "GST RATE MISMATCHES":
                    return  "match_error LIKE 'GST RATE MISMATCH%'";

                case "GST RATE MISSING IN INV":
                    return  "match_error LIKE 'GST RATE MISSING%'";

                case "INVOICE DATE MISMATCHES":
                    return "match_error LIKE 'INVOICE DATE MISMATCH%'";

                case "INVOICE NO. MISMATCHES":
                    return "match_error LIKE 'INVOICE NO. MISMATCH%'";

                case "INVOICE VALUE DIFFERENCES":
                    return "match_error LIKE 'INVOICE VALUE DIFF%'";

                case "INVALID SUPPLIER GSTIN":
                    return "match_error LIKE 'INVALID SUPPLIER GSTIN%'";

                case "INVOICE MISSING IN RETURN":
                    return "match_error LIKE 'INVOICE MISSING IN RETURN%'";

                case "INVOICE MISSING IN PURCHASE":
                    return "match_error LIKE 'INVOICE MISSING IN PURCHASE%'";

                case "PLACE OF SUPPLY MISMATCHES":
                    // The prefix 'POS%' covers both "POS MISMATCH:" and "POS MISSING".
                    return "match_error LIKE 'POS%'";

                case "SUPPLIER RETURN MISSING":
                    return "match_error LIKE 'SUPPLIER RETURN MISSING%'";

                case "TAXABLE AMT DIFFERENCES":
                    return "match_error LIKE 'TAXABLE AMT DIFF%'";

                case "SAVED BUT NOT SUBMITTED":
                    return "match_error LIKE 'SAVED BUT NOT SUBMITTED%'";

                default:
                    return "";
            }
        }
        /// <summary>
        /// Counts distinct supplier_gstin values through ToTable(true, ...). GSTINs A, A, B give 2,
        /// and null counts as one value of its own. A missing column or any other error shows the
        /// message and returns 0.
        /// </summary>
        private int GetSuppliersCount(DataTable dt)
        {
            try
            {                
                DataTable dtCopy = new DataView(dt).ToTable(true, new string[] { "supplier_gstin" });
                return dtCopy.Rows.Count;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return 0;
            }
        }
        /// <summary>
        /// Counts distinct (GSTIN, invoice number) pairs, so one invoice number used by two
        /// suppliers counts twice. Errors show the message and return 0.
        /// </summary>
        private int GetInvoiceCount(DataTable dt)
        {
            try
            {
                DataTable dtCopy = new DataView(dt).ToTable(true, new string[] { "supplier_gstin", "invoice_no" });
                return dtCopy.Rows.Count;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return 0;
            }
        }
        /// <summary>
        /// On the UI thread, writes purchase-side minus return-side tax for SGST, CGST, IGST and
        /// cess. For example, 100.50 − 90.25 shows "10.25", and a larger return amount shows a
        /// minus sign. Label text that will not parse as decimal in the current culture throws, and
        /// labels already written stay updated.
        /// </summary>
        private void UpdateGSTDifferenceAmt()
        {
            this.BeginInvoke(new Action(() =>
            {
                try
                {
                    label_sgst_diff.Text = (Convert.ToDecimal(label_sgst_excel.Text) - Convert.ToDecimal(label_sgst_json.Text)).ToString("###0.00");
                    label_cgst_diff.Text = (Convert.ToDecimal(label_cgst_excel.Text) - Convert.ToDecimal(label_cgst_json.Text)).ToString("###0.00");
                    label_igst_diff.Text = (Convert.ToDecimal(label_igst_excel.Text) - Convert.ToDecimal(label_igst_json.Text)).ToString("###0.00");
                    label_cess_diff.Text = (Convert.ToDecimal(label_cess_excel.Text) - Convert.ToDecimal(label_cess_json.Text)).ToString("###0.00");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }));            
        }
        /// <summary>
        /// Sorts each distinct (GSTIN, invoice) pair of _matchDataTable into one of three counts.
        /// It is a full match when every distinct error row of the pair is empty. It is no match
        /// when any row carries a no-match prefix, and partial otherwise. The counting runs on the
        /// calling thread; only the label writes are queued to the UI thread.
        /// </summary>
        private void UpdateMismatchCount()
        {
            int full_match = 0;
            int partial_match = 0;
            int no_match = 0;

            try
            {
                DataTable distinctInvoiceTable = new DataView(_matchDataTable).ToTable(true, new string[] { "supplier_gstin", "invoice_no" });
                // Distinct rows include gst_rate, so an invoice split over two rates gives two
                // rows to compare.
                DataTable matchErrorTable = new DataView(_matchDataTable).ToTable(true, new string[] { "match_error", "supplier_gstin", "invoice_no", "gst_rate" });

                foreach (DataRow dr in distinctInvoiceTable.Rows)
                {
                    int mTotalRows = 0;
                    // For example, an invoice with rates 5 and 12 and errors "" and "TAXABLE AMT
                    // DIFF:" gives totalRows 2 and mTotalRows 1. That is not a full match, and
                    // with no no-match prefix it counts as partial.
                    int totalRows = matchErrorTable.Select("supplier_gstin='" + dr["supplier_gstin"] + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Replace("'", "''") + "'").Count();
                    // match_error='' is false for null, so a row with a null error keeps its
                    // invoice from counting as a full match.
                    mTotalRows = matchErrorTable.Select("match_error='' AND supplier_gstin='" + dr["supplier_gstin"] + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Replace("'", "''") + "'").Count();
                    
                    if (mTotalRows == totalRows)
                        full_match++;
                    else
                    {
                        mTotalRows = matchErrorTable.Select("(match_error LIKE 'SUPPLIER RETURN MISSING%' OR match_error LIKE 'INVOICE MISSING%' OR match_error LIKE 'INVALID SUPPLIER GSTIN%' ) AND supplier_gstin='" + dr["supplier_gstin"] + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Replace("'", "''") + "'").Count();
                        if (mTotalRows > 0)
                            no_match++;
                        else
                            partial_match++;
                    }
                        
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            // Sits outside the try, so after an exception the counts reached so far are still
            // shown.
            this.BeginInvoke(new Action(() =>
            {
                label_full_match_inv.Text = Convert.ToString(full_match);
                label_partial_match_inv.Text =Convert.ToString(partial_match);
                label_no_match_inv.Text = Convert.ToString(no_match);
            }));
        }
        /// <summary>
        /// Gives each distinct purchase row one match_error through a chain of DataTable.Select
        /// lookups against the return table, from coarse to fine. The first failing check sets the
        /// text and stops, and an empty text means every check passed. Rows from the return that
        /// are not found in the purchase data are then merged in. The result goes into
        /// _matchDataTable before UpdateMismatchCount runs. On any error the message is shown,
        /// _matchDataTable becomes null, and null is returned.
        /// </summary>
        private DataTable GetMismatch(DataTable altavexDataTable, DataTable gstDataTable)
        {
            try 
            {
                // Works on a copy, so the caller's purchase table is not edited. ToTable(true,
                // ...) also collapses rows identical in all ten listed columns into one.
                DataTable altavexDistinctDataTable = altavexDataTable.Copy();
                altavexDistinctDataTable = new DataView(altavexDistinctDataTable).ToTable(true, new string[] { "match_error", "supplier_name", "supplier_gstin", "invoice_no", "invoice_date", "invoice_value", "pos", "gst_rate", "taxable_amt", "cess_amt" });

                // Only the local reference is replaced with the distinct return table, so the
                // caller's table is not changed. cfs is kept for the saved-but-not-submitted
                // check.
                gstDataTable = new DataView(gstDataTable).ToTable(true, new string[] { "supplier_gstin", "invoice_no", "invoice_date", "invoice_value", "pos", "taxable_amt", "gst_rate", "cess_amt", "cfs" });

                // Sorting affects only DefaultView. The loop below walks Rows in their stored
                // order, and the sort set before returning replaces this one.
                altavexDistinctDataTable.DefaultView.Sort = "supplier_name ASC, supplier_gstin ASC, invoice_date ASC,  invoice_no ASC, gst_rate ASC";
                
                altavexDistinctDataTable.AcceptChanges();
                gstDataTable.AcceptChanges();
                altavexDistinctDataTable.AcceptChanges();
                
                foreach (DataRow altavexDR in altavexDistinctDataTable.Rows)
                {
                    String strFilter = "";

                    // A GSTIN that fails validation gets its error without any lookup in the
                    // return.
                    if(!GSTINValidation.IsGSTINValid(Convert.ToString(altavexDR["supplier_gstin"])))
                    {
                        altavexDR["match_error"] = "INVALID SUPPLIER GSTIN";
                    }
                    else
                    {
                        // Only the purchase side is trimmed; return values are compared as stored.
                        strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' ";

                        DataRow[] drMatch = gstDataTable.Select(strFilter);

                        if (drMatch.Count() == 0)
                        {
                            altavexDR["match_error"] = "SUPPLIER RETURN MISSING";
                        }
                        else
                        {
                            // If any return row of this supplier has cfs 'N', every invoice of
                            // that supplier gets this text before any invoice-level check runs.
                            strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND cfs='N'";
                            drMatch = gstDataTable.Select(strFilter);

                            if(drMatch.Count() > 0)
                            {
                                altavexDR["match_error"] = "SAVED BUT NOT SUBMITTED";
                            }
                            else
                            {
                                // Invoice numbers have their quotes doubled, so A'1 is searched as
                                // 'A''1'.
                                strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "'";

                                drMatch = gstDataTable.Select(strFilter);

                                if (drMatch.Count() == 0)
                                {

                                    // With no invoice of that number, this looks for the same
                                    // supplier, date and rate, with value within ±5 and taxable
                                    // within ±2. For example, value 1000 and taxable 847.46 search
                                    // 995–1005 and 845.46–849.46. The date is written in invariant
                                    // culture inside # delimiters.
                                    strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "'"
                                                + " AND invoice_date=#" + Convert.ToDateTime(altavexDR["invoice_date"]).ToString(CultureInfo.InvariantCulture) + "#"
                                                + " AND invoice_value>=" + (Convert.ToDecimal(altavexDR["invoice_value"]) - 5M) + ""
                                                + " AND invoice_value<=" + (Convert.ToDecimal(altavexDR["invoice_value"]) + 5M) + ""
                                                + " AND taxable_amt>=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) - 2M) + ""
                                                + " AND taxable_amt<=" + (Convert.ToDecimal(altavexDR["taxable_Amt"]) + 2M) + ""
                                                + " AND gst_rate=" + altavexDR["gst_rate"] + "";

                                    drMatch = gstDataTable.Select(strFilter);

                                    // With one to three candidates the text names the last one in
                                    // Select's order. Four or more fall through to the search
                                    // without the date.
                                    if (drMatch.Count() == 1)
                                        altavexDR["match_error"] = "INVOICE NO. MISMATCH: " + Convert.ToString(drMatch[0]["invoice_no"]);
                                    else if (drMatch.Count() == 2)
                                        altavexDR["match_error"] = "INVOICE NO. MISMATCH: " + Convert.ToString(drMatch[1]["invoice_no"]);
                                    else if (drMatch.Count() == 3)
                                        altavexDR["match_error"] = "INVOICE NO. MISMATCH: " + Convert.ToString(drMatch[2]["invoice_no"]);
                                    else
                                    {
                                        // The same search without the date. Exactly one hit is
                                        // reported as a date mismatch showing the return's date.
                                        // Zero hits, or more than one, count as missing from the
                                        // return.
                                        strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "'"
                                                    + " AND invoice_value>=" + (Convert.ToDecimal(altavexDR["invoice_value"]) - 5M) + ""
                                                    + " AND invoice_value<=" + (Convert.ToDecimal(altavexDR["invoice_value"]) + 5M) + ""
                                                    + " AND taxable_amt>=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) - 2M) + ""
                                                    + " AND taxable_amt<=" + (Convert.ToDecimal(altavexDR["taxable_Amt"]) + 2M) + ""
                                                    + " AND gst_rate=" + altavexDR["gst_rate"] + "";

                                        drMatch = gstDataTable.Select(strFilter);

                                        if (drMatch.Count() == 1)
                                            altavexDR["match_error"] = "INVOICE DATE MISMATCH: " + Convert.ToDateTime(drMatch[0]["invoice_date"]).ToString("dd-MM-yy");
                                        else
                                            altavexDR["match_error"] = "INVOICE MISSING IN RETURN";
                                    }
                                }
                                else
                                {
                                    // The invoice number exists, so the rate is checked next.
                                    strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "' AND gst_rate=" + altavexDR["gst_rate"] + "";
                                    drMatch = gstDataTable.Select(strFilter);
                                    if (drMatch.Count() == 0)
                                    {
                                        // No row at this rate, so this looks for the same invoice
                                        // with taxable within ±2. Exactly one hit reports the
                                        // return's rate, formatted "0.00" and padded to 6, so 5
                                        // becomes "  5.00". Otherwise the text is GST RATE
                                        // MISSING.
                                        strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "' AND taxable_amt>=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) - 2M) + " AND taxable_amt<=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) + 2M) + "";
                                        drMatch = gstDataTable.Select(strFilter);
                                        if (drMatch.Count() == 1)
                                            altavexDR["match_error"] = "GST RATE MISMATCH: " + Convert.ToDecimal(drMatch[0]["gst_rate"]).ToString("0.00").PadLeft(6, ' ');
                                        else
                                            altavexDR["match_error"] = "GST RATE MISSING";
                                    }
                                    else
                                    {
                                        // The rate matches, so taxable is now held to ±1, tighter
                                        // than the ±2 used when searching for the rate.
                                        strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "' AND gst_rate=" + altavexDR["gst_rate"] + " AND taxable_amt>=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) - 1M) + " AND taxable_amt<=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) + 1M) + "";
                                        drMatch = gstDataTable.Select(strFilter);
                                        if (drMatch.Count() == 0)
                                        {
                                            strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "' AND gst_rate=" + altavexDR["gst_rate"] + "";
                                            drMatch = gstDataTable.Select(strFilter);
                                            // The difference is purchase minus the first return
                                            // row, padded to 10. For example, 1000.00 − 998.50
                                            // gives "      1.50".
                                            if (drMatch.Count() > 0)
                                                altavexDR["match_error"] = "TAXABLE AMT DIFF: " + (Convert.ToDecimal(altavexDR["taxable_amt"]) - Convert.ToDecimal(drMatch[0]["taxable_amt"])).ToString("###0.00").PadLeft(10, ' ');
                                            else
                                                altavexDR["match_error"] = "TAXABLE AMT MISMATCH";
                                        }
                                        else
                                        {
                                            // Adds cess within ±1 to the taxable check that has
                                            // already passed.
                                            strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "' AND gst_rate=" + altavexDR["gst_rate"] + " AND taxable_amt>=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) - 1M) + " AND taxable_amt<=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) + 1M) + " AND cess_amt>=" + (Convert.ToDecimal(altavexDR["cess_amt"]) - 1M) + " AND cess_amt<=" + (Convert.ToDecimal(altavexDR["cess_amt"]) + 1M) + "";
                                            drMatch = gstDataTable.Select(strFilter);
                                            if (drMatch.Count() == 0)
                                            {
                                                strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "' AND gst_rate=" + altavexDR["gst_rate"] + " AND taxable_amt>=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) - 1M) + " AND taxable_amt<=" + (Convert.ToDecimal(altavexDR["taxable_amt"]) + 1M) + "";
                                                drMatch = gstDataTable.Select(strFilter);
                                                // The cess difference is purchase minus the first
                                                // matching return row.
                                                if (drMatch.Count() > 0)
                                                    altavexDR["match_error"] = "CESS AMT DIFF: " + (Convert.ToDecimal(altavexDR["cess_amt"]) - Convert.ToDecimal(drMatch[0]["cess_amt"])).ToString("###0.00").PadLeft(10, ' ');
                                                else
                                                    altavexDR["match_error"] = "CESS AMT MISMATCH";
                                            }
                                            else
                                            {
                                                // Taxable and cess agree, so the invoice value is
                                                // checked next, within ±1.
                                                strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "'"
                                                            + " AND invoice_value>=" + (Convert.ToDecimal(altavexDR["invoice_value"]) - 1M) + ""
                                                            + " AND invoice_value<=" + (Convert.ToDecimal(altavexDR["invoice_value"]) + 1M) + "";
                                                drMatch = gstDataTable.Select(strFilter);
                                                if (drMatch.Count() == 0)
                                                {
                                                    strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "'";
                                                    drMatch = gstDataTable.Select(strFilter);
                                                    // The value difference is purchase minus the first
                                                    // return row with this number.
                                                    if (drMatch.Count() > 0)
                                                        altavexDR["match_error"] = "INVOICE VALUE DIFF: " + (Convert.ToDecimal(altavexDR["invoice_value"]) - Convert.ToDecimal(drMatch[0]["invoice_value"])).ToString("###0.00").PadLeft(10, ' ');
                                                    else
                                                        altavexDR["match_error"] = "INVOICE VALUE MISMATCH";
                                                }
                                                else
                                                {
                                                    // Place of supply is an exact string compare,
                                                    // trimmed on the purchase side. A pass here leaves
                                                    // match_error empty.
                                                    strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "' AND pos='" + Convert.ToString(altavexDR["pos"]).Trim() + "'";
                                                    drMatch = gstDataTable.Select(strFilter);
                                                    if (drMatch.Count() == 0)
                                                    {
                                                        strFilter = "supplier_gstin='" + Convert.ToString(altavexDR["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(altavexDR["invoice_no"]).Trim().Replace("'", "''") + "'";
                                                        drMatch = gstDataTable.Select(strFilter);
                                                        if (drMatch.Count() > 0)
                                                            altavexDR["match_error"] = "POS MISMATCH: " + Convert.ToString(drMatch[0]["pos"]);
                                                        else
                                                            altavexDR["match_error"] = "POS MISSING";
                                                    }
                                                    else
                                                        altavexDR["match_error"] = "";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Commits the match_error edits before the merge.
                altavexDistinctDataTable.AcceptChanges();

                // Receives the original purchase table, not the distinct copy, when working out
                // which return rows have no purchase entry.
                DataTable gstMissingEntries = GetInvoicesNotFoundInALTAVEX(gstDataTable, altavexDataTable);

                if(gstMissingEntries != null && gstMissingEntries.Rows.Count > 0)
                {
                    // The distinct table has no primary key, so Merge appends these rows without
                    // matching them. Under Merge's default schema action, columns this table lacks
                    // are added.
                    altavexDistinctDataTable.Merge(gstMissingEntries);
                }
               
                // This final view sort, by date, number and rate, replaces the one set before the
                // loop.
                altavexDistinctDataTable.DefaultView.Sort = "invoice_date ASC,  invoice_no ASC, gst_rate ASC";

                // Must be set before UpdateMismatchCount, which reads _matchDataTable.
                // SetDGVColumnsProperties reads it too.
                _matchDataTable = altavexDistinctDataTable;

                UpdateMismatchCount();
                // Sets the display filter combo back to its first entry after each new match.
                altavexComboBox_filter.SelectedIndex = 0;

                return altavexDistinctDataTable;                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                // Clearing the shared table on failure keeps the previous result from being taken
                // for this run's output.
                _matchDataTable = null;
                return null;
            }
        }

    }
}
