// Stand-in for the virtual drive program the MediaPortal host drives (not MediaPortal itself): it
// answers the drive set in MediaPortal.xml (section daemon, entry drive) and records the image
// mounted. It reads no disc format: a file on the drive is read from the mounted image itself,
// which stands for the disc's VIDEO_TS\VIDEO_TS.IFO.
using System;
using MediaPortal.Profile;

namespace MediaPortal.Util
{
    public static class DaemonTools
    {
        /// <summary>The disc image mounted last, or null.</summary>
        public static string MountedImage { get; private set; }

        private static string _mountedDrive;

        public static string GetVirtualDrive()
        {
            return new MPSettings().GetValue("daemon", "drive");
        }

        public static bool Mount(string isoFile, out string virtualDrive)
        {
            MountedImage = isoFile;
            virtualDrive = _mountedDrive = GetVirtualDrive();
            return true;
        }

        /// <summary>The file that a path reads: the mounted image for a path on the drive, else the path.</summary>
        internal static string FileOnDrive(string path)
        {
            return !string.IsNullOrEmpty(_mountedDrive) && path.StartsWith(_mountedDrive + "\\", StringComparison.OrdinalIgnoreCase) ? MountedImage : path;
        }
    }
}
