/*
 * Starts the program in one of two modes chosen from the command line. With two arguments whose
 * first is S or R, it points the ConnectionString setting at a data folder and shows HistoryUI as
 * a modal dialog. With thirteen arguments, it checks them and points the same setting at a folder
 * derived from the third argument. When the first argument is "0", it then runs SMSSendingUI with
 * all thirteen values.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Configuration;

namespace CALMEZO
{
    static class Program
    {
        /// <summary>
        /// Win32 call that marks the process as DPI aware, so Windows does not bitmap-scale its
        /// forms on high-DPI screens.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetProcessDPIAware")]
        private static extern bool SetProcessDPIAware();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The entry point exists only from Windows Vista (major version 6) onward, so older
            // systems skip the call.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                SetProcessDPIAware();
            }

            Application.EnableVisualStyles();
            // Must run before any window is created, which is why it precedes both modes.
            Application.SetCompatibleTextRenderingDefault(false);

            //Display HistoryUI
            if (args != null && args.Length == 2 && (args[0] == "S" || args[0] == "R"))
            {
                // Strips build subfolders from the upper-cased executable directory, for example
                // C:\App\Dot_Net\Debug becomes C:\APP\DOT_NET\DEBUG, then C:\APP\DEBUG, then
                // C:\APP.
                string programFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).ToUpper().Replace("\\DOT_NET", "").Replace("\\DEBUG", "");
                HistoryUI view; 

                if (args[0].ToUpper() == "S") 
                {
                    // The first digit in the folder name marks where its four-character code
                    // starts; with no digit firstDigit is -1 and Substring throws, which is shown
                    // as the sending path shows it before the program exits.
                    int firstDigit = args[1].IndexOfAny(new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' });
                    string dataFolder;
                    // With args[1] = ABC2019X the first digit is at index 3, so the folder is
                    // programFolder\DATA2019\ABC2019X; fewer than four characters from that digit
                    // also throws.
                    try { dataFolder = programFolder + "\\DATA" + args[1].Substring(firstDigit, 4) + "\\" + args[1]; }
                    catch (Exception ex) { MessageBox.Show(ex.ToString()); return; }
                    // Changes the setting in memory for this run only, handing the OLE DB provider
                    // the data folder as its data source.
                    Properties.Settings.Default["ConnectionString"] = "Provider=VFPOLEDB.1;Data Source=" + dataFolder; 
                    ConfigurationManager.RefreshSection("connectionStrings");

                }
                else if (args[0].ToUpper() == "R") 
                {
                    // R mode uses the argument directly as a subfolder of the program folder, with
                    // no DATA prefix.
                    string dataFolder = programFolder + "\\" + args[1];
                    Properties.Settings.Default["ConnectionString"] = "Provider=VFPOLEDB.1;Data Source=" + dataFolder; 
                    ConfigurationManager.RefreshSection("connectionStrings");
                }

                view = new HistoryUI();
                // ShowDialog runs its own message loop, so no Application.Run is needed in this
                // mode.
                view.ShowDialog();

                Application.Exit();//need to exit when done.
            }
            else if (args != null && args.Length != 13)
            {
                // Reached for any count other than 13, including two arguments whose first is
                // neither S nor R.
                MessageBox.Show("Arguments missing!");
                Application.Exit();
            }
            else
            {  
                string triggerType = "";
                string runMode = "";
                string serverName = "";
                string dataBaseName = "";
                string sceneName = "";
                string triggerValue = "";
                string appCode = "";
                string sNumber = "";
                string sContent = "";
                string sendtimes = "";
                string sendDate = "";
                string nowFormFields = "";
                string account = "";

                try
                {
                    try
                    {
                        // Arguments are positional, and their order matches the SMSSendingUI
                        // constructor call below.
                        triggerType = args[0];
                        runMode = args[1];
                        serverName = args[2];
                        dataBaseName = args[3];
                        sceneName = args[4];
                        triggerValue = args[5];
                        appCode = args[6];
                        sNumber = args[7];
                        sContent = args[8];
                        sendtimes = args[9];
                        sendDate = args[10];
                        nowFormFields = args[11];
                        account = args[12];
                    }
                    catch
                    {
                        Application.Exit();
                    }

                    // sNumber needs at least ten characters after trimming; "  12345 " trims to
                    // five and ends the program before any folder or form is set up.
                    if (string.IsNullOrWhiteSpace(sNumber) || sNumber.Trim().Length < 10)
                    {
                        Application.Exit();
                        return;
                    }

                    string programFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).ToUpper().Replace("\\DOT_NET", "").Replace("\\DEBUG", "");

                    if (runMode.ToUpper() == "S")
                    {
                        int firstDigit = serverName.IndexOfAny(new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' });
                        // Same derivation as the two-argument S mode, but a failure here reaches
                        // the outer handler, which shows it and exits.
                        string dataFolder = programFolder + "\\DATA" + serverName.Substring(firstDigit, 4) + "\\" + serverName; 

                        Properties.Settings.Default["ConnectionString"] = "Provider=VFPOLEDB.1;Data Source=" + dataFolder; 
                        ConfigurationManager.RefreshSection("connectionStrings");
                    }
                    else if (runMode.ToUpper() == "R")
                    {
                        string dataFolder = programFolder + "\\" + serverName;

                        Properties.Settings.Default["ConnectionString"] = "Provider=VFPOLEDB.1;Data Source=" + dataFolder; 
                        ConfigurationManager.RefreshSection("connectionStrings");
                    }

                    // Only trigger type "0" opens the sending form; any other value exits without
                    // showing anything.
                    if (triggerType == "0")
                        Application.Run(new SMSSendingUI(triggerType,
                                                            runMode,
                                                            serverName,
                                                            dataBaseName,
                                                            sceneName,
                                                            triggerValue,
                                                            appCode,
                                                            sNumber,
                                                            sContent,
                                                            sendtimes,
                                                            sendDate,
                                                            nowFormFields,
                                                            account));
                    else
                        Application.Exit();
                }
                catch (Exception ex)
                {
                    // Shows the full exception text, including the stack trace.
                    MessageBox.Show(ex.ToString());
                    Application.Exit();
                }
            }
        }
    }
}
