/*
 * Sends one SMS as soon as its form is first shown, and reports how it went. The constructor keeps
 * all thirteen arguments in one array. Shown then calls Send, which posts the account, number and
 * text to the gateway address from settings and reads the answer as UTF-8 text. Send then inserts
 * a timestamp, every argument and the answer as one sms_history row. Either the answer or the
 * exception message becomes the status line, and a three-second timer then closes the form.
 */
using System;
using System.Collections.Specialized;
using System.Data.OleDb;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace CALMEZO
{
    /// <summary>
    /// Shows the number and the text, sends the text to the number through the SMS gateway for
    /// the given account, records the send in the SMS history, then closes.
    /// </summary>
    public class SMSSendingUI : Form
    {
        /// <summary>
        /// The array's order is the order of the INSERT placeholders after sent_on. Send also reads
        /// index 7 as the number, 8 as the text and 12 as the account, so inserting or moving an
        /// argument shifts all three.
        /// </summary>
        private readonly string[] _arguments;
        private Label label_number = new Label { Dock = DockStyle.Top, Height = 28, Font = new Font("Segoe UI Semibold", 11F) };
        private TextBox textBox_content = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, BackColor = Color.White };
        private Label label_status = new Label { Dock = DockStyle.Bottom, Height = 28, Text = "Sending..." };
        private Timer timer_close = new Timer { Interval = 3000 };

        public SMSSendingUI(string triggerType, string runMode, string serverName, string dataBaseName, string sceneName, string triggerValue, string appCode, string sNumber, string sContent, string sendtimes, string sendDate, string nowFormFields, string account)
        {
            // The number is trimmed once here, so both the gateway and the history get it without
            // surrounding spaces. A null sNumber throws at this Trim.
            _arguments = new[] { triggerType, runMode, serverName, dataBaseName, sceneName, triggerValue, appCode, sNumber.Trim(), sContent, sendtimes, sendDate, nowFormFields, account };
            Text = "Sending SMS";
            ClientSize = new Size(420, 220);
            StartPosition = FormStartPosition.CenterScreen;
            label_number.Text = "To: " + sNumber.Trim();
            textBox_content.Text = sContent;
            Controls.Add(textBox_content);
            Controls.Add(label_number);
            Controls.Add(label_status);
            timer_close.Tick += (sender, e) => Close();
            Shown += SMSSendingUI_Shown;
        }

        private void SMSSendingUI_Shown(object sender, EventArgs e)
        {
            // Send blocks the UI thread, so Refresh first paints the number, the text and
            // "Sending..." before the form goes unresponsive.
            Refresh();
            try
            {
                label_status.Text = "Sent: " + Send();
            }
            catch (Exception ex)
            {
                label_status.Text = "Not sent: " + ex.Message;
            }
            // The timer starts after success and after failure alike, leaving the status visible
            // for 3000 ms before Close.
            timer_close.Start();
        }

        /// <summary>Sends the SMS, records it in the history and returns the gateway's answer.</summary>
        internal string Send()
        {
            string answer;
            using (WebClient client = new WebClient())
            {
                NameValueCollection request = new NameValueCollection { { "account", _arguments[12] }, { "to", _arguments[7] }, { "text", _arguments[8] } };
                // If the upload throws, the insert below never runs, so only sends that reached
                // the gateway get a history row.
                answer = Encoding.UTF8.GetString(client.UploadValues(Properties.Settings.Default.SmsGatewayUrl, request)).Trim();
            }
            using (OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.ConnectionString))
            using (OleDbCommand command = new OleDbCommand("INSERT INTO sms_history (sent_on, trigger_type, run_mode, server_name, database_name, scene_name, trigger_value, app_code, mobile_no, sms_text, send_times, send_date, form_fields, account, response) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", connection))
            {
                // OleDb placeholders are positional and the parameter names are ignored. The order
                // of adding is what counts: sent_on, then the thirteen arguments, then response,
                // filling the fifteen listed columns.
                command.Parameters.AddWithValue("sent_on", DateTime.Now);
                foreach (string argument in _arguments)
                    command.Parameters.AddWithValue("argument", argument);
                command.Parameters.AddWithValue("response", answer);
                connection.Open();
                // If this insert throws, the status shows "Not sent:" with the database error,
                // even though the gateway call has already been made.
                command.ExecuteNonQuery();
            }
            return answer;
        }
    }
}
