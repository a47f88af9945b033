namespace WindowsInstaller.src.api.model
{
    /// <summary>
    /// One entry of the download server's versions, keyed by its Minecraft version.
    /// </summary>
    public class PeldeLorVersion
    {
        public string version;

        /// <summary>
        /// Not in the server's data: PageVersions sets it from the registry key.
        /// </summary>
        public string mcVersion;

        /// <summary>
        /// The mod's jar for the Minecraft Launcher, MultiMC and extract.
        /// </summary>
        public string url;

        /// <summary>
        /// Null where this Minecraft version has no Forge build.
        /// </summary>
        public PeldeLorForge forge;
    }
}
