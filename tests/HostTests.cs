/*
 * Drives the whole host through the HostTest helpers. Each test writes share files or starts the
 * host with a list of shares, sends key actions through Press, and reads the outcome from the
 * window manager, the title, the rows and the skin controls. Home lists two plugins, SMC first and
 * the web player second, so the Home cursor decides which one a selection opens. The assertions
 * show that window 0 is Home, 5757 is SMC and 9990 is the web player.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MediaPortal.GUI.Library;
using MediaPortal.Player;
using Xunit;
using Action = MediaPortal.GUI.Library.Action;

namespace Tests
{
    public class HostTests : HostTest
    {
        [Fact]
        public void SmcIsListedAndOpensOnTheShares()
        {
            // The first argument stays null here, while SearchTests fills it with a loopback
            // address and port.
            StartHost(null, "Films", "Series");
            ISetupForm smc = Home.Plugins[0];
            Assert.Equal(new object[] { "SMC Video", "Simple Media Center v0.16", "jmartin", 5757, false }, new object[] { smc.PluginName(), smc.Description(), smc.Author(), smc.GetWindowId(), smc.HasSetup() });
            Assert.Equal(5757, ((GUIWindow)smc).GetID);

            // The Home cursor starts on the first plugin, so this selection opens SMC.
            Press(Action.ActionType.ACTION_SELECT_ITEM);

            Assert.Equal(5757, GUIWindowManager.ActiveWindow);
            Assert.Equal("Home", Title);
            Assert.Equal(new[] { "Films", "Series" }, Rows());
        }

        [Fact]
        public void FirstOpeningScalesTheSkinToTheSkinSize()
        {
            StartHost(null, "Films");
            // The skin size is set after start-up but before the first opening, because the
            // scaling is expected when SMC first opens.
            GUIGraphicsContext.SkinSize = new Size(1920, 1080);

            Press(Action.ActionType.ACTION_SELECT_ITEM);

            var background = Control<GUIImage>(2);
            Assert.Equal(new Size(1920, 1080), new Size(background.Width, background.Height));
            Assert.Equal(123, Control<GUIImage>(6).YPosition);
        }

        [Fact]
        public void ReturnVisitKeepsTheFolderAndTheCursor()
        {
            Write(@"Films/Alien.avi");
            Write(@"Films/Brazil.avi");
            StartSmc("Films");
            Open("Films");
            // This puts the cursor on Brazil, row 1. The return visit must restore that row after
            // Home comes back as window 0.
            Press(Action.ActionType.ACTION_MOVE_DOWN);
            Press(Action.ActionType.ACTION_PREVIOUS_MENU);
            Assert.Equal(0, GUIWindowManager.ActiveWindow);

            Press(Action.ActionType.ACTION_SELECT_ITEM);

            Assert.Equal("Films", Title);
            Assert.Equal(new[] { "Alien", "Brazil" }, Rows());
            Assert.Equal(1, CursorRow);
        }

        [Fact]
        public void WebPlayerSetupShowsItsMessage()
        {
            StartHost(null);
            ISetupForm player = Home.Plugins[1];
            Assert.Equal(new object[] { "MPonDemand", "Watch Tv on demand", "Mibevel", 9990, true }, new object[] { player.PluginName(), player.Description(), player.Author(), player.GetWindowId(), player.HasSetup() });
            string message = null;
            var close = new Timer { Interval = 200 };
            close.Tick += (sender, e) =>
            {
                // This runs on the UI thread while ShowSetup is blocked in its modal box. The
                // newest open form other than the host Form is taken as that box. A tick that
                // finds no such form just waits for the next tick.
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(form => form != Form);
                if (box == null)
                    return;
                // The text is read from a non-public field by reflection. The timer then stops and
                // the box is closed, which lets ShowSetup return.
                message = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                close.Stop();
                box.Close();
            };
            close.Start();

            Press(Action.ActionType.ACTION_MOVE_DOWN);
            Home.ShowSetup();

            Assert.Equal("Nothing to configure, this is just an example", message);
        }

        [Fact]
        public void WebPlayerShowsItsBrowserCentredAndHidesItOnLeaving()
        {
            // A WinForms control reports Visible as true only when its parent form is shown, so
            // the form has to be up before the browser's visibility is checked.
            Form.Show();
            StartHost(null);
            WebBrowser browser = Form.Controls.OfType<WebBrowser>().Single();
            Assert.Equal(new Size(512, 310), browser.Size);
            Assert.False(browser.Visible);

            Press(Action.ActionType.ACTION_MOVE_DOWN);
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            Assert.True(GUIWaitCursor.IsVisible);
            // The wait cursor stays up until the pending navigation is processed, and pumping
            // messages here lets it finish.
            Application.DoEvents();

            Assert.Equal(9990, GUIWindowManager.ActiveWindow);
            Assert.True(browser.Visible);
            // 384 and 205 put the 512 by 310 browser in the middle of a 1280 by 720 area: (1280 -
            // 512) / 2 = 384 and (720 - 310) / 2 = 205.
            Assert.Equal(new Point(384, 205), browser.Location);
            Assert.Equal("www.channel4.com", browser.Url.Host);
            Assert.False(GUIWaitCursor.IsVisible);

            Press(Action.ActionType.ACTION_PREVIOUS_MENU);

            Assert.Equal(0, GUIWindowManager.ActiveWindow);
            Assert.False(browser.Visible);
            Assert.Equal("about:blank", browser.Url.AbsoluteUri);

            // Leaving before any messages are pumped checks that a navigation finishing late
            // neither shows the browser again nor leaves the wait cursor up.
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            Press(Action.ActionType.ACTION_PREVIOUS_MENU);
            Application.DoEvents();
            Assert.False(browser.Visible);
            Assert.False(GUIWaitCursor.IsVisible);

            GUIWindowManager.GetWindow(9990).DeInit();
            Assert.True(browser.IsDisposed);
        }

        [Fact]
        public void OpeningTheScreenStopsAVideoStillPlaying()
        {
            StartSmc("Films");
            string video = Write(@"Films/Alien.avi");
            Open("Films");
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            g_Player.SeekAbsolute(30);

            // Leaving during playback must stop the player and save the 30-second position in the
            // video's record.
            Press(Action.ActionType.ACTION_PREVIOUS_MENU);

            Assert.Equal(5757, GUIWindowManager.ActiveWindow);
            Assert.False(g_Player.Playing);
            Assert.Equal("30", Record(video).Element("POSITION").Value);
        }
    }
}
