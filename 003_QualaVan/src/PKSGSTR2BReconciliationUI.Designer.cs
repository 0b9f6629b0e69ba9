using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using OfficeOpenXml;

namespace QualaVan
{
    public partial class PKSGSTR2BReconciliationUI : Form
    {
        private void ExportToExcel(DataTable dataTableToExport)
        {
            try
            {
                string newFilePath = string.Empty;
                //SAVE FILE TO DESKTOP
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Title = "Save Match Errors to Excel File";
                dlg.CheckPathExists = true;
                dlg.DefaultExt = "xls";
                dlg.Filter = "Excel Files|*.xls*";
                dlg.RestoreDirectory = true;
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                dlg.FileName = "GSTR2_Match_Errors_" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(Data.Month)) + "_" + Data.Year + "_" + Data.UserGSTIN;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    newFilePath = Path.GetFullPath(dlg.FileName);
                    
                    if (File.Exists(newFilePath))
                        File.Delete(newFilePath);
                    
                    //CREATE EXCEL DOCUMENT
                    ExcelExport.ExcelDocument exxcl = new ExcelExport.ExcelDocument();
                    exxcl.UserName = "ALTAVEX";
                    exxcl.CodePage = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage;

                    //SET COLUMN WIDTH                    
                    exxcl.ColumnWidth(0, 300);
                    exxcl.ColumnWidth(1, 280);
                    exxcl.ColumnWidth(2, 150);
                    exxcl.ColumnWidth(3, 110);
                    exxcl.ColumnWidth(4, 110);
                    exxcl.ColumnWidth(5, 110);
                    exxcl.ColumnWidth(6, 110);
                    exxcl.ColumnWidth(7, 100);
                    exxcl.ColumnWidth(8, 110);
                    exxcl.ColumnWidth(9, 110);
                    exxcl.ColumnWidth(10, 110);
                    exxcl.ColumnWidth(11, 110);
                    exxcl.ColumnWidth(12, 110);
                    exxcl.ColumnWidth(13, 110);
                    exxcl.ColumnWidth(14, 110);
                    exxcl.ColumnWidth(15, 110);
                    exxcl.ColumnWidth(16, 110);

                    //SET HEADER FONT AND ALIGNMENT
                    exxcl[0, 0].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 0].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 1].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 1].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 2].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 2].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 3].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 3].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 4].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 4].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 5].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 5].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 6].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 6].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 7].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 7].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 8].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 8].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 9].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 9].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 10].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 10].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 11].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 11].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 12].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 12].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 13].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 13].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 14].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 14].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 15].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 15].Alignment = ExcelExport.Alignment.Centered;
                    exxcl[0, 16].Font = new Font("Courier New", Convert.ToSingle(10), FontStyle.Bold);
                    exxcl[0, 16].Alignment = ExcelExport.Alignment.Centered;

                    //ADD HEADERS
                    int noOfColumns = dataTableToExport.Columns.Count;

                    for (int col = 0; col < noOfColumns; col++)
                    {
                        exxcl.Cell(0, col).Value = dataTableToExport.Columns[col].ColumnName;
                    }

                    //ADD REST ROW DATA
                    int rindex = 1;//BECAUSE HEADERS
                    int cindex = 0; //START VALUES FROM 0

                    foreach (DataRow dr in dataTableToExport.Rows)
                    {
                        cindex = 0;
                        for (int col = 0; col < noOfColumns; col++)
                        {
                            exxcl.Cell(rindex, cindex).Value = dr[col];
                            cindex++;
                        }
                        rindex++;
                    }

                    //SAVE EXCEL
                    FileStream stream = new FileStream(newFilePath, FileMode.Create);
                    exxcl.Save(stream);
                    stream.Close();

                    System.Diagnostics.Process.Start(newFilePath);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        private void ExportGSTR2BRecon(DataTable dt)
        {
            try
            {
                string newFilePath = string.Empty;
                //SAVE FILE TO DESKTOP
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Title = "Save Match Errors to Excel File";
                dlg.CheckPathExists = true;
                dlg.DefaultExt = "xls";
                dlg.Filter = "Excel Files|*.xlsx";
                dlg.RestoreDirectory = true;
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                dlg.FileName = "GSTR_2B_Reconciliation_" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(Data.Month)) + "_" + Data.Year + "_" + Data.UserGSTIN;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    newFilePath = Path.GetFullPath(dlg.FileName);

                    // The file chosen is replaced only when the template is there to fill it.
                    if (File.Exists(newFilePath) && File.Exists("GSTR_2B_Recon.xlsx"))
                        File.Delete(newFilePath);
                }
                else
                {
                    return;
                }

                if (!File.Exists("GSTR_2B_Recon.xlsx"))
                {
                    MessageBox.Show("FILE NOT FOUND!\n\n[GSTR_2B_Recon.xlsx]", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                FileInfo reconTemplateFile = new FileInfo("GSTR_2B_Recon.xlsx");
                using (ExcelPackage xlPackage = new ExcelPackage(reconTemplateFile))
                {
                    var summarySheet = xlPackage.Workbook.Worksheets["Partywise Summary"];
                    summarySheet.Cells["A5"].LoadFromDataTable(dt, false);

                    var reportSheet = xlPackage.Workbook.Worksheets["All Invoice Reco Status"];
                    reportSheet.Cells["A4"].LoadFromDataTable(_matchDataTable, false);

                    //SAVE AS
                    xlPackage.SaveAs(new FileInfo(newFilePath));

                    //OPEN FILE
                    System.Diagnostics.ProcessStartInfo process = new System.Diagnostics.ProcessStartInfo(newFilePath);
                    System.Diagnostics.Process.Start(process);
                }

            }
            catch (Exception err)
            {
                if (err.ToString().ToUpper().Contains("USED BY ANOTHER PROCESS"))
                    MessageBox.Show("File Open! \nClose the file and try again.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                else if (Convert.ToString(err).Contains("0x80040154") && Convert.ToString(err).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                else
                    MessageBox.Show(err.ToString());
            }
        }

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
