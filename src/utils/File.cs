using System.IO;

namespace WindowsInstaller.src.utils
{
    /// <summary>
    /// A path on disk, as the addons page hands on the game folder and the MultiMC executable.
    /// </summary>
    public class File
    {
        private readonly string path;

        public File(string path)
        {
            this.path = path;
        }

        public string getAbsolutePath()
        {
            return Path.GetFullPath(path);
        }
    }
}
