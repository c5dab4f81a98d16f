// Stand-in for the MediaPortal host's video player (not MediaPortal itself), a device that is not
// rebuilt: it decodes nothing. It holds the file played and a position that advances with time
// from the start of play and with seeks, over the length that the file's header states: a first
// line "length=<seconds>". The full-screen window shows the file, the position and the length.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MediaPortal.GUI.Library;
using MediaPortal.Util;
using Action = MediaPortal.GUI.Library.Action;

namespace MediaPortal.Player
{
    public abstract class IPlayer
    {
        public abstract bool GetResumeState(out byte[] resumeData);
        public abstract bool SetResumeState(byte[] resumeData);
    }

    public static class g_Player
    {
        public enum MediaType
        {
            Video,
            TV,
            Radio,
            Music,
            Recording,
            Unknown
        }

        public delegate void StoppedHandler(MediaType type, int stoptime, string filename);
        public delegate void EndedHandler(MediaType type, string filename);

        public static event StoppedHandler PlayBackStopped;
        public static event EndedHandler PlayBackEnded;

        private static string _file;
        private static double _seekPosition;
        private static DateTime _seekTime;

        public static bool Playing => _file != null;
        public static string CurrentFile => _file ?? "";
        public static double Duration { get; private set; }
        public static IPlayer Player { get; } = new ResumablePlayer();

        public static double CurrentPosition =>
            Playing ? Math.Min(Duration, _seekPosition + (DateTime.Now - _seekTime).TotalSeconds) : 0;

        /// <summary>Plays a DVD from its VIDEO_TS.IFO; false for any other file.</summary>
        public static bool PlayDVD(string strPath)
        {
            return strPath.EndsWith("VIDEO_TS.IFO", StringComparison.OrdinalIgnoreCase) && Play(strPath);
        }

        /// <summary>Plays a file; false when it cannot be read.</summary>
        public static bool Play(string strFile)
        {
            if (Playing)
                Stop();
            byte[] header = new byte[256];
            try
            {
                using (var stream = File.OpenRead(DaemonTools.FileOnDrive(strFile)))
                    Array.Resize(ref header, stream.Read(header, 0, header.Length));
            }
            catch (IOException)
            {
                return false;
            }
            Match length = Regex.Match(Encoding.ASCII.GetString(header), @"^length=(\d+)", RegexOptions.IgnoreCase);
            Duration = length.Success ? double.Parse(length.Groups[1].Value) : 0;
            _file = strFile;
            SeekAbsolute(0);
            return true;
        }

        public static void SeekAbsolute(double dTime)
        {
            if (!Playing)
                return;
            _seekPosition = Math.Max(0, Math.Min(Duration, dTime));
            _seekTime = DateTime.Now;
            Process();
        }

        /// <summary>Raises PlayBackStopped with the whole seconds reached.</summary>
        public static void Stop()
        {
            if (!Playing)
                return;
            PlayBackStopped?.Invoke(MediaType.Video, (int)CurrentPosition, _file);
            End();
        }

        /// <summary>Called by the host on every frame: at the end of the file, raises PlayBackEnded.</summary>
        public static void Process()
        {
            if (Playing && CurrentPosition >= Duration)
            {
                PlayBackEnded?.Invoke(MediaType.Video, _file);
                End();
            }
        }

        public static void ShowFullScreenWindow()
        {
            GUIWindowManager.ActivateWindow((int)GUIWindow.Window.WINDOW_FULLSCREEN_VIDEO);
        }

        private static void End()
        {
            _file = null;
            if (GUIWindowManager.ActiveWindow == (int)GUIWindow.Window.WINDOW_FULLSCREEN_VIDEO)
                GUIWindowManager.ShowPreviousWindow();
        }

        internal static void Reset()
        {
            PlayBackStopped = null;
            PlayBackEnded = null;
            _file = null;
            Duration = 0;
        }

        /// <summary>The resume state is the position reached, which SetResumeState seeks back to.</summary>
        private class ResumablePlayer : IPlayer
        {
            public override bool GetResumeState(out byte[] resumeData)
            {
                resumeData = BitConverter.GetBytes(CurrentPosition);
                return Playing;
            }

            public override bool SetResumeState(byte[] resumeData)
            {
                if (resumeData == null || resumeData.Length != sizeof(double))
                    return false;
                SeekAbsolute(BitConverter.ToDouble(resumeData, 0));
                return true;
            }
        }
    }

    /// <summary>The playback view: left/right seek 30 s, up/down 5 min, select stops.</summary>
    public class FullScreenVideoWindow : GUIWindow
    {
        public override int GetID { get => (int)Window.WINDOW_FULLSCREEN_VIDEO; set { } }

        public override void OnAction(Action action)
        {
            double step = 0;
            switch (action.wID)
            {
                case Action.ActionType.ACTION_MOVE_LEFT: step = -30; break;
                case Action.ActionType.ACTION_MOVE_RIGHT: step = 30; break;
                case Action.ActionType.ACTION_MOVE_DOWN: step = -300; break;
                case Action.ActionType.ACTION_MOVE_UP: step = 300; break;
                case Action.ActionType.ACTION_SELECT_ITEM:
                    g_Player.Stop();
                    return;
                default:
                    base.OnAction(action);
                    return;
            }
            g_Player.SeekAbsolute(g_Player.CurrentPosition + step);
        }

        public override void Render(Graphics graphics)
        {
            var bar = new Rectangle(100, 600, 1080, 20);
            graphics.DrawString(g_Player.CurrentFile, GUIGraphicsContext.Font, Brushes.White, 100, 540);
            graphics.DrawString(Clock(g_Player.CurrentPosition) + " / " + Clock(g_Player.Duration), GUIGraphicsContext.Font, Brushes.White, 100, 630);
            graphics.DrawRectangle(Pens.White, bar);
            if (g_Player.Duration > 0)
                graphics.FillRectangle(Brushes.SteelBlue, bar.X, bar.Y, (int)(bar.Width * g_Player.CurrentPosition / g_Player.Duration), bar.Height);
        }

        private static string Clock(double seconds)
        {
            return TimeSpan.FromSeconds(Math.Floor(seconds)).ToString(@"hh\:mm\:ss");
        }
    }
}
