using System.Windows.Forms;
using WindowsInstaller;
using WindowsInstaller.src.installer;
using WindowsInstaller.src.window;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsInstaller.Tests
{
    /// <summary>
    /// Opens the setup window as Main.init does, with a new installer, and finds the shown
    /// page's controls.
    /// </summary>
    public static class Wizard
    {
        public static void open()
        {
            Main.installer = new Installer();
            Main.setupWindow?.Dispose();
            Main.setupWindow = new WindowSetup();
            Main.setupWindow.Show();
        }

        public static T find<T>(string name) where T : Control
        {
            Control[] found = Main.setupWindow.Controls.Find(name, true);
            Assert.Single(found);
            return (T) found[0];
        }

        public static void click(string button)
        {
            find<Button>(button).PerformClick();
        }
    }
}
