/*
 * Delegate shapes for reporting progress and error messages.
 */
namespace WindowsInstaller.src.utils
{
    public class ProgressCallback
    {
        public delegate void ProgressEventHandler(double percentage, string message);

        public delegate void ErrorEventHandler(bool isError, string message);
    }
}
