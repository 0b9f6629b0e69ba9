/*
 * Maps the columns of a spreadsheet table, passed in with its column names, onto nine invoice
 * fields chosen in combo boxes, then converts each row into a thirteen-column typed table with the
 * GST split into IGST or CGST and SGST. The constructor only stores the table and sorts the name
 * list. When the form is first shown, each combo is bound to that list, cleared, and pre-filled by
 * a token match on the names. On OK, the six mandatory combos are checked through their Validating
 * handlers and the error provider, then the rows are converted and the result goes into
 * Data.ExcelDataTable. The form closes only when that result is not null. The error provider's
 * texts and a shared flag carry state between the Validating handler and the OK check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace QualaVan
{
	/// <summary>
	/// Dialog that maps spreadsheet columns onto a fixed invoice schema. On OK it validates the
	/// choices, builds the table and stores it in Data.ExcelDataTable; Escape closes it without
	/// doing so.
	/// </summary>
	public class MatchColumnsUI : Form
	{
		/// <summary>
		/// Outer layout grid holding the heading row, the mapping area and the button row; the
		/// other panels nest inside it as laid out in InitializeComponent.
		/// </summary>
		private TableLayoutPanel tableLayoutPanel1;

		private TableLayoutPanel tableLayoutPanel2;

		private TableLayoutPanel tableLayoutPanel3;

		private TableLayoutPanel tableLayoutPanel4;

		private Label label1;

		private Label label2;

		private Label label3;

		private Label label4;

		private Label label5;

		private Label label6;

		private Label label7;

		private Label label8;

		/// <summary>
		/// Of the nine mapping combos, only GSTIN, invoice no., date, amount, GST rate and taxable
		/// amount have the Validating handler attached; POS, cess and supplier name can stay
		/// unselected. Each combo's Tag gives the field name used in error messages.
		/// </summary>
		private ALTAVEXComboBox altavexComboBox_gstin;

		private ALTAVEXComboBox altavexComboBox_invoice_no;

		private ALTAVEXComboBox altavexComboBox_invoice_date;

		private ALTAVEXComboBox altavexComboBox_invoice_amt;

		private ALTAVEXComboBox altavexComboBox_pos;

		private ALTAVEXComboBox altavexComboBox_gst_rate;

		private ALTAVEXComboBox altavexComboBox_taxable_amt;

		private ALTAVEXComboBox altavexComboBox_cess;

		private ALTAVEXComboBox altavexComboBox_supplier_name;

		private TableLayoutPanel tableLayoutPanel5;

		/// <summary>
		/// The OK button; its Click runs validation and conversion.
		/// </summary>
		private ALTAVEXButton altavexButton1;

		/// <summary>
		/// Holds one error text per mandatory combo. The Validating handler writes it and
		/// ValidateMatchedColumns reads it back, so the text is the only link between them.
		/// </summary>
		private ErrorProvider errorProvider1;

		private Label label9;

		/// <summary>
		/// Shows the dialog title text set in InitializeComponent.
		/// </summary>
		private HeadingBar headingBar1;

        /// <summary>
        /// Raw rows read by CreateDataTable, indexed by the column names picked in the combos. A
        /// picked name that is not a column of this table throws inside the row loop, and that
        /// catch returns the rows converted so far.
        /// </summary>
        private DataTable _excelRawDataTable = null;

        /// <summary>
        /// The same list object the caller passed; it is sorted in the constructor, bound to all
        /// nine combos, and scanned by AutoMatchColumns.
        /// </summary>
        private List<string> _columnNames = new List<string>();

        /// <summary>
        /// Shared by all six mandatory combos. True means the next failing Validating check cancels
        /// the focus change; false means it lets it pass.
        /// </summary>
        private bool _inputValidateFlag = true;

        /// <summary>
        /// Owns the error provider, which is created with this container, and is disposed in
        /// Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Builds one row per spreadsheet row. Returns null as soon as any row has a bad GSTIN,
        /// invoice no., date, value, rate or taxable amount, so nothing is handed on.
        /// </summary>
        private DataTable CreateDataTable()
        {
            // Failures outside the row loop, such as reading the combos or building the schema,
            // end here and return null.
            try
            {
                #region Getting names of columns from ComboBox
                // An unselected optional combo yields a name that the POS, cess and name steps
                // test with IsNullOrWhiteSpace before using it as a column index.
                string gstinColumn = this.altavexComboBox_gstin.GetItemText(this.altavexComboBox_gstin.SelectedItem);
                string invoiceNoColumn = this.altavexComboBox_invoice_no.GetItemText(this.altavexComboBox_invoice_no.SelectedItem);
                string invoiceDateColumn = this.altavexComboBox_invoice_date.GetItemText(this.altavexComboBox_invoice_date.SelectedItem);
                string invoiceValueColumn = this.altavexComboBox_invoice_amt.GetItemText(this.altavexComboBox_invoice_amt.SelectedItem);
                string gstRateColumn = this.altavexComboBox_gst_rate.GetItemText(this.altavexComboBox_gst_rate.SelectedItem);
                string taxableAmtColumn = this.altavexComboBox_taxable_amt.GetItemText(this.altavexComboBox_taxable_amt.SelectedItem);
                string posColumn = this.altavexComboBox_pos.GetItemText(this.altavexComboBox_pos.SelectedItem);
                string supplierNameColumn = this.altavexComboBox_supplier_name.GetItemText(this.altavexComboBox_supplier_name.SelectedItem);
                string cessColumn = this.altavexComboBox_cess.GetItemText(this.altavexComboBox_cess.SelectedItem);
                #endregion

                #region Create DataTable
                // The column names and types here define the table handed on through
                // Data.ExcelDataTable.
                DataTable dataTable = new DataTable();

                // match_error is always left empty here.
                dataTable.Columns.Add("match_error", typeof(string));
                dataTable.Columns.Add("supplier_name", typeof(string));
                dataTable.Columns.Add("supplier_gstin", typeof(string));
                dataTable.Columns.Add("invoice_no", typeof(string));
                dataTable.Columns.Add("invoice_date", typeof(DateTime));
                dataTable.Columns.Add("invoice_value", typeof(decimal));
                dataTable.Columns.Add("pos", typeof(string));
                dataTable.Columns.Add("gst_rate", typeof(decimal));
                // The three tax columns are not read from the sheet; they are computed from rate
                // and taxable amount in the loop.
                dataTable.Columns.Add("igst_amt", typeof(decimal));
                dataTable.Columns.Add("cgst_amt", typeof(decimal));
                dataTable.Columns.Add("sgst_amt", typeof(decimal));
                dataTable.Columns.Add("taxable_amt", typeof(decimal));
                dataTable.Columns.Add("cess_amt", typeof(decimal));
                #endregion

                // Adding row
                try
                {
                    // Rows are read in table order; each row is either fully converted and added,
                    // or it aborts the whole import.
                    foreach (DataRow excelRow in _excelRawDataTable.Rows)
                    {
                        // Reading stops at the first row whose GSTIN and invoice no. are both
                        // blank; any filled rows below it are never read.
                        if (string.IsNullOrWhiteSpace(Convert.ToString(excelRow[gstinColumn])) && string.IsNullOrWhiteSpace(Convert.ToString(excelRow[invoiceNoColumn])))
                        {
                            break;
                        }

                        // The new row stays detached until every field is set; an early return
                        // leaves it out of the table.
                        DataRow newRow = dataTable.NewRow();

                        // An empty string, not DBNull, so the column reads as blank text.
                        newRow["match_error"] = "";

                        #region GSTIN
                        // The trimmed GSTIN must be 10 to 16 characters. The tax split below takes
                        // its first two characters, so it depends on this check.
                        if (excelRow[gstinColumn] != DBNull.Value && !string.IsNullOrWhiteSpace(Convert.ToString(excelRow[gstinColumn])) && Convert.ToString(excelRow[gstinColumn]).Trim().Length >= 10 && Convert.ToString(excelRow[gstinColumn]).Trim().Length <= 16)
                        {
                            newRow["supplier_gstin"] = Convert.ToString(excelRow[gstinColumn]).Trim();

                        }
                        else
                        {
                            
                            // The message appears for the first bad row only, because the method
                            // returns right after it.
                            MessageBox.Show("Supplier GSTIN not in the correct format. Please match correct column.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            
                            // One bad row rejects the whole import, not just that row.
                            return null;
                        }
                        #endregion

                        #region Invoice No
                        // Invoice no. must be non-blank and at most 18 characters after trimming.
                        if (excelRow[invoiceNoColumn] != DBNull.Value && !string.IsNullOrWhiteSpace(Convert.ToString(excelRow[invoiceNoColumn])) && Convert.ToString(excelRow[invoiceNoColumn]).Trim().Length <= 18)
                        {
                            newRow["invoice_no"] = Convert.ToString(excelRow[invoiceNoColumn]).Trim();
                        }
                        else
                        {
                            // For example, a 19-character invoice number after trimming lands
                            // here.
                            MessageBox.Show("Invoice no. missing or not in correct format. Please match correct column.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            
                            return null;
                        }
                        #endregion

                        #region Date
                        try
                        {
                            // A blank cell arrives as DBNull, which Convert.ToDateTime rejects.
                            // Text cells are parsed with the current culture.
                            newRow["invoice_date"] = Convert.ToDateTime(excelRow[invoiceDateColumn]);
                        }
                        catch
                        {
                            MessageBox.Show("Invoice date not in the correct format. Please match correct column.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            
                            return null;
                        }
                        #endregion

                        #region Value
                        try
                        {
                            // Blank (DBNull) cells also fail Convert.ToDecimal, so a missing
                            // amount, rate or taxable value rejects the import.
                            newRow["invoice_value"] = Convert.ToDecimal(excelRow[invoiceValueColumn]);
                        }
                        catch
                        {
                            MessageBox.Show("Invoice amount not in the correct format. Please match correct column.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            
                            return null;
                        }
                        #endregion

                        #region GST Rate
                        try
                        {
                            // Stored as read; a value of 18 is used as 18 percent in the split
                            // below.
                            newRow["gst_rate"] = Convert.ToDecimal(excelRow[gstRateColumn]);
                        }
                        catch
                        {
                            MessageBox.Show("GST rate not in the correct format. Please match correct column.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            
                            return null;
                        }
                        #endregion

                        #region taxable amt
                        try
                        {
                            newRow["taxable_amt"] = Convert.ToDecimal(excelRow[taxableAmtColumn]);
                        }
                        catch
                        {
                            MessageBox.Show("Taxable amount not in the correct format. Please match correct column.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            
                            return null;
                        }
                        #endregion

                        #region POS
                        try
                        {
                            // POS is optional. The first two characters are kept only when they
                            // are digits; otherwise the firm's state code is used, and any
                            // exception leaves it empty.
                            if (!String.IsNullOrWhiteSpace(posColumn) && excelRow[posColumn] != DBNull.Value && Convert.ToString(excelRow[posColumn]).Length >= 2 && Regex.IsMatch(Convert.ToString(excelRow[posColumn]).Trim().Substring(0, 2), @"^\d+$"))
                            {
                                // The first two characters come from the trimmed text, e.g. "29
                                // ABC" stores "29". The length test uses the untrimmed text, so a
                                // cell " 7" passes it, then Substring throws and the catch stores
                                // an empty POS.
                                newRow["pos"] = Convert.ToString(excelRow[posColumn]).Trim().Substring(0, 2);
                            }
                            else
                            {
                                // Used when no POS column is chosen, the cell is blank or shorter
                                // than two characters, or its first two characters are not both
                                // digits.
                                newRow["pos"] = Firm.FirmStateCode;
                            }
                        }
                        catch
                        {
                            newRow["pos"] = "";
                        }
                        #endregion

                        #region Calculating separate taxes
                        // The rate is a percentage, e.g. rate 18 on taxable 1000 gives 180.
                        decimal gstValue = Convert.ToDecimal(excelRow[gstRateColumn]) * Convert.ToDecimal(excelRow[taxableAmtColumn]) / 100;
                               
                        // If the GSTIN's first two characters equal the user's state code, the tax
                        // is split into equal CGST and SGST halves; otherwise it is all IGST.
                        // Example: 180 gives 90 + 90, or IGST 180.
                        if (Data.UserStateCode == Convert.ToString(excelRow[gstinColumn]).Trim().Substring(0, 2))
                        {
                            // The split tests the GSTIN prefix against Data.UserStateCode and does
                            // not consult the POS value stored above.
                            newRow["igst_amt"] = 0;
                            // Each half is rounded on its own with Math.Round's default to-even
                            // rule. A tax of 0.05 gives halves of 0.025, each rounded to 0.02, so
                            // the two parts sum to 0.04.
                            newRow["cgst_amt"] = Math.Round((gstValue / 2), 2);
                            newRow["sgst_amt"] = Math.Round((gstValue / 2), 2);
                        }
                        else
                        {
                            // Rounded to two places with the to-even rule, e.g. rate 5 on 100.5
                            // gives 5.025, stored as 5.02.
                            newRow["igst_amt"] = Math.Round(gstValue, 2);
                            newRow["cgst_amt"] = 0;
                            newRow["sgst_amt"] = 0;
                        }
                        #endregion

                        #region Cess
                        try
                        {
                            // Cess is optional. A blank or unparseable cell becomes 0 without any
                            // message.
                            if (!String.IsNullOrWhiteSpace(cessColumn) && excelRow[cessColumn] != DBNull.Value)
                            {
                                // Stored as read, with no rounding or sign check.
                                newRow["cess_amt"] = Convert.ToDecimal(excelRow[cessColumn]);
                            }
                            else
                            {
                                newRow["cess_amt"] = 0;
                            }
                        }
                        catch
                        {
                            newRow["cess_amt"] = 0;
                        }
                        #endregion

                        #region Name
                        try
                        {
                            if (!String.IsNullOrWhiteSpace(supplierNameColumn) && excelRow[supplierNameColumn] != DBNull.Value)
                            {
                                // A chosen name column gives trimmed text; no length or format
                                // rule applies.
                                newRow["supplier_name"] = Convert.ToString(excelRow[supplierNameColumn]).Trim();
                            }
                            else
                            {
                                newRow["supplier_name"] = "";
                            }
                        }
                        catch
                        {
                            newRow["supplier_name"] = "";
                        }
                        #endregion

                        // Reached only when all mandatory fields passed, so every added row has
                        // GSTIN, invoice no., date, value, rate and taxable amount set.
                        dataTable.Rows.Add(newRow);
                    }
                }
                catch (Exception ex)
                {
                    // An exception here shows its text and still returns the rows added so far,
                    // which the caller accepts.
                    MessageBox.Show(ex.ToString());
                }

                // If the first row is already blank in both GSTIN and invoice no., this is an
                // empty but non-null table, which the caller stores before closing.
                return dataTable;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                
                // Null tells the caller that conversion failed and a message was shown.
                return null;
            }
        }

        /// <summary>
        /// Runs the Validating handlers, then reports only the first of the six mandatory combos
        /// that has an error, in the order listed, and puts focus on it.
        /// </summary>
        private bool ValidateMatchedColumns()
		{
			try
			{
				// ValidateChildren raises Validating on the child controls and returns false when
				// a handler cancels; only the six mandatory combos have a handler here.
				if (!ValidateChildren())
				{
					Control[] mandatoryCombos =
					{
						altavexComboBox_gstin,
						altavexComboBox_invoice_no,
						altavexComboBox_invoice_date,
						altavexComboBox_invoice_amt,
						altavexComboBox_gst_rate,
						altavexComboBox_taxable_amt
					};
					foreach (Control control in mandatoryCombos)
					{
						// GetError returns an empty string for a combo whose error was cleared or
						// never set.
						if (errorProvider1.GetError(control) != string.Empty)
						{
							// Shows the combo's Tag and its error, e.g. "GSTIN : Match column
							// name".
							MessageBox.Show(control.Tag + " : " + errorProvider1.GetError(control), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							// Moves focus to the combo so the user can pick its column straight
							// away.
							control.Select();
							return false;
						}
					}

					// False is returned even when none of the six listed combos has an error text.
					return false;
				}

				#region Return

				return true;
                #endregion
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
				
				return false;
			}
		}

		/// <summary>
		/// Stores references only; the combos are filled later in MatchColumnsUI_Shown, after the
		/// form is displayed.
		/// </summary>
		public MatchColumnsUI(List<string> columnNames, DataTable excelDataTable)
		{
            #region Initial Components
            InitializeComponent();
            // Must follow InitializeComponent, which creates the form and its controls that this
            // method resizes.
            SetInitialUISettings();
            #endregion

            // Kept by reference and not read until OK is clicked.
            _excelRawDataTable = excelDataTable;
            _columnNames = columnNames;
			// The caller's list is sorted in place, because this class keeps the same reference.
			_columnNames.Sort();
		}
        private void SetInitialUISettings()
        {
            #region Set size

            // Uses the primary screen even if the dialog opens on another monitor.
            int width = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;
            // Sizes the dialog to 37% × 70% of the primary screen, e.g. 1920×1080 gives 710×756.
            // This must run after InitializeComponent, which sets the designer size.
            this.Size = new System.Drawing.Size((int)(width * 0.37), (int)(height * 0.7));
            
            #endregion

            // Centering again after the resize keeps the larger dialog centered; the designer's
            // CenterScreen start position applied to the designer size.
            this.CenterToScreen();
        }
        /// <summary>
        /// Runs before the focused control handles the key, so Escape closes the dialog from any
        /// combo; other keys go on to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                switch (keyData)
                {
                    case (Keys.Escape):
                        // This path does not assign Data.ExcelDataTable.
                        this.Close();
                        // True marks the key as handled so it is not processed further.
                        return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Binding happens here, after the form is displayed, rather than in the constructor.
        /// </summary>
        private void MatchColumnsUI_Shown(object sender, EventArgs e)
		{
			try
			{
				// Each combo gets its own BindingSource. If they shared one over the same list,
				// they would share a current position, and choosing a column in one combo would
				// change all of them.
				BindingSource bindingSource = new BindingSource();
				BindingSource bindingSource2 = new BindingSource();
				BindingSource bindingSource3 = new BindingSource();
				BindingSource bindingSource4 = new BindingSource();
				BindingSource bindingSource5 = new BindingSource();
				BindingSource bindingSource6 = new BindingSource();
				BindingSource bindingSource7 = new BindingSource();
				BindingSource bindingSource8 = new BindingSource();
				BindingSource bindingSource9 = new BindingSource();
				bindingSource.DataSource = _columnNames;
				bindingSource2.DataSource = _columnNames;
				bindingSource3.DataSource = _columnNames;
				bindingSource4.DataSource = _columnNames;
				bindingSource5.DataSource = _columnNames;
				bindingSource6.DataSource = _columnNames;
				bindingSource7.DataSource = _columnNames;
				bindingSource8.DataSource = _columnNames;
				bindingSource9.DataSource = _columnNames;
				altavexComboBox_gstin.DataSource = bindingSource;
				altavexComboBox_invoice_no.DataSource = bindingSource2;
				altavexComboBox_invoice_date.DataSource = bindingSource3;
				altavexComboBox_invoice_amt.DataSource = bindingSource4;
				altavexComboBox_gst_rate.DataSource = bindingSource5;
				altavexComboBox_taxable_amt.DataSource = bindingSource6;
				altavexComboBox_pos.DataSource = bindingSource7;
				altavexComboBox_supplier_name.DataSource = bindingSource8;
				altavexComboBox_cess.DataSource = bindingSource9;
				// Binding selects the first item, so every combo is cleared here. Only
				// AutoMatchColumns or the user then sets a choice.
				altavexComboBox_gstin.SelectedIndex = -1;
				altavexComboBox_invoice_no.SelectedIndex = -1;
				altavexComboBox_invoice_date.SelectedIndex = -1;
				altavexComboBox_invoice_amt.SelectedIndex = -1;
				altavexComboBox_gst_rate.SelectedIndex = -1;
				altavexComboBox_taxable_amt.SelectedIndex = -1;
				altavexComboBox_pos.SelectedIndex = -1;
				altavexComboBox_supplier_name.SelectedIndex = -1;
				altavexComboBox_cess.SelectedIndex = -1;
				// Runs after the clearing so that only matched fields end up selected; an
				// unmatched mandatory combo stays at -1 and fails validation on OK.
				AutoMatchColumns();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
				// The dialog cannot be used without bound combos, so a failure closes it.
				this.Close();
			}
		}

        private void altavexButton1_Click(object sender, EventArgs e)
        {
            #region Validation
            try
            {
                // Conversion starts only after all six mandatory combos pass.
                if (!ValidateMatchedColumns())
                {
                    return;
                }
                // A null result means a message was already shown; the dialog stays open so the
                // mapping can be corrected.
                Data.ExcelDataTable = CreateDataTable();

                // Null means a message was shown and the dialog stays open; an empty table still
                // closes it.
                if (Data.ExcelDataTable != null)
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            #endregion

        }

        /// <summary>
        /// Selections made here are programmatic and raise no Validating event, so a missing match
        /// only shows its error when focus leaves the combo or OK runs validation.
        /// </summary>
        private void AutoMatchColumns()
		{
			try
			{
				// Matching is case-sensitive against uppercase tokens without spaces, so only
				// names in that form match. Each name goes to the first category it fits. Rate and
				// cess need an exact name; the rest match a contained token. Because the list is
				// sorted, the alphabetically last name wins when several match one field.
				foreach (string item in _columnNames)
				{
					if (item.Contains("GSTIN") || item.Contains("GSTNO") || item.Contains("GSTNUMB"))
					{
						// Items is the same sorted list, so IndexOf finds the position of this
						// name.
						altavexComboBox_gstin.SelectedIndex = altavexComboBox_gstin.Items.IndexOf(item);
					}
					else if (item.Contains("INVOICENO") || item.Contains("INVOICENUMB") || item.Contains("INVNO") || item.Contains("INVNUMB") || item.Contains("BILLNO") || item.Contains("BILLNUMB"))
					{
						// A name that also holds a date token lands here, because the number test
						// runs before the date test.
						altavexComboBox_invoice_no.SelectedIndex = altavexComboBox_invoice_no.Items.IndexOf(item);
					}
					else if (item.Contains("INVOICEDATE") || item.Contains("INVDATE") || item.Contains("INVOICEDT") || item.Contains("INVDT") || item.Contains("BILLDATE") || item.Contains("BILLDT"))
					{
						altavexComboBox_invoice_date.SelectedIndex = altavexComboBox_invoice_date.Items.IndexOf(item);
					}
					else if (item.Contains("INVOICEAMOUNT") || item.Contains("INVOICEAMT") || item.Contains("INVOICEVAL") || item.Contains("INVAMOUNT") || item.Contains("INVAMT") || item.Contains("INVVAL") || item.Contains("BILLAMOUNT") || item.Contains("BILLAMT") || item.Contains("BILLVAL"))
					{
						altavexComboBox_invoice_amt.SelectedIndex = altavexComboBox_invoice_amt.Items.IndexOf(item);
					}
					else if (item == "GSTRATE" || item == "RATE" || item == "GSTPERC" || item == "TAXRATE")
					{
						// Exact equality means "GSTRATE" matches but "GSTRATE%" or "GST RATE" does
						// not.
						altavexComboBox_gst_rate.SelectedIndex = altavexComboBox_gst_rate.Items.IndexOf(item);
					}
					else if (item.Contains("TAXABLE"))
					{
						// Any name containing TAXABLE lands here, e.g. "TAXABLEVALUE"; "TAXRATE"
						// was already taken by the exact rate test above.
						altavexComboBox_taxable_amt.SelectedIndex = altavexComboBox_taxable_amt.Items.IndexOf(item);
					}
					else if (item.Contains("POS") || item == "PLACEOFSUPPLY")
					{
						// The POS token is a plain substring, so names such as "PURPOSE" also
						// match; the PLACEOFSUPPLY test adds only that exact name.
						altavexComboBox_pos.SelectedIndex = altavexComboBox_pos.Items.IndexOf(item);
					}
					else if (item.Contains("SUPPLIERNAME") || item.Contains("SUPPNAME") || item.Contains("SUPNAME"))
					{
						altavexComboBox_supplier_name.SelectedIndex = altavexComboBox_supplier_name.Items.IndexOf(item);
					}
					else if (item == "CESS" || item == "CESSPAID" || item == "CESSAMT" || item == "CESSVALUE" || item == "CESSVAL")
					{
						// Cess needs one of these exact names; a name like "CESSAMOUNT" is left
						// unmatched.
						altavexComboBox_cess.SelectedIndex = altavexComboBox_cess.Items.IndexOf(item);
					}
				}
			}
			catch (Exception ex)
			{
				// A failure leaves whatever selections were made before it.
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Wired only to the six mandatory combos. A failing check cancels only if the previous
		/// check did not, so tabbing out of an empty combo is blocked once and allowed on the next
		/// try.
		/// </summary>
		private void altavexComboBox_mandatory_Validating(object sender, CancelEventArgs e)
		{
			ComboBox cb = (ComboBox)sender;
			// The combos use DropDownList style, so no text can be typed; -1 is the only
			// unselected state.
			if (cb.SelectedIndex == -1)
			{
				errorProvider1.SetError(cb, "Match column name");
			}
			else
			{
				// An empty error text clears the error icon beside the combo.
				errorProvider1.SetError(cb, "");
			}
			// A valid combo resets the flag, so the next empty one is blocked again.
			if (errorProvider1.GetError(cb) != string.Empty && _inputValidateFlag)
			{
				_inputValidateFlag = false;
				// Cancelling keeps focus on the combo, so the first attempt to leave an empty
				// mandatory combo is blocked.
				e.Cancel = true;
			}
			else
			{
				_inputValidateFlag = true;
			}
		}

		/// <summary>
		/// The components container is disposed here, which also covers the error provider; the
		/// controls are handled by the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-style layout: the mapping grid places each label in column 1 and its combo in
		/// column 2 on rows 1 to 9. It attaches the Validating handler to the six mandatory combos
		/// and wires the Click and Shown handlers. The 632×653 client size set here is replaced by
		/// SetInitialUISettings.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QualaVan.MatchColumnsUI));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.altavexComboBox_gstin = new QualaVan.ALTAVEXComboBox();
			this.altavexComboBox_invoice_no = new QualaVan.ALTAVEXComboBox();
			this.altavexComboBox_invoice_date = new QualaVan.ALTAVEXComboBox();
			this.altavexComboBox_invoice_amt = new QualaVan.ALTAVEXComboBox();
			this.altavexComboBox_pos = new QualaVan.ALTAVEXComboBox();
			this.altavexComboBox_gst_rate = new QualaVan.ALTAVEXComboBox();
			this.altavexComboBox_taxable_amt = new QualaVan.ALTAVEXComboBox();
			this.altavexComboBox_cess = new QualaVan.ALTAVEXComboBox();
			this.altavexComboBox_supplier_name = new QualaVan.ALTAVEXComboBox();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.altavexButton1 = new QualaVan.ALTAVEXButton();
			this.headingBar1 = new QualaVan.HeadingBar();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			base.SuspendLayout();
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel5, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.headingBar1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 84f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1f));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(632, 653);
			this.tableLayoutPanel1.TabIndex = 0;
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.5f));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 95f));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.5f));
			this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 1, 1);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(2, 42);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 3;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.5f));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 95f));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.5f));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(628, 540);
			this.tableLayoutPanel2.TabIndex = 1;
			this.tableLayoutPanel3.BackColor = System.Drawing.Color.FromArgb(252, 252, 255);
			this.tableLayoutPanel3.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 0, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(15, 13);
			this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 511f));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(596, 513);
			this.tableLayoutPanel3.TabIndex = 0;
			this.tableLayoutPanel4.ColumnCount = 4;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5f));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35f));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.5f));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.5f));
			this.tableLayoutPanel4.Controls.Add(this.label1, 1, 1);
			this.tableLayoutPanel4.Controls.Add(this.label5, 1, 6);
			this.tableLayoutPanel4.Controls.Add(this.label2, 1, 2);
			this.tableLayoutPanel4.Controls.Add(this.label3, 1, 3);
			this.tableLayoutPanel4.Controls.Add(this.label4, 1, 4);
			this.tableLayoutPanel4.Controls.Add(this.label8, 1, 8);
			this.tableLayoutPanel4.Controls.Add(this.label9, 1, 9);
			this.tableLayoutPanel4.Controls.Add(this.label7, 1, 5);
			this.tableLayoutPanel4.Controls.Add(this.label6, 1, 7);
			this.tableLayoutPanel4.Controls.Add(this.altavexComboBox_gstin, 2, 1);
			this.tableLayoutPanel4.Controls.Add(this.altavexComboBox_invoice_no, 2, 2);
			this.tableLayoutPanel4.Controls.Add(this.altavexComboBox_invoice_date, 2, 3);
			this.tableLayoutPanel4.Controls.Add(this.altavexComboBox_invoice_amt, 2, 4);
			this.tableLayoutPanel4.Controls.Add(this.altavexComboBox_pos, 2, 5);
			this.tableLayoutPanel4.Controls.Add(this.altavexComboBox_gst_rate, 2, 6);
			this.tableLayoutPanel4.Controls.Add(this.altavexComboBox_taxable_amt, 2, 7);
			this.tableLayoutPanel4.Controls.Add(this.altavexComboBox_cess, 2, 8);
			this.tableLayoutPanel4.Controls.Add(this.altavexComboBox_supplier_name, 2, 9);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel4.Location = new System.Drawing.Point(2, 2);
			this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 11;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.75f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5f));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.75f));
			this.tableLayoutPanel4.Size = new System.Drawing.Size(592, 509);
			this.tableLayoutPanel4.TabIndex = 0;
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.Location = new System.Drawing.Point(32, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "GSTIN";
			this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label5.Location = new System.Drawing.Point(32, 293);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(79, 23);
			this.label5.TabIndex = 4;
			this.label5.Text = "GST Rate";
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label2.Location = new System.Drawing.Point(32, 81);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Invoice No.";
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label3.Location = new System.Drawing.Point(32, 134);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(105, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Invoice Date";
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label4.Location = new System.Drawing.Point(32, 187);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(111, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "Invoice Value";
			this.label8.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label8.Location = new System.Drawing.Point(32, 399);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(122, 23);
			this.label8.TabIndex = 7;
			this.label8.Text = "Cess (optional)";
			this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label9.Location = new System.Drawing.Point(32, 452);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(201, 23);
			this.label9.TabIndex = 16;
			this.label9.Text = "Supplier Name (optional)";
			this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label7.Location = new System.Drawing.Point(32, 240);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(120, 23);
			this.label7.TabIndex = 6;
			this.label7.Text = "POS (optional)";
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label6.Location = new System.Drawing.Point(32, 346);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(103, 23);
			this.label6.TabIndex = 5;
			this.label6.Text = "Taxable Amt";
			this.altavexComboBox_gstin.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.altavexComboBox_gstin.DefaultSelectedIndex = -1;
			this.altavexComboBox_gstin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.altavexComboBox_gstin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexComboBox_gstin.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexComboBox_gstin.ForeColor = System.Drawing.Color.Navy;
			this.altavexComboBox_gstin.FormattingEnabled = true;
			this.altavexComboBox_gstin.IntegralHeight = false;
			this.altavexComboBox_gstin.Location = new System.Drawing.Point(239, 24);
			this.altavexComboBox_gstin.MaxDropDownItems = 10;
			this.altavexComboBox_gstin.Name = "altavexComboBox_gstin";
			this.altavexComboBox_gstin.Size = new System.Drawing.Size(304, 31);
			this.altavexComboBox_gstin.TabIndex = 17;
			this.altavexComboBox_gstin.Tag = "GSTIN";
			this.altavexComboBox_gstin.Validating += new System.ComponentModel.CancelEventHandler(this.altavexComboBox_mandatory_Validating);
			this.altavexComboBox_invoice_no.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.altavexComboBox_invoice_no.DefaultSelectedIndex = -1;
			this.altavexComboBox_invoice_no.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.altavexComboBox_invoice_no.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexComboBox_invoice_no.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexComboBox_invoice_no.ForeColor = System.Drawing.Color.Navy;
			this.altavexComboBox_invoice_no.FormattingEnabled = true;
			this.altavexComboBox_invoice_no.IntegralHeight = false;
			this.altavexComboBox_invoice_no.Location = new System.Drawing.Point(239, 77);
			this.altavexComboBox_invoice_no.MaxDropDownItems = 10;
			this.altavexComboBox_invoice_no.Name = "altavexComboBox_invoice_no";
			this.altavexComboBox_invoice_no.Size = new System.Drawing.Size(304, 31);
			this.altavexComboBox_invoice_no.TabIndex = 18;
			this.altavexComboBox_invoice_no.Tag = "Invoice No";
			this.altavexComboBox_invoice_no.Validating += new System.ComponentModel.CancelEventHandler(this.altavexComboBox_mandatory_Validating);
			this.altavexComboBox_invoice_date.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.altavexComboBox_invoice_date.DefaultSelectedIndex = -1;
			this.altavexComboBox_invoice_date.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.altavexComboBox_invoice_date.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexComboBox_invoice_date.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexComboBox_invoice_date.ForeColor = System.Drawing.Color.Navy;
			this.altavexComboBox_invoice_date.FormattingEnabled = true;
			this.altavexComboBox_invoice_date.IntegralHeight = false;
			this.altavexComboBox_invoice_date.Location = new System.Drawing.Point(239, 130);
			this.altavexComboBox_invoice_date.MaxDropDownItems = 10;
			this.altavexComboBox_invoice_date.Name = "altavexComboBox_invoice_date";
			this.altavexComboBox_invoice_date.Size = new System.Drawing.Size(304, 31);
			this.altavexComboBox_invoice_date.TabIndex = 19;
			this.altavexComboBox_invoice_date.Tag = "Invoice Date";
			this.altavexComboBox_invoice_date.Validating += new System.ComponentModel.CancelEventHandler(this.altavexComboBox_mandatory_Validating);
			this.altavexComboBox_invoice_amt.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.altavexComboBox_invoice_amt.DefaultSelectedIndex = -1;
			this.altavexComboBox_invoice_amt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.altavexComboBox_invoice_amt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexComboBox_invoice_amt.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexComboBox_invoice_amt.ForeColor = System.Drawing.Color.Navy;
			this.altavexComboBox_invoice_amt.FormattingEnabled = true;
			this.altavexComboBox_invoice_amt.IntegralHeight = false;
			this.altavexComboBox_invoice_amt.Location = new System.Drawing.Point(239, 183);
			this.altavexComboBox_invoice_amt.MaxDropDownItems = 10;
			this.altavexComboBox_invoice_amt.Name = "altavexComboBox_invoice_amt";
			this.altavexComboBox_invoice_amt.Size = new System.Drawing.Size(304, 31);
			this.altavexComboBox_invoice_amt.TabIndex = 20;
			this.altavexComboBox_invoice_amt.Tag = "Invoice Value";
			this.altavexComboBox_invoice_amt.Validating += new System.ComponentModel.CancelEventHandler(this.altavexComboBox_mandatory_Validating);
			this.altavexComboBox_pos.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.altavexComboBox_pos.DefaultSelectedIndex = -1;
			this.altavexComboBox_pos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.altavexComboBox_pos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexComboBox_pos.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexComboBox_pos.ForeColor = System.Drawing.Color.Navy;
			this.altavexComboBox_pos.FormattingEnabled = true;
			this.altavexComboBox_pos.IntegralHeight = false;
			this.altavexComboBox_pos.Location = new System.Drawing.Point(239, 236);
			this.altavexComboBox_pos.MaxDropDownItems = 10;
			this.altavexComboBox_pos.Name = "altavexComboBox_pos";
			this.altavexComboBox_pos.Size = new System.Drawing.Size(304, 31);
			this.altavexComboBox_pos.TabIndex = 21;
			this.altavexComboBox_pos.Tag = "POS";
			this.altavexComboBox_gst_rate.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.altavexComboBox_gst_rate.DefaultSelectedIndex = -1;
			this.altavexComboBox_gst_rate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.altavexComboBox_gst_rate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexComboBox_gst_rate.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexComboBox_gst_rate.ForeColor = System.Drawing.Color.Navy;
			this.altavexComboBox_gst_rate.FormattingEnabled = true;
			this.altavexComboBox_gst_rate.IntegralHeight = false;
			this.altavexComboBox_gst_rate.Location = new System.Drawing.Point(239, 289);
			this.altavexComboBox_gst_rate.MaxDropDownItems = 10;
			this.altavexComboBox_gst_rate.Name = "altavexComboBox_gst_rate";
			this.altavexComboBox_gst_rate.Size = new System.Drawing.Size(304, 31);
			this.altavexComboBox_gst_rate.TabIndex = 22;
			this.altavexComboBox_gst_rate.Tag = "GST Rate";
			this.altavexComboBox_gst_rate.Validating += new System.ComponentModel.CancelEventHandler(this.altavexComboBox_mandatory_Validating);
			this.altavexComboBox_taxable_amt.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.altavexComboBox_taxable_amt.DefaultSelectedIndex = -1;
			this.altavexComboBox_taxable_amt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.altavexComboBox_taxable_amt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexComboBox_taxable_amt.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexComboBox_taxable_amt.ForeColor = System.Drawing.Color.Navy;
			this.altavexComboBox_taxable_amt.FormattingEnabled = true;
			this.altavexComboBox_taxable_amt.IntegralHeight = false;
			this.altavexComboBox_taxable_amt.Location = new System.Drawing.Point(239, 342);
			this.altavexComboBox_taxable_amt.MaxDropDownItems = 10;
			this.altavexComboBox_taxable_amt.Name = "altavexComboBox_taxable_amt";
			this.altavexComboBox_taxable_amt.Size = new System.Drawing.Size(304, 31);
			this.altavexComboBox_taxable_amt.TabIndex = 23;
			this.altavexComboBox_taxable_amt.Tag = "Taxable Amt";
			this.altavexComboBox_taxable_amt.Validating += new System.ComponentModel.CancelEventHandler(this.altavexComboBox_mandatory_Validating);
			this.altavexComboBox_cess.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.altavexComboBox_cess.DefaultSelectedIndex = -1;
			this.altavexComboBox_cess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.altavexComboBox_cess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexComboBox_cess.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexComboBox_cess.ForeColor = System.Drawing.Color.Navy;
			this.altavexComboBox_cess.FormattingEnabled = true;
			this.altavexComboBox_cess.IntegralHeight = false;
			this.altavexComboBox_cess.Location = new System.Drawing.Point(239, 395);
			this.altavexComboBox_cess.MaxDropDownItems = 10;
			this.altavexComboBox_cess.Name = "altavexComboBox_cess";
			this.altavexComboBox_cess.Size = new System.Drawing.Size(304, 31);
			this.altavexComboBox_cess.TabIndex = 24;
			this.altavexComboBox_cess.Tag = "Cess";
			this.altavexComboBox_supplier_name.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.altavexComboBox_supplier_name.DefaultSelectedIndex = -1;
			this.altavexComboBox_supplier_name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.altavexComboBox_supplier_name.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexComboBox_supplier_name.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexComboBox_supplier_name.ForeColor = System.Drawing.Color.Navy;
			this.altavexComboBox_supplier_name.FormattingEnabled = true;
			this.altavexComboBox_supplier_name.IntegralHeight = false;
			this.altavexComboBox_supplier_name.Location = new System.Drawing.Point(239, 448);
			this.altavexComboBox_supplier_name.MaxDropDownItems = 10;
			this.altavexComboBox_supplier_name.Name = "altavexComboBox_supplier_name";
			this.altavexComboBox_supplier_name.Size = new System.Drawing.Size(304, 31);
			this.altavexComboBox_supplier_name.TabIndex = 25;
			this.altavexComboBox_supplier_name.Tag = "Supplier Name";
			this.tableLayoutPanel5.ColumnCount = 3;
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39f));
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22f));
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39f));
			this.tableLayoutPanel5.Controls.Add(this.altavexButton1, 1, 1);
			this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel5.Location = new System.Drawing.Point(2, 584);
			this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 3;
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5f));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75f));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5f));
			this.tableLayoutPanel5.Size = new System.Drawing.Size(628, 57);
			this.tableLayoutPanel5.TabIndex = 2;
			this.altavexButton1.BackColor = System.Drawing.Color.SlateGray;
			this.altavexButton1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.altavexButton1.FlatAppearance.BorderSize = 0;
			this.altavexButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
			this.altavexButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.altavexButton1.Font = new System.Drawing.Font("Segoe UI Semibold", 10f);
			this.altavexButton1.ForeColor = System.Drawing.Color.White;
			this.altavexButton1.Location = new System.Drawing.Point(247, 10);
			this.altavexButton1.Name = "altavexButton1";
			this.altavexButton1.Size = new System.Drawing.Size(132, 36);
			this.altavexButton1.TabIndex = 0;
			this.altavexButton1.Text = "OK";
			this.altavexButton1.UseVisualStyleBackColor = false;
			this.altavexButton1.Click += new System.EventHandler(this.altavexButton1_Click);
			this.headingBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.headingBar1.HeadingFont = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Bold);
			this.headingBar1.HeadingText = "Map GSTR-2 Excel Columns";
			this.headingBar1.Location = new System.Drawing.Point(2, 2);
			this.headingBar1.Margin = new System.Windows.Forms.Padding(0);
			this.headingBar1.Name = "headingBar1";
			this.headingBar1.Size = new System.Drawing.Size(628, 38);
			this.headingBar1.TabIndex = 3;
			this.headingBar1.TabStop = false;
			this.errorProvider1.BlinkRate = 100;
			this.errorProvider1.ContainerControl = this;
			this.errorProvider1.RightToLeft = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.ClientSize = new System.Drawing.Size(632, 653);
			base.Controls.Add(this.tableLayoutPanel1);
            base.Icon = ((System.Drawing.Icon)resources.GetObject("$this.Icon"));
            base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "MatchColumnsUI";
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			base.Shown += new System.EventHandler(MatchColumnsUI_Shown);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.tableLayoutPanel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
