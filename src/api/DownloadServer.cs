using System.Configuration;
using System.Net;
using System.Text;

namespace WindowsInstaller.src.api
{
    /// <summary>
    /// The mod's download server, whose address is the "server" setting of the exe's .config.
    /// </summary>
    public static class DownloadServer
    {
        /// <returns>Returns the text of the given file of the server.</returns>
        public static string read(string file)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(ConfigurationManager.AppSettings["server"] + file);
            }
        }
    }
}
