using System;
using System.Configuration;
using System.Windows.Forms;

namespace MAMUIHost
{
    /// <summary>
    /// The host application's part: reads the server address from App.config and shows the main
    /// window, which sets the services going, or the window of the control named by the first
    /// argument.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string server = ConfigurationManager.AppSettings["ServerAddress"];
            // An argument names a control to host on its own, followed by the asset it loads.
            string asset = args.Length > 1 ? args[1] : "";
            switch (args.Length > 0 ? args[0] : "")
            {
                case "coremetadataview":
                    Application.Run(new CoreMetadataViewForm(server, asset));
                    break;
                case "clipplayer":
                    Application.Run(new ClipPlayerForm(server, asset));
                    break;
                case "clipplayermetadata":
                    Application.Run(new ClipPlayerMetadataForm(server, asset));
                    break;
                case "clipplayerandmetadata":
                    Application.Run(new ClipPlayerAndMetadataForm(server, asset));
                    break;
                default:
                    Application.Run(new MainForm(server));
                    break;
            }
        }
    }
}
