/*
 * Runs QualaVan in database mode on a folder tree built by Tree. Tree creates a firms table in the
 * main folder and writes the same seven purchase rows both to the retail firm folder R1 and to
 * DATA2024/ABC2024X, then moves the working directory into main/work. Tests either open QualaVanUI
 * with a mode letter and a firm code, or call SetDBPath through reflection and then query the
 * retail and stockist table adapters for April 2024. Invoices turns the rows they return into
 * sorted "invoice@rate=taxable" strings, so row order never matters.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QualaVan;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    /// <summary>DB mode: a main folder with the firms, a firm folder for R and DATA2024/ABC2024X for S.</summary>
    public class QualaVanDbTests
    {
        /// <summary>
        /// Every folder's tables are created from this one schema file, so the firm and purchase
        /// tables have the same layout in every folder.
        /// </summary>
        const string Schema = "QualaVan/schema.sql";

        static string Purchase(string series, string invoice, string date, string received, decimal value, decimal rate, decimal taxable, string gstin = Samples.Sharma)
        {
            // Half the tax on the taxable amount goes into each of two columns; for example, 600
            // at 18 gives 600 × 18 / 200 = 54.
            decimal half = taxable * rate / 200;
            // The placeholder order differs from the parameter order: gstin is {7} but is written
            // as the third column, and half ({8}) fills two columns.
            return string.Format("INSERT INTO purchase VALUES ('{0}','Sharma Traders','{7}','{1}','{2}','{3}',{4},'27',{5},{6},0,{8},{8},0)", series, invoice, date, received, value, rate, taxable, gstin, half);
        }

        /// <summary>The folder tree; the working directory is a folder inside the main folder.</summary>
        internal static string Tree()
        {
            string main = TempFolder();
            Tables(main, Schema,
                "INSERT INTO firms VALUES ('R1','Retail Firm','" + Samples.UserGSTIN + "','27','2024','ABCDE','A')",
                "INSERT INTO firms VALUES ('ABC2024X','Stockist Firm','" + Samples.UserGSTIN + "','27','2024','','')");
            // S-300 is dated 1 May but received 20 April, B-1 is dated 30 April but received 1
            // May, B-1 has a blank series and Z-1 has series Z; these rows separate filtering by
            // invoice date from filtering by received date, and by series.
            string[] purchases =
            {
                // S-101 has two lines at one rate; the range edges are 1 and 30 April.
                Purchase("A", "S-101", "2024-04-05", "2024-04-06", 1180, 18, 600),
                Purchase("A", "S-101", "2024-04-05", "2024-04-06", 1180, 18, 400),
                Purchase("A", "S-104", "2024-04-01", "2024-04-02", 1180, 12, 500),
                Purchase("A", "S-104", "2024-04-01", "2024-04-02", 1180, 18, 500),
                Purchase(" ", "B-1", "2024-04-30", "2024-05-01", 5900, 18, 5000, Samples.Bharat),
                Purchase("A", "S-300", "2024-05-01", "2024-04-20", 118, 18, 100),
                Purchase("Z", "Z-1", "2024-04-10", "2024-04-10", 118, 18, 100),
            };
            Tables(Path.Combine(main, "R1"), Schema, purchases);
            // Both firm folders hold identical rows, so the retail tests and the stockist tests
            // run against the same purchases.
            Tables(Path.Combine(main, "DATA2024", "ABC2024X"), Schema, purchases);
            Directory.CreateDirectory(Path.Combine(main, "work"));
            Directory.SetCurrentDirectory(Path.Combine(main, "work"));
            return main;
        }

        static string[] Invoices(DataTable table)
        {
            // If the table has no gst_rate column, the rate is shown as 0, which is how the
            // GSTR-2B results below appear; sorting makes the comparison independent of row order.
            return table.Rows.Cast<DataRow>().Select(r => r["invoice_no"] + "@" + Convert.ToDecimal(table.Columns.Contains("gst_rate") ? r["gst_rate"] : 0m).ToString("0") + "=" + Convert.ToDecimal(r["taxable_amt"]).ToString("0")).OrderBy(i => i).ToArray();
        }

        [Fact]
        public void DbModeLoadsTheFirmAndMatchesTheMonthsPurchases()
        {
            string folder = Tree();
            QualaVanUI form = Open(new QualaVanUI("R", "R1"), show: true);
            Assert.Equal("Retail Firm", Get<Label>(form, "label_source_path").Text);
            Assert.Equal(Samples.UserGSTIN, Get<Label>(form, "label_gstin").Text);
            // In database mode, the label that otherwise counts Excel rows is expected to show
            // "ALTAVEX".
            Assert.Equal("ALTAVEX", Get<Label>(form, "label_count_excel").Text);

            AddJson(form, Samples.Gstr2Json(folder));
            DataTable grid = (DataTable)Get<DataGridView>(form, "dataGridView1").DataSource;
            Assert.Equal("MATCH_ERROR", grid.Columns[0].ColumnName);
            // A lookup is used rather than a dictionary because S-104 has one grid line per rate
            // and so two error texts.
            var errors = grid.Rows.Cast<DataRow>().ToLookup(r => (string)r["INVOICE_NO"], r => (string)r["MATCH_ERROR"]);
            Assert.Equal(new[] { "" }, errors["S-101"]);
            Assert.Equal(new[] { "TAXABLE AMT DIFF:    -500.00", "GST RATE MISSING" }, errors["S-104"]);
            // Three invoices fall in April by invoice date in series A or blank: S-101, S-104 and
            // B-1.
            Assert.Equal("3", Get<Label>(form, "label_no_of_inv_excel").Text);
            // SGST is the sum of the halves: S-101 gives 54 + 36 = 90, S-104 gives 30 + 45 = 75,
            // and B-1 gives 450, for a total of 615.
            Assert.Equal("615.00", Get<Label>(form, "label_sgst_excel").Text);
            Assert.Empty(Messages);
        }

        [Fact]
        public void AFirmCodeWithNoFirmClosesTheForm()
        {
            Tree();
            QualaVanUI form = Open(new QualaVanUI("R", "R9"), show: true);
            // R9 has no row in firms, so the form must end up disposed or hidden.
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Fact]
        public void RetailPurchasesKeepTheFirmsSeriesAndBothEndsOfTheRange()
        {
            Tree();
            QualaVanUI form = Open(new QualaVanUI("R", "R1"));
            // SetDBPath is private and is reached through Call; it returns true once the firm's
            // folder and data have been found.
            Assert.True((bool)Call(form, "SetDBPath"));
            DateTime from = new DateTime(2024, 4, 1), to = new DateTime(2024, 4, 30);
            var retail = new QualaVan.ALTAVEXDataSetRetailTableAdapters.PurchaseTableAdapter();
            // By invoice date with series A and blank, B-1 (30 April) is kept while S-300 (1 May)
            // and Z-1 (series Z) are dropped, and S-101's two lines at 18 are merged into 1000.
            Assert.Equal(new[] { "B-1@18=5000", "S-101@18=1000", "S-104@12=500", "S-104@18=500" }, Invoices(retail.GetData(from, to, "A", " ")));
            // By received date, S-300 (received 20 April) comes in and B-1 (received 1 May) drops
            // out.
            Assert.Equal(new[] { "S-101@18=1000", "S-104@12=500", "S-104@18=500", "S-300@18=100" }, Invoices(retail.GetDataByReceiveDate(from, to, "A", "B")));
            var gstr2B = new QualaVan.ALTAVEXDataSetRetailTableAdapters.Purchase_GSTR_2BTableAdapter();
            // The GSTR-2B adapter returns one row per invoice, so S-104's two rate lines add up to
            // 1000.
            Assert.Equal(new[] { "S-101@0=1000", "S-104@0=1000", "S-300@0=100" }, Invoices(gstr2B.GetDataByReceiveDate(from, to, "A", "B")));
        }

        [Fact]
        public void StockistFolderIsNamedFromTheCodesFirstDigitAndKeepsEverySeries()
        {
            Tree();
            QualaVanUI form = Open(new QualaVanUI("S", "ABC2024X"));
            Assert.True((bool)Call(form, "SetDBPath"));
            // The stockist firm's data folder lies under DATA2024 in the main folder.
            Assert.EndsWith(@"\DATA2024\ABC2024X", ConnectionInfo.FirmDataFolderPath);
            Assert.Equal("Stockist Firm", Firm.FirmName);
            DateTime from = new DateTime(2024, 4, 1), to = new DateTime(2024, 4, 30);
            // One row per invoice and rate across every series gives 5: S-101, S-104 at 12 and at
            // 18, B-1 and Z-1.
            Assert.Equal(5, new QualaVan.ALTAVEXDataSetStockistTableAdapters.PurchaseTableAdapter().GetData(from, to).Rows.Count);
            // One row per invoice by received date gives 4: S-101, S-104, S-300 and Z-1; Z-1 shows
            // that no series filter applies here.
            Assert.Equal(4, new QualaVan.ALTAVEXDataSetStockistTableAdapters.Purchase_GSTR_2BTableAdapter().GetDataByReceiveDate(from, to).Rows.Count);
        }
    }
}
