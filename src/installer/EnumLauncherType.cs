namespace WindowsInstaller.src.installer
{
    /// <summary>
    /// The launchers PageVersions offers. The values double as the dropdown's indices, so they stay
    /// contiguous from zero in this order.
    /// </summary>
    public enum EnumLauncherType
    {
        MINECRAFT_LAUNCHER,
        MULTIMC,
        EXTRACT
    }
}
