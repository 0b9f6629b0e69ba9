using System.Drawing;
using System.Windows.Forms;

namespace QualaVan
{
    public partial class QualaVanUI
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.headingBar1 = new HeadingBar { Name = "headingBar1", Dock = DockStyle.Fill, Margin = new Padding(0), TabStop = false, HeadingText = "ALTAVEX GSTR-2 Matching Tool", HeadingFont = new Font("Segoe UI", 11F, FontStyle.Bold) };

            // Sources: the purchase register or firm, the JSON months, the GSTIN and period, help.
            this.linkLabel_source = FormLayout.Link("linkLabel_source", "Add Excel", this.linkLabel_Excel_LinkClicked);
            this.label_source_path = FormLayout.Text("label_source_path", "<- Add the purchase register");
            this.linkLabel_json = FormLayout.Link("linkLabel_json", "Add JSON", this.linkLabel_JSON_LinkClicked);
            this.label_json_path = FormLayout.Text("label_json_path", "<- Add the GSTR-2 JSON of each month");
            this.label_gstin = FormLayout.Text("label_gstin", "");
            this.label_period = FormLayout.Text("label_period", "");
            this.linkLabel_help = FormLayout.Link("linkLabel_help", "Help", this.linkLabel_help_LinkClicked);
            this.tableLayoutPanel5 = FormLayout.Table("tableLayoutPanel5", new[] { 25F, 75F }, new[] { 100F }, this.linkLabel_source, this.label_source_path);
            this.tableLayoutPanel17 = FormLayout.Table("tableLayoutPanel17", new[] { 25F, 75F }, new[] { 100F }, this.linkLabel_json, this.label_json_path);
            this.tableLayoutPanel15 = FormLayout.Table("tableLayoutPanel15", new[] { 100F }, new[] { 50F, 50F }, this.label_gstin, this.label_period);
            this.tableLayoutPanel16 = FormLayout.Table("tableLayoutPanel16", new[] { 100F }, new[] { 100F }, this.linkLabel_help);
            this.tableLayoutPanel18 = FormLayout.Table("tableLayoutPanel18", new[] { 70F, 30F }, new[] { 100F }, this.tableLayoutPanel15, this.tableLayoutPanel16);
            this.tableLayoutPanel3 = FormLayout.Table("tableLayoutPanel3", new[] { 38F, 38F, 24F }, new[] { 100F }, this.tableLayoutPanel5, this.tableLayoutPanel17, this.tableLayoutPanel18);

            // Filters: the match_error class and the supplier name, GSTIN and invoice no. prefixes.
            this.label_filter = FormLayout.Text("label_filter", "Filter");
            this.altavexComboBox_filter = FormLayout.FilterCombo("altavexComboBox_filter", new object[] { "ALL", "ALL MATCHES", "ALL MISMATCHES", "PARTIAL MATCHES", "NO MATCH", "CESS AMT DIFFERENCES", "GST RATE MISMATCHES", "GST RATE MISSING IN INV", "INVOICE DATE MISMATCHES", "INVOICE NO. MISMATCHES", "INVOICE VALUE DIFFERENCES", "INVALID SUPPLIER GSTIN", "INVOICE MISSING IN RETURN", "INVOICE MISSING IN PURCHASE", "PLACE OF SUPPLY MISMATCHES", "SUPPLIER RETURN MISSING", "TAXABLE AMT DIFFERENCES", "SAVED BUT NOT SUBMITTED" }, this.altavexComboBox_filter_SelectedIndexChanged);
            this.label_supplierName = FormLayout.Text("label_supplierName", "Supplier Name");
            this.altavexTextBox_supplierName = FormLayout.FilterBox("altavexTextBox_supplierName", this.altavexTextBox_filter_TextChanged);
            this.label_supplierGSTIN = FormLayout.Text("label_supplierGSTIN", "Supplier GSTIN");
            this.altavexTextBox_supplierGSTIN = FormLayout.FilterBox("altavexTextBox_supplierGSTIN", this.altavexTextBox_filter_TextChanged);
            this.label_invoiceNo = FormLayout.Text("label_invoiceNo", "Invoice No.");
            this.altavexTextBox_supplierInvNo = FormLayout.FilterBox("altavexTextBox_supplierInvNo", this.altavexTextBox_filter_TextChanged);
            this.tableLayoutPanel6 = FormLayout.Table("tableLayoutPanel6", new[] { 100F }, new[] { 40F, 60F }, this.label_filter, this.altavexComboBox_filter);
            this.tableLayoutPanel7 = FormLayout.Table("tableLayoutPanel7", new[] { 100F }, new[] { 40F, 60F }, this.label_supplierName, this.altavexTextBox_supplierName);
            this.tableLayoutPanel8 = FormLayout.Table("tableLayoutPanel8", new[] { 100F }, new[] { 40F, 60F }, this.label_supplierGSTIN, this.altavexTextBox_supplierGSTIN);
            this.tableLayoutPanel9 = FormLayout.Table("tableLayoutPanel9", new[] { 100F }, new[] { 40F, 60F }, this.label_invoiceNo, this.altavexTextBox_supplierInvNo);
            this.tableLayoutPanel2 = FormLayout.Table("tableLayoutPanel2", new[] { 31F, 31F, 19F, 19F }, new[] { 100F }, this.tableLayoutPanel6, this.tableLayoutPanel7, this.tableLayoutPanel8, this.tableLayoutPanel9);

            this.dataGridView1 = FormLayout.Grid("dataGridView1");

            // Totals: tax amounts of both sides and their differences, counts, match classes.
            this.label_gst_excel = FormLayout.Text("label_gst_excel", "Excel");
            this.label_gst_json = FormLayout.Text("label_gst_json", "GSTR-2");
            this.label_gst_diff = FormLayout.Text("label_gst_diff", "Difference");
            this.label15 = FormLayout.Text("label15", "SGST");
            this.label_sgst_excel = FormLayout.Text("label_sgst_excel", "0.00");
            this.label_sgst_json = FormLayout.Text("label_sgst_json", "0.00");
            this.label_sgst_diff = FormLayout.Text("label_sgst_diff", "0.00");
            this.label16 = FormLayout.Text("label16", "CGST");
            this.label_cgst_excel = FormLayout.Text("label_cgst_excel", "0.00");
            this.label_cgst_json = FormLayout.Text("label_cgst_json", "0.00");
            this.label_cgst_diff = FormLayout.Text("label_cgst_diff", "0.00");
            this.label17 = FormLayout.Text("label17", "IGST");
            this.label_igst_excel = FormLayout.Text("label_igst_excel", "0.00");
            this.label_igst_json = FormLayout.Text("label_igst_json", "0.00");
            this.label_igst_diff = FormLayout.Text("label_igst_diff", "0.00");
            this.label27 = FormLayout.Text("label27", "CESS");
            this.label_cess_excel = FormLayout.Text("label_cess_excel", "0.00");
            this.label_cess_json = FormLayout.Text("label_cess_json", "0.00");
            this.label_cess_diff = FormLayout.Text("label_cess_diff", "0.00");
            this.tableLayoutPanel13 = FormLayout.Table("tableLayoutPanel13", new[] { 16F, 28F, 28F, 28F }, new[] { 20F, 20F, 20F, 20F, 20F },
                null, this.label_gst_excel, this.label_gst_json, this.label_gst_diff,
                this.label15, this.label_sgst_excel, this.label_sgst_json, this.label_sgst_diff,
                this.label16, this.label_cgst_excel, this.label_cgst_json, this.label_cgst_diff,
                this.label17, this.label_igst_excel, this.label_igst_json, this.label_igst_diff,
                this.label27, this.label_cess_excel, this.label_cess_json, this.label_cess_diff);
            this.label_count_excel = FormLayout.Text("label_count_excel", "Excel");
            this.label_count_json = FormLayout.Text("label_count_json", "GSTR-2");
            this.label18 = FormLayout.Text("label18", "Invoices");
            this.label_no_of_inv_excel = FormLayout.Text("label_no_of_inv_excel", "0");
            this.label_no_of_inv_json = FormLayout.Text("label_no_of_inv_json", "0");
            this.label2 = FormLayout.Text("label2", "Suppliers");
            this.label_no_of_suppliers_excel = FormLayout.Text("label_no_of_suppliers_excel", "0");
            this.label_no_of_suppliers_json = FormLayout.Text("label_no_of_suppliers_json", "0");
            this.tableLayoutPanel10 = FormLayout.Table("tableLayoutPanel10", new[] { 34F, 33F, 33F }, new[] { 33F, 33F, 34F },
                null, this.label_count_excel, this.label_count_json,
                this.label18, this.label_no_of_inv_excel, this.label_no_of_inv_json,
                this.label2, this.label_no_of_suppliers_excel, this.label_no_of_suppliers_json);
            this.label6 = FormLayout.Text("label6", "Full Match");
            this.label_full_match_inv = FormLayout.Text("label_full_match_inv", "0");
            this.label7 = FormLayout.Text("label7", "Partial Match");
            this.label_partial_match_inv = FormLayout.Text("label_partial_match_inv", "0");
            this.label8 = FormLayout.Text("label8", "No Match");
            this.label_no_match_inv = FormLayout.Text("label_no_match_inv", "0");
            this.tableLayoutPanel11 = FormLayout.Table("tableLayoutPanel11", new[] { 60F, 40F }, new[] { 33F, 33F, 34F },
                this.label6, this.label_full_match_inv, this.label7, this.label_partial_match_inv, this.label8, this.label_no_match_inv);
            this.altavexButton_saveToExcel = FormLayout.SaveButton("altavexButton_saveToExcel", this.altavexButton_SaveToExcel_Click);
            this.tableLayoutPanel14 = FormLayout.Table("tableLayoutPanel14", new[] { 100F }, new[] { 30F, 40F, 30F }, null, this.altavexButton_saveToExcel);
            this.tableLayoutPanel12 = FormLayout.Table("tableLayoutPanel12", new[] { 45F, 25F, 20F, 10F }, new[] { 100F }, this.tableLayoutPanel13, this.tableLayoutPanel10, this.tableLayoutPanel11, this.tableLayoutPanel14);
            this.tableLayoutPanel12.Visible = false;

            this.tableLayoutPanel1 = FormLayout.Table("tableLayoutPanel1", new[] { 100F }, new[] { -36F, -56F, -52F, 100F, -130F },
                this.headingBar1, this.tableLayoutPanel3, this.tableLayoutPanel2, this.dataGridView1, this.tableLayoutPanel12);
            this.toolStripStatusLabel1 = new ToolStripStatusLabel { Name = "toolStripStatusLabel1", Text = "Esc: Exit" };
            this.toolStripStatusLabel2 = new ToolStripStatusLabel { Name = "toolStripStatusLabel2", Text = "Up/Down: Move row" };
            this.toolStripStatusLabel3 = new ToolStripStatusLabel { Name = "toolStripStatusLabel3", Text = "" };
            this.statusStrip1 = FormLayout.Status("statusStrip1", this.toolStripStatusLabel1, this.toolStripStatusLabel2, this.toolStripStatusLabel3);

            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1200, 700);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.KeyPreview = true;
            this.Name = "QualaVanUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ALTAVEX GSTR-2 Matching Tool";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.QualaVanUI_Load);
            this.Shown += new System.EventHandler(this.QualaVanUI_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
