// Stand-in for ExcelExport, the small outside library whose ExcelDocument both QualaVan forms'
// ExportToExcel fill and save; no registry serves it. It has only the members they call. Save
// writes a BIFF2 worksheet stream, which Excel 97-2003 and LibreOffice open as an .xls file:
// every cell that was set, text as text and numbers as numbers (a date as its dd-MM-yyyy text,
// DBNull as an empty cell), with the column widths, fonts and alignment that were set.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace ExcelExport
{
    // The values are the BIFF horizontal alignment codes.
    public enum Alignment
    {
        General = 0,
        Centered = 2
    }

    public sealed class ExcelCell
    {
        public object Value { get; set; }
        public Font Font { get; set; }
        public Alignment Alignment { get; set; }
    }

    public sealed class ExcelDocument
    {
        readonly SortedDictionary<long, ExcelCell> _cells = new SortedDictionary<long, ExcelCell>();
        readonly Dictionary<int, int> _columnWidths = new Dictionary<int, int>();

        public string UserName { get; set; }
        public int CodePage { get; set; } = 1252;

        public ExcelCell this[int row, int column]
        {
            get { return Cell(row, column); }
        }

        public ExcelCell Cell(int row, int column)
        {
            long key = ((long)row << 16) | (uint)column;
            ExcelCell cell;
            if (!_cells.TryGetValue(key, out cell))
                _cells[key] = cell = new ExcelCell();
            return cell;
        }

        // The width is in pixels, about seven to a character of the default font.
        public void ColumnWidth(int column, int width)
        {
            _columnWidths[column] = width;
        }

        public void Save(Stream stream)
        {
            Encoding encoding = Encoding.GetEncoding(CodePage);
            BinaryWriter writer = new BinaryWriter(stream);
            Record(writer, 0x0009, w => { w.Write((ushort)0x0002); w.Write((ushort)0x0010); });
            Record(writer, 0x0042, w => w.Write((ushort)CodePage));
            // Font 0 is the default; a cell can name up to three more.
            List<Font> fonts = new List<Font> { new Font("Arial", 10) };
            foreach (ExcelCell cell in _cells.Values.Where(c => c.Font != null))
                if (fonts.Count < 4 && !fonts.Any(f => f.Name == cell.Font.Name && f.Size == cell.Font.Size && f.Bold == cell.Font.Bold))
                    fonts.Add(cell.Font);
            foreach (Font font in fonts)
            {
                byte[] name = encoding.GetBytes(font.Name);
                Record(writer, 0x0031, w => { w.Write((ushort)(font.SizeInPoints * 20)); w.Write((ushort)(font.Bold ? 1 : 0)); w.Write((byte)name.Length); w.Write(name); });
            }
            foreach (KeyValuePair<int, int> width in _columnWidths)
                Record(writer, 0x0024, w => { w.Write((byte)width.Key); w.Write((byte)width.Key); w.Write((ushort)Math.Min(width.Value * 256 / 7, 65535)); });
            int lastRow = _cells.Count == 0 ? 0 : (int)(_cells.Keys.Max() >> 16) + 1;
            int lastColumn = _cells.Count == 0 ? 0 : _cells.Keys.Max(k => (int)(k & 0xFFFF)) + 1;
            Record(writer, 0x0000, w => { w.Write((ushort)0); w.Write((ushort)lastRow); w.Write((ushort)0); w.Write((ushort)lastColumn); });
            foreach (KeyValuePair<long, ExcelCell> pair in _cells)
            {
                ExcelCell cell = pair.Value;
                object value = cell.Value;
                if (value == null || value is DBNull) continue;
                int fontIndex = cell.Font == null ? 0 : Math.Max(0, fonts.FindIndex(f => f.Name == cell.Font.Name && f.Size == cell.Font.Size && f.Bold == cell.Font.Bold));
                Action<BinaryWriter> head = w =>
                {
                    w.Write((ushort)(pair.Key >> 16));
                    w.Write((ushort)(pair.Key & 0xFFFF));
                    w.Write((byte)0);
                    w.Write((byte)(fontIndex << 6));
                    w.Write((byte)cell.Alignment);
                };
                if (value is DateTime) value = ((DateTime)value).ToString("dd-MM-yyyy");
                if (value is string || value is char || value is bool)
                {
                    byte[] text = encoding.GetBytes(Convert.ToString(value));
                    if (text.Length > 255) Array.Resize(ref text, 255);
                    Record(writer, 0x0004, w => { head(w); w.Write((byte)text.Length); w.Write(text); });
                }
                else
                {
                    double number = Convert.ToDouble(value);
                    Record(writer, 0x0003, w => { head(w); w.Write(number); });
                }
            }
            Record(writer, 0x000A, w => { });
            writer.Flush();
        }

        static void Record(BinaryWriter writer, ushort id, Action<BinaryWriter> body)
        {
            MemoryStream data = new MemoryStream();
            BinaryWriter dataWriter = new BinaryWriter(data);
            body(dataWriter);
            dataWriter.Flush();
            writer.Write(id);
            writer.Write((ushort)data.Length);
            writer.Write(data.ToArray());
        }
    }
}
