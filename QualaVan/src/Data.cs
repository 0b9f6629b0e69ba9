using System.Collections.Generic;
using System.Data;

namespace QualaVan
{
    /// <summary>
    /// The state the forms and dialogs share: the user's GSTIN, the loaded purchase (Excel or
    /// firm data) and GSTR JSON tables, and the months loaded so far.
    /// </summary>
    public static class Data
    {
        public static string UserGSTIN = "";
        public static string UserStateCode = "";
        public static string ExcelFilePath = "";
        public static string JSONFilePath = "";
        public static string ExcelSheetName = "";
        public static int ExcelHeaderRowNo = 1;
        public static DataTable ExcelDataTable = null;
        public static DataTable JSONDataTable = null;
        public static string Month = "";
        public static string Year = "";
        public static string SetYear = "";
        public static List<string> SelectedMonths = new List<string>();
        // 0: supplier-wise comparison, 1: the whole match table, -1: nothing chosen.
        public static int ExportReportType = -1;
        // "RECEIVEDATE" reads the firm's purchases by receive date, anything else by invoice date.
        public static string GetALTAVEXPurchaseBy = "";
    }

    /// <summary>The firm read from the firms table in DB mode.</summary>
    public static class Firm
    {
        public static string FirmName = "";
        public static string FirmGSTIN = "";
        public static string FirmStateCode = "";
        public static string FirmYear = "";
        public static string SaleSeries = "";
        public static string PurchaseSeries = "";
        public static string FirmCode = "";
    }

    public static class ConnectionInfo
    {
        public static string MainFolderPath = "";
        public static string FirmDataFolderPath = "";
    }
}
