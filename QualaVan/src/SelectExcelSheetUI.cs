/*
 * Lets the user pick one worksheet from the names the caller passes in and a header row from 1 to
 * 65536. The choice reaches the caller only through the static Data fields, so whoever reads them
 * after the event or after the dialog closes gets the last confirmed pair.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QualaVan
{
    /// <summary>
    /// Chooses the worksheet and its header row. OK stores both in Data, raises
    /// ExcelSheetAndHeaderRowSelected while the dialog is still open, then closes it.
    /// </summary>
    public class SelectExcelSheetUI : Form
    {
        private Label label1 = new Label { Text = "Sheet", AutoSize = true, Location = new Point(12, 18) };
        private ALTAVEXComboBox altavexComboBox_sheet = new ALTAVEXComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 15), Width = 200 };
        private Label label2 = new Label { Text = "Header row no.", AutoSize = true, Location = new Point(12, 52) };
        /// <summary>
        /// Minimum 1 keeps Data.ExcelHeaderRowNo from ever being zero or negative.
        /// </summary>
        private NumericUpDown numericUpDown_headerRow = new NumericUpDown { Minimum = 1, Maximum = 65536, Value = 1, Location = new Point(130, 49), Width = 80 };
        private ALTAVEXButton altavexButton_ok = new ALTAVEXButton { Text = "OK", Location = new Point(255, 47) };

        public event EventHandler ExcelSheetAndHeaderRowSelected;

        public SelectExcelSheetUI(List<string> sheetNames)
        {
            FormLayout.Dialog(this, "Select Excel Sheet", new Size(345, 85));
            Controls.AddRange(new Control[] { label1, altavexComboBox_sheet, label2, numericUpDown_headerRow, altavexButton_ok });
            altavexComboBox_sheet.Items.AddRange(sheetNames.ToArray());
            // Preselecting the first name means OK never stores an empty sheet name, but an empty
            // sheetNames list makes this assignment throw.
            altavexComboBox_sheet.SelectedIndex = 0;
            // Lets Enter confirm the dialog the same way as clicking OK.
            AcceptButton = altavexButton_ok;
            altavexButton_ok.Click += altavexButton_ok_Click;
        }

        private void altavexButton_ok_Click(object sender, EventArgs e)
        {
            // Data is written before the event fires, so handlers already see the new sheet and
            // row.
            Data.ExcelSheetName = Convert.ToString(altavexComboBox_sheet.SelectedItem);
            Data.ExcelHeaderRowNo = Convert.ToInt32(numericUpDown_headerRow.Value);
            ExcelSheetAndHeaderRowSelected?.Invoke(this, EventArgs.Empty);
            Close();
        }
    }
}
