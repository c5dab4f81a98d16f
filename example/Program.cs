// Example host: does MediaPortal's part, and no more, so that a person can open both plug-ins.
// Keys: arrows move, Enter selects, Backspace goes back, F9 opens the context menu, Escape
// returns to the home list, F2 opens a plug-in's setup from the home list.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MediaPortal.GUI.Library;
using MediaPortal.Player;
using MediaPortal.Profile;
using Action = MediaPortal.GUI.Library.Action;

namespace Host
{
    /// <summary>
    /// Stands in for MediaPortal's main loop. Main builds the form, Start registers the windows, a
    /// timer drives playback and repainting, and the form turns keys into actions for whichever
    /// window GUIWindowManager has active.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Keys in this table become actions for the active window, while printable characters come
        /// through KeyPress instead. Keys carries modifiers, so Shift+Left, for example, matches no
        /// entry.
        /// </summary>
        private static readonly Dictionary<Keys, Action.ActionType> KeyActions = new Dictionary<Keys, Action.ActionType>
        {
            { Keys.Left, Action.ActionType.ACTION_MOVE_LEFT },
            { Keys.Right, Action.ActionType.ACTION_MOVE_RIGHT },
            { Keys.Up, Action.ActionType.ACTION_MOVE_UP },
            { Keys.Down, Action.ActionType.ACTION_MOVE_DOWN },
            { Keys.Enter, Action.ActionType.ACTION_SELECT_ITEM },
            { Keys.Back, Action.ActionType.ACTION_PREV_ITEM },
            { Keys.F9, Action.ActionType.ACTION_CONTEXT_MENU },
            { Keys.Escape, Action.ActionType.ACTION_PREVIOUS_MENU }
        };

        /// <summary>Starts the host; the argument, if any, is the path of MediaPortal.xml.</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length > 0)
                MPSettings.ConfigFile = Path.GetFullPath(args[0]);
            // The form is shown before Start so that it is already visible when a dialog's DoModal
            // checks it, since DoModal throws on a hidden form when no answer was given.
            var form = new MainForm();
            form.Show();
            HomeWindow home = Start(form);
            // This is a Windows Forms timer, so each tick runs on the UI thread between key
            // events. About ten times a second it lets g_Player do its work and repaints.
            var frame = new Timer { Interval = 100 };
            frame.Tick += (sender, e) =>
            {
                g_Player.Process();
                form.Invalidate();
            };
            frame.Start();
            // The timer stops first so that no tick runs while the plug-ins are being
            // de-initialised.
            form.FormClosing += (sender, e) =>
            {
                frame.Stop();
                foreach (GUIWindow plugin in home.Plugins.OfType<GUIWindow>())
                    plugin.DeInit();
            };
            Application.Run(form);
        }

        /// <summary>
        /// Sets the screen context on the form, creates, registers and initialises the plug-ins,
        /// and opens the home list that shows them.
        /// </summary>
        public static HomeWindow Start(Form form)
        {
            form.ClientSize = new Size(1280, 720);
            GUIGraphicsContext.form = form;
            GUIGraphicsContext.Skin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "skin");
            GUIGraphicsContext.SkinSize = new Size(1280, 720);
            GUIGraphicsContext.OverScanWidth = 1280;
            GUIGraphicsContext.OverScanHeight = 720;
            GUIWindowManager.Clear();
            // Each plug-in must be both a GUIWindow and an ISetupForm, or the Cast throws when the
            // HomeWindow constructor enumerates it. The home list is built before any Init runs.
            var plugins = new GUIWindow[] { new SMC.Plugin(), new MPflashdemo.WebPlayerWindow() };
            var home = new HomeWindow(plugins.Cast<ISetupForm>());
            GUIWindowManager.Add(home);
            foreach (GUIWindow plugin in plugins)
            {
                GUIWindowManager.Add(plugin);
                plugin.Init();
            }
            GUIWindowManager.ActivateWindow(home.GetID);
            return home;
        }

        private class MainForm : Form
        {
            public MainForm()
            {
                Text = "MediaPortal (stand-in)";
                DoubleBuffered = true;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                Paint += (sender, e) => GUIWindowManager.Render(e.Graphics);
                KeyPress += (sender, e) =>
                {
                    // Enter, Backspace and Escape also arrive here as control characters. They are
                    // dropped because HandleKey already turned those keys into actions, so each
                    // press acts once.
                    if (!char.IsControl(e.KeyChar))
                        GUIWindowManager.OnAction(new Action(e.KeyChar));
                };
            }

            /// <summary>
            /// Arrows, Enter and Escape are caught here before the form's own handling, and true
            /// stops them going further.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                return HandleKey(keyData) || base.ProcessCmdKey(ref msg, keyData);
            }

            /// <summary>Keys that come while a dialog waits, which skip ProcessCmdKey.</summary>
            protected override void OnKeyDown(KeyEventArgs e)
            {
                e.Handled = HandleKey(e.KeyData);
                base.OnKeyDown(e);
            }

            private bool HandleKey(Keys key)
            {
                // F2 opens setup only while the home list is active. Elsewhere F2 matches no
                // KeyActions entry, so the method returns false.
                if (key == Keys.F2 && GUIWindowManager.GetWindow(GUIWindowManager.ActiveWindow) is HomeWindow home)
                    home.ShowSetup();
                else if (KeyActions.TryGetValue(key, out Action.ActionType action))
                    GUIWindowManager.OnAction(new Action(action));
                else
                    return false;
                Invalidate();
                return true;
            }
        }
    }

    /// <summary>The home list: each plug-in's home button, with its description and author.</summary>
    public class HomeWindow : GUIWindow
    {
        /// <summary>
        /// This index points into Plugins and Children alike. The constructor adds one label for
        /// each listed plug-in, so the two lists stay in step.
        /// </summary>
        private int _cursor;

        public HomeWindow(IEnumerable<ISetupForm> plugins)
        {
            foreach (ISetupForm plugin in plugins)
            {
                // A plug-in is skipped if it cannot be enabled, is off by default or has no home
                // button. GetHome is only asked of the rest, and only its button text is kept.
                if (!plugin.CanEnable() || !plugin.DefaultEnabled() || !plugin.GetHome(out string text, out _, out _, out _))
                    continue;
                Plugins.Add(plugin);
                // Children.Count is read before the label is added, so rows fall at 100, 160, 220
                // and so on.
                Children.Add(new GUILabelControl
                {
                    XPosition = 100,
                    YPosition = 100 + 60 * Children.Count,
                    Width = 1080,
                    Height = 50,
                    Label = text + "   " + plugin.Description() + " (" + plugin.Author() + ")" + (plugin.HasSetup() ? "   [F2]" : "")
                });
            }
        }

        public List<ISetupForm> Plugins { get; } = new List<ISetupForm>();

        public override int GetID { get => (int)Window.WINDOW_HOME; set { } }

        /// <summary>
        /// This overrides the base without calling it, so Escape on the home list leads to no
        /// previous window.
        /// </summary>
        public override void OnAction(Action action)
        {
            switch (action.wID)
            {
                case Action.ActionType.ACTION_MOVE_UP:
                    _cursor = Math.Max(0, _cursor - 1);
                    break;
                case Action.ActionType.ACTION_MOVE_DOWN:
                    _cursor = Math.Min(Plugins.Count - 1, _cursor + 1);
                    break;
                case Action.ActionType.ACTION_SELECT_ITEM:
                    GUIWindowManager.ActivateWindow(Plugins[_cursor].GetWindowId());
                    break;
            }
        }

        public void ShowSetup()
        {
            if (Plugins[_cursor].HasSetup())
                Plugins[_cursor].ShowPlugin();
        }

        public override void Render(Graphics graphics)
        {
            // Colours are reset every frame from _cursor, gold on the cursor row and grey
            // elsewhere, before the labels draw.
            for (int i = 0; i < Children.Count; i++)
                ((GUILabelControl)Children[i]).TextColor = i == _cursor ? 0xFFFFD700 : 0xFFAAAAAA;
            base.Render(graphics);
        }
    }
}
