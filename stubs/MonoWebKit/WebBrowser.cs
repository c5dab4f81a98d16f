// Stand-in for a web browser engine, a renderer that is not rebuilt: Mono's WebBrowser control has
// no engine on Linux, and takes this one when MONO_BROWSER_ENGINE=webkit. It fetches and draws
// nothing but the address: a navigation starts at once and finishes once the window's messages
// run, as a page loads while the program goes on, and the document knows its address.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private string _url;
        private Control _control;
        private readonly IDocument _document;

        public WebBrowser()
        {
            _document = (IDocument)new DocumentProxy(this).GetTransparentProxy();
        }

        public bool Initialized { get; private set; }
        public IWindow Window => null;
        public IDocument Document => _url == null ? null : _document;
        public bool Offline { get; set; }
        public INavigation Navigation => this;
        public bool CanGoBack => false;
        public bool CanGoForward => false;
        public int HistoryCount => 0;

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        /// <summary>Takes the control's window, where the address of the page is written.</summary>
        public bool Load(IntPtr handle, int width, int height)
        {
            Control control = _control = Control.FromHandle(handle);
            if (control != null)
                control.Paint += (sender, e) =>
                {
                    e.Graphics.Clear(Color.White);
                    e.Graphics.DrawString(_url ?? "", control.Font, Brushes.Black, 10, 10);
                };
            Initialized = true;
            return true;
        }

        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { }

        public void Go(string url)
        {
            Go(url, LoadFlags.None);
        }

        public void Go(string url, LoadFlags flags)
        {
            LoadStarted?.Invoke(this, new LoadStartedEventArgs(url, ""));
            _url = url;
            // A later navigation replaces one that has not finished.
            if (_control != null)
                _control.BeginInvoke(new MethodInvoker(() => { if (_url == url) Reload(); }));
            else
                Reload();
        }

        public void Reload()
        {
            if (_url == null)
                return;
            LoadCommited?.Invoke(this, new LoadCommitedEventArgs(_url));
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(1, 1));
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs(_url));
        }

        public void Reload(ReloadOption option) { Reload(); }
        public void Go(int offset) { }
        public void Go(int offset, bool relative) { }
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { }
        public void Stop() { }

        /// <summary>The document: its address, and nothing else of a page.</summary>
        private class DocumentProxy : RealProxy
        {
            private readonly WebBrowser _browser;

            public DocumentProxy(WebBrowser browser) : base(typeof(IDocument))
            {
                _browser = browser;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "get_Url")
                    return new ReturnMessage(_browser._url, null, 0, call.LogicalCallContext, call);
                return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }
    }
}
