using System.Drawing;
using System.Windows.Forms;

namespace QualaVan
{
    /// <summary>
    /// Builds the plain table layouts of the two matching forms' InitializeComponent.
    /// </summary>
    internal static class FormLayout
    {
        /// <summary>
        /// A docked table whose column and row sizes are percentages (a negative value is an
        /// absolute size), filled row by row with the given controls; a null leaves a cell empty.
        /// </summary>
        public static TableLayoutPanel Table(string name, float[] columns, float[] rows, params Control[] cells)
        {
            TableLayoutPanel table = new TableLayoutPanel { Name = name, Dock = DockStyle.Fill, Margin = new Padding(0), ColumnCount = columns.Length, RowCount = rows.Length };
            table.SuspendLayout();
            foreach (float column in columns)
                table.ColumnStyles.Add(column < 0 ? new ColumnStyle(SizeType.Absolute, -column) : new ColumnStyle(SizeType.Percent, column));
            foreach (float row in rows)
                table.RowStyles.Add(row < 0 ? new RowStyle(SizeType.Absolute, -row) : new RowStyle(SizeType.Percent, row));
            for (int i = 0; i < cells.Length; i++)
                if (cells[i] != null)
                    table.Controls.Add(cells[i], i % columns.Length, i / columns.Length);
            table.ResumeLayout(false);
            return table;
        }

        /// <summary>A fixed dialog of the given caption and client size, centred on the screen.</summary>
        public static void Dialog(Form form, string caption, Size size)
        {
            form.Text = caption;
            form.ClientSize = size;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
        }

        public static Label Text(string name, string text)
        {
            return new Label { Name = name, Text = text, AutoSize = false, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Segoe UI", 9F) };
        }

        public static LinkLabel Link(string name, string text, LinkLabelLinkClickedEventHandler clicked)
        {
            LinkLabel link = new LinkLabel { Name = name, Text = text, AutoSize = true, Anchor = AnchorStyles.Left, Font = new Font("Segoe UI Semibold", 10F) };
            link.LinkClicked += clicked;
            return link;
        }

        /// <summary>A filter text box that calls changed whenever its text changes.</summary>
        public static ALTAVEXTextBox FilterBox(string name, System.EventHandler changed)
        {
            ALTAVEXTextBox box = new ALTAVEXTextBox { Name = name, Dock = DockStyle.Fill, Font = new Font("Segoe UI", 10F) };
            box.TextChanged += changed;
            return box;
        }

        /// <summary>The filter combo with its items, calling changed when the selection changes.</summary>
        public static ALTAVEXComboBox FilterCombo(string name, object[] items, System.EventHandler changed)
        {
            ALTAVEXComboBox combo = new ALTAVEXComboBox { Name = name, Dock = DockStyle.Fill, Font = new Font("Segoe UI", 10F), DropDownStyle = ComboBoxStyle.DropDownList };
            combo.Items.AddRange(items);
            combo.SelectedIndexChanged += changed;
            return combo;
        }

        public static ALTAVEXButton SaveButton(string name, System.EventHandler clicked)
        {
            ALTAVEXButton button = new ALTAVEXButton { Name = name, Text = "Save to Excel", Dock = DockStyle.Fill, BackColor = Color.SlateGray, ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            button.Click += clicked;
            return button;
        }

        /// <summary>
        /// The forms look their grid columns up by the lower-case names, which .NET matches
        /// without regard to case. Mono matches them exactly, so each column gets its name in
        /// lower case (DB mode upper-cases the table's names); its header keeps the table's.
        /// </summary>
        public static DataGridView Grid(string name)
        {
            DataGridView grid = new DataGridView
            {
                Name = name,
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = Color.White
            };
            grid.ColumnAdded += (sender, e) =>
            {
                e.Column.HeaderText = e.Column.HeaderText;
                e.Column.Name = e.Column.Name.ToLowerInvariant();
            };
            return grid;
        }

        public static StatusStrip Status(string name, params ToolStripStatusLabel[] labels)
        {
            StatusStrip strip = new StatusStrip { Name = name };
            strip.Items.AddRange(labels);
            return strip;
        }
    }
}
