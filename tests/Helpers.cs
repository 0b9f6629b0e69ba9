using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace Tests
{
    /// <summary>Shared helpers: private members, dialogs answered, folders and data files.</summary>
    internal static class Helpers
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Helpers).Assembly.CodeBase).LocalPath), "../../../.."));

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo info = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).First(m => m.Name == method && m.GetParameters().Length == args.Length);
            try { return info.Invoke(target is Type ? null : target, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>The texts of the message boxes closed since the last Reset, and the dialogs answered.</summary>
        public static List<string> Messages = new List<string>();
        public static List<string> Dialogs = new List<string>();

        /// <summary>The file that the next file dialog picks; the form types whose dialogs are closed or, for MatchColumnsUI, confirmed.</summary>
        public static string FileToPick;

        static readonly HashSet<Form> answered = new HashSet<Form>();

        static Helpers()
        {
            // Message boxes and dialogs run their own modal loops, in which Idle keeps firing.
            Application.Idle += (sender, e) =>
            {
                // Only the top dialog, and each dialog once: one still open after its answer is
                // closed, so that a failing test does not hang.
                Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (open != null && answered.Contains(open))
                    open.Close();
                else if (open != null)
                {
                    string name = open.GetType().Name;
                    if (name == "MatchColumnsUI" && All(open).OfType<ComboBox>().First().DataSource == null)
                        return;
                    answered.Add(open);
                    if (name == "MessageBoxForm")
                    {
                        Messages.Add(Convert.ToString(open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open)));
                        open.Close();
                    }
                    else if (name == "SelectExcelSheetUI")
                    {
                        Dialogs.Add(name);
                        All(open).OfType<NumericUpDown>().Single().Value = HeaderRow;
                        Call(open, "altavexButton_ok_Click", null, EventArgs.Empty);
                    }
                    else if (name == "MatchColumnsUI")
                    {
                        // OK once Shown has bound and auto-matched the columns.
                        Dialogs.Add(name);
                        Call(open, "altavexButton1_Click", null, EventArgs.Empty);
                    }
                    else if (name == "GetGSTINUI")
                    {
                        Dialogs.Add(name);
                        All(open).OfType<TextBox>().Single().Text = Tests.Samples.UserGSTIN;
                        Call(open, "altavexButton_ok_Click", null, EventArgs.Empty);
                    }
                    else if (name == "HelpUI" || name == "SelectExportReportTypeUI" && ExportReportType < 0)
                    {
                        Dialogs.Add(name);
                        open.Close();
                    }
                    else if (name == "SelectExportReportTypeUI")
                    {
                        Dialogs.Add(name);
                        All(open).OfType<Button>().ElementAt(ExportReportType).PerformClick();
                    }
                    else if (FileToPick != null && All(open).OfType<ComboBox>().Any(c => c.DropDownStyle == ComboBoxStyle.DropDown))
                    {
                        Dialogs.Add(name);
                        All(open).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = FileToPick;
                        FileToPick = null;
                        All(open).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
                    }
                }
            };
        }

        /// <summary>The header row that the sheet dialog takes.</summary>
        public static int HeaderRow = 2;

        /// <summary>Which button the export type dialog presses; -1 closes it.</summary>
        public static int ExportReportType = -1;

        /// <summary>
        /// Clears the shared state and creates the form's handle, so that BeginInvoke works; with
        /// show, the form is shown as its start shows it, and its Shown event has run.
        /// </summary>
        public static T Open<T>(T form, bool show = false) where T : Form
        {
            IntPtr handle = form.Handle;
            Messages.Clear();
            Dialogs.Clear();
            FileToPick = null;
            ExportReportType = -1;
            QualaVan.Data.UserGSTIN = "";
            QualaVan.Data.ExcelDataTable = null;
            QualaVan.Data.JSONDataTable = null;
            QualaVan.Data.SelectedMonths.Clear();
            QualaVan.Data.SetYear = "";
            QualaVan.Data.GetALTAVEXPurchaseBy = "";
            if (show)
            {
                form.Show();
                Pump();
            }
            return form;
        }

        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>Add JSON as the user does: the file picked, then the match queued on the form's thread run.</summary>
        public static void AddJson(Form form, string path)
        {
            FileToPick = path;
            Call(form, "linkLabel_JSON_LinkClicked", null, null);
            System.Threading.Thread.Sleep(500);
            Pump();
        }

        /// <summary>Runs the work that the forms queued with BeginInvoke.</summary>
        public static void Pump()
        {
            for (int i = 0; i < 20; i++)
                Application.DoEvents();
        }

        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "suite-tests-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A tables.db in folder built from a part's schema.sql (unless null), then the given statements.</summary>
        public static void Tables(string folder, string schema, params string[] statements)
        {
            Directory.CreateDirectory(folder);
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "tables.db") + ";Version=3"))
            {
                connection.Open();
                foreach (string sql in (schema == null ? new string[0] : new[] { File.ReadAllText(Path.Combine(Root, schema)) }).Concat(statements))
                    using (SqliteCommand command = new SqliteCommand(sql, connection))
                        command.ExecuteNonQuery();
            }
        }

        /// <summary>Runs a built program under Mono and returns its exit code, or null if it is still running after the timeout.</summary>
        public static int? Run(string exe, string arguments, int timeoutMs = 20000, string workingDirectory = null)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false, WorkingDirectory = workingDirectory ?? Path.GetDirectoryName(exe) };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(info))
            {
                if (process.WaitForExit(timeoutMs)) return process.ExitCode;
                process.Kill();
                return null;
            }
        }

        /// <summary>Starts a stand-in of stubs/ (a Python script) and waits until it listens on port.</summary>
        public static Process StandIn(string script, int port, params string[] arguments)
        {
            Process process = Process.Start(new ProcessStartInfo("python3", Path.Combine(Root, "stubs", script) + " " + string.Join(" ", arguments)) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new System.Net.Sockets.TcpClient("127.0.0.1", port)) return process;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            process.Kill();
            throw new TimeoutException(script + " does not listen on " + port);
        }

        public static int FreePort()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The cells of a BIFF worksheet stream (.xls): text and number records by row and column.</summary>
        public static Dictionary<Tuple<int, int>, object> ReadXls(string path)
        {
            Dictionary<Tuple<int, int>, object> cells = new Dictionary<Tuple<int, int>, object>();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    int id = reader.ReadUInt16();
                    byte[] data = reader.ReadBytes(reader.ReadUInt16());
                    Tuple<int, int> cell = data.Length > 7 ? Tuple.Create((int)BitConverter.ToUInt16(data, 0), (int)BitConverter.ToUInt16(data, 2)) : null;
                    if (id == 0x0004)
                        cells[cell] = System.Text.Encoding.GetEncoding(1252).GetString(data, 8, data[7]);
                    else if (id == 0x0003)
                        cells[cell] = BitConverter.ToDouble(data, 7);
                }
            return cells;
        }
    }
}
