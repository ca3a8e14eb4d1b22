using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace TorneBex
{
    static class Program
    {
        /// <summary>
        /// The main entry point: reads the command line and runs the dashboard window until it
        /// is closed.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // parseArguments shows a message box for an empty array, so it only gets arguments
            StringDictionary arguments = new StringDictionary();
            if (args.Length > 0)
            {
                arguments = CommonUtils.parseArguments(args);
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Dashboard(arguments));
        }
    }
}
