/*
 * Reconciles a firm's purchase records with GSTR-2A data and exports the results to Excel.
 * Purchases come from an ALTAVEX database through typed table adapters. They are merged into the
 * shared Data.ExcelDataTable and compared with Data.JSONDataTable. Invoice-level matching labels
 * each purchase row with a match_error reason. The supplier-level view sums both sides per GSTIN
 * and reports the differences. The UI-updating methods post their work to the form's thread with
 * BeginInvoke. Every method catches its own exceptions and shows them in a message box, so callers
 * never see a throw.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using ExcelExport;

namespace QualaVan
{
    public partial class QualaVanUI : Form
    {
        /// <summary>
        /// Returns the invoices from baseDataTable that find no counterpart in matchWithDataTable,
        /// or null when there are none or an exception occurs. Each base row gets a match_error
        /// label, tested in this order: invalid supplier GSTIN, GSTIN absent, exact
        /// GSTIN+invoice_no hit (empty label), tolerant match on date and amounts (invoice number
        /// mismatch), and tolerant match ignoring the date (date mismatch). Only rows labelled
        /// "INVOICE MISSING IN PURCHASE" are returned. Note that matchWithDataTable is the caller's
        /// own table and can gain a cfs column.
        /// </summary>
        private DataTable GetInvoicesNotFoundInALTAVEX(DataTable baseDataTable, DataTable matchWithDataTable)
        {
            try
            {

                // Copy keeps the caller's table free of the match_error and supplier_name columns
                // added below.
                DataTable returnDataTable = baseDataTable.Copy();
                if (!returnDataTable.Columns.Contains("match_error"))
                    returnDataTable.Columns.Add(new DataColumn("match_error", typeof(string)));
                if (!returnDataTable.Columns.Contains("supplier_name"))
                    returnDataTable.Columns.Add(new DataColumn("supplier_name", typeof(string)));
                if (!matchWithDataTable.Columns.Contains("cfs"))
                    matchWithDataTable.Columns.Add(new DataColumn("cfs", typeof(string)));
                // ToTable(true, ...) keeps only these columns and drops rows that are identical
                // across all of them. A rate-wise invoice split into two rows with identical
                // values therefore becomes one row.
                returnDataTable = new DataView(returnDataTable).ToTable(true, new string[] { "match_error", "supplier_name", "supplier_gstin", "invoice_no", "invoice_date", "invoice_value", "pos", "gst_rate", "taxable_amt", "cess_amt" });
                // The match side is narrowed the same way. Every column named here must already
                // exist, except cfs, which is added above, or ToTable throws and the method
                // returns null.
                matchWithDataTable = new DataView(matchWithDataTable).ToTable(true, new string[] { "supplier_gstin", "invoice_no", "invoice_date", "invoice_value", "pos", "taxable_amt", "gst_rate", "cess_amt", "cfs" });
                returnDataTable.DefaultView.Sort = "supplier_name ASC, supplier_gstin ASC, invoice_date ASC,  invoice_no ASC, gst_rate ASC";
                returnDataTable.AcceptChanges();
                matchWithDataTable.AcceptChanges();
                returnDataTable.AcceptChanges();
                string filter = "";
                foreach (DataRow row in returnDataTable.Rows)
                {
                    filter = "";
                    // A GSTIN failing validation is labelled at once and never looked up, so the
                    // filters below only ever see GSTINs that passed the check.
                    if (!GSTINValidation.IsGSTINValid(Convert.ToString(row["supplier_gstin"])))
                    {
                        row["match_error"] = "INVALID SUPPLIER GSTIN";
                        continue;
                    }
                    // The first lookup only asks whether the supplier appears at all. A supplier
                    // with no rows on the match side is reported as missing without any amount
                    // comparison.
                    filter = "supplier_gstin='" + Convert.ToString(row["supplier_gstin"]).Trim() + "' ";
                    DataRow[] filteredRows = matchWithDataTable.Select(filter);
                    if (filteredRows.Count() == 0)
                    {
                        row["match_error"] = "INVOICE MISSING IN PURCHASE";
                        continue;
                    }
                    // Single quotes in the invoice number are doubled so the DataTable expression
                    // parser reads them as literal characters inside the string.
                    filter = "supplier_gstin='" + Convert.ToString(row["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(row["invoice_no"]).Trim().Replace("'", "''") + "'";
                    filteredRows = matchWithDataTable.Select(filter);
                    if (filteredRows.Count() == 0)
                    {
                        // Fallback when the invoice number differs. It looks for the same GSTIN,
                        // the same date, the same gst_rate, invoice value within ±5 and taxable
                        // amount within ±2. For example, invoice_value 1000 and taxable_amt 847.46
                        // search 995–1005 and 845.46–849.46. The date is written in invariant
                        // culture inside # delimiters, as DataTable expressions need for date
                        // literals.
                        filter = "supplier_gstin='" + Convert.ToString(row["supplier_gstin"]).Trim()
                                                    + "' AND invoice_date=#" + Convert.ToDateTime(row["invoice_date"]).ToString(CultureInfo.InvariantCulture) + "#"
                                                    + " AND invoice_value>=" + (Convert.ToDecimal(row["invoice_value"]) - 5M)
                                                    + " AND invoice_value<=" + (Convert.ToDecimal(row["invoice_value"]) + 5M)
                                                    + " AND taxable_amt>=" + (Convert.ToDecimal(row["taxable_amt"]) - 2M)
                                                    + " AND taxable_amt<=" + (Convert.ToDecimal(row["taxable_Amt"]) + 2M)
                                                    + " AND gst_rate=" + row["gst_rate"];
                        filteredRows = matchWithDataTable.Select(filter);
                        // With one, two or three candidates, the last candidate's invoice number
                        // is shown. Four or more candidates count as ambiguous and fall through to
                        // the date-free search.
                        if (filteredRows.Count() == 1)
                            row["match_error"] = "INVOICE NO. MISMATCH: " + Convert.ToString(filteredRows[0]["invoice_no"]);
                        else if (filteredRows.Count() == 2)
                            row["match_error"] = "INVOICE NO. MISMATCH: " + Convert.ToString(filteredRows[1]["invoice_no"]);
                        else if (filteredRows.Count() == 3)
                            row["match_error"] = "INVOICE NO. MISMATCH: " + Convert.ToString(filteredRows[2]["invoice_no"]);
                        else
                        {
                            // Second fallback drops the date but keeps the same amount tolerances
                            // and rate. It is accepted only when exactly one row qualifies;
                            // otherwise the invoice is treated as missing.
                            filter = "supplier_gstin='" + Convert.ToString(row["supplier_gstin"]).Trim()
                                                        + "' AND invoice_value>=" + (Convert.ToDecimal(row["invoice_value"]) - 5M)
                                                        + " AND invoice_value<=" + (Convert.ToDecimal(row["invoice_value"]) + 5M)
                                                        + " AND taxable_amt>=" + (Convert.ToDecimal(row["taxable_amt"]) - 2M)
                                                        + " AND taxable_amt<=" + (Convert.ToDecimal(row["taxable_Amt"]) + 2M)
                                                        + " AND gst_rate=" + row["gst_rate"];
                                                        
                            filteredRows = matchWithDataTable.Select(filter);
                            if (filteredRows.Count() == 1)
                                row["match_error"] = "INVOICE DATE MISMATCH: " + Convert.ToDateTime(filteredRows[0]["invoice_date"]).ToString("dd-MM-yy");
                            else
                                row["match_error"] = "INVOICE MISSING IN PURCHASE";
                        }
                            
                    }
                    else
                        row["match_error"] = "";
                }
                
                returnDataTable.AcceptChanges();
                DataTable missingInvoices = null;
                // The string compare must match the label text set above exactly, or missing rows
                // would silently be excluded from the result.
                DataRow[] missingInvoicesDataRows = returnDataTable.Select("match_error='INVOICE MISSING IN PURCHASE'");
                if (missingInvoicesDataRows != null && missingInvoicesDataRows.Count() > 0)
                {
                    missingInvoices = missingInvoicesDataRows.CopyToDataTable();
                    // A second distinct pass keeps the result's column set and order fixed for
                    // display and export.
                    missingInvoices = new DataView(missingInvoices).ToTable(true, new string[] { "match_error", "supplier_name", "supplier_gstin", "invoice_no", "invoice_date", "invoice_value", "pos", "gst_rate", "taxable_amt", "cess_amt" });
                }

                // Null here means either nothing is missing or an error was already shown, so
                // callers must null-check.
                return missingInvoices;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Switches the source labels to show the current firm's name and GSTIN and disables the
        /// source link. The update is queued with BeginInvoke, so it runs later on the form's
        /// thread and may be called from a worker thread once the form handle exists.
        /// </summary>
        private void UpdateALTAVEXFirmLabels()
        {

            this.BeginInvoke(new Action(delegate
            {
                
                try
                {
                    linkLabel_source.Text = "Firm";
                    // Trim removes padding the firm fields may carry. A null FirmName or FirmGSTIN
                    // throws here and is reported by the catch.
                    label_source_path.Text = QualaVan.Firm.FirmName.Trim();
                    label_gstin.Text = QualaVan.Firm.FirmGSTIN.Trim();
                    label_source_path.Font = new Font("Segoe UI Semibold", 12);
                    linkLabel_source.Enabled = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

            }));
        }

        /// <summary>
        /// Loads purchases for the date range from the ALTAVEX database and folds them into
        /// Data.ExcelDataTable. It then recomputes the mismatch grid against Data.JSONDataTable.
        /// The whole body is queued to the form's thread with BeginInvoke, so the database query
        /// also runs there and the call returns before loading finishes.
        /// </summary>
        private void GetALTAVEXPurchase(DateTime fromDate, DateTime toDate)
        {

            this.BeginInvoke(new Action(delegate
            {
                
                try
                {
                    DataTable altavexPurchase = null;
                    // A type other than "S" or "R" leaves altavexPurchase null, so the column add
                    // below throws and the catch shows the exception.
                    if (_altavexSoftType == "S") //Stockist
                    {
                        // The Data.GetALTAVEXPurchaseBy setting picks the query. "RECEIVEDATE"
                        // filters on receive date; any other value uses the adapter's default
                        // GetData query.
                        if (Data.GetALTAVEXPurchaseBy == "RECEIVEDATE")
                            altavexPurchase = new ALTAVEXDataSetStockistTableAdapters.PurchaseTableAdapter().GetDataByReceiveDate(fromDate, toDate);
                        else
                            altavexPurchase = new ALTAVEXDataSetStockistTableAdapters.PurchaseTableAdapter().GetData(fromDate, toDate);
                    }
                    else if (_altavexSoftType == "R") //Retail
                    {
                        // Series codes are passed as single characters, padded with a space where
                        // the firm has none. This keeps the query always getting exactly two
                        // purchase-series arguments.
                        string[] purchaseSeriesArr = { " ", " " };
                        string[] saleSeriesArr = { " ", " ", " ", " ", " " };
                        int seriesCounter = 0;
                        // Takes at most the first two characters of PurchaseSeries, one per slot.
                        // "A" gives ["A"," "], and "AB7" gives ["A","B"]. A whitespace character
                        // leaves its slot as the default space.
                        foreach (char c in QualaVan.Firm.PurchaseSeries.ToCharArray())
                        {
                            if (seriesCounter >= 2)
                                break;
                            if (!String.IsNullOrWhiteSpace(Convert.ToString(c)))
                                purchaseSeriesArr[seriesCounter] = Convert.ToString(c);
                            seriesCounter += 1;
                        }
                        seriesCounter = 0;
                        // The same padding is applied to up to five sale-series characters.
                        foreach (char c in QualaVan.Firm.SaleSeries.ToCharArray())
                        {
                            if (seriesCounter >= 5)
                                break;
                            if (!String.IsNullOrWhiteSpace(Convert.ToString(c)))
                                saleSeriesArr[seriesCounter] = Convert.ToString(c);
                            seriesCounter += 1;
                        }


                        if (Data.GetALTAVEXPurchaseBy == "RECEIVEDATE")
                            altavexPurchase = new ALTAVEXDataSetRetailTableAdapters.PurchaseTableAdapter().GetDataByReceiveDate(fromDate, toDate, purchaseSeriesArr[0], purchaseSeriesArr[1]);
                        else
                            altavexPurchase = new ALTAVEXDataSetRetailTableAdapters.PurchaseTableAdapter().GetData(fromDate, toDate, purchaseSeriesArr[0], purchaseSeriesArr[1]);
                    }
                    // The column is added here so the loaded table carries match_error like the
                    // other tables that pass through the matching code. Adding it to a table that
                    // already has one throws.
                    altavexPurchase.Columns.Add(new DataColumn("match_error", typeof(string)));
                    altavexPurchase.AcceptChanges();
                    foreach (DataRow row in altavexPurchase.Rows)
                    {
                        // Trimming the name and invoice number makes later equality filters on
                        // invoice_no compare without padding.
                        row["supplier_name"] = Convert.ToString(row["supplier_name"]).Trim();
                        row["invoice_no"] = Convert.ToString(row["invoice_no"]).Trim();
                        // Every purchase row gets the firm's own state code as place of supply,
                        // overwriting whatever the query returned.
                        row["pos"] = QualaVan.Firm.FirmStateCode;
                    }
                    altavexPurchase.AcceptChanges();

                    // The first load replaces the shared table. Later loads are merged in, so
                    // repeated calls accumulate purchase rows rather than discarding earlier ones.
                    if (Data.ExcelDataTable == null || Data.ExcelDataTable.Rows.Count == 0)
                        Data.ExcelDataTable = altavexPurchase;
                    else
                        Data.ExcelDataTable.Merge(altavexPurchase);

                    // The grid is unbound before recomputing so it does not render a stale source
                    // while the new mismatch table is built.
                    dataGridView1.DataSource = null;
                    dataGridView1.Refresh();
                    // GetMismatch compares the accumulated purchases with the JSON data. A null
                    // result makes the loop below throw, which ends in the catch.
                    DataTable mismatchDataTable = GetMismatch(Data.ExcelDataTable, Data.JSONDataTable);
                    foreach (DataColumn dc in mismatchDataTable.Columns)
                    {
                        // Column names are upper-cased in place so the grid headers appear in
                        // capitals. The later column setup works on these upper-case names.
                        dc.ColumnName = dc.ColumnName.ToUpper();
                    }
                    mismatchDataTable.AcceptChanges();
                    dataGridView1.DataSource = mismatchDataTable;
                    SetDGVColumnsProperties();
                    UpdateExcelLabels();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    return;
                }

            }));

        }

        /// <summary>
        /// Builds one row per supplier GSTIN. Each row holds purchase totals from
        /// Data.ExcelDataTable, GSTR-2A totals from Data.JSONDataTable and their differences.
        /// Returns null after showing the error if anything throws. Either shared table being null
        /// also ends there.
        /// </summary>
        private DataTable GetSupplierWiseComparison()
        {
            try
            {
                DataTable returnTable = new DataTable();
                returnTable.Columns.Add(new DataColumn("supplier_gstin", typeof(string)));
                returnTable.Columns.Add(new DataColumn("supplier_name", typeof(string)));
                returnTable.Columns.Add(new DataColumn("purch_taxable", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("purch_igst", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("purch_sgst", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("purch_cgst", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("purch_cess", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("gstr2A_taxable", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("gstr2A_igst", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("gstr2A_sgst", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("gstr2A_cgst", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("gstr2A_cess", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("diff_taxable", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("diff_igst", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("diff_sgst", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("diff_cgst", typeof(decimal)));
                returnTable.Columns.Add(new DataColumn("diff_cess", typeof(decimal)));
                returnTable.AcceptChanges();
                // Both sources are copied so the added columns never reach the shared tables.
                DataTable dtExcel = Data.ExcelDataTable.Copy();
                DataTable dtJson = Data.JSONDataTable.Copy();
                // The JSON side has no supplier name column, so an empty one is added to let the
                // two tables share one schema. If the column already exists, Add throws.
                dtJson.Columns.Add(new DataColumn("supplier_name", typeof(string)));

                DataColumn dc = new DataColumn("type");
                dc.DataType = typeof(string);
                // A default value tags every existing row with its origin, so after merging, each
                // row still shows which side it came from.
                dc.DefaultValue = "altavex";
                dtExcel.Columns.Add(dc);

                DataColumn jsonColumn = new DataColumn("type");
                jsonColumn.DataType = typeof(string);
                jsonColumn.DefaultValue = "json";
                dtJson.Columns.Add(jsonColumn);

                if (dtExcel != null)
                    dtExcel = new DataView(dtExcel).ToTable(false, new string[] { "type", "supplier_gstin", "supplier_name", "taxable_amt", "igst_amt", "sgst_amt", "cgst_amt", "cess_amt" });
                if (dtJson != null)
                    dtJson = new DataView(dtJson).ToTable(false, new string[] { "type", "supplier_gstin", "supplier_name", "taxable_amt", "igst_amt", "sgst_amt", "cgst_amt", "cess_amt" });

                // The two tables have no key, so Merge appends the JSON rows after the purchase
                // rows in one table.
                dtExcel.Merge(dtJson);

                dtExcel.DefaultView.Sort = "supplier_gstin ASC";

                // A distinct projection yields each GSTIN once. Each GSTIN comes from the merged
                // rows, so the Select below finds at least one row and CopyToDataTable does not
                // see an empty set.
                DataTable tempTable = new DataView(dtExcel).ToTable(true, new string[] { "supplier_gstin" });
                foreach (DataRow temprow in tempTable.Rows)
                {
                    DataTable tempDataTable = dtExcel.Select("supplier_gstin='" + temprow[0] + "'").CopyToDataTable();
                    string supplierGSTIN="";
                    string supplierName="";
                    decimal purchTaxable=0;
                    decimal purchIGST=0;
                    decimal purchSGST=0;
                    decimal purchCGST=0;
                    decimal purchCess=0;
                    decimal gstr2ATaxable=0;
                    decimal gstr2AIGST=0;
                    decimal gstr2ASGST=0;
                    decimal gstr2ACGST=0;
                    decimal gstr2ACess=0;

                    // Amounts are summed into the purchase or GSTR-2A totals according to the
                    // row's type tag. A null amount makes Convert.ToDecimal throw and ends the
                    // whole method in the catch.
                    foreach(DataRow row in tempDataTable.Rows)
                    {
                        supplierGSTIN = Convert.ToString(row["supplier_gstin"]);
                        if (Convert.ToString(row["type"]) == "altavex")
                        {
                            // The name is taken from the last purchase row seen. A GSTIN present
                            // only in the JSON data keeps an empty name.
                            supplierName = Convert.ToString(row["supplier_name"]);
                            purchTaxable += Convert.ToDecimal(row["taxable_amt"]);
                            purchIGST += Convert.ToDecimal(row["igst_amt"]);
                            purchSGST += Convert.ToDecimal(row["sgst_amt"]);
                            purchCGST += Convert.ToDecimal(row["cgst_amt"]);
                            purchCess += Convert.ToDecimal(row["cess_amt"]);
                        }
                        else if (Convert.ToString(row["type"]) == "json")
                        {
                            gstr2ATaxable += Convert.ToDecimal(row["taxable_amt"]);
                            gstr2AIGST += Convert.ToDecimal(row["igst_amt"]);
                            gstr2ASGST += Convert.ToDecimal(row["sgst_amt"]);
                            gstr2ACGST += Convert.ToDecimal(row["cgst_amt"]);
                            gstr2ACess += Convert.ToDecimal(row["cess_amt"]);
                        }

                    }
                    DataRow newRow = returnTable.NewRow();
                    newRow["supplier_gstin"] = supplierGSTIN;
                    newRow["supplier_name"] = supplierName;
                    newRow["purch_taxable"] = purchTaxable;
                    newRow["purch_igst"] = purchIGST;
                    newRow["purch_sgst"] = purchSGST;
                    newRow["purch_cgst"] = purchCGST;
                    newRow["purch_cess"] = purchCess;
                    newRow["gstr2A_taxable"] = gstr2ATaxable;
                    newRow["gstr2A_igst"] = gstr2AIGST;
                    newRow["gstr2A_sgst"] = gstr2ASGST;
                    newRow["gstr2A_cgst"] = gstr2ACGST;
                    newRow["gstr2A_cess"] = gstr2ACess;
                    // Differences are purchase minus GSTR-2A. For example, purchase taxable 1000
                    // and GSTR-2A taxable 950 give diff_taxable 50. A negative value means the
                    // GSTR-2A side is higher.
                    newRow["diff_taxable"] = purchTaxable - gstr2ATaxable;
                    newRow["diff_igst"] = purchIGST - gstr2AIGST;
                    newRow["diff_sgst"] = purchSGST - gstr2ASGST;
                    newRow["diff_cgst"] = purchCGST - gstr2ACGST;
                    newRow["diff_cess"] = purchCess - gstr2ACess;
                    returnTable.Rows.Add(newRow);
                }
               

                returnTable.AcceptChanges();

                return returnTable;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Asks the user for a file name, writes the given table to an Excel file with a bold,
        /// centred header row, then opens the file. Cancelling the dialog does nothing, and errors
        /// are shown in a message box.
        /// </summary>
        private void ExportToExcel(DataTable dataTableToExport)
        {
            try
            {
                
                string exportedFileName = string.Empty;
                System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog1.Title = "Save Match Errors to Excel File";
                saveFileDialog1.CheckPathExists = true;


                saveFileDialog1.DefaultExt = "xls";
                saveFileDialog1.Filter = "Excel Files|*.xls*";
                saveFileDialog1.RestoreDirectory = true;
                saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The suggested name uses the month name for Data.Month, the year and the user's
                // GSTIN. A Data.Month outside GetMonthName's accepted range throws before the
                // dialog appears.
                saveFileDialog1.FileName = "GSTR2_Match_Errors_" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(Data.Month)) + "_" + Data.Year + "_" + Data.UserGSTIN;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    exportedFileName = Path.GetFullPath(saveFileDialog1.FileName);

                    // An existing file is deleted before writing, since the user already confirmed
                    // the overwrite in the dialog.
                    if (File.Exists(exportedFileName))
                        File.Delete(exportedFileName);

                    ExcelExport.ExcelDocument xls = new ExcelExport.ExcelDocument();
                    xls.UserName = "ALTAVEX";
                    // The current culture's ANSI code page is set so the library writes non-ASCII
                    // characters in the encoding this machine uses.
                    xls.CodePage = CultureInfo.CurrentCulture.TextInfo.ANSICodePage;
                    // Widths and header styling are set for columns 0 to 16, which suits tables of
                    // up to seventeen columns. Any extra columns get the library's default widths
                    // and an unstyled header.
                    xls.ColumnWidth(0, 300);
                    xls.ColumnWidth(1, 280);
                    xls.ColumnWidth(2, 150);
                    xls.ColumnWidth(3, 110);
                    xls.ColumnWidth(4, 110);
                    xls.ColumnWidth(5, 110);
                    xls.ColumnWidth(6, 110);
                    xls.ColumnWidth(7, 100);
                    xls.ColumnWidth(8, 110);
                    xls.ColumnWidth(9, 110);
                    xls.ColumnWidth(10, 110);
                    xls.ColumnWidth(11, 110);
                    xls.ColumnWidth(12, 110);
                    xls.ColumnWidth(13, 110);
                    xls.ColumnWidth(14, 110);
                    xls.ColumnWidth(15, 110);
                    xls.ColumnWidth(16, 110);
                    xls[0, 0].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 0].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 1].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 1].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 2].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 2].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 3].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 3].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 4].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 4].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 5].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 5].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 6].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 6].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 7].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 7].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 8].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 8].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 9].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 9].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 10].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 10].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 11].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 11].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 12].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 12].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 13].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 13].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 14].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 14].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 15].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 15].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 16].Font = new System.Drawing.Font("Courier New", 10, System.Drawing.FontStyle.Bold);
                    xls[0, 16].Alignment = ExcelExport.Alignment.Centered;
                    int colCounter = dataTableToExport.Columns.Count;
                    // Row 0 holds the column names, so data rows start at row 1 and keep their
                    // column order.
                    for (int counter = 0; counter < colCounter; counter++)
                        xls.Cell(0, counter).Value = dataTableToExport.Columns[counter].ColumnName;

                    int rowCounter = 1;
                    int newCounter = 0;
                    foreach (DataRow row in dataTableToExport.Rows)
                    {
                        newCounter = 0;
                        while (newCounter < colCounter)
                        {
                            // Values are written by column index, so cells follow the table's
                            // column order.
                            xls.Cell(rowCounter, newCounter).Value = row[newCounter];
                            newCounter++;
                        }
                        rowCounter = rowCounter + 1;
                    }

                    FileStream file = new FileStream(exportedFileName, FileMode.Create);
                    xls.Save(file);
                    file.Close();

                    // Opens the saved file with whatever program the system associates with its
                    // extension.
                    Process.Start(exportedFileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the container of designer-created components; disposing it releases
            // them along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
