using System;
using System.Configuration;
using System.Windows.Forms;

namespace MAMUIHost
{
    /// <summary>
    /// The host application's part: reads the server address from App.config and shows the main
    /// window, which sets the services going.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(ConfigurationManager.AppSettings["ServerAddress"]));
        }
    }
}
