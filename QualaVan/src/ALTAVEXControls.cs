using System.Drawing;
using System.Windows.Forms;

namespace QualaVan
{
    /// <summary>The title strip at the top of each form: HeadingText drawn in HeadingFont.</summary>
    public class HeadingBar : UserControl
    {
        private string _headingText = "";
        private Font _headingFont = new Font("Segoe UI", 10F, FontStyle.Bold);

        public HeadingBar()
        {
            BackColor = Color.SlateGray;
            ForeColor = Color.White;
            DoubleBuffered = true;
        }

        public string HeadingText
        {
            get { return _headingText; }
            set { _headingText = value; Invalidate(); }
        }

        public Font HeadingFont
        {
            get { return _headingFont; }
            set { _headingFont = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, _headingText, _headingFont, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public class ALTAVEXComboBox : ComboBox
    {
        public int DefaultSelectedIndex { get; set; }

        /// <summary>No item, as an unmatched optional column, has an empty text, as on .NET (Mono's ListControl throws for it).</summary>
        public new string GetItemText(object item)
        {
            return item == null ? "" : base.GetItemText(item);
        }
    }

    public class ALTAVEXTextBox : TextBox
    {
    }

    public class ALTAVEXButton : Button
    {
    }
}
