using System;
using System.Linq;
using System.Windows.Forms;

namespace QualaVan
{
    static class Program
    {
        /// <summary>
        /// No arguments: GST mode. "S|R FOLDER": DB mode on the firm's data folder. A leading
        /// "2B" opens the GSTR-2B reconciliation the same two ways.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool gstr2B = args.Length > 0 && args[0].ToUpper() == "2B";
            if (gstr2B) args = args.Skip(1).ToArray();
            if (args.Length == 2)
                Application.Run(gstr2B ? (Form)new PKSGSTR2BReconciliationUI(args[0].ToUpper(), args[1]) : new QualaVanUI(args[0].ToUpper(), args[1]));
            else
                Application.Run(gstr2B ? (Form)new PKSGSTR2BReconciliationUI() : new QualaVanUI());
        }
    }
}
