/*
 * Tests the CALMEZO SMS path end to end. Each test instance starts a Python gateway script on its
 * own port, which logs each message it receives to sent.jsonl. It also builds SQLite tables in a
 * fresh temp folder and points the application's settings at both. Tests call private members by
 * reflection, open forms directly, or run the built executable under Mono and check exit codes,
 * the gateway log and the history table. Assembly-wide parallelization is off, which matters
 * because the settings object and the Helpers state are shared.
 */
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALMEZO;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    public class CalmezoTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so every test gets its own port, folder and
        /// gateway process.
        /// </summary>
        readonly int _port = FreePort();
        readonly string _folder = TempFolder();
        readonly Process _gateway;

        public CalmezoTests()
        {
            // Passes the port and the log path; StandIn returns only once the port accepts
            // connections.
            _gateway = StandIn("sms_gateway.py", _port, _port.ToString(), Path.Combine(_folder, "sent.jsonl"));
        }

        public void Dispose()
        {
            _gateway.Kill();
        }

        static SettingsBase Settings
        {
            // This is the same Default instance the forms read, so writing to it changes where
            // they connect and send.
            get { return (SettingsBase)typeof(HistoryUI).Assembly.GetType("CALMEZO.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        /// <summary>Points the settings at a data folder, named as Program.cs names it (upper case, backslashes), and at the gateway.</summary>
        string DataFolder(string name)
        {
            string data = Path.Combine(_folder, name);
            Tables(data, "CALMEZO/schema.sql");
            // For example, /tmp/suite-tests-ab12cd34/shop1 becomes
            // \TMP\SUITE-TESTS-AB12CD34\SHOP1, which the data folder lookup must resolve without
            // regard to case.
            Settings["ConnectionString"] = "Provider=VFPOLEDB.1;Data Source=" + data.ToUpper().Replace('/', '\\');
            Settings["SmsGatewayUrl"] = "http://127.0.0.1:" + _port + "/send";
            return data;
        }

        static SMSSendingUI Sending(string number, string text)
        {
            return new SMSSendingUI("0", "R", "SHOP1", "db", "Billing", "INV-1", "APP", number, text, "1", "2026-12-14", "", "acct1");
        }

        [Fact]
        public void SendingUISendsTheTextThroughTheGatewayAndRecordsIt()
        {
            DataFolder("shop1");
            // The padded number is trimmed before sending, and Send returns the gateway's first
            // message id.
            Assert.Equal("MSG000001", Call(Sending(" 9876543210 ", "Bill of Rs. 1180 is due"), "Send"));
            Assert.Equal("{\"account\": \"acct1\", \"to\": \"9876543210\", \"text\": \"Bill of Rs. 1180 is due\", \"id\": \"MSG000001\"}", File.ReadAllText(Path.Combine(_folder, "sent.jsonl")).Trim());
            // GetHistory is static, so it is called on the type with no form instance.
            DataRow row = ((DataTable)Call(typeof(HistoryUI), "GetHistory")).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "Billing", "INV-1", "9876543210", "Bill of Rs. 1180 is due", "MSG000001" }, new[] { "scene_name", "trigger_value", "mobile_no", "sms_text", "response" }.Select(c => row[c]));
            Assert.True(DateTime.Now - (DateTime)row["sent_on"] < TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void HistoryUIListsTheSendsNewestFirst()
        {
            string data = DataFolder("shop2");
            // Schema is null here because DataFolder already created the tables; only the two rows
            // are added.
            Tables(data, null,
                "INSERT INTO sms_history (sent_on, mobile_no, sms_text) VALUES ('2026-12-01 10:00:00', '9000000001', 'older')",
                "INSERT INTO sms_history (sent_on, mobile_no, sms_text) VALUES ('2026-12-02 09:00:00', '9000000002', 'newer')");
            // Shown has to run so the grid gets its data.
            HistoryUI history = Open(new HistoryUI(), show: true);
            DataTable grid = (DataTable)Get<DataGridView>(history, "dataGridView1").DataSource;
            Assert.Equal(new object[] { "newer", "older" }, grid.Rows.Cast<DataRow>().Select(r => r["sms_text"]));
            history.Close();
        }

        /// <summary>The built program, copied with its gateway setting pointed at the stand-in.</summary>
        string Program()
        {
            string program = Path.Combine(_folder, "program");
            Directory.CreateDirectory(program);
            // Needs a prior Debug build of CALMEZO; otherwise this directory is missing and the
            // test fails.
            foreach (string file in Directory.GetFiles(Path.Combine(Root, "CALMEZO/bin/Debug/net48")))
                File.Copy(file, Path.Combine(program, Path.GetFileName(file)));
            string config = Path.Combine(program, "CALMEZO.exe.config");
            // If the configured URL differs from this text, Replace does nothing and the program
            // sends to its own gateway.
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://localhost:8089/send", "http://127.0.0.1:" + _port + "/send"));
            return Path.Combine(program, "CALMEZO.exe");
        }

        static string[] Sent(string folder)
        {
            string file = Path.Combine(folder, "sent.jsonl");
            // Returns an empty array when nothing was sent, so the counts below work.
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        [Fact]
        public void StartSendsIntoTheStockistDataFolderAndRefusesShortNumbersOtherTriggersAndMissingArguments()
        {
            string exe = Program();
            string data = Path.Combine(Path.GetDirectoryName(exe), "DATA2024", "ABC2024X");
            Tables(data, "CALMEZO/schema.sql");
            // The {0} slot takes the mobile number, and each run puts the trigger and mode in
            // front.
            string arguments = " ABC2024X db Billing INV-9 APP {0} \"Your order is ready\" 1 2026-12-14 \"\" acct1";

            Assert.Equal(0, Run(exe, "0 S" + string.Format(arguments, "9876543210")));
            Assert.Single(Sent(_folder));
            // A nine-digit number and, on the next run, trigger 1 both exit with 0 yet add no line
            // to the log.
            Assert.Equal(0, Run(exe, "0 S" + string.Format(arguments, "987654321")));
            Assert.Equal(0, Run(exe, "1 S" + string.Format(arguments, "9876543210")));
            Assert.Single(Sent(_folder));
            // The folder is given as it is, without the upper-casing used by DataFolder.
            Settings["ConnectionString"] = "Provider=VFPOLEDB.1;Data Source=" + data;
            Assert.Equal("Your order is ready", ((DataTable)Call(typeof(HistoryUI), "GetHistory")).Rows.Cast<DataRow>().Single()["sms_text"]);

            // With 12 arguments the start waits on its "Arguments missing!" message.
            Assert.Null(Run(exe, "0 S" + string.Format(arguments, "9876543210").Replace(" acct1", ""), 4000));
            // The run killed after the timeout must not have sent anything, so the log still holds
            // one line.
            Assert.Single(Sent(_folder));
        }
    }
}
