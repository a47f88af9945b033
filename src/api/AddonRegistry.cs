using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WindowsInstaller.src.api.model;

namespace WindowsInstaller.src.api
{
    public class AddonRegistry
    {
        // Fetched on first use, so no request is made before Main.init has set up TLS.
        private readonly Lazy<AddonStore> loaded = new Lazy<AddonStore>(
            () => JsonConvert.DeserializeObject<AddonStore>(DownloadServer.read("addons.json")));

        public AddonStore store => loaded.Value;

        public class AddonStore
        {
            /// <summary>
            /// Major Minecraft version (1.8, 1.16) to its addons.
            /// </summary>
            public Dictionary<string, List<Addon>> addons;
        }
    }
}
