using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Host;
using MediaPortal.Dialogs;
using MediaPortal.GUI.Library;
using MediaPortal.Player;
using MediaPortal.Profile;
using Xunit;
using Action = MediaPortal.GUI.Library.Action;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the example host on a MediaPortal.xml the test writes, over folders it makes, and
    /// drives the windows as a person would: actions to the active window, answers to dialogs.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "smc" + Guid.NewGuid().ToString("N"));
        protected readonly Form Form = new Form();
        protected readonly List<string> Shown = new List<string>();
        protected HomeWindow Home;

        protected HostTest()
        {
            Directory.CreateDirectory(Root);
        }

        public virtual void Dispose()
        {
            GUIWindowManager.Clear();
            Form.Dispose();
            Directory.Delete(Root, true);
        }

        protected SMC.Plugin Smc => (SMC.Plugin)GUIWindowManager.GetWindow(5757);

        /// <summary>Writes MediaPortal.xml with a share per name (a folder of Root) and starts the host.</summary>
        protected void StartHost(string proxy, params string[] shares)
        {
            var movies = new XElement("section", new XAttribute("name", "movies"), Entry("extensions", ".avi,.mkv"));
            for (int i = 0; i < shares.Length; i++)
            {
                Directory.CreateDirectory(Share(shares[i]));
                movies.Add(Entry("sharename" + i, shares[i]), Entry("sharepath" + i, Share(shares[i])));
            }
            var profile = new XElement("profile", movies,
                new XElement("section", new XAttribute("name", "daemon"), Entry("extensions", ".iso"), Entry("drive", "E:")),
                new XElement("section", new XAttribute("name", "smc"), Entry("proxy", proxy)));
            MPSettings.ConfigFile = Path.Combine(Root, "MediaPortal.xml");
            profile.Save(MPSettings.ConfigFile);
            Home = Program.Start(Form);
        }

        private static XElement Entry(string name, string value)
        {
            return new XElement("entry", new XAttribute("name", name), value);
        }

        protected void StartSmc(params string[] shares)
        {
            StartHost(null, shares);
            Press(Action.ActionType.ACTION_SELECT_ITEM);
        }

        protected string Share(string name)
        {
            return Path.Combine(Root, name);
        }

        /// <summary>Writes a file under Root; a video's header states its length.</summary>
        protected string Write(string relativePath, string content = "length=100\n")
        {
            string path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        protected void Press(Action.ActionType action, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                GUIWindowManager.OnAction(new Action(action));
                Settle();
            }
        }

        /// <summary>
        /// Lets the form's messages run until the cover worker is done, as a person waits between
        /// two keys; the worker's end reaches the window through those messages.
        /// </summary>
        protected void Settle()
        {
            for (int i = 0; i < 1000 && (GUIWindowManager.GetWindow(5757) as SMC.Plugin)?.SMC_Explorer?.BCK_WORKER_Jaquette.IsBusy == true; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>Opens the entry of the list that shows this name.</summary>
        protected void Open(string name)
        {
            Press(Action.ActionType.ACTION_MOVE_DOWN, Array.IndexOf(Rows(), name));
            Press(Action.ActionType.ACTION_SELECT_ITEM);
        }

        /// <summary>Answers the next dialog, keeping what it showed.</summary>
        protected void Give(object answer)
        {
            DialogAnswers.Give(new Func<GUIWindow, object>(dialog =>
            {
                Shown.Add(dialog.ToString());
                return answer;
            }));
        }

        /// <summary>Chooses the menu line that ends with this label.</summary>
        protected void Choose(string label)
        {
            DialogAnswers.Give(new Func<GUIWindow, object>(dialog =>
            {
                Shown.Add(dialog.ToString());
                return dialog.ToString().Split('\n').Skip(1).ToList().FindIndex(line => line.EndsWith(label));
            }));
        }

        protected T Control<T>(int id) where T : GUIControl
        {
            return (T)Smc.Children.First(control => control.GetID == id);
        }

        protected string Title => Control<GUILabelControl>(9).Label;
        protected string Synopsis => Control<GUITextScrollUpControl>(4).Label;
        protected int CursorRow => (Control<GUIImage>(6).YPosition - 82) / 40;

        protected GUILabelControl Row(int row)
        {
            return Control<GUILabelControl>(102 + 10 * row);
        }

        /// <summary>The icon of a row (offset 1) or its watched marker (offset 3); "" when hidden.</summary>
        protected string Icon(int row, int offset)
        {
            var image = Control<GUIImage>(100 + 10 * row + offset);
            return image.Visible ? image.FileName : "";
        }

        protected string[] Rows()
        {
            return Enumerable.Range(0, 15).Select(row => Row(row).Label).TakeWhile(label => label != "").ToArray();
        }

        protected static XElement Record(string videoPath)
        {
            return XElement.Load(videoPath + ".smc");
        }

        protected string Cover => Control<GUIImage>(3).FileName;

        protected static void PlayFor(double seconds)
        {
            g_Player.SeekAbsolute(seconds);
            g_Player.Stop();
        }
    }
}
