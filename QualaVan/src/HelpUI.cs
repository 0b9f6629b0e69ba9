/*
 * Shows fixed help text for the GST and firm modes in a read-only, scrolling text box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QualaVan
{
    public class HelpUI : Form
    {
        private TextBox textBox_help = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, BackColor = Color.White };

        public HelpUI()
        {
            Text = "Help";
            ClientSize = new Size(560, 360);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(textBox_help);
            // Lines are joined with "\r\n" because a multiline TextBox breaks lines on CR LF. The
            // empty strings give blank lines between sections.
            textBox_help.Text = string.Join("\r\n", new[]
            {
                "GST mode",
                "1. Enter your GSTIN.",
                "2. Add Excel: choose the purchase register (.xlsx), its sheet and header row, then match its columns.",
                "3. Add JSON: add the GSTR-2 (or GSTR-2B) JSON file of each month downloaded from the GST portal.",
                "",
                "Firm mode (started from the accounting software)",
                "The firm's name and GSTIN are loaded; Add JSON reads that month's purchases and matches them.",
                "",
                "The grid shows every purchase line with its match error. Narrow it with the filter and the",
                "supplier name, GSTIN and invoice no. boxes. Up and Down move the row; Escape exits.",
                "Save to Excel writes the supplier-wise comparison or the match table to a file."
            });
            // Select(0, 0) puts the caret at the start with nothing selected, so the text does not
            // show highlighted when the box takes focus.
            textBox_help.Select(0, 0);
        }
    }
}
