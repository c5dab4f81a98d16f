// Stand-in for the MediaPortal host (not MediaPortal itself): the dialogs the plug-ins open.
// DoModal waits for a person's answer: on the host's form the dialog is drawn and takes the keys;
// an answer given beforehand through DialogAnswers is taken at once instead.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MediaPortal.GUI.Library;
using Action = MediaPortal.GUI.Library.Action;

namespace MediaPortal.Dialogs
{
    /// <summary>Answers given ahead of the dialogs that will wait for them, first given first taken.</summary>
    public static class DialogAnswers
    {
        private static readonly Queue<object> Answers = new Queue<object>();

        /// <summary>
        /// A menu takes the index chosen (-1 for none), a yes/no dialog a bool, the keyboard the
        /// text typed (null cancels), the OK dialog anything. A Func&lt;GUIWindow, object&gt; is
        /// called with the dialog shown, to read it, and gives the answer.
        /// </summary>
        public static void Give(object answer)
        {
            Answers.Enqueue(answer);
        }

        internal static void Clear()
        {
            Answers.Clear();
        }

        internal static bool TryTake(GUIWindow dialog, out object answer)
        {
            answer = null;
            if (Answers.Count == 0)
                return false;
            answer = Answers.Dequeue();
            if (answer is Func<GUIWindow, object> read)
                answer = read(dialog);
            return true;
        }
    }

    public abstract class GUIDialogWindow : GUIWindow
    {
        private bool _waiting;
        private string _heading = "";
        private readonly string[] _lines = new string[5];

        public void SetHeading(string strLine)
        {
            _heading = strLine ?? "";
        }

        public void SetLine(int iLine, string strLine)
        {
            _lines[iLine] = strLine;
        }

        /// <summary>
        /// parentId is ignored here, unlike MediaPortal, which looks up the parent window with it.
        /// </summary>
        public void DoModal(int parentId)
        {
            if (DialogAnswers.TryTake(this, out object answer))
            {
                TakeAnswer(answer);
            }
            else
            {
                Form form = GUIGraphicsContext.form;
                if (form == null || !form.Visible)
                    throw new InvalidOperationException("Nobody is there to answer the dialog: " + this);
                Show();
                _waiting = true;
                while (_waiting && form.Visible)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            Close();
        }

        public void Close()
        {
            GUIWindowManager.CloseDialog(this);
            _waiting = false;
            _heading = "";
            Array.Clear(_lines, 0, _lines.Length);
            ClearContent();
        }

        protected void Show()
        {
            GUIWindowManager.ShowDialog(this);
        }

        /// <summary>Ends DoModal with the answer the person gave on the form.</summary>
        protected void Answered(object answer)
        {
            TakeAnswer(answer);
            _waiting = false;
        }

        protected abstract void TakeAnswer(object answer);

        protected virtual void ClearContent()
        {
        }

        protected virtual IEnumerable<string> Content()
        {
            return _lines.Where(line => !string.IsNullOrEmpty(line));
        }

        /// <summary>What the dialog shows: its heading, then a line each.</summary>
        public override string ToString()
        {
            return string.Join("\n", new[] { _heading }.Concat(Content()));
        }

        public override void Render(Graphics graphics)
        {
            string[] lines = ToString().Split('\n');
            var box = new Rectangle(340, 120, 600, 60 + 30 * lines.Length);
            graphics.FillRectangle(Brushes.MidnightBlue, box);
            graphics.DrawRectangle(Pens.White, box);
            for (int i = 0; i < lines.Length; i++)
                graphics.DrawString(lines[i], GUIGraphicsContext.Font, i == 0 ? Brushes.Gold : Brushes.White, box.X + 20, box.Y + 20 + 30 * i);
        }
    }

    public class GUIDialogMenu : GUIDialogWindow
    {
        private readonly List<string> _items = new List<string>();
        private int _cursor;

        public override int GetID { get => (int)Window.WINDOW_DIALOG_MENU; set { } }
        /// <summary>
        /// ShowQuickNumbers is stored but changes nothing shown here, whereas MediaPortal numbers
        /// the menu items when it is set.
        /// </summary>
        public bool ShowQuickNumbers { get; set; }
        public int SelectedLabel { get; private set; } = -1;

        public void Reset()
        {
            Close();
            SelectedLabel = -1;
        }

        public void Add(string strLabel)
        {
            _items.Add(strLabel);
        }

        protected override void TakeAnswer(object answer)
        {
            SelectedLabel = (int)answer;
        }

        protected override void ClearContent()
        {
            _items.Clear();
            _cursor = 0;
        }

        protected override IEnumerable<string> Content()
        {
            return _items.Select((item, i) => (i == _cursor ? "> " : "  ") + item);
        }

        public override void OnAction(Action action)
        {
            switch (action.wID)
            {
                case Action.ActionType.ACTION_MOVE_UP:
                    _cursor = Math.Max(0, _cursor - 1);
                    break;
                case Action.ActionType.ACTION_MOVE_DOWN:
                    _cursor = Math.Min(_items.Count - 1, _cursor + 1);
                    break;
                case Action.ActionType.ACTION_SELECT_ITEM:
                    Answered(_items.Count > 0 ? _cursor : -1);
                    break;
                case Action.ActionType.ACTION_PREVIOUS_MENU:
                    Answered(-1);
                    break;
            }
        }
    }

    public class GUIDialogYesNo : GUIDialogWindow
    {
        private bool _yes;

        public override int GetID { get => (int)Window.WINDOW_DIALOG_YES_NO; set { } }
        public bool IsConfirmed { get; private set; }

        public void Reset()
        {
            Close();
            IsConfirmed = false;
        }

        protected override void TakeAnswer(object answer)
        {
            IsConfirmed = (bool)answer;
        }

        protected override void ClearContent()
        {
            _yes = false;
        }

        protected override IEnumerable<string> Content()
        {
            // The buttons read OUI and NON whatever the language, whereas MediaPortal takes their
            // text from its localised strings.
            return base.Content().Concat(new[] { _yes ? "[OUI]   NON" : " OUI   [NON]" });
        }

        public override void OnAction(Action action)
        {
            switch (action.wID)
            {
                case Action.ActionType.ACTION_MOVE_LEFT:
                case Action.ActionType.ACTION_MOVE_RIGHT:
                    _yes = !_yes;
                    break;
                case Action.ActionType.ACTION_SELECT_ITEM:
                    Answered(_yes);
                    break;
                case Action.ActionType.ACTION_PREVIOUS_MENU:
                    Answered(false);
                    break;
            }
        }
    }

    public class GUIDialogOK : GUIDialogWindow
    {
        public override int GetID { get => (int)Window.WINDOW_DIALOG_OK; set { } }

        protected override void TakeAnswer(object answer)
        {
        }

        public override void OnAction(Action action)
        {
            if (action.wID == Action.ActionType.ACTION_SELECT_ITEM || action.wID == Action.ActionType.ACTION_PREVIOUS_MENU)
                Answered(null);
        }
    }

    /// <summary>
    /// Typed characters go straight into Text, with no on-screen key grid as in MediaPortal's
    /// keyboard.
    /// </summary>
    public class VirtualKeyboard : GUIDialogWindow
    {
        public override int GetID { get => (int)Window.WINDOW_VIRTUAL_KEYBOARD; set { } }
        public string Text { get; set; } = "";
        public bool IsConfirmed { get; private set; }

        public void Reset()
        {
            Close();
            Text = "";
            IsConfirmed = false;
        }

        protected override void TakeAnswer(object answer)
        {
            IsConfirmed = answer != null;
            if (IsConfirmed)
                Text = (string)answer;
        }

        protected override IEnumerable<string> Content()
        {
            return new[] { Text + "_" };
        }

        public override void OnAction(Action action)
        {
            switch (action.wID)
            {
                case Action.ActionType.ACTION_KEY_PRESSED:
                    Text += action.Key;
                    break;
                case Action.ActionType.ACTION_PREV_ITEM:
                    if (Text.Length > 0)
                        Text = Text.Substring(0, Text.Length - 1);
                    break;
                case Action.ActionType.ACTION_SELECT_ITEM:
                    Answered(Text);
                    break;
                case Action.ActionType.ACTION_PREVIOUS_MENU:
                    Answered(null);
                    break;
            }
        }
    }

    /// <summary>Shown while the plug-in works; it waits for nobody.</summary>
    public class GUIDialogProgress : GUIDialogWindow
    {
        private int _percentage;
        private bool _bar;

        public override int GetID { get => (int)Window.WINDOW_DIALOG_PROGRESS; set { } }

        public void StartModal(int parentId)
        {
            Show();
        }

        public void SetPercentage(int iPercentage)
        {
            _percentage = iPercentage;
        }

        public void ShowProgressBar(bool bOnOff)
        {
            _bar = bOnOff;
        }

        /// <summary>Lets the host draw the dialog now.</summary>
        public void Progress()
        {
            GUIGraphicsContext.form?.Refresh();
        }

        protected override void TakeAnswer(object answer)
        {
        }

        protected override IEnumerable<string> Content()
        {
            return _bar ? base.Content().Concat(new[] { new string('|', _percentage / 4) + " " + _percentage + " %" }) : base.Content();
        }
    }
}
