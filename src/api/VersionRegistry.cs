using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WindowsInstaller.src.api.model;

namespace WindowsInstaller.src.api
{
    public class VersionRegistry
    {
        // Fetched on first use, so no request is made before Main.init has set up TLS.
        private readonly Lazy<Dictionary<string, PeldeLorVersion>> loaded = new Lazy<Dictionary<string, PeldeLorVersion>>(
            () => JsonConvert.DeserializeObject<Dictionary<string, PeldeLorVersion>>(DownloadServer.read("versions.json")));

        /// <summary>
        /// Minecraft version to the mod's version for it, in the server's order.
        /// </summary>
        public Dictionary<string, PeldeLorVersion> versions => loaded.Value;
    }
}
