// Stand-in for the MediaPortal host (not MediaPortal itself): the screen context, the texture
// cache, the wait cursor and the log that the plug-ins use.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MediaPortal.GUI.Library
{
    public static class GUIGraphicsContext
    {
        /// <summary>Folder of the skin files; images with a relative name are read from its Media folder.</summary>
        public static string Skin { get; set; } = "";
        public static Size SkinSize { get; set; }
        public static Form form { get; set; }
        public static int OverScanWidth { get; set; }
        public static int OverScanHeight { get; set; }

        internal static readonly Font Font = new Font(FontFamily.GenericSansSerif, 16f, GraphicsUnit.Pixel);
    }

    /// <summary>Keeps the images already read from disk, so each is read once until Clear.</summary>
    public static class GUITextureManager
    {
        private static readonly Dictionary<string, Image> Textures = new Dictionary<string, Image>();

        public static void Clear()
        {
            lock (Textures)
            {
                foreach (Image image in Textures.Values)
                    image?.Dispose();
                Textures.Clear();
            }
        }

        /// <summary>The image of a file name, or null when there is no such readable image.</summary>
        internal static Image Load(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;
            string path = Path.IsPathRooted(fileName) ? fileName : Path.Combine(GUIGraphicsContext.Skin, "Media", fileName);
            lock (Textures)
            {
                if (!Textures.TryGetValue(path, out Image image))
                {
                    try
                    {
                        // Read through a stream and copied, so the file stays free to be replaced.
                        using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                        using (Image read = Image.FromStream(stream))
                            image = new Bitmap(read);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                    Textures[path] = image;
                }
                return image;
            }
        }
    }

    public static class GUIWaitCursor
    {
        public static bool IsVisible { get; private set; }

        public static void Init()
        {
            IsVisible = false;
        }

        public static void Show()
        {
            IsVisible = true;
        }

        public static void Dispose()
        {
            IsVisible = false;
        }
    }

    public static class Log
    {
        public static void Debug(string format, params object[] arg)
        {
            Trace.WriteLine(arg.Length == 0 ? format : string.Format(format, arg));
        }
    }
}
