using System.Drawing;
using System.Windows.Forms;

namespace QualaVan
{
    public partial class PKSGSTR2BReconciliationUI : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.headingBar1 = new HeadingBar { Name = "headingBar1", Dock = DockStyle.Fill, Margin = new Padding(0), TabStop = false, HeadingText = "ALTAVEX GSTR-2B Reconciliation", HeadingFont = new Font("Segoe UI", 11F, FontStyle.Bold) };

            // Sources: the purchase register or firm, the GSTR-2B JSON months, the GSTIN and period, help.
            this.linkLabel_source = FormLayout.Link("linkLabel_source", "Add Excel", this.linkLabel_Excel_LinkClicked);
            this.label_source_path = FormLayout.Text("label_source_path", "<- Add the purchase register");
            this.linkLabel_json = FormLayout.Link("linkLabel_json", "Add JSON", this.linkLabel_JSON_LinkClicked);
            this.label_json_path = FormLayout.Text("label_json_path", "<- Add the GSTR-2B JSON of each month");
            this.label_gstin = FormLayout.Text("label_gstin", "");
            this.label_period = FormLayout.Text("label_period", "");
            this.linkLabel_help = FormLayout.Link("linkLabel_help", "Help", this.linkLabel_help_LinkClicked);
            this.tableLayoutPanel5 = FormLayout.Table("tableLayoutPanel5", new[] { 25F, 75F }, new[] { 100F }, this.linkLabel_source, this.label_source_path);
            this.tableLayoutPanel17 = FormLayout.Table("tableLayoutPanel17", new[] { 25F, 75F }, new[] { 100F }, this.linkLabel_json, this.label_json_path);
            this.tableLayoutPanel15 = FormLayout.Table("tableLayoutPanel15", new[] { 100F }, new[] { 50F, 50F }, this.label_gstin, this.label_period);
            this.tableLayoutPanel16 = FormLayout.Table("tableLayoutPanel16", new[] { 100F }, new[] { 100F }, this.linkLabel_help);
            this.tableLayoutPanel3 = FormLayout.Table("tableLayoutPanel3", new[] { 38F, 38F, 17F, 7F }, new[] { 100F }, this.tableLayoutPanel5, this.tableLayoutPanel17, this.tableLayoutPanel15, this.tableLayoutPanel16);

            // Filters: the match type and the supplier name, GSTIN and invoice no. prefixes.
            this.label_filter = FormLayout.Text("label_filter", "Filter");
            this.altavexComboBox_filter = FormLayout.FilterCombo("altavexComboBox_filter", new object[] { "ALL", "MATCH", "PARTIAL MATCH", "MIS MATCH" }, this.altavexComboBox_filter_SelectedIndexChanged);
            this.label_supplierName = FormLayout.Text("label_supplierName", "Supplier Name");
            this.altavexTextBox_supplierName = FormLayout.FilterBox("altavexTextBox_supplierName", this.altavexTextBox_filter_TextChanged);
            this.label_supplierGSTIN = FormLayout.Text("label_supplierGSTIN", "Supplier GSTIN");
            this.altavexTextBox_supplierGSTIN = FormLayout.FilterBox("altavexTextBox_supplierGSTIN", this.altavexTextBox_filter_TextChanged);
            this.label_invoiceNo = FormLayout.Text("label_invoiceNo", "Invoice No.");
            this.altavexTextBox_supplierInvNo = FormLayout.FilterBox("altavexTextBox_supplierInvNo", this.altavexTextBox_filter_TextChanged);
            this.tableLayoutPanel2 = FormLayout.Table("tableLayoutPanel2", new[] { 25F, 25F, 25F, 25F }, new[] { 40F, 60F },
                this.label_filter, this.label_supplierName, this.label_supplierGSTIN, this.label_invoiceNo,
                this.altavexComboBox_filter, this.altavexTextBox_supplierName, this.altavexTextBox_supplierGSTIN, this.altavexTextBox_supplierInvNo);

            this.dataGridView1 = FormLayout.Grid("dataGridView1");

            this.altavexButton_saveToExcel = FormLayout.SaveButton("altavexButton_saveToExcel", this.altavexButton_SaveToExcel_Click);
            this.tableLayoutPanel13 = FormLayout.Table("tableLayoutPanel13", new[] { 100F }, new[] { 100F });
            this.tableLayoutPanel14 = FormLayout.Table("tableLayoutPanel14", new[] { 100F }, new[] { 15F, 70F, 15F }, null, this.altavexButton_saveToExcel);
            this.tableLayoutPanel12 = FormLayout.Table("tableLayoutPanel12", new[] { 85F, 15F }, new[] { 100F }, this.tableLayoutPanel13, this.tableLayoutPanel14);
            this.tableLayoutPanel12.Visible = false;

            this.tableLayoutPanel1 = FormLayout.Table("tableLayoutPanel1", new[] { 100F }, new[] { -36F, -56F, -52F, 100F, -50F },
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
            this.Name = "PKSGSTR2BReconciliationUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ALTAVEX GSTR-2B Reconciliation";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PKSGSTR2BReconciliationUI_Load);
            this.Shown += new System.EventHandler(this.PKSGSTR2BReconciliationUI_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
