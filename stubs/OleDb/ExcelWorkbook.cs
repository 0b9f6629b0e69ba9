// Stand-in for the Microsoft.ACE.OLEDB.12.0 provider, part of the OLE DB stand-in (OleDb.cs):
// reads the worksheets of an .xlsx workbook through EPPlus, as the forms query them with
// "SELECT * FROM [SHEET$A3:Z]" and HDR=YES.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OfficeOpenXml;

namespace System.Data.OleDb
{
    internal sealed class ExcelWorkbook
    {
        readonly ExcelPackage _package;

        // A file that is no workbook fails as it does with ACE, whose error code is 0x80004005.
        public ExcelWorkbook(string path)
        {
            try
            {
                _package = new ExcelPackage(new FileInfo(path));
                if (_package.Workbook.Worksheets.Count > 0) return;
            }
            catch (Exception ex) when (!(ex is FileNotFoundException))
            {
            }
            throw new OleDbException("External table is not in the expected format. (0x80004005)");
        }

        public IEnumerable<string> SheetNames()
        {
            return _package.Workbook.Worksheets.Select(sheet => sheet.Name);
        }

        // The first row of the range names the columns (a blank header becomes F1, F2, ... by
        // position); the rows below it, down to the sheet's last used row, are the data.
        public void Fill(string query, DataTable table)
        {
            Match match = Regex.Match(query, @"^\s*SELECT\s+\*\s+FROM\s+\[(.+)\$([A-Z]+)(\d+):([A-Z]+)\]\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
                throw new OleDbException("Syntax error in query: " + query);
            ExcelWorksheet sheet = _package.Workbook.Worksheets.FirstOrDefault(s => string.Equals(s.Name, match.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
            if (sheet == null)
                throw new OleDbException("'" + match.Groups[1].Value + "$' is not a valid name.");
            ExcelCellAddress header = new ExcelCellAddress(match.Groups[2].Value.ToUpperInvariant() + match.Groups[3].Value);
            int firstColumn = header.Column;
            int headerRow = header.Row;
            int lastColumn = new ExcelCellAddress(match.Groups[4].Value.ToUpperInvariant() + "1").Column;
            if (sheet.Dimension == null) return;
            lastColumn = Math.Min(lastColumn, sheet.Dimension.End.Column);

            for (int column = firstColumn; column <= lastColumn; column++)
            {
                string name = Convert.ToString(sheet.Cells[headerRow, column].Value).Trim();
                if (name.Length == 0 || table.Columns.Contains(name))
                    name = "F" + (column - firstColumn + 1);
                table.Columns.Add(name, typeof(object));
            }
            for (int row = headerRow + 1; row <= sheet.Dimension.End.Row; row++)
            {
                DataRow dataRow = table.NewRow();
                for (int column = firstColumn; column <= lastColumn; column++)
                    dataRow[column - firstColumn] = CellValue(sheet.Cells[row, column]);
                table.Rows.Add(dataRow);
            }
        }

        static object CellValue(ExcelRange cell)
        {
            object value = cell.Value;
            if (value == null || (value is string && ((string)value).Length == 0))
                return DBNull.Value;
            if (value is DateTime || value is string || value is bool)
                return value;
            double number = Convert.ToDouble(value);
            return IsDateFormat(cell.Style.Numberformat) ? (object)DateTime.FromOADate(number) : number;
        }

        // Built-in date formats 14-22 and 45-47, or a custom format with day, month or year parts
        // outside quotes and brackets.
        static bool IsDateFormat(OfficeOpenXml.Style.ExcelNumberFormat format)
        {
            int id = format.NumFmtID;
            if ((id >= 14 && id <= 22) || (id >= 45 && id <= 47)) return true;
            string text = Regex.Replace(format.Format ?? "", "\"[^\"]*\"|\\[[^\\]]*\\]", "");
            return Regex.IsMatch(text, "[dDyY]|[mM].*[dDyY]|[dDyY].*[mM]");
        }
    }

    internal sealed class OleDbException : Exception
    {
        public OleDbException(string message) : base(message)
        {
        }
    }
}
