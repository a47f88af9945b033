using System;

namespace WindowsInstaller.src.api
{
    public class TosRegistry
    {
        // Fetched on first use, so no request is made before Main.init has set up TLS.
        private readonly Lazy<string> loaded = new Lazy<string>(() => DownloadServer.read("tos.txt"));

        /// <summary>
        /// The terms of service as plain text.
        /// </summary>
        public string text => loaded.Value;
    }
}
