/*
 * Extension method that maps each launcher type to the label shown in the launcher dropdown.
 */
using static WindowsInstaller.src.installer.EnumLauncherType;

namespace WindowsInstaller.src.installer
{
	public static class EnumLauncherTypeMethods
    {
        /// <returns>Returns the display name of the given launcher type.</returns>
        public static string getDisplayName(this EnumLauncherType type)
        {
            switch (type)
            {
                case MINECRAFT_LAUNCHER: return "Minecraft Launcher";
                case MULTIMC: return "MultiMC";
                case EXTRACT: return "Other... (Extract)";
                // Any value without a case yields null, which the dropdown would add as an empty
                // item.
                default: return null;
            }
        }
    }
}
