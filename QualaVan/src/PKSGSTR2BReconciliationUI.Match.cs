/*
 * Reconciles purchase invoices loaded from the firm's database against the invoices in
 * Data.JSONDataTable, tagging each one MATCH, PARTIAL MATCH or MIS MATCH with a reason in
 * match_error. GetALTAVEXPurchase loads purchases for a date range, adds them to
 * Data.ExcelDataTable and calls GetMismatch. GetMismatch checks each purchase row with a chain of
 * DataTable.Select filters, then appends return rows with no purchase counterpart, found by
 * GetInvoicesNotFoundInALTAVEX. The result is kept in _matchDataTable and bound to dataGridView1.
 * GetSupplierWiseComparison totals both tables per supplier GSTIN. Each method catches its own
 * exceptions, shows them in a MessageBox and returns null, 0 or nothing.
 */
using Newtonsoft.Json;
using OfficeOpenXml;
using QualaVan.ALTAVEXDataSetStockistTableAdapters;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace QualaVan
{
    public partial class PKSGSTR2BReconciliationUI : Form
    {
        /// <summary>
        /// Turns the filter combo box's text into a DataColumn expression on match_type. "ALL" and
        /// any unrecognised text both give an empty string, meaning no restriction.
        /// </summary>
        private string GetDisplayFilterText()
        {
            string selectedItemText = this.altavexComboBox_filter.GetItemText(this.altavexComboBox_filter.SelectedItem);

            switch (selectedItemText)
            {
                case "ALL":
                    return "";
                case "MATCH":
                    return "match_type = 'MATCH'";
                case "PARTIAL MATCH":
                    return "match_type = 'PARTIAL MATCH'";
                case "MIS MATCH":
                    return "match_type = 'MIS MATCH'";
                default:
                    return "";
            }
        }
        /// <summary>
        /// The label changes are posted with BeginInvoke, so they run later on the UI thread and
        /// the caller returns before they are applied. A null Firm name or GSTIN makes Trim throw,
        /// and that is caught and shown inside the posted action.
        /// </summary>
        void UpdateALTAVEXFirmLabels()
        {
            this.BeginInvoke(new Action(() =>
            {
                try
                {
                    linkLabel_source.Text = "Firm";
                    label_source_path.Text = Firm.FirmName.Trim();
                    label_gstin.Text = Firm.FirmGSTIN.Trim();
                    label_source_path.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
                    linkLabel_source.Enabled = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }));
        }
        /// <summary>
        /// Counts distinct supplier_gstin values through DataView.ToTable with distinct set to
        /// true. For example, rows with GSTINs A, A and B give 2. A table without that column
        /// throws, which is shown, and 0 is returned.
        /// </summary>
        int GetSuppliersCount(DataTable dt)
        {
            try
            {
                DataTable distinctDataTable = new DataView(dt).ToTable(true, new string[] { "supplier_gstin" });
                return distinctDataTable.Rows.Count;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return 0;
            }
        }
        /// <summary>
        /// Counts distinct (supplier_gstin, invoice_no) pairs. Several lines of one invoice count
        /// once, while the same invoice number under two suppliers counts twice.
        /// </summary>
        int GetInvoiceCount(DataTable dt)
        {
            try
            {
                DataTable distinctDataTable = new DataView(dt).ToTable(true, new string[] { "supplier_gstin", "invoice_no" });
                return distinctDataTable.Rows.Count;              
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return 0;
            }
        }
        /// <summary>
        /// Classifies every purchase row against the return table and returns the purchase rows
        /// plus the return rows missing from purchases. On any exception it returns null and clears
        /// _matchDataTable. The purchase table must not already have match_type, because it is
        /// added here, and it must already have match_error. The return table must already carry
        /// both columns, because both projections list them.
        /// </summary>
        DataTable GetMismatch(DataTable altavexDataTable, DataTable gstDataTable)
        {
            try
            {
                // Works on a copy, so the caller's purchase table never gains the match_type
                // column.
                DataTable matchDataTable = altavexDataTable.Copy();
                matchDataTable.Columns.Add("match_type", typeof(string));
                // remove the columns which are not needed for comparison
                matchDataTable = new DataView(matchDataTable).ToTable(true, new string[] { "supplier_gstin", "supplier_name", "invoice_no", "invoice_date", "invoice_value", "taxable_amt", "igst_amt", "cgst_amt", "sgst_amt", "cess_amt", "match_type", "match_error" });
                // With distinct set to true, rows identical in every listed column collapse into
                // one, so exact duplicate invoice lines are compared only once.
                gstDataTable = new DataView(gstDataTable).ToTable(true, new string[] { "supplier_gstin", "supplier_name", "invoice_no", "invoice_date", "invoice_value", "taxable_amt", "igst_amt", "cgst_amt", "sgst_amt", "cess_amt", "match_type", "match_error" });
                // Sorting DefaultView does not reorder Rows, so the loop below still walks rows in
                // their stored order.
                matchDataTable.DefaultView.Sort = "supplier_name ASC";
                matchDataTable.AcceptChanges();
                gstDataTable.AcceptChanges();
                matchDataTable.AcceptChanges();
                string strFilterExpression = "";
                // The checks run in a fixed order, and each failing check sets the result and
                // moves to the next row. A row therefore reports only the first discrepancy found,
                // in this order: GSTIN validity, supplier presence, invoice number, taxable
                // amount, cess, invoice value.
                foreach (DataRow dr in matchDataTable.Rows)
                {
                    if (!GSTINValidation.IsGSTINValid(Convert.ToString(dr["supplier_gstin"])))
                    {
                        dr["match_error"] = "INVALID SUPPLIER GSTIN";
                        dr["match_type"] = "MIS MATCH";
                        continue;
                    }
                    strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' ";
                    DataRow[] drFiltered = gstDataTable.Select(strFilterExpression);
                    // No return row exists for this supplier at all, so none of its invoices can
                    // be matched.
                    if (drFiltered.Count() == 0)
                    {
                        dr["match_error"] = "SUPPLIER RETURN MISSING";
                        dr["match_type"] = "MIS MATCH";
                        continue;
                    }                     
                    strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Trim().Replace("'", "''") + "'";
                    drFiltered = gstDataTable.Select(strFilterExpression);
                    // The invoice number is not in the return, so the code looks for a return row
                    // from the same supplier on the same date with close amounts. For
                    // invoice_value 1000 and taxable_amt 847.46, the filter accepts invoice_value
                    // 995 to 1005 and taxable_amt 845.46 to 849.46. The date is written with the
                    // invariant culture inside # delimiters. With one to three candidates, the
                    // last candidate's number is reported.
                    if (drFiltered.Count() == 0)
                    {
                        strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_date=#" + Convert.ToDateTime(dr["invoice_date"]).ToString(CultureInfo.InvariantCulture) + "# AND invoice_value>=" + (Convert.ToDecimal(dr["invoice_value"]) - 5M) + " AND invoice_value<=" + (Convert.ToDecimal(dr["invoice_value"]) + 5M) + " AND taxable_amt>=" + (Convert.ToDecimal(dr["taxable_amt"]) - 2M) + " AND taxable_amt<=" + (Convert.ToDecimal(dr["taxable_Amt"]) + 2M);
                        drFiltered = gstDataTable.Select(strFilterExpression);
                        if (drFiltered.Count() == 1)
                            dr["match_error"] = "INVOICE NUMBER MISMATCH: " + Convert.ToString(drFiltered[0]["invoice_no"]);
                        else if (drFiltered.Count() == 2)
                            dr["match_error"] = "INVOICE NUMBER MISMATCH: " + Convert.ToString(drFiltered[1]["invoice_no"]);
                        else if (drFiltered.Count() == 3)
                            dr["match_error"] = "INVOICE NUMBER MISMATCH: " + Convert.ToString(drFiltered[2]["invoice_no"]);
                        else
                        {
                            // Reached only when zero candidates or more than three candidates were
                            // found. The search drops the date and keeps the same amount
                            // tolerances. Exactly one hit is reported as a date mismatch showing
                            // that row's date as dd-MM-yy. No hits, or several, means the invoice
                            // is treated as missing.
                            strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_value>=" + (Convert.ToDecimal(dr["invoice_value"]) - 5M) + " AND invoice_value<=" + (Convert.ToDecimal(dr["invoice_value"]) + 5M) + " AND taxable_amt>=" + (Convert.ToDecimal(dr["taxable_amt"]) - 2M) + " AND taxable_amt<=" + (Convert.ToDecimal(dr["taxable_Amt"]) + 2M);
                            drFiltered = gstDataTable.Select(strFilterExpression);
                            if (drFiltered.Count() == 1)
                                dr["match_error"] = "INVOICE DATE MISMATCH: " + Convert.ToDateTime(drFiltered[0]["invoice_date"]).ToString("dd-MM-yy");
                            else
                                dr["match_error"] = "INVOICE MISSING IN RETURN";
                        }

                        // Only a missing invoice counts as MIS MATCH. A number or date mismatch
                        // still found a likely counterpart, so it is a PARTIAL MATCH.
                        if (dr["match_error"].ToString() == "INVOICE MISSING IN RETURN")
                            dr["match_type"] = "MIS MATCH";
                        else
                            dr["match_type"] = "PARTIAL MATCH";
                        continue;
                    }
                    // The invoice number is found, so amounts are now compared with a tolerance of
                    // ±1. For taxable_amt 847.46 the filter accepts 846.46 to 848.46.
                    strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Trim().Replace("'", "''") + "' AND taxable_amt>=" + (Convert.ToDecimal(dr["taxable_amt"]) - 1M) + " AND taxable_amt<=" + (Convert.ToDecimal(dr["taxable_amt"]) + 1M);
                    drFiltered = gstDataTable.Select(strFilterExpression);
                    if (drFiltered.Count() == 0)
                    {
                        strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Trim().Replace("'", "''") + "'";
                        drFiltered = gstDataTable.Select(strFilterExpression);
                        // Reports the purchase amount minus the amount on the first return row
                        // with this number. For 850.00 against 847.46 the text is "2.54", padded
                        // on the left to 10 characters.
                        if (drFiltered.Count() > 0)
                            dr["match_error"] = "TAXABLE AMT DIFF: " + (Convert.ToDecimal(dr["taxable_amt"]) - Convert.ToDecimal(drFiltered[0]["taxable_amt"])).ToString("###0.00").PadLeft(10, ' ');
                        else
                            dr["match_error"] = "TAXABLE AMT MISMATCH";
                        dr["match_type"] = "PARTIAL MATCH";
                        continue;
                    }
                    // The taxable amount has already passed, so no result here means only cess
                    // differs by more than 1.
                    strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Trim().Replace("'", "''") + "' AND taxable_amt>=" + (Convert.ToDecimal(dr["taxable_amt"]) - 1M) + " AND taxable_amt<=" + (Convert.ToDecimal(dr["taxable_amt"]) + 1M) + " AND cess_amt>=" + (Convert.ToDecimal(dr["cess_amt"]) - 1M) + " AND cess_amt<=" + (Convert.ToDecimal(dr["cess_amt"]) + 1M);
                    drFiltered = gstDataTable.Select(strFilterExpression);
                    if (drFiltered.Count() == 0)
                    {
                        strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Trim().Replace("'", "''") + "' AND taxable_amt>=" + (Convert.ToDecimal(dr["taxable_amt"]) - 1M) + " AND taxable_amt<=" + (Convert.ToDecimal(dr["taxable_amt"]) + 1M);
                        drFiltered = gstDataTable.Select(strFilterExpression);
                        if (drFiltered.Count() > 0)
                            dr["match_error"] = "CESS AMT DIFF: " + (Convert.ToDecimal(dr["cess_amt"]) - Convert.ToDecimal(drFiltered[0]["cess_amt"])).ToString("###0.00").PadLeft(10, ' ');
                        else
                            dr["match_error"] = "CESS AMT MISMATCH";
                        dr["match_type"] = "PARTIAL MATCH";
                        continue;
                    }
                    // Invoice value is checked last, also within ±1, against a row with the same
                    // number.
                    strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Trim().Replace("'", "''") + "' AND invoice_value>=" + (Convert.ToDecimal(dr["invoice_value"]) - 1M) + " AND invoice_value<=" + (Convert.ToDecimal(dr["invoice_value"]) + 1M);
                    drFiltered = gstDataTable.Select(strFilterExpression);
                    if (drFiltered.Count() == 0)
                    {
                        strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Trim().Replace("'", "''") + "'";
                        drFiltered = gstDataTable.Select(strFilterExpression);
                        if (drFiltered.Count() > 0)
                            dr["match_error"] = "INVOICE VALUE DIFF: " + (Convert.ToDecimal(dr["invoice_value"]) - Convert.ToDecimal(drFiltered[0]["invoice_value"])).ToString("###0.00").PadLeft(10, ' ');
                        else
                            dr["match_error"] = "INVOICE VALUE MISMATCH";
                        dr["match_type"] = "PARTIAL MATCH";
                        continue;
                    }
                    // Every check passed. The error is cleared to an empty string so a full match
                    // carries no reason text.
                    dr["match_error"] = "";
                    dr["match_type"] = "MATCH";
                }
                matchDataTable.AcceptChanges();
                // Appends the return rows that are missing from purchases. Merge matches columns
                // by name, so their different column order does not matter.
                DataTable invoicesNotFoundInALTAVEXDataTable = GetInvoicesNotFoundInALTAVEX(gstDataTable, altavexDataTable);
                if (invoicesNotFoundInALTAVEXDataTable != null && invoicesNotFoundInALTAVEXDataTable.Rows.Count > 0)
                {
                    matchDataTable.Merge(invoicesNotFoundInALTAVEXDataTable);
                }

                // Stores the result in the field that other parts of the form read, with the view
                // sorted by supplier name.
                this._matchDataTable = matchDataTable;
                _matchDataTable.DefaultView.Sort = "supplier_name ASC";
                return matchDataTable;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                _matchDataTable = null;
                return null;
            }
        }
        /// <summary>
        /// Walks the return rows (baseDataTable) against the purchases (matchWithDataTable). It
        /// returns a table holding only the rows tagged "INVOICE MISSING IN PURCHASE", or null when
        /// there are none or on an exception. Other return rows get reasons set here but are
        /// dropped from the result, and their match_type is left as it came in.
        /// </summary>
        DataTable GetInvoicesNotFoundInALTAVEX(DataTable baseDataTable, DataTable matchWithDataTable)
        {
            try
            {
                DataTable invoicesNotFoundInALTAVEXDataTable = baseDataTable.Copy();

                // The three columns are added only when absent, so base tables with or without
                // them are accepted.
                if (!invoicesNotFoundInALTAVEXDataTable.Columns.Contains("match_error"))
                    invoicesNotFoundInALTAVEXDataTable.Columns.Add(new DataColumn("match_error", typeof(String)));
                if (!invoicesNotFoundInALTAVEXDataTable.Columns.Contains("match_type"))
                    invoicesNotFoundInALTAVEXDataTable.Columns.Add(new DataColumn("match_type", typeof(String)));
                if (!invoicesNotFoundInALTAVEXDataTable.Columns.Contains("supplier_name"))
                    invoicesNotFoundInALTAVEXDataTable.Columns.Add(new DataColumn("supplier_name", typeof(String)));

                invoicesNotFoundInALTAVEXDataTable = new DataView(invoicesNotFoundInALTAVEXDataTable).ToTable(true, new string[] { "supplier_gstin", "supplier_name", "invoice_no", "invoice_date", "invoice_value", "taxable_amt", "igst_amt", "cgst_amt", "sgst_amt", "cess_amt", "match_type", "match_error" });
                // Projects the purchase side without match columns, because it is only searched
                // and never changed.
                matchWithDataTable = new DataView(matchWithDataTable).ToTable(true, new string[] { "supplier_gstin", "supplier_name", "invoice_no", "invoice_date", "invoice_value", "taxable_amt", "igst_amt", "cgst_amt", "sgst_amt", "cess_amt" });
                invoicesNotFoundInALTAVEXDataTable.DefaultView.Sort = "supplier_name ASC";
                invoicesNotFoundInALTAVEXDataTable.AcceptChanges();
                matchWithDataTable.AcceptChanges();
                invoicesNotFoundInALTAVEXDataTable.AcceptChanges();
                string strFilterExpression = "";
                foreach (DataRow dr in invoicesNotFoundInALTAVEXDataTable.Rows)
                {
                    // An invalid GSTIN sets only the reason, not match_type. Such rows are never
                    // returned.
                    if (!GSTINValidation.IsGSTINValid(Convert.ToString(dr["supplier_gstin"])))
                    {
                        dr["match_error"] = "INVALID SUPPLIER GSTIN";
                        continue;
                    }
                    strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' ";
                    DataRow[] drFiltered = matchWithDataTable.Select(strFilterExpression);
                    // This supplier has no purchases at all, so the return invoice is reported as
                    // missing from purchases.
                    if (drFiltered.Count() == 0)
                    {
                        dr["match_error"] = "INVOICE MISSING IN PURCHASE";
                        dr["match_type"] = "MIS MATCH";
                        continue;
                    }
                    strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_no='" + Convert.ToString(dr["invoice_no"]).Trim().Replace("'", "''") + "'";
                    drFiltered = matchWithDataTable.Select(strFilterExpression);
                    // Uses the same date and amount tolerance search as GetMismatch. A number
                    // mismatch or a date mismatch sets a reason, but the row is not returned. Only
                    // when neither search finds a counterpart is the row flagged missing and so
                    // included in the result.
                    if (drFiltered.Count() == 0)
                    {
                        strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_date=#" + Convert.ToDateTime(dr["invoice_date"]).ToString(CultureInfo.InvariantCulture) + "# AND invoice_value>=" + (Convert.ToDecimal(dr["invoice_value"]) - 5M) + " AND invoice_value<=" + (Convert.ToDecimal(dr["invoice_value"]) + 5M) + " AND taxable_amt>=" + (Convert.ToDecimal(dr["taxable_amt"]) - 2M) + " AND taxable_amt<=" + (Convert.ToDecimal(dr["taxable_Amt"]) + 2M);
                        drFiltered = matchWithDataTable.Select(strFilterExpression);
                        if (drFiltered.Count() == 1)
                            dr["match_error"] = "INVOICE NUMBER MISMATCH: " + Convert.ToString(drFiltered[0]["invoice_no"]);
                        else if (drFiltered.Count() == 2)
                            dr["match_error"] = "INVOICE NUMBER MISMATCH: " + Convert.ToString(drFiltered[1]["invoice_no"]);
                        else if (drFiltered.Count() == 3)
                            dr["match_error"] = "INVOICE NUMBER MISMATCH: " + Convert.ToString(drFiltered[2]["invoice_no"]);
                        else
                        {
                            strFilterExpression = "supplier_gstin='" + Convert.ToString(dr["supplier_gstin"]).Trim() + "' AND invoice_value>=" + (Convert.ToDecimal(dr["invoice_value"]) - 5M) + " AND invoice_value<=" + (Convert.ToDecimal(dr["invoice_value"]) + 5M) + " AND taxable_amt>=" + (Convert.ToDecimal(dr["taxable_amt"]) - 2M) + " AND taxable_amt<=" + (Convert.ToDecimal(dr["taxable_Amt"]) + 2M);
                            drFiltered = matchWithDataTable.Select(strFilterExpression);
                            if (drFiltered.Count() == 1)
                                dr["match_error"] = "INVOICE DATE MISMATCH: " + Convert.ToDateTime(drFiltered[0]["invoice_date"]).ToString("dd-MM-yy");
                            else
                            {
                                dr["match_error"] = "INVOICE MISSING IN PURCHASE";
                                dr["match_type"] = "MIS MATCH";
                            }
                        }                      
                        continue;
                    }
                    // When the same supplier and invoice number exist in purchases, the reason is
                    // cleared and amounts are not compared here.
                    dr["match_error"] = "";
                }
                invoicesNotFoundInALTAVEXDataTable.AcceptChanges();
                DataTable notFoundInPurchaseDataTable = null;
                // The result is selected by the exact reason text, so that string must match the
                // ones written in the loop above.
                DataRow[] missingRows = invoicesNotFoundInALTAVEXDataTable.Select("match_error='INVOICE MISSING IN PURCHASE'");
                if (missingRows != null && missingRows.Count() > 0)
                {
                    notFoundInPurchaseDataTable = missingRows.CopyToDataTable();
                    // The final projection with distinct set to true removes duplicate rows and
                    // fixes the column set that GetMismatch merges in.
                    notFoundInPurchaseDataTable = new DataView(notFoundInPurchaseDataTable).ToTable(true, new string[] { "supplier_name", "supplier_gstin", "invoice_no", "invoice_date", "invoice_value", "taxable_amt", "igst_amt", "cgst_amt", "sgst_amt", "cess_amt", "match_type", "match_error" });
                }
                return notFoundInPurchaseDataTable;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// The whole load and match runs inside a BeginInvoke action on the UI thread, so the grid
        /// is filled after this method returns. Results accumulate in Data.ExcelDataTable, so each
        /// call adds the newly loaded purchases to those from earlier calls before matching again.
        /// </summary>
        void GetALTAVEXPurchase(DateTime fromDate, DateTime toDate)
        {
            this.BeginInvoke(new Action(() =>
            {
                try
                {
                    DataTable dt = null;
                    // In quarterly mode the start moves back two months, so a fromDate of 1 June
                    // becomes 1 April and covers the three months of the quarter.
                    if (_isQuarterly)
                        fromDate = fromDate.AddMonths(-2);
                    #region "Select query from ALTAVEX"
                    // "S" and "R" choose between two table adapters. Any other value leaves dt
                    // null, and adding the column below then throws, which is caught and shown.
                    if (_altavexSoftType == "S")
                    {
                        Purchase_GSTR_2BTableAdapter tableAdapter = new Purchase_GSTR_2BTableAdapter();
                        dt = tableAdapter.GetDataByReceiveDate(fromDate, toDate);
                    }
                    else if (_altavexSoftType == "R")
                    {
                        // Each series slot defaults to a single space. Characters are copied by
                        // position, so blank positions keep the space. For example, "P" gives
                        // {"P", " "}, and "A B" gives {"A", " "}, because only the first two
                        // positions are read.
                        string[] purTranSeries = { " ", " " };
                        string[] saleTranSeries = { " ", " ", " ", " ", " " };
                        int i = 0;
                        foreach (char item in Firm.PurchaseSeries.ToCharArray())
                        {
                            if (i >= 2) break;
                            if (!string.IsNullOrWhiteSpace(Convert.ToString(item)))
                                purTranSeries[i] = Convert.ToString(item);
                            i++;
                        }
                        i = 0;
                        foreach (char item in Firm.SaleSeries.ToCharArray())
                        {
                            if (i >= 5) break;
                            if (!string.IsNullOrWhiteSpace(Convert.ToString(item)))
                                saleTranSeries[i] = Convert.ToString(item);
                            i++;
                        }
                        ALTAVEXDataSetRetailTableAdapters.Purchase_GSTR_2BTableAdapter tableAdapter = new ALTAVEXDataSetRetailTableAdapters.Purchase_GSTR_2BTableAdapter();
                        dt = tableAdapter.GetDataByReceiveDate(fromDate, toDate, purTranSeries[0], purTranSeries[1]);
                    }
                    #endregion
                    // GetMismatch projects match_error, so the purchase table must have this
                    // column before matching.
                    dt.Columns.Add(new DataColumn("match_error", typeof(string)));
                    dt.AcceptChanges();
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Trims names and invoice numbers, because the match filters compare
                        // against trimmed invoice numbers and padded values would not be found.
                        dr["supplier_name"] = Convert.ToString(dr["supplier_name"]).Trim();
                        dr["invoice_no"] = Convert.ToString(dr["invoice_no"]).Trim();
                    }
                    dt.AcceptChanges();
                    // The first load replaces an empty or missing table, and later loads are
                    // merged into it.
                    if (Data.ExcelDataTable == null || Data.ExcelDataTable.Rows.Count == 0)
                        Data.ExcelDataTable = dt;
                    else
                        Data.ExcelDataTable.Merge(dt);
                    // Unbinds the grid before the new result is bound.
                    dataGridView1.DataSource = null;
                    dataGridView1.Refresh();
                    DataTable matchDataTable = GetMismatch(Data.ExcelDataTable, Data.JSONDataTable);
                    // Keeps only the displayed columns in display order. Distinct is false here,
                    // so every row stays.
                    matchDataTable = new DataView(matchDataTable).ToTable(false, new string[] { "match_type", "supplier_name", "supplier_gstin", "invoice_no", "invoice_date", "invoice_value", "match_error" });
                    foreach (DataColumn dc in matchDataTable.Columns)
                    {
                        // Column names are upper-cased only in this display copy. The copy stored
                        // in _matchDataTable keeps lower-case names.
                        dc.ColumnName = dc.ColumnName.ToUpper();
                    }
                    matchDataTable.AcceptChanges();
                    dataGridView1.DataSource = matchDataTable;
                    SetDGVColumnsProperties();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }));
        }
        
        /// <summary>
        /// Builds one row per supplier GSTIN found in either Data.ExcelDataTable or
        /// Data.JSONDataTable. Each row holds the purchase and return invoice counts, taxable
        /// totals and GST totals, plus their differences computed as purchase minus return. It
        /// returns null on an exception.
        /// </summary>
        DataTable GetSupplierWiseComparison()
        {
            try
            {
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("supplier_gstin", typeof(String)));
                dataTable.Columns.Add(new DataColumn("supplier_name", typeof(String)));
                dataTable.Columns.Add(new DataColumn("purch_inv_count", typeof(Int32)));
                dataTable.Columns.Add(new DataColumn("purch_taxable", typeof(decimal)));
                dataTable.Columns.Add(new DataColumn("purch_gst", typeof(decimal)));
                dataTable.Columns.Add(new DataColumn("gstr2B_inv_count", typeof(Int32)));
                dataTable.Columns.Add(new DataColumn("gstr2B_taxable", typeof(decimal)));
                dataTable.Columns.Add(new DataColumn("gstr2B_gst", typeof(decimal)));
                dataTable.Columns.Add(new DataColumn("diff_inv_count", typeof(Int32)));
                dataTable.Columns.Add(new DataColumn("diff_taxable", typeof(decimal)));
                dataTable.Columns.Add(new DataColumn("diff_gst", typeof(decimal)));
                dataTable.AcceptChanges();




                // Copies both tables, so the source tables never gain the "type" column.
                DataTable excelDataTable = Data.ExcelDataTable.Copy();
                DataTable jsonDataTable = Data.JSONDataTable.Copy();

                // When a column with a DefaultValue is added to a table that already has rows,
                // those rows take the default. This tags every existing purchase row "altavex" and
                // every return row "json", so the source can still be told apart after merging.
                DataColumn purchaseColumn = new DataColumn("type");
                purchaseColumn.DataType = typeof(string);
                purchaseColumn.DefaultValue = "altavex";
                excelDataTable.Columns.Add(purchaseColumn);
                excelDataTable.AcceptChanges();

                DataColumn jsonColumn = new DataColumn("type");
                jsonColumn.DataType = typeof(string);
                jsonColumn.DefaultValue = "json";
                jsonDataTable.Columns.Add(jsonColumn);
                jsonDataTable.AcceptChanges();

                // remove the columns which are not needed for comparison
                if (excelDataTable != null)
                    excelDataTable = new DataView(excelDataTable).ToTable(false, new string[] { "type", "supplier_gstin", "supplier_name", "taxable_amt", "igst_amt", "sgst_amt", "cgst_amt", "cess_amt" });
                if (jsonDataTable != null)
                    jsonDataTable = new DataView(jsonDataTable).ToTable(false, new string[] { "type", "supplier_gstin", "supplier_name", "taxable_amt", "igst_amt", "sgst_amt", "cgst_amt", "cess_amt" });

                // Both projections have the same columns, so the merge simply puts purchase and
                // return rows into one table.
                excelDataTable.Merge(jsonDataTable);

                jsonDataTable.DefaultView.Sort = "supplier_name ASC";
                excelDataTable.DefaultView.Sort = "supplier_name ASC";

                // Distinct GSTINs from the combined table, so a supplier that appears on only one
                // side still gets a row.
                DataTable supGstinDT = new DataView(excelDataTable).ToTable(true, new string[] { "supplier_gstin" });

                foreach (DataRow dr in supGstinDT.Rows)
                {
                    // Quotes in the GSTIN are doubled so the filter expression stays valid.
                    DataTable gstinWiseRows = excelDataTable.Select("supplier_gstin='" + Convert.ToString(dr[0]).Replace("'", "''") + "'").CopyToDataTable();

                    string supGSTIN = "";
                    string supName = "";

                    // Counts are kept as decimals and stored into the Int32 count columns when the
                    // row is built.
                    decimal pkscount = 0;
                    decimal pkstaxable = 0;
                    decimal pksigst = 0;
                    decimal pkssgst = 0;
                    decimal pkscgst = 0;
                    decimal pkscess = 0;

                    decimal gstcount = 0;
                    decimal gsttaxable = 0;
                    decimal gstigst = 0;
                    decimal gstsgst = 0;
                    decimal gstcgst = 0;
                    decimal gstcess = 0;

                    foreach (DataRow gr in gstinWiseRows.Rows)
                    {
                        supGSTIN = Convert.ToString(gr["supplier_gstin"]);
                        // The supplier name is taken from purchase rows whenever one exists. The
                        // return's name is used only when no name has been set yet.
                        if (Convert.ToString(gr["type"]) == "altavex")
                        {
                            supName = Convert.ToString(gr["supplier_name"]);
                            // Counts rows, not distinct invoices, so an invoice stored as several
                            // lines counts several times.
                            pkscount++;
                            pkstaxable += Convert.ToDecimal(gr["taxable_amt"]);

                            pksigst += Convert.ToDecimal(gr["igst_amt"]);
                            pkssgst += Convert.ToDecimal(gr["sgst_amt"]);
                            pkscgst += Convert.ToDecimal(gr["cgst_amt"]);
                            pkscess += Convert.ToDecimal(gr["cess_amt"]);
                        }
                        else if (Convert.ToString(gr["type"]) == "json")
                        {
                            if (String.IsNullOrWhiteSpace(supName))
                                supName = Convert.ToString(gr["supplier_name"]);
                            gstcount++;
                            gsttaxable += Convert.ToDecimal(gr["taxable_amt"]);

                            gstigst += Convert.ToDecimal(gr["igst_amt"]);
                            gstsgst += Convert.ToDecimal(gr["sgst_amt"]);
                            gstcgst += Convert.ToDecimal(gr["cgst_amt"]);
                            gstcess += Convert.ToDecimal(gr["cess_amt"]);
                        }
                    }
                    DataRow row = dataTable.NewRow();
                    row["supplier_gstin"] = supGSTIN;
                    row["supplier_name"] = supName;

                    row["purch_inv_count"] = pkscount;
                    row["purch_taxable"] = pkstaxable;
                    // GST total is IGST + SGST + CGST + cess. For example, 90 + 0 + 0 + 10 gives
                    // 100.
                    row["purch_gst"] = pksigst + pkssgst + pkscgst + pkscess;

                    row["gstr2B_inv_count"] = gstcount;
                    row["gstr2B_taxable"] = gsttaxable;
                    row["gstr2B_gst"] = gstigst + gstsgst + gstcgst + gstcess;

                    // Differences are purchase minus return. For 5 purchase rows against 4 return
                    // rows the result is 1, and for taxable 10000 against 9500 it is 500.
                    row["diff_inv_count"] = (pkscount - gstcount);
                    row["diff_taxable"] = (pkstaxable - gsttaxable);
                    row["diff_gst"] = Convert.ToDecimal(row["purch_gst"]) - Convert.ToDecimal(row["gstr2B_gst"]);
                    dataTable.Rows.Add(row);
                }

                // The sort applies only to DefaultView. Rows stay in GSTIN discovery order.
                dataTable.DefaultView.Sort = "supplier_name";
                dataTable.AcceptChanges();
                return dataTable;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }

        }
    }
}
