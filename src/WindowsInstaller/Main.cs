/*
 * Starts the UI and holds the state every page shares: the setup form, whose title pages change,
 * and one Installer instance whose fields pages read and set.
 */
using System;
using System.Windows.Forms;
using WindowsInstaller.src;
using WindowsInstaller.src.installer;
using WindowsInstaller.src.window;

namespace WindowsInstaller
{
    public static class Main
    {
        public static Form setupWindow;

        public static Installer installer = new Installer();
        [STAThread]
        public static void init()
        {
            System.Net.ServicePointManager.Expect100Continue = true;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var window = new WindowSetup();
            // Assigned before Application.Run so page constructors reached from the window's Load
            // event can already use it.
            setupWindow = window;
            Application.Run(window);
        }
    }
}
