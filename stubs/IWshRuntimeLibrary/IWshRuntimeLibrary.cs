// Stand-in for IWshRuntimeLibrary, the COM interop of the Windows Script Host, which does not
// exist outside Windows. It holds what WebHelper calls to make its desktop shortcut. A real .lnk
// is a binary shell link; this one writes the shortcut's fields as text lines, so that the file
// exists at its path and can be read back.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        void Save();
    }

    internal class WshShortcut : IWshShortcut
    {
        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public int WindowStyle { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Writes the shortcut at FullName, making its folder when it is missing.
        /// </summary>
        public void Save()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(FullName));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(FullName, new[]
            {
                "[Shortcut]",
                "TargetPath=" + TargetPath,
                "WorkingDirectory=" + WorkingDirectory,
                "WindowStyle=" + WindowStyle,
                "Description=" + Description
            });
        }
    }
}
