using System;
using System.Windows.Forms;

namespace UdpServerDemo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. The first argument picks the form:
        /// none or "search" runs SearchIpForm, "teach" TeachForm, "colorrange" ColorRangeForm.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            switch (args.Length > 0 ? args[0] : "search")
            {
                case "teach":
                    Application.Run(new TeachForm());
                    break;
                case "colorrange":
                    Application.Run(new ColorRangeForm());
                    break;
                default:
                    Application.Run(new SearchIpForm());
                    break;
            }
        }
    }
}
