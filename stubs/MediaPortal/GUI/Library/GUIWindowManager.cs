// Stand-in for the MediaPortal host (not MediaPortal itself): the windows registered by id, the
// active one, the dialogs shown above it, and the drawing of all of them on the host's form.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using MediaPortal.Dialogs;
using MediaPortal.Player;

namespace MediaPortal.GUI.Library
{
    public static class GUIWindowManager
    {
        private static readonly Dictionary<int, GUIWindow> Windows = new Dictionary<int, GUIWindow>();
        private static readonly Stack<int> History = new Stack<int>();
        private static readonly List<GUIWindow> Dialogs = new List<GUIWindow>();

        static GUIWindowManager()
        {
            Clear();
        }

        public static int ActiveWindow { get; private set; } = -1;

        /// <summary>
        /// Forgets every window, as a new start of the host would, and registers the host's own:
        /// the dialogs and the full-screen video window. Playback and pending answers end too.
        /// </summary>
        public static void Clear()
        {
            Windows.Clear();
            History.Clear();
            Dialogs.Clear();
            ActiveWindow = -1;
            Add(new GUIDialogYesNo());
            Add(new GUIDialogProgress());
            Add(new VirtualKeyboard());
            Add(new GUIDialogOK());
            Add(new GUIDialogMenu());
            Add(new FullScreenVideoWindow());
            DialogAnswers.Clear();
            g_Player.Reset();
        }

        public static void Add(GUIWindow window)
        {
            Windows[window.GetID] = window;
        }

        public static GUIWindow GetWindow(int windowId)
        {
            return Windows.TryGetValue(windowId, out GUIWindow window) ? window : null;
        }

        /// <summary>Leaves the active window (OnPageDestroy) and opens another (OnPageLoad).</summary>
        public static void ActivateWindow(int windowId)
        {
            Activate(windowId, true);
        }

        public static void ShowPreviousWindow()
        {
            if (History.Count > 0)
                Activate(History.Pop(), false);
        }

        private static void Activate(int windowId, bool remember)
        {
            GUIWindow window = GetWindow(windowId);
            if (window == null)
                return;
            GUIWindow old = GetWindow(ActiveWindow);
            old?.PageDestroy(windowId);
            if (remember && old != null)
                History.Push(ActiveWindow);
            ActiveWindow = windowId;
            window.PageLoad();
        }

        /// <summary>An action goes to the dialog on top, else to the active window.</summary>
        public static void OnAction(Action action)
        {
            GUIWindow target = Dialogs.Count > 0 ? Dialogs[Dialogs.Count - 1] : GetWindow(ActiveWindow);
            target?.OnAction(action);
        }

        internal static void ShowDialog(GUIWindow dialog)
        {
            Dialogs.Remove(dialog);
            Dialogs.Add(dialog);
            GUIGraphicsContext.form?.Invalidate();
        }

        internal static void CloseDialog(GUIWindow dialog)
        {
            Dialogs.Remove(dialog);
            GUIGraphicsContext.form?.Invalidate();
        }

        /// <summary>Draws the active window, the dialogs above it and the wait cursor.</summary>
        public static void Render(Graphics graphics)
        {
            graphics.Clear(Color.Black);
            graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            graphics.PixelOffsetMode = PixelOffsetMode.Half;
            GetWindow(ActiveWindow)?.Render(graphics);
            foreach (GUIWindow dialog in Dialogs.ToArray())
                dialog.Render(graphics);
            if (GUIWaitCursor.IsVisible)
                graphics.DrawString("Patientez...", GUIGraphicsContext.Font, Brushes.Yellow, 20, GUIGraphicsContext.OverScanHeight - 40);
        }
    }
}
