/*
 * Builds the SQL text and typed tables for reading firms and purchases through OleDb, and runs
 * every query through one Fill helper shared by both adapter namespaces. The firm lookup goes to
 * the main folder's connection string and each purchase query to the firm folder's. The stockist
 * adapters read all series, while the retail adapters add two series values as extra placeholders.
 * Purchase queries group per invoice, and per GST rate except for GSTR-2B. They sum the five tax
 * amounts into the decimal columns of a table built beforehand.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QualaVan.Properties;

namespace QualaVan
{
    /// <summary>
    /// The queries of the table adapters over the firm's data folders (schema.sql). Firms come
    /// from the main folder (ConnectionStringPharma5), purchases from the firm's folder
    /// (ConnectionStringData); both dates of a range are inclusive.
    /// </summary>
    internal static class ALTAVEXDataSet
    {
        public const string FirmsByFirmCode = "SELECT firm_name, firm_gstin, firm_state_code, firm_year, sale_series, purchase_series FROM firms WHERE firm_code = ?";

        /// <summary>
        /// Both purchase queries share this text, so their summed columns keep the same names as
        /// PurchaseTable's last five columns.
        /// </summary>
        const string Amounts = "SUM(taxable_amt) AS taxable_amt, SUM(igst_amt) AS igst_amt, SUM(cgst_amt) AS cgst_amt, SUM(sgst_amt) AS sgst_amt, SUM(cess_amt) AS cess_amt";

        /// <summary>One row per purchase invoice and GST rate, from..to on the given date column.</summary>
        public static string Purchase(string dateColumn, bool bySeries)
        {
            // dateColumn is pasted into the SQL text, not bound, so it must be a column name; the
            // adapters pass only invoice_date or receive_date. The two range placeholders come
            // before the two series ones, and Fill's values must follow that order. With bySeries
            // true the WHERE reads "receive_date BETWEEN ? AND ? AND (series = ? OR series = ?)".
            return "SELECT supplier_name, supplier_gstin, invoice_no, invoice_date, invoice_value, pos, gst_rate, " + Amounts
                + " FROM purchase WHERE " + dateColumn + " BETWEEN ? AND ?" + (bySeries ? " AND (series = ? OR series = ?)" : "")
                + " GROUP BY supplier_name, supplier_gstin, invoice_no, invoice_date, invoice_value, pos, gst_rate";
        }

        /// <summary>One row per purchase invoice, received from..to.</summary>
        public static string PurchaseGSTR2B(bool bySeries)
        {
            // Leaving pos and gst_rate out of both SELECT and GROUP BY gives one summed row per
            // invoice across all its rates.
            return "SELECT supplier_name, supplier_gstin, invoice_no, invoice_date, invoice_value, " + Amounts
                + " FROM purchase WHERE receive_date BETWEEN ? AND ?" + (bySeries ? " AND (series = ? OR series = ?)" : "")
                + " GROUP BY supplier_name, supplier_gstin, invoice_no, invoice_date, invoice_value";
        }

        /// <summary>The purchase table's typed columns; GSTR-2B rows have no pos and gst_rate.</summary>
        public static DataTable PurchaseTable(bool withRate)
        {
            // Fill puts values into existing columns of the same name, so dates and amounts come
            // out as DateTime and decimal, as set here.
            DataTable table = new DataTable("purchase");
            foreach (string name in new[] { "supplier_name", "supplier_gstin", "invoice_no" })
                table.Columns.Add(name, typeof(string));
            table.Columns.Add("invoice_date", typeof(DateTime));
            table.Columns.Add("invoice_value", typeof(decimal));
            // withRate must be false for PurchaseGSTR2B's query, which selects no pos or gst_rate.
            if (withRate)
            {
                table.Columns.Add("pos", typeof(string));
                table.Columns.Add("gst_rate", typeof(decimal));
            }
            foreach (string name in new[] { "taxable_amt", "igst_amt", "cgst_amt", "sgst_amt", "cess_amt" })
                table.Columns.Add(name, typeof(decimal));
            return table;
        }

        /// <summary>
        /// Values are bound in the order given. For example, retail GetData passes fromDate,
        /// toDate, series1 and series2 to the query's four placeholders in that order. The "?" name
        /// plays no part in matching.
        /// </summary>
        public static DataTable Fill(string connectionString, string query, DataTable table, params object[] values)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            using (OleDbCommand command = new OleDbCommand(query, connection))
            {
                foreach (object value in values)
                    command.Parameters.AddWithValue("?", value);
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(command))
                    adapter.Fill(table);
            }
            // This leaves every filled row Unchanged, so the returned table reports no pending
            // edits.
            table.AcceptChanges();
            return table;
        }
    }
}

namespace QualaVan.ALTAVEXDataSetStockistTableAdapters
{
    public class FirmsTableAdapter
    {
        public DataTable GetDataByFirmCode(string firmCode)
        {
            // The table starts with no columns, so the columns and their types come from the
            // query's result.
            return ALTAVEXDataSet.Fill(Settings.Default.ConnectionStringPharma5, ALTAVEXDataSet.FirmsByFirmCode, new DataTable("firms"), firmCode);
        }
    }

    public class PurchaseTableAdapter
    {
        public DataTable GetData(DateTime fromDate, DateTime toDate)
        {
            return ALTAVEXDataSet.Fill(Settings.Default.ConnectionStringData, ALTAVEXDataSet.Purchase("invoice_date", false), ALTAVEXDataSet.PurchaseTable(true), fromDate, toDate);
        }

        public DataTable GetDataByReceiveDate(DateTime fromDate, DateTime toDate)
        {
            // This is the same query as GetData, but the range is applied to receive_date instead
            // of invoice_date.
            return ALTAVEXDataSet.Fill(Settings.Default.ConnectionStringData, ALTAVEXDataSet.Purchase("receive_date", false), ALTAVEXDataSet.PurchaseTable(true), fromDate, toDate);
        }
    }

    public class Purchase_GSTR_2BTableAdapter
    {
        public DataTable GetDataByReceiveDate(DateTime fromDate, DateTime toDate)
        {
            // The range is applied to receive_date, and the table has no rate columns, to match
            // the GSTR-2B query.
            return ALTAVEXDataSet.Fill(Settings.Default.ConnectionStringData, ALTAVEXDataSet.PurchaseGSTR2B(false), ALTAVEXDataSet.PurchaseTable(false), fromDate, toDate);
        }
    }
}

namespace QualaVan.ALTAVEXDataSetRetailTableAdapters
{
    public class FirmsTableAdapter
    {
        public DataTable GetDataByFirmCode(string firmCode)
        {
            return ALTAVEXDataSet.Fill(Settings.Default.ConnectionStringPharma5, ALTAVEXDataSet.FirmsByFirmCode, new DataTable("firms"), firmCode);
        }
    }

    /// <summary>Retail purchases are kept only for the firm's two purchase-series characters.</summary>
    public class PurchaseTableAdapter
    {
        public DataTable GetData(DateTime fromDate, DateTime toDate, string series1, string series2)
        {
            // A purchase is kept when its series equals either value, so passing the same value
            // twice reads a single series.
            return ALTAVEXDataSet.Fill(Settings.Default.ConnectionStringData, ALTAVEXDataSet.Purchase("invoice_date", true), ALTAVEXDataSet.PurchaseTable(true), fromDate, toDate, series1, series2);
        }

        public DataTable GetDataByReceiveDate(DateTime fromDate, DateTime toDate, string series1, string series2)
        {
            return ALTAVEXDataSet.Fill(Settings.Default.ConnectionStringData, ALTAVEXDataSet.Purchase("receive_date", true), ALTAVEXDataSet.PurchaseTable(true), fromDate, toDate, series1, series2);
        }
    }

    public class Purchase_GSTR_2BTableAdapter
    {
        public DataTable GetDataByReceiveDate(DateTime fromDate, DateTime toDate, string series1, string series2)
        {
            return ALTAVEXDataSet.Fill(Settings.Default.ConnectionStringData, ALTAVEXDataSet.PurchaseGSTR2B(true), ALTAVEXDataSet.PurchaseTable(false), fromDate, toDate, series1, series2);
        }
    }
}
