/*
 * Writes reconciliation results to Excel in two ways. ExportToExcel asks for a file and builds a
 * sheet through ExcelExport.ExcelDocument, with the table's column names in row 0 and each data
 * row below. It then saves the file and opens it. ExportGSTR2BRecon fills the GSTR_2B_Recon.xlsx
 * template, putting the given table into one sheet and the form's _matchDataTable into another. It
 * saves the result as the chosen file and opens it. Both build the default file name from
 * Data.Month, Data.Year and Data.UserGSTIN, and show any failure in a message box.
 */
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
                // Data.Month must be a month number. For example, "3" gives GetMonthName(3),
                // "March" in an English culture, so the name becomes GSTR2_Match_Errors_March_
                // followed by the year and GSTIN. An empty or non-numeric Month throws here, and
                // the catch below shows it.
                dlg.FileName = "GSTR2_Match_Errors_" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(Data.Month)) + "_" + Data.Year + "_" + Data.UserGSTIN;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    newFilePath = Path.GetFullPath(dlg.FileName);
                    
                    // The old file is deleted before writing. If another program holds it open,
                    // Delete throws and the catch shows the error.
                    if (File.Exists(newFilePath))
                        File.Delete(newFilePath);
                    
                    //CREATE EXCEL DOCUMENT
                    ExcelExport.ExcelDocument xls = new ExcelExport.ExcelDocument();
                    xls.UserName = "ALTAVEX";
                    xls.CodePage = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage;

                    //SET COLUMN WIDTH                    
                    xls.ColumnWidth(0, 300);
                    xls.ColumnWidth(1, 280);
                    xls.ColumnWidth(2, 150);
                    xls.ColumnWidth(3, 110);
                    xls.ColumnWidth(4, 110);
                    xls.ColumnWidth(5, 110);
                    xls.ColumnWidth(6, 110);
                    xls.ColumnWidth(7, 100);
                    xls.ColumnWidth(8, 110);
                    xls.ColumnWidth(9, 110);
                    xls.ColumnWidth(10, 110);
                    xls.ColumnWidth(11, 110);
                    xls.ColumnWidth(12, 110);
                    xls.ColumnWidth(13, 110);
                    xls.ColumnWidth(14, 110);
                    xls.ColumnWidth(15, 110);
                    xls.ColumnWidth(16, 110);

                    //SET HEADER FONT AND ALIGNMENT
                    xls[0, 0].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    // Only columns 0 to 16 get a width and a bold, centred header style. Headers
                    // and values are still written for every column the table has.
                    xls[0, 0].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 1].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 1].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 2].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 2].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 3].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 3].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 4].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 4].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 5].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 5].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 6].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 6].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 7].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 7].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 8].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 8].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 9].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 9].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 10].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 10].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 11].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 11].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 12].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 12].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 13].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 13].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 14].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 14].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 15].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 15].Alignment = ExcelExport.Alignment.Centered;
                    xls[0, 16].Font = new Font("Courier New", 10F, FontStyle.Bold);
                    xls[0, 16].Alignment = ExcelExport.Alignment.Centered;

                    //ADD HEADERS
                    int noOfColumns = dataTableToExport.Columns.Count;

                    // Row 0 holds the headers, each at its column's own index.
                    for (int col = 0; col < noOfColumns; col++)
                    {
                        xls.Cell(0, col).Value = dataTableToExport.Columns[col].ColumnName;
                    }

                    //ADD REST ROW DATA
                    int rindex = 1;//BECAUSE HEADERS
                    // cindex always equals col, so each value lands under its header; data starts
                    // at row 1, after the headers.
                    int cindex = 0; //START VALUES FROM 0

                    foreach (DataRow dr in dataTableToExport.Rows)
                    {
                        cindex = 0;
                        for (int col = 0; col < noOfColumns; col++)
                        {
                            // Each value is passed as it is in the row, including DBNull for empty
                            // fields.
                            xls.Cell(rindex, cindex).Value = dr[col];
                            cindex++;
                        }
                        rindex++;
                    }

                    //SAVE EXCEL
                    FileStream stream = new FileStream(newFilePath, FileMode.Create);
                    xls.Save(stream);
                    stream.Close();

                    // Process.Start on a file path opens it with the program registered for its
                    // extension.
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
                // Only .xlsx files are offered, matching the template's format that SaveAs writes.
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
                    // On Cancel the method returns before the template check, so no message
                    // appears.
                    return;
                }

                // The relative name is resolved against the current working directory, which need
                // not be the program's folder.
                if (!File.Exists("GSTR_2B_Recon.xlsx"))
                {
                    MessageBox.Show("FILE NOT FOUND!\n\n[GSTR_2B_Recon.xlsx]", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                FileInfo reconTemplateFile = new FileInfo("GSTR_2B_Recon.xlsx");
                // The template is only read. SaveAs writes the filled workbook to newFilePath, so
                // the template stays unfilled for the next export.
                using (ExcelPackage xlPackage = new ExcelPackage(reconTemplateFile))
                {
                    // Worksheets are found by name. A template without these sheet names fails at
                    // the Cells access, and the catch reports it.
                    var summarySheet = xlPackage.Workbook.Worksheets["Partywise Summary"];
                    // With false, no header row is written, so dt's first row goes to A5. Its
                    // column order must fit the sheet's layout.
                    summarySheet.Cells["A5"].LoadFromDataTable(dt, false);

                    var reportSheet = xlPackage.Workbook.Worksheets["All Invoice Reco Status"];
                    // The match table's rows start at A4, also without a header row.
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
                // The error is recognised by its text. Upper-casing makes the "used by another
                // process" test independent of case, and it covers the chosen file still being
                // open.
                if (err.ToString().ToUpper().Contains("USED BY ANOTHER PROCESS"))
                    MessageBox.Show("File Open! \nClose the file and try again.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                else if (Convert.ToString(err).Contains("0x80040154") && Convert.ToString(err).Contains(".COMException"))
                    MessageBox.Show("Microsoft Excel not installed on this computer.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                else
                    MessageBox.Show(err.ToString());
            }
        }
    }
}
