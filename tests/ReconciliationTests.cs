/*
 * Runs the GSTR-2B reconciliation form in GST mode and, in the last test, in database mode on the
 * folders built by QualaVanDbTests.Tree. Reconciled loads the sample register through Add Excel
 * and then the GSTR-2B JSON. Results reads the grid into "type|error" strings for each invoice
 * number, so one assertion checks the match type together with its error text. Other tests check
 * the filters, the supplier-wise totals and the two worksheets filled from the reconciliation
 * template.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using QualaVan;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    /// <summary>The GSTR-2B reconciliation form, started by "QualaVan 2B".</summary>
    public class ReconciliationTests
    {
        static PKSGSTR2BReconciliationUI Reconciled(string folder)
        {
            PKSGSTR2BReconciliationUI form = Open(new PKSGSTR2BReconciliationUI(), show: true);
            FileToPick = Samples.PurchaseRegister(folder);
            Call(form, "linkLabel_Excel_LinkClicked", null, null);
            AddJson(form, Samples.Gstr2BJson(folder));
            return form;
        }

        static ILookup<string, string> Results(Form form)
        {
            DataTable grid = (DataTable)Get<DataGridView>(form, "dataGridView1").DataSource;
            // A full match has an empty error, which gives strings such as "MATCH|".
            return grid.Rows.Cast<DataRow>().ToLookup(r => (string)r["invoice_no"], r => r["match_type"] + "|" + r["match_error"]);
        }

        [Fact]
        public void Gstr2BReconciliationInGstModeSortsEachInvoiceIntoMatchPartialOrMisMatch()
        {
            PKSGSTR2BReconciliationUI form = Reconciled(TempFolder());
            // The dialog sequence is the same as in GSTR-2 matching: GSTIN, then sheet, then
            // columns.
            Assert.Equal(new[] { "GetGSTINUI", "SelectExcelSheetUI", "MatchColumnsUI" }, Dialogs.Where(d => d.EndsWith("UI")));
            Assert.Empty(Messages);
            var results = Results(form);
            // With one MATCH, five PARTIAL MATCH (S-102 to S-105 and B-1) and three MIS MATCH, the
            // grid holds 9 rows.
            Assert.Equal("MATCH|", results["S-101"].Single());
            Assert.Equal("PARTIAL MATCH|TAXABLE AMT DIFF:      10.00", results["S-102"].Single());
            Assert.Equal("PARTIAL MATCH|INVOICE NUMBER MISMATCH: S-999", results["S-103"].Single());
            Assert.Equal("PARTIAL MATCH|INVOICE VALUE DIFF:      -5.00", results["S-104"].Single());
            Assert.Equal("PARTIAL MATCH|INVOICE DATE MISMATCH: 19-04-24", results["S-105"].Single());
            Assert.Equal("PARTIAL MATCH|CESS AMT DIFF:     -10.00", results["B-1"].Single());
            Assert.Equal("MIS MATCH|SUPPLIER RETURN MISSING", results["R-7"].Single());
            Assert.Equal("MIS MATCH|INVALID SUPPLIER GSTIN", results["X-1"].Single());
            Assert.Equal("MIS MATCH|INVOICE MISSING IN PURCHASE", results["S-200"].Single());
            // The panel must be visible once the reconciliation is shown.
            Assert.True(Get<TableLayoutPanel>(form, "tableLayoutPanel12").Visible);
        }

        [Fact]
        public void FilterNarrowsTheReconciliationAndEscapeAsksBeforeExiting()
        {
            PKSGSTR2BReconciliationUI form = Reconciled(TempFolder());
            ComboBox filter = Get<ComboBox>(form, "altavexComboBox_filter");
            DataView view = ((DataTable)Get<DataGridView>(form, "dataGridView1").DataSource).DefaultView;
            // Each item is selected and counted at once: ALL 9 equals 1 + 5 + 3.
            Assert.Equal(new[] { 9, 1, 5, 3 }, new[] { "ALL", "MATCH", "PARTIAL MATCH", "MIS MATCH" }.Select(item => { filter.SelectedItem = item; return view.Count; }));
            filter.SelectedItem = "ALL";
            // Both boxes filter together, and five rows satisfy both the GSTIN text and the
            // invoice text.
            Get<TextBox>(form, "altavexTextBox_supplierGSTIN").Text = "27AAB";
            Get<TextBox>(form, "altavexTextBox_supplierInvNo").Text = "S-10";
            Assert.Equal(5, view.Count);
            Call(form, "ProcessCmdKey", new Message(), Keys.Escape);
            Assert.Equal("Exit ALTAVEX GSTR-2 Matching Tool?", Messages.Single());
        }

        [Fact]
        public void SupplierWiseComparisonCountsInvoicesAndTakesPurchaseMinusReturn()
        {
            PKSGSTR2BReconciliationUI form = Reconciled(TempFolder());
            DataTable suppliers = (DataTable)Call(form, "GetSupplierWiseComparison");
            DataRow sharma = suppliers.Select("supplier_gstin='" + Samples.Sharma + "'").Single();
            // Counts are ints and amounts are decimals; each difference is purchase minus return:
            // 5 − 6 = −1 and 4710 − 4800 = −90.
            Assert.Equal(new object[] { 5, 6, -1, 4710m, 4800m, -90m }, new[] { "purch_inv_count", "gstr2B_inv_count", "diff_inv_count", "purch_taxable", "gstr2B_taxable", "diff_taxable" }.Select(c => sharma[c]));
            DataRow bharat = suppliers.Select("supplier_gstin='" + Samples.Bharat + "'").Single();
            // For Bharat, GST 900 − 910 = −10.
            Assert.Equal(new object[] { 900m, 910m, -10m }, new[] { "purch_gst", "gstr2B_gst", "diff_gst" }.Select(c => bharat[c]));
            Assert.Equal("Ravi Stores", suppliers.Select("supplier_gstin='" + Samples.Ravi + "'").Single()["supplier_name"]);
        }

        [Fact]
        public void SaveToExcelFillsBothSheetsOfTheReconciliationTemplate()
        {
            string folder = TempFolder();
            PKSGSTR2BReconciliationUI form = Reconciled(folder);
            // The current directory is switched to the QualaVan build output before saving, where
            // the reconciliation template is expected to be found.
            Directory.SetCurrentDirectory(Path.Combine(Root, "QualaVan/bin/Debug/net48"));
            string recon = Path.Combine(folder, "recon.xlsx");
            FileToPick = recon;
            Call(form, "altavexButton_SaveToExcel_Click", null, EventArgs.Empty);
            using (ExcelPackage saved = new ExcelPackage(new FileInfo(recon)))
            {
                ExcelWorksheet summary = saved.Workbook.Worksheets["Partywise Summary"];
                Assert.Equal("Supplier GSTIN", summary.Cells["A4"].Value);
                // Summary rows 5 to 8 hold four supplier GSTINs, compared after sorting, and one
                // of them is not among the Samples constants.
                Assert.Equal(new[] { Samples.Bharat, Samples.Ravi, Samples.Sharma, "27ABCDE1234F1Z1" }.OrderBy(g => g), Enumerable.Range(5, 4).Select(r => (string)summary.Cells[r, 1].Value).OrderBy(g => g));
                ExcelWorksheet invoices = saved.Workbook.Worksheets["All Invoice Reco Status"];
                // Invoice rows start at row 4; column 3 is filled on 9 rows, and column 12 holds
                // the error text.
                Assert.Equal(9, Enumerable.Range(4, 20).Count(r => invoices.Cells[r, 3].Value != null));
                Assert.Contains("INVOICE MISSING IN PURCHASE", Enumerable.Range(4, 9).Select(r => invoices.Cells[r, 12].Value));
            }
        }

        [Fact]
        public void Gstr2BReconciliationInDbModeMatchesTheMonthsReceivedPurchases()
        {
            string folder = QualaVanDbTests.Tree();
            PKSGSTR2BReconciliationUI form = Open(new PKSGSTR2BReconciliationUI("R", "R1"), show: true);
            Assert.Equal("Retail Firm", Get<Label>(form, "label_source_path").Text);
            AddJson(form, Samples.Gstr2BJson(folder));
            DataTable grid = (DataTable)Get<DataGridView>(form, "dataGridView1").DataSource;
            // In database mode the grid has these seven upper-case columns, in this order, with
            // the match type first.
            Assert.Equal(new[] { "MATCH_TYPE", "SUPPLIER_NAME", "SUPPLIER_GSTIN", "INVOICE_NO", "INVOICE_DATE", "INVOICE_VALUE", "MATCH_ERROR" }, grid.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            var results = grid.Rows.Cast<DataRow>().ToLookup(r => (string)r["INVOICE_NO"], r => r["MATCH_TYPE"] + "|" + r["MATCH_ERROR"]);
            Assert.Equal("MATCH|", results["S-101"].Single());
            Assert.Equal("PARTIAL MATCH|INVOICE VALUE DIFF:      -5.00", results["S-104"].Single());
            // The date in the error, 20-04-24, is S-300's received date in Tree, not its 1 May
            // invoice date, and S-300 is included because it was received in April.
            Assert.Equal("PARTIAL MATCH|INVOICE DATE MISMATCH: 20-04-24", results["S-300"].Single());
            Assert.Empty(Messages);
        }
    }
}
