/*
 * Loads a GST purchase JSON file into a DataTable of per-invoice tax totals for reconciliation.
 * GetJSONPurchase first checks the file's shape with CheckGSTR2JSONFormat, then its GSTIN against
 * Data.UserGSTIN, and then whether its return month is already in Data.SelectedMonths. It flattens
 * the b2b supplier, invoice and item entries into one row per item, then collapses those rows into
 * one per supplier GSTIN and invoice number. Month, year and the selected-month list are shared
 * through the Data class. Any rejection or exception returns null.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using OfficeOpenXml;
using Newtonsoft.Json;
using System.Linq;
using System.Globalization;

namespace QualaVan
{
    public partial class PKSGSTR2BReconciliationUI : Form
    {
        /// <summary>
        /// Returns the invoice-level summary table, or null after showing a message. On each of the
        /// three validation rejections, linkLabel_json is reset to "Add JSON" and re-enabled so
        /// another file can be picked.
        /// </summary>
        private DataTable GetJSONPurchase(string filePath)
        {
            try
            {
                DataTable tbl_Main = new DataTable();

                tbl_Main.Columns.Add("supplier_gstin", typeof(string));
                tbl_Main.Columns.Add("supplier_name", typeof(string));
                tbl_Main.Columns.Add("invoice_no", typeof(string));
                tbl_Main.Columns.Add("invoice_date", typeof(DateTime));
                tbl_Main.Columns.Add("invoice_value", typeof(decimal));
                tbl_Main.Columns.Add("taxable_amt", typeof(decimal));
                tbl_Main.Columns.Add("sgst_amt", typeof(decimal));
                tbl_Main.Columns.Add("cgst_amt", typeof(decimal));
                tbl_Main.Columns.Add("igst_amt", typeof(decimal));
                tbl_Main.Columns.Add("gst_amt", typeof(decimal));
                tbl_Main.Columns.Add("cess_amt", typeof(decimal));
                tbl_Main.Columns.Add("match_type", typeof(string));
                tbl_Main.Columns.Add("match_error", typeof(string));

                // The whole file is parsed as dynamic JSON, so each member name below is resolved
                // only at run time.
                dynamic jsonFile = JsonConvert.DeserializeObject(File.ReadAllText(filePath));

                if (CheckGSTR2JSONFormat(jsonFile) == false)
                {
                    MessageBox.Show("Invalid file. Please enter a valid GSTR-2 JSON file downloaded from GST portal.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    linkLabel_json.Text = "Add JSON";
                    linkLabel_json.Enabled = true;
                    return null;
                }

                // After the format check, the root is narrowed to its data node, and gstin, rtnprd
                // and docdata are all read from it.
                jsonFile = jsonFile.data;

                if (Convert.ToString(jsonFile.gstin) != Data.UserGSTIN)
                {
                    MessageBox.Show("GSTIN DO NOT MATCH.\n\nYOUR GSTIN: " + Data.UserGSTIN + "\nJSON GSTIN: " + Convert.ToString(jsonFile.gstin), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    linkLabel_json.Text = "Add JSON";
                    linkLabel_json.Enabled = true;
                    return null;
                }

                // The first two characters of rtnprd are taken as the month and the next four as
                // the year. A value shorter than six characters makes Substring throw, which is
                // caught below.
                string rtnprd = Convert.ToString(jsonFile.rtnprd);
                if (Data.SelectedMonths.Contains(rtnprd.Substring(0, 2)))
                {
                    MessageBox.Show("JSON file for month of " + CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(rtnprd.Substring(0, 2))) + " already selected!", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    linkLabel_json.Text = "Add JSON";
                    linkLabel_json.Enabled = true;
                    return null;
                }
                else
                {
                    Data.Month = rtnprd.Substring(0, 2);
                    Data.Year = rtnprd.Substring(2, 4);
                    // SetYear is filled only while it is blank, so the first accepted file fixes
                    // it and later files leave it unchanged.
                    if (string.IsNullOrWhiteSpace(Data.SetYear))
                        Data.SetYear = Data.Year;
                }

                var docdata = jsonFile.docdata;
                var b2b = docdata.b2b;

                // When b2b is absent, an information message is shown and processing continues. An
                // empty table is then returned, and the month is still recorded.
                if (b2b != null)
                {
                    // extracting "B2B" invoices data and storing in tbl_Main DataTable
                    foreach (var element in b2b)
                    {
                        string supplier_gstin = element.ctin;
                        string supplier_name = element.trdnm;
                        var invoices = element.inv;

                        foreach (var invoice in invoices)
                        {
                            string invoice_no = invoice.inum;
                            string invoice_date = invoice.dt;
                            string invoice_value = invoice.val;
                            var items = invoice.items;

                            foreach (var item in items)
                            {
                                // The dynamic JSON value is converted to decimal on assignment.
                                decimal taxable_amt = item.txval;
                                decimal sgst = 0, cgst = 0, igst = 0, cess = 0;

                                // A tax head missing from an item stays at zero.
                                if (item.sgst != null)
                                    sgst = item.sgst;
                                if (item.cgst != null)
                                    cgst = item.cgst;
                                if (item.igst != null)
                                    igst = item.igst;
                                if (item.cess != null)
                                    cess = item.cess;

                                // convert string to date, because changing datatype in Datagrid converts date to MM-dd-yyyy
                                DataRow row = tbl_Main.NewRow();
                                row["supplier_gstin"] = supplier_gstin;
                                row["supplier_name"] = supplier_name;
                                row["invoice_no"] = invoice_no;
                                // Dates must be exactly dd-MM-yyyy. Any other form throws
                                // FormatException, so the whole file returns null and its month is
                                // not recorded.
                                row["invoice_date"] = DateTime.ParseExact(invoice_date, "dd-MM-yyyy", null);
                                // The string is stored in a decimal column, which converts it when
                                // the value is set, so a non-numeric value throws.
                                row["invoice_value"] = invoice_value;
                                row["taxable_amt"] = taxable_amt;
                                row["sgst_amt"] = sgst;
                                row["cgst_amt"] = cgst;
                                row["igst_amt"] = igst;
                                // Cess is kept out of gst_amt. For example, sgst 9, cgst 9 and
                                // igst 0 give 18.
                                row["gst_amt"] = igst + cgst + sgst;
                                row["cess_amt"] = cess;
                                row["match_type"] = "";
                                row["match_error"] = "";
                                tbl_Main.Rows.Add(row);
                            }
                        }
                    }
                }
                else
                    MessageBox.Show("B2B invoices not found in JSON", "", MessageBoxButtons.OK, MessageBoxIcon.Information);

                tbl_Main.AcceptChanges();

                // extracting monthly summary of invoice data
                DataTable tbl_MonthlyMain = tbl_Main.Clone();
                DataView tbl_SupplierTemp = new DataView(tbl_Main);
                // The distinct flag gives one row per unique combination of these five header
                // columns, whatever number of items each invoice has.
                DataTable tbl_Supplier = tbl_SupplierTemp.ToTable(true, "supplier_gstin", "supplier_name", "invoice_no", "invoice_date", "invoice_value");

                foreach (DataRow supplier in tbl_Supplier.Rows)
                {
                    decimal taxable_amt = 0, sgst = 0, cgst = 0, igst = 0, cess = 0;
                    // Each single quote in a value is doubled so the filter expression stays
                    // valid. For example, invoice A'1 is matched as 'A''1'.
                    DataRow[] invoices = tbl_Main.Select("supplier_gstin='" + Convert.ToString(supplier["supplier_gstin"]).Replace("'", "''") + "' AND invoice_no='" + Convert.ToString(supplier["invoice_no"]).Replace("'", "''") + "'");

                    foreach (DataRow invoice in invoices)
                    {
                        // Item rows are summed per invoice. Taxable values of 100 and 50 give 150.
                        taxable_amt += Convert.ToDecimal(invoice["taxable_amt"]);
                        sgst += Convert.ToDecimal(invoice["sgst_amt"]);
                        cgst += Convert.ToDecimal(invoice["cgst_amt"]);
                        igst += Convert.ToDecimal(invoice["igst_amt"]);
                        cess += Convert.ToDecimal(invoice["cess_amt"]);
                    }

                    DataRow row = tbl_MonthlyMain.NewRow();
                    row["supplier_gstin"] = supplier["supplier_gstin"];
                    row["supplier_name"] = supplier["supplier_name"];
                    row["invoice_no"] = supplier["invoice_no"];
                    row["invoice_date"] = supplier["invoice_date"];
                    row["invoice_value"] = supplier["invoice_value"];
                    row["taxable_amt"] = taxable_amt;
                    row["sgst_amt"] = sgst;
                    row["cgst_amt"] = cgst;
                    row["igst_amt"] = igst;
                    // The total is recomputed from the summed heads, again without cess.
                    row["gst_amt"] = igst + cgst + sgst;
                    row["cess_amt"] = cess;
                    row["match_type"] = "";
                    row["match_error"] = "";
                    tbl_MonthlyMain.Rows.Add(row);
                }

                tbl_MonthlyMain.AcceptChanges();
                // The month is recorded once every invoice has been read, so a file that fails
                // to parse can be loaded again once corrected.
                Data.SelectedMonths.Add(Data.Month); // adding selected months
                // The caller receives the invoice-level summary; the item-level tbl_Main is not
                // returned.
                return tbl_MonthlyMain;
            }
            catch (Exception ex)
            {
                // The full exception text is shown, and null is returned without recording the
                // month.
                MessageBox.Show(ex.ToString());
                return null;
            }
        }
    }
}
