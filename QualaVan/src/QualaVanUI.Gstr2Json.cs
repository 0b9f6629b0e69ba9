/*
 * Reads a GSTR-2 JSON return into a DataTable with one row per invoice item, for use by the form.
 * The file must pass CheckGSTR2JSONFormat, carry a gstin equal to Data.UserGSTIN and have a return
 * month not yet in Data.SelectedMonths. If any of these checks fails, the user sees a message,
 * linkLabel_json is reset to "Add JSON" and null is returned. Otherwise Data.Month, Data.Year and,
 * when still blank, Data.SetYear are set before the nested b2b supplier, invoice and item lists
 * are walked. Any exception is shown in full and also yields null.
 */
namespace QualaVan
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using QualaVan.Properties;
    using System.Globalization;
    using System.Linq;
    using System.IO;
    using OfficeOpenXml.Style;
    using OfficeOpenXml;
    using OfficeOpenXml.Drawing;
    using System.Drawing.Imaging;
    using Newtonsoft.Json;

    public partial class QualaVanUI : Form
    {
        private DataTable GetJSONPurchase(string filePath)
        {
            try
            {
                // Column names and types here are what callers read back; the decimal and date
                // columns make each assignment below convert its value or throw.
                DataTable dt = new DataTable();
                dt.Columns.Add("supplier_gstin", typeof(string));
                dt.Columns.Add("pos", typeof(string));
                dt.Columns.Add("invoice_no", typeof(string));
                dt.Columns.Add("invoice_date", typeof(DateTime));
                dt.Columns.Add("invoice_value", typeof(decimal));
                dt.Columns.Add("taxable_amt", typeof(decimal));
                dt.Columns.Add("gst_rate", typeof(decimal));
                dt.Columns.Add("sgst_amt", typeof(decimal));
                dt.Columns.Add("cgst_amt", typeof(decimal));
                dt.Columns.Add("igst_amt", typeof(decimal));
                dt.Columns.Add("cess_amt", typeof(decimal));
                dt.Columns.Add("cfs", typeof(char));

                #region Read JSON File

                // The file is parsed without a target type, so each member below is looked up
                // dynamically by its JSON name at run time.
                dynamic dynObj = JsonConvert.DeserializeObject(File.ReadAllText(filePath));

                if (!CheckGSTR2JSONFormat(dynObj))
                {
                    MessageBox.Show("Invalid file. Please enter a valid GSTR-2 JSON file downloaded from GST portal.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    linkLabel_json.Text = "Add JSON";
                    linkLabel_json.Enabled = true;
                    return null;
                }

                if (Convert.ToString(dynObj.gstin) != Data.UserGSTIN)
                {
                    MessageBox.Show("GSTIN DO NOT MATCH.\n\nYOUR GSTIN: " + Data.UserGSTIN + "\nJSON GSTIN: " + Convert.ToString(dynObj.gstin), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    linkLabel_json.Text = "Add JSON";
                    linkLabel_json.Enabled = true;
                    return null;
                }

                // For example "042018" gives Month "04" and Year "2018"; a value shorter than six
                // characters makes Substring throw, which lands in the catch below.
                string returnPeriod = Convert.ToString(dynObj.fp); // RETURN PERIOD (MMYYYY)

                if (Data.SelectedMonths.Contains(returnPeriod.Substring(0, 2)))
                {
                    // The two-digit month is turned into a name using the current culture, so "04"
                    // shows as "April" under an English culture.
                    MessageBox.Show("JSON file for month of " + CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(returnPeriod.Substring(0, 2))) + " already selected!", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    linkLabel_json.Text = "Add JSON";
                    linkLabel_json.Enabled = true;
                    return null;
                }

                Data.Month = returnPeriod.Substring(0, 2);
                Data.Year = returnPeriod.Substring(2, 4);

                // Only the first loaded file sets SetYear; later files leave it as it is.
                if (string.IsNullOrWhiteSpace(Data.SetYear))
                    Data.SetYear = Data.Year;

                dynamic dynOb_b2b = dynObj.b2b;

                // Supplier and invoice fields are copied onto every item row, so an invoice with
                // three items yields three rows, each carrying the full invoice value.
                foreach (var Obj_b2b in dynOb_b2b)
                {
                    string ctin = Obj_b2b.ctin; // GSTIN

                    string cfs = Obj_b2b.cfs; // CFS

                    dynamic dynOb_inv = Obj_b2b.inv;

                    foreach (var Obj_inv in dynOb_inv)
                    {
                        string pos = Obj_inv.pos; // PLACE OF SUPPLY
                        string inum = Obj_inv.inum; // INVOICE NO
                        string idt = Obj_inv.idt; // INVOICE DATE
                        string val = Obj_inv.val; // INVOICE VALUE
                        string inv_typ = Obj_inv.inv_typ; // INVOICE TYPE
                        string rchrg = Obj_inv.rchrg; // REVERSE CHARGE

                        dynamic dynOb_itms = Obj_inv.itms;

                        foreach (var Obj_itms in dynOb_itms)
                        {
                            dynamic dynOb_itm_det = Obj_itms.itm_det; // ITEM DETAILS

                            // Rate and taxable value are read without a null check, unlike the tax
                            // amounts below.
                            decimal rt = dynOb_itm_det.rt; // GST RATE
                            decimal txval = dynOb_itm_det.txval; // TAXABLE AMOUNT

                            // A missing tax amount counts as zero, so an item with only samt and
                            // camt gets igst_amt 0.
                            decimal samt = 0; // SGST AMOUNT
                            if (dynOb_itm_det.samt != null)
                                samt = dynOb_itm_det.samt;

                            decimal camt = 0; // CGST AMOUNT
                            if (dynOb_itm_det.camt != null)
                                camt = dynOb_itm_det.camt;

                            decimal iamt = 0; // IGST AMOUNT
                            if (dynOb_itm_det.iamt != null)
                                iamt = dynOb_itm_det.iamt;

                            decimal csamt = 0; // CESS AMOUNT
                            if (dynOb_itm_det.csamt != null)
                                csamt = dynOb_itm_det.csamt;

                            DataRow dr = dt.NewRow();


                            dr["supplier_gstin"] = ctin;
                            dr["cfs"] = cfs;
                            dr["pos"] = pos;
                            dr["invoice_no"] = inum;
                            // The date must match dd-MM-yyyy exactly, such as "05-04-2018"; any
                            // other shape throws and the whole file is rejected with no table
                            // returned.
                            dr["invoice_date"] = DateTime.ParseExact(idt, "dd-MM-yyyy", null);
                            // val is read as a string and converted to decimal by the column type
                            // when assigned.
                            dr["invoice_value"] = val;
                            dr["taxable_amt"] = txval;
                            dr["gst_rate"] = rt;
                            dr["sgst_amt"] = samt;
                            dr["cgst_amt"] = camt;
                            dr["igst_amt"] = iamt;
                            dr["cess_amt"] = csamt;

                            dt.Rows.Add(dr);


                        }
                    }
                }
                #endregion

                // Marks every added row as unchanged, so the table holds no pending changes.
                dt.AcceptChanges();

                // The month is recorded only once every invoice has been read, so a file that
                // fails to parse can be loaded again once corrected.
                Data.SelectedMonths.Add(Data.Month);

                return dt;
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is shown, and no table is
                // returned.
                MessageBox.Show(ex.ToString());
                return null;
            }

        }
    }
}
