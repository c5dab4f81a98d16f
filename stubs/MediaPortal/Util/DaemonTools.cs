// Stand-in for the virtual drive program the MediaPortal host drives (not MediaPortal itself): it
// answers the drive set in MediaPortal.xml (section daemon, entry drive) and records the image mounted.
using MediaPortal.Profile;

namespace MediaPortal.Util
{
    public static class DaemonTools
    {
        /// <summary>The disc image mounted last, or null.</summary>
        public static string MountedImage { get; private set; }

        public static string GetVirtualDrive()
        {
            return new MPSettings().GetValue("daemon", "drive");
        }

        public static bool Mount(string isoFile, out string virtualDrive)
        {
            MountedImage = isoFile;
            virtualDrive = GetVirtualDrive();
            return true;
        }
    }
}
