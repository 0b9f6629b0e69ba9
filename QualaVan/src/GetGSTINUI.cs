/*
 * Asks for the user's GSTIN in a fixed dialog. When the entry passes the pattern and
 * check-character test, it is stored together with its first two characters as the state code.
 * Pressing Enter runs the same check as OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaVan
{
    /// <summary>
    /// Asks the user's GSTIN in GST mode. Only a valid GSTIN is taken; closing the dialog without
    /// one leaves Data.UserGSTIN as it was.
    /// </summary>
    public class GetGSTINUI : Form
    {
        private Label label1 = new Label { Text = "Your GSTIN", AutoSize = true, Location = new Point(12, 18) };
        /// <summary>
        /// MaxLength 15 is a GSTIN's length. Upper casing lets typed lower-case letters meet the
        /// pattern's capital letters.
        /// </summary>
        private ALTAVEXTextBox altavexTextBox_gstin = new ALTAVEXTextBox { Location = new Point(110, 15), Width = 200, MaxLength = 15, CharacterCasing = CharacterCasing.Upper };
        private ALTAVEXButton altavexButton_ok = new ALTAVEXButton { Text = "OK", Location = new Point(320, 13) };

        public GetGSTINUI()
        {
            FormLayout.Dialog(this, "GSTIN", new Size(410, 52));
            Controls.AddRange(new Control[] { label1, altavexTextBox_gstin, altavexButton_ok });
            AcceptButton = altavexButton_ok;
            altavexButton_ok.Click += altavexButton_ok_Click;
        }

        private void altavexButton_ok_Click(object sender, EventArgs e)
        {
            // Trim removes surrounding spaces, which would otherwise fail the anchored pattern.
            string gstin = altavexTextBox_gstin.Text.Trim().ToUpper();
            if (!GSTINValidation.IsGSTINValid(gstin))
            {
                MessageBox.Show("Please enter a valid GSTIN.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                altavexTextBox_gstin.Focus();
                // Returning without Close keeps the dialog open, with focus back in the box for
                // another try.
                return;
            }
            Data.UserGSTIN = gstin;
            // The state code is the first two characters of the accepted GSTIN.
            Data.UserStateCode = gstin.Substring(0, 2);
            Close();
        }
    }
}
