/*
 * Each button writes its code into the static Data.ExportReportType and closes the dialog. Closing
 * it any other way leaves whatever value Data.ExportReportType already held.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QualaVan
{
    /// <summary>Sets Data.ExportReportType: 0 for the supplier-wise comparison, 1 for the whole match table.</summary>
    public class SelectExportReportTypeUI : Form
    {
        private ALTAVEXButton altavexButton_supplierWise = new ALTAVEXButton { Text = "Supplier-wise Comparison", Location = new Point(12, 12), Size = new Size(200, 32) };
        private ALTAVEXButton altavexButton_matchTable = new ALTAVEXButton { Text = "All Match Errors", Location = new Point(222, 12), Size = new Size(200, 32) };

        public SelectExportReportTypeUI()
        {
            FormLayout.Dialog(this, "Save to Excel", new Size(434, 56));
            // The supplier-wise button is added first, so it stays first in the control order that
            // code walking the buttons by index relies on.
            Controls.AddRange(new Control[] { altavexButton_supplierWise, altavexButton_matchTable });
            altavexButton_supplierWise.Click += (sender, e) => { Data.ExportReportType = 0; Close(); };
            altavexButton_matchTable.Click += (sender, e) => { Data.ExportReportType = 1; Close(); };
        }
    }
}
