// Stand-in for the MediaPortal host (not MediaPortal itself): windows, their skin files, the
// actions a remote or keyboard sends, and the plug-in registration interface.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace MediaPortal.GUI.Library
{
    public interface ISetupForm
    {
        string PluginName();
        string Description();
        string Author();
        void ShowPlugin();
        bool CanEnable();
        int GetWindowId();
        bool DefaultEnabled();
        bool HasSetup();
        bool GetHome(out string strButtonText, out string strButtonImage, out string strButtonImageFocus, out string strPictureImage);
    }

    public class Action
    {
        public enum ActionType
        {
            ACTION_INVALID = 0,
            ACTION_MOVE_LEFT = 1,
            ACTION_MOVE_RIGHT = 2,
            ACTION_MOVE_UP = 3,
            ACTION_MOVE_DOWN = 4,
            ACTION_SELECT_ITEM = 7,
            ACTION_PREVIOUS_MENU = 10,
            ACTION_PREV_ITEM = 15,
            ACTION_KEY_PRESSED = 93,
            ACTION_CONTEXT_MENU = 117
        }

        public Action(ActionType wID)
        {
            this.wID = wID;
        }

        /// <summary>A typed character, for the dialogs that take text.</summary>
        public Action(char key)
        {
            wID = ActionType.ACTION_KEY_PRESSED;
            Key = key;
        }

        public ActionType wID { get; set; }
        public char Key { get; }
    }

    public class GUIWindow
    {
        public enum Window
        {
            WINDOW_HOME = 0,
            WINDOW_DIALOG_YES_NO = 100,
            WINDOW_DIALOG_PROGRESS = 101,
            WINDOW_VIRTUAL_KEYBOARD = 1002,
            WINDOW_DIALOG_OK = 2002,
            WINDOW_FULLSCREEN_VIDEO = 2005,
            WINDOW_DIALOG_MENU = 2012
        }

        /// <summary>The controls read from the skin file, in drawing order.</summary>
        public List<GUIControl> Children { get; } = new List<GUIControl>();

        public virtual int GetID { get; set; }

        public virtual bool Init()
        {
            return true;
        }

        public virtual void DeInit()
        {
        }

        /// <summary>
        /// Escape returning to the previous window is all this stub does, whereas MediaPortal's
        /// window also moves focus among its controls on the arrow keys.
        /// </summary>
        public virtual void OnAction(Action action)
        {
            if (action.wID == Action.ActionType.ACTION_PREVIOUS_MENU)
                GUIWindowManager.ShowPreviousWindow();
        }

        protected virtual void OnPageLoad()
        {
        }

        protected virtual void OnPageDestroy(int new_windowId)
        {
        }

        internal void PageLoad()
        {
            OnPageLoad();
        }

        internal void PageDestroy(int newWindowId)
        {
            OnPageDestroy(newWindowId);
        }

        public virtual void Render(Graphics graphics)
        {
            foreach (GUIControl control in Children.ToArray())
                if (control.Visible)
                    control.Render(graphics);
        }

        /// <summary>
        /// Reads a skin file: one control per control element, then every field marked
        /// [SkinControl(id)] gets the control of that id. False when the file is missing.
        /// </summary>
        public bool Load(string skinFileName)
        {
            if (!File.Exists(skinFileName))
                return false;
            var document = new XmlDocument();
            document.Load(skinFileName);
            Children.Clear();
            foreach (XmlElement element in document.SelectNodes("/window/controls/control"))
            {
                GUIControl control;
                switch (Text(element, "type"))
                {
                    case "image":
                        var image = new GUIImage();
                        image.SetFileName(Text(element, "texture"));
                        control = image;
                        break;
                    case "label":
                        string color = Text(element, "textcolor");
                        control = new GUILabelControl
                        {
                            Label = Text(element, "label"),
                            TextColor = color == "" ? 0xFFFFFFFF : long.Parse(color, NumberStyles.HexNumber)
                        };
                        break;
                    case "textboxscrollup":
                        control = new GUITextScrollUpControl { Label = Text(element, "label") };
                        break;
                    // Controls of any other type are left out here, whereas MediaPortal builds
                    // every control type its skin files name.
                    default:
                        continue;
                }
                control.GetID = Number(element, "id");
                control.XPosition = Number(element, "posX");
                control.YPosition = Number(element, "posY");
                control.Width = Number(element, "width");
                control.Height = Number(element, "height");
                Children.Add(control);
            }
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attribute = field.GetCustomAttribute<SkinControlAttribute>();
                GUIControl control = attribute == null ? null : Children.Find(c => c.GetID == attribute.ID && field.FieldType.IsInstanceOfType(c));
                if (control != null)
                    field.SetValue(this, control);
            }
            return true;
        }

        private static string Text(XmlElement element, string name)
        {
            return element[name]?.InnerText.Trim() ?? "";
        }

        private static int Number(XmlElement element, string name)
        {
            string text = Text(element, name);
            return text == "" ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
