/*
 * Builds sample inputs in a given folder and returns each file's path: an Excel purchase register
 * written with EPPlus, and GSTR-2 and GSTR-2B return files as JSON. No state is shared beyond the
 * constants and the Purchases array, so the three builders can be called in any order. The
 * register and the returns share some invoices and differ on others. For example, S-102 is 2371.8
 * on 2010 in the register but 2360 on 2000 in both returns. S-103 appears only in the register,
 * while S-999 and S-200 appear only in the returns.
 */
using System;
using System.IO;
using OfficeOpenXml;

namespace Tests
{
    /// <summary>The purchase register and return files of one firm for April 2024.</summary>
    internal static class Samples
    {
        public const string UserGSTIN = "27AAPFU0939F1ZV";
        public const string Sharma = "27AABCS1429B1ZU";
        public const string Bharat = "29AAGCB7383J1Z4";
        public const string Ravi = "07AAACR5055K1Z9";

        // Name, GSTIN, invoice no., date, value, rate, taxable; a title row stands above the header
        // row, and a last column "#" numbers the lines.
        static readonly object[][] Purchases =
        {
            new object[] { "Sharma Traders", " " + Sharma, "S-101", new DateTime(2024, 4, 5), 1180, 18, 1000 },
            new object[] { "Sharma Traders", Sharma, "S-102", new DateTime(2024, 4, 10), 2371.8, 18, 2010 },
            new object[] { "Sharma Traders", Sharma, "S-103", new DateTime(2024, 4, 12), 590, 18, 500 },
            new object[] { "Sharma Traders", Sharma, "S-104", new DateTime(2024, 4, 15), 1180, 18, 1000 },
            new object[] { "Sharma Traders", Sharma, "S-105", new DateTime(2024, 4, 18), 236, 18, 200 },
            new object[] { "Bharat Co", Bharat, "B-1", new DateTime(2024, 4, 8), 5900, 18, 5000 },
            new object[] { "Ravi Stores", Ravi, "R-7", new DateTime(2024, 4, 9), 1180, 18, 1000 },
            new object[] { "Bad Supplier", "27ABCDE1234F1Z1", "X-1", new DateTime(2024, 4, 9), 118, 18, 100 },
        };

        /// <summary>
        /// Writes the Purchases rows into the "Purchase" sheet, with row r of the array landing on
        /// sheet row r + 3. A second "Notes" sheet is also added to the workbook.
        /// </summary>
        public static string PurchaseRegister(string folder)
        {
            string path = Path.Combine(folder, "purchase.xlsx");
            using (ExcelPackage package = new ExcelPackage())
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Purchase");
                package.Workbook.Worksheets.Add("Notes").Cells["A1"].Value = "not read";
                // The title takes row 1, which pushes the header row down to row 2 and the data
                // down to row 3.
                sheet.Cells["A1"].Value = "Purchase Register April 2024";
                // There are nine headers, but each Purchases row has only seven values; the POS
                // and "#" columns are filled separately inside the loop.
                string[] headers = { "Supplier Name", "Supplier GSTIN", "Invoice No.", "Invoice Date", "Invoice Value", "GST Rate", "Taxable Amt", "POS", "#" };
                for (int c = 0; c < headers.Length; c++)
                    sheet.Cells[2, c + 1].Value = headers[c];
                for (int r = 0; r < Purchases.Length; r++)
                {
                    for (int c = 0; c < Purchases[r].Length; c++)
                        sheet.Cells[r + 3, c + 1].Value = Purchases[r][c];
                    // Column 4 holds the DateTime values. This display format gives them the same
                    // day-month-year shape as the JSON "idt" and "dt" strings.
                    sheet.Cells[r + 3, 4].Style.Numberformat.Format = "dd-mm-yyyy";
                    // POS is stored as the text "27", the same value that every GSTR-2 invoice
                    // carries in its "pos" field.
                    sheet.Cells[r + 3, 8].Value = "27";
                    // Lines are numbered from 1, so sheet row 3 gets 1 and row 10 gets 8.
                    sheet.Cells[r + 3, 9].Value = r + 1;
                }
                package.SaveAs(new FileInfo(path));
            }
            return path;
        }

        /// <summary>GSTR-2 (fp, b2b[].inv[].itms[].itm_det) of the user for April 2024.</summary>
        public static string Gstr2Json(string folder, string gstin = UserGSTIN, string period = "042024")
        {
            // With the default period, the file is named gstr2_042024.json.
            string path = Path.Combine(folder, "gstr2_" + period + ".json");
            // The JSON is assembled with single quotes for readability, and Replace turns every
            // one of them into a double quote before the file is written.
            File.WriteAllText(path, ("{'gstin':'" + gstin + "','fp':'" + period + "','b2b':["
                + "{'ctin':'" + Sharma + "','cfs':'Y','inv':["
                + Gstr2Invoice("S-101", "05-04-2024", 1180, 18, 1000, 90, 90, 0)
                + "," + Gstr2Invoice("S-102", "10-04-2024", 2360, 18, 2000, 180, 180, 0)
                + "," + Gstr2Invoice("S-999", "12-04-2024", 590, 18, 500, 45, 45, 0)
                + "," + Gstr2Invoice("S-104", "15-04-2024", 1120, 12, 1000, 60, 60, 0)
                + "," + Gstr2Invoice("S-200", "20-04-2024", 118, 18, 100, 9, 9, 0) + "]},"
                + "{'ctin':'" + Bharat + "','cfs':'Y','inv':[" + Gstr2Invoice("B-1", "08-04-2024", 5900, 18, 5000, 0, 0, 900) + "]}]}").Replace('\'', '"'));
            return path;
        }

        /// <summary>
        /// Returns one invoice object holding a single item. For S-101, tax on 1000 at 18% is split
        /// as CGST 90 plus SGST 90, giving the value 1180. B-1 instead puts the whole 900 into
        /// IGST.
        /// </summary>
        static string Gstr2Invoice(string number, string date, decimal value, decimal rate, decimal taxable, decimal cgst, decimal sgst, decimal igst)
        {
            return "{'inum':'" + number + "','idt':'" + date + "','val':" + value + ",'pos':'27','inv_typ':'R','rchrg':'N','itms':[{'num':1,'itm_det':{'rt':" + rate + ",'txval':" + taxable
                + ",'camt':" + cgst + ",'samt':" + sgst + ",'iamt':" + igst + ",'csamt':0}}]}";
        }

        /// <summary>GSTR-2B (data.docdata.b2b[].inv[].items[]) of the user for April 2024.</summary>
        public static string Gstr2BJson(string folder, string gstin = UserGSTIN)
        {
            // The file name and "rtnprd" are fixed at 042024; only the GSTIN can be changed by the
            // caller.
            string path = Path.Combine(folder, "gstr2b_042024.json");
            File.WriteAllText(path, ("{'data':{'gstin':'" + gstin + "','rtnprd':'042024','docdata':{'b2b':["
                + "{'ctin':'" + Sharma + "','trdnm':'SHARMA TRADERS','inv':["
                + Gstr2BInvoice("S-101", "05-04-2024", 1180, 1000, 90, 90, 0)
                + "," + Gstr2BInvoice("S-102", "10-04-2024", 2360, 2000, 180, 180, 0)
                + "," + Gstr2BInvoice("S-999", "12-04-2024", 590, 500, 45, 45, 0)
                + "," + Gstr2BInvoice("S-104", "15-04-2024", 1185, 1000, 90, 90, 0)
                + "," + Gstr2BInvoice("S-105A", "19-04-2024", 236, 200, 18, 18, 0)
                + "," + Gstr2BInvoice("S-200", "20-04-2024", 118, 100, 9, 9, 0) + "]},"
                + "{'ctin':'" + Bharat + "','trdnm':'BHARAT CO','inv':[" + Gstr2BInvoice("B-1", "08-04-2024", 5900, 5000, 0, 0, 900, 10) + "]}]}}}").Replace('\'', '"'));
            return path;
        }

        /// <summary>
        /// The cess defaults to 0. Only B-1 passes a cess (10), while its value of 5900 is still
        /// 5000 plus 900 IGST.
        /// </summary>
        static string Gstr2BInvoice(string number, string date, decimal value, decimal taxable, decimal cgst, decimal sgst, decimal igst, decimal cess = 0)
        {
            // Unlike the GSTR-2 "itm_det", these items carry no rate. S-104 here is 1185 with 90 +
            // 90 tax, whereas GSTR-2 has it at 12% with 60 + 60.
            return "{'inum':'" + number + "','dt':'" + date + "','val':" + value + ",'items':[{'txval':" + taxable + ",'cgst':" + cgst + ",'sgst':" + sgst + ",'igst':" + igst + ",'cess':" + cess + "}]}";
        }
    }
}
