namespace WindowsInstaller.src.api.model
{
    /// <summary>
    /// The mod's Forge build of one Minecraft version.
    /// </summary>
    public class PeldeLorForge
    {
        /// <summary>
        /// The Forge build it runs on, as its folder under the game folder's versions/ is named.
        /// </summary>
        public string name;

        /// <summary>
        /// The mod's jar for Forge's mods/ folder.
        /// </summary>
        public string url;
    }
}
