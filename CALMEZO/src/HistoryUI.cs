/*
 * Shows the SMS history in a read-only grid. On load, the form fills a table from sms_history in
 * the folder named by the ConnectionString setting, newest send first. If that read fails, the
 * error text goes to a message box and the grid stays empty.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace CALMEZO
{
    /// <summary>Lists the SMS history of the data folder that ConnectionString names, newest first.</summary>
    public class HistoryUI : Form
    {
        /// <summary>
        /// With AllowUserToAddRows off, the grid shows no blank new-row line under the history.
        /// </summary>
        private DataGridView dataGridView1 = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = Color.White };

        public HistoryUI()
        {
            Text = "SMS History";
            ClientSize = new Size(900, 500);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(dataGridView1);
            // The query runs on Load, so an error reading the history appears as a message box
            // over the form rather than as an exception from the constructor.
            Load += HistoryUI_Load;
        }

        private void HistoryUI_Load(object sender, EventArgs e)
        {
            try
            {
                dataGridView1.DataSource = GetHistory();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each call uses its own connection. Fill opens the closed connection and closes it again,
        /// and both using blocks dispose after the read.
        /// </summary>
        internal static DataTable GetHistory()
        {
            DataTable history = new DataTable("sms_history");
            using (OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ConnectionString))
            using (OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT sent_on, scene_name, trigger_value, mobile_no, sms_text, response FROM sms_history ORDER BY sent_on DESC", connection))
            {
                adapter.Fill(history);
            }
            return history;
        }
    }
}
