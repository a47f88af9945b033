namespace WindowsInstaller.src.api.model
{
    /// <summary>
    /// One addon of the download server. Performance addons exclude each other; the installer
    /// shows only addons whose installer flag is set, and installs those left enabled.
    /// </summary>
    public class Addon
    {
        public string name;
        public string description;
        public bool performance;
        public bool installer;
        public bool enabled;

        /// <summary>
        /// The addon's jar.
        /// </summary>
        public string url;
    }
}
