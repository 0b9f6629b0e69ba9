/*
 * Drives QualaVanUI in GST mode the way a user would. Matched opens the form, sets the file the
 * file dialog will return, clicks Add Excel and then adds the GSTR-2 JSON, which leaves a grid of
 * match errors for each invoice and a set of summary labels. Other tests check the grid filters,
 * GSTIN validation, the refusal of unsuitable JSON files, an unreadable workbook, the help window
 * and export to .xls. Private handlers are reached through Call, and the assertions read the
 * windows and message texts recorded in Helpers' Dialogs and Messages.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QualaVan;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    public class QualaVanTests
    {
        /// <summary>GST mode as the user runs it: the register through Add Excel, then the month's GSTR-2 through Add JSON.</summary>
        internal static QualaVanUI Matched(string folder)
        {
            QualaVanUI form = Open(new QualaVanUI(), show: true);
            // FileToPick is set before the click so that the file dialog opened by the Excel link
            // returns the sample purchase register.
            FileToPick = Samples.PurchaseRegister(folder);
            Call(form, "linkLabel_Excel_LinkClicked", null, null);
            AddJson(form, Samples.Gstr2Json(folder));
            return form;
        }

        internal static string Label(Form form, string name)
        {
            return Get<Label>(form, name).Text;
        }

        [Fact]
        public void Gstr2MatchInGstModeShowsEachLinesMatchErrorCountsAndDifferences()
        {
            QualaVanUI form = Matched(TempFolder());

            // Only names ending in UI are compared: the GSTIN prompt, then the sheet choice, then
            // the column mapping, in that order.
            Assert.Equal(new[] { "GetGSTINUI", "SelectExcelSheetUI", "MatchColumnsUI" }, Dialogs.Where(d => d.EndsWith("UI")));
            Assert.Equal("27", Data.UserStateCode);
            Assert.Empty(Messages);
            DataTable grid = (DataTable)Get<DataGridView>(form, "dataGridView1").DataSource;
            // A dictionary fits here because each invoice number occurs on exactly one grid line
            // in GST mode.
            var errors = grid.Rows.Cast<DataRow>().ToDictionary(r => (string)r["invoice_no"], r => (string)r["match_error"]);
            Assert.Equal("", errors["S-101"]);
            Assert.Equal("", errors["B-1"]);
            Assert.Equal("TAXABLE AMT DIFF:      10.00", errors["S-102"]);
            Assert.Equal("INVOICE NO. MISMATCH: S-999", errors["S-103"]);
            Assert.Equal("GST RATE MISMATCH:  12.00", errors["S-104"]);
            Assert.Equal("INVOICE MISSING IN RETURN", errors["S-105"]);
            Assert.Equal("SUPPLIER RETURN MISSING", errors["R-7"]);
            Assert.Equal("INVALID SUPPLIER GSTIN", errors["X-1"]);
            Assert.Equal("INVOICE MISSING IN PURCHASE", errors["S-200"]);
            // S-101's GSTIN cell starts with a space; its supplier is still in the user's state.
            Assert.Equal(new object[] { 0m, 90m, 90m }, new[] { "igst_amt", "cgst_amt", "sgst_amt" }.Select(c => Data.ExcelDataTable.Select("invoice_no='S-101'").Single()[c]));

            // These counts follow from the errors above: S-101 and B-1 are full matches (2), S-102
            // to S-104 are partial (3), and S-105, R-7, X-1 and S-200 are no match (4).
            Assert.Equal(new[] { "2", "3", "4" }, new[] { "label_full_match_inv", "label_partial_match_inv", "label_no_match_inv" }.Select(l => Label(form, l)));
            Assert.Equal(new[] { "8", "4", "6", "2" }, new[] { "label_no_of_inv_excel", "label_no_of_suppliers_excel", "label_no_of_inv_json", "label_no_of_suppliers_json" }.Select(l => Label(form, l)));
            // Each difference is register minus return: 432.90 − 384.00 = 48.90.
            Assert.Equal(new[] { "432.90", "384.00", "48.90" }, new[] { "label_sgst_excel", "label_sgst_json", "label_sgst_diff" }.Select(l => Label(form, l)));
            // 1080.00 − 900.00 = 180.00.
            Assert.Equal(new[] { "1080.00", "900.00", "180.00" }, new[] { "label_igst_excel", "label_igst_json", "label_igst_diff" }.Select(l => Label(form, l)));
            Assert.Equal(" | APR", Label(form, "label_json_path"));
            // After matching, the source link is disabled.
            Assert.False(Get<LinkLabel>(form, "linkLabel_source").Enabled);
        }

        [Fact]
        public void FilterComboAndBoxesNarrowTheGridAndEscapeAsksBeforeExiting()
        {
            QualaVanUI form = Matched(TempFolder());
            ComboBox filter = Get<ComboBox>(form, "altavexComboBox_filter");
            DataView view = ((DataTable)Get<DataGridView>(form, "dataGridView1").DataSource).DefaultView;

            // Only S-103 carries an invoice number mismatch.
            filter.SelectedItem = "INVOICE NO. MISMATCHES";
            Assert.Equal(1, view.Count);
            filter.SelectedItem = "PARTIAL MATCHES";
            Assert.Equal(3, view.Count);
            // The three partial rows contain none whose error begins with INVOICE MISSING; those
            // rows belong to NO MATCH.
            Assert.DoesNotContain(view.Cast<DataRowView>(), r => ((string)r["match_error"]).StartsWith("INVOICE MISSING"));
            filter.SelectedItem = "NO MATCH";
            Assert.Equal(4, view.Count);
            // The GSTIN box works on top of the NO MATCH selection, leaving Sharma's two unmatched
            // invoices.
            Get<TextBox>(form, "altavexTextBox_supplierGSTIN").Text = Samples.Sharma;
            Assert.Equal(new[] { "S-105", "S-200" }, view.Cast<DataRowView>().Select(r => (string)r["invoice_no"]).OrderBy(n => n));
            Get<TextBox>(form, "altavexTextBox_supplierGSTIN").Text = "";
            filter.SelectedItem = "ALL";
            Get<TextBox>(form, "altavexTextBox_supplierName").Text = "Sharma";
            Assert.Equal(5, view.Count);
            // The filters combine: invoice "S-10" together with GSTIN "29" leaves no rows.
            Get<TextBox>(form, "altavexTextBox_supplierInvNo").Text = "S-10";
            Get<TextBox>(form, "altavexTextBox_supplierGSTIN").Text = "29";
            Assert.Equal(0, view.Count);
            Get<TextBox>(form, "altavexTextBox_supplierName").Text = "";
            Get<TextBox>(form, "altavexTextBox_supplierInvNo").Text = "";
            // With only GSTIN "29" left, one row remains, and the GSTIN label is drawn OrangeRed
            // while that box holds text.
            Assert.Equal(1, view.Count);
            Assert.Equal(System.Drawing.Color.OrangeRed, Get<Label>(form, "label_supplierGSTIN").ForeColor);

            // Up and Down are left out: Mono's GetFirstColumn finds no visible column (README).
            Message message = new Message();
            // Escape goes to ProcessCmdKey with an empty Message, and the exit prompt must be the
            // only message shown.
            Call(form, "ProcessCmdKey", message, Keys.Escape);
            Assert.Equal("Exit ALTAVEX GSTR-2 Matching Tool?", Messages.Single());
        }

        [Fact]
        public void GstinRuleChecksLengthPatternAndCheckCharacter()
        {
            // The first value passes; changing only its last character fails the check character,
            // dropping that character fails the length test, and X in place of Z fails the
            // pattern; empty and null give false.
            Assert.True(GSTINValidation.IsGSTINValid("27AAPFU0939F1ZV"));
            Assert.False(GSTINValidation.IsGSTINValid("27AAPFU0939F1ZW"));
            Assert.False(GSTINValidation.IsGSTINValid("27AAPFU0939F1Z"));
            Assert.False(GSTINValidation.IsGSTINValid("27AAPFU0939F1XV"));
            Assert.False(GSTINValidation.IsGSTINValid(""));
            Assert.False(GSTINValidation.IsGSTINValid(null));
        }

        [Fact]
        public void Gstr2JsonOfAnotherGstinAMonthAlreadyLoadedOrAnotherShapeIsRefusedAndAFailedReadCanBeRetried()
        {
            string folder = TempFolder();
            QualaVanUI form = Open(new QualaVanUI());
            // GetJSONPurchase is called directly here, so the user's GSTIN is set on Data by hand
            // instead of through GetGSTINUI.
            Data.UserGSTIN = Samples.UserGSTIN;
            // A return built for Sharma's GSTIN does not match the user's GSTIN and yields null.
            Assert.Null(Call(form, "GetJSONPurchase", Samples.Gstr2Json(folder, Samples.Sharma)));
            Assert.StartsWith("GSTIN DO NOT MATCH.", Messages.Last());
            string badDate = System.IO.Path.Combine(folder, "bad_date.json");
            // Rewriting the date as yyyy-MM-dd makes reading fail; the exception type ends up in
            // the message and null is returned.
            System.IO.File.WriteAllText(badDate, System.IO.File.ReadAllText(Samples.Gstr2Json(folder)).Replace("05-04-2024", "2024-04-05"));
            Assert.Null(Call(form, "GetJSONPurchase", badDate));
            Assert.Contains("FormatException", Messages.Last());
            // The good file still loads after that failure, with 6 rows, so a failed read does not
            // mark April as taken.
            Assert.Equal(6, ((DataTable)Call(form, "GetJSONPurchase", Samples.Gstr2Json(folder))).Rows.Count);
            // A file whose period is again April, with a different year part, is refused once
            // April is loaded.
            Assert.Null(Call(form, "GetJSONPurchase", Samples.Gstr2Json(folder, period: "042025")));
            Assert.Equal("JSON file for month of April already selected!", Messages.Last());
            // A GSTR-2B file has a different shape and is refused as invalid.
            Assert.Null(Call(form, "GetJSONPurchase", Samples.Gstr2BJson(folder)));
            Assert.StartsWith("Invalid file.", Messages.Last());
        }

        [Fact]
        public void AFileThatIsNoWorkbookAsksToSaveItAgain()
        {
            string file = System.IO.Path.Combine(TempFolder(), "register.xlsx");
            System.IO.File.WriteAllText(file, "not a workbook");
            QualaVanUI form = Open(new QualaVanUI());
            // A text file named .xlsx cannot be opened as a workbook; the result is null and a
            // single request to save the file again.
            Assert.Null(Call(form, "GetSheetsInExcel", file));
            Assert.Equal("Please open and SAVE the excel file once and then try again.", Messages.Single());
        }

        [Fact]
        public void HelpOpensTheHelpWindow()
        {
            QualaVanUI form = Open(new QualaVanUI());
            Call(form, "linkLabel_help_LinkClicked", null, null);
            Assert.Equal("HelpUI", Dialogs.Single());
        }

        [Fact]
        public void SaveToExcelWritesTheSupplierWiseComparisonOrTheMatchTableToAnXlsFile()
        {
            string folder = TempFolder();
            QualaVanUI form = Matched(folder);
            // ExportReportType 0 chooses the supplier-wise comparison; 1 chooses the match table.
            ExportReportType = 0;
            FileToPick = System.IO.Path.Combine(folder, "suppliers.xls");
            Call(form, "altavexButton_SaveToExcel_Click", null, EventArgs.Empty);
            var cells = ReadXls(System.IO.Path.Combine(folder, "suppliers.xls"));
            Assert.Equal("diff_taxable", cells[Tuple.Create(0, 12)]);
            // The Sharma row is found among data rows 1 to 4, one row for each of the four
            // suppliers.
            int sharma = Enumerable.Range(1, 4).Single(r => (string)cells[Tuple.Create(r, 0)] == Samples.Sharma);
            Assert.Equal("Sharma Traders", cells[Tuple.Create(sharma, 1)]);
            // Columns 2, 7 and 12 hold the purchase taxable amount, the return taxable amount and
            // their difference: 4710 − 4600 = 110.
            Assert.Equal(new object[] { 4710.0, 4600.0, 110.0 }, new[] { 2, 7, 12 }.Select(c => cells[Tuple.Create(sharma, c)]));

            Open(form);
            ExportReportType = 1;
            FileToPick = System.IO.Path.Combine(folder, "matches.xls");
            Call(form, "altavexButton_SaveToExcel_Click", null, EventArgs.Empty);
            cells = ReadXls(System.IO.Path.Combine(folder, "matches.xls"));
            Assert.Equal(new object[] { "match_error", "supplier_name", "supplier_gstin", "invoice_no" }, Enumerable.Range(0, 4).Select(c => cells[Tuple.Create(0, c)]));
            // Nine rows have an invoice number in column 3, one for each grid line.
            Assert.Equal(9, Enumerable.Range(1, 20).Count(r => cells.ContainsKey(Tuple.Create(r, 3))));
            Assert.Contains("TAXABLE AMT DIFF:      10.00", cells.Values);
            // At this point Dialogs must hold exactly the report-type choice and the save dialog.
            Assert.Equal(new[] { "SelectExportReportTypeUI", "DialogForm" }, Dialogs);
        }
    }
}
