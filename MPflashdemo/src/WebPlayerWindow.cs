/*
 * Hosts a WinForms WebBrowser control over the MediaPortal graphics form and shows one fixed web
 * page in it as a plugin window. Init adds the browser, hidden, to the main form and loads the
 * skin file. OnPageLoad shows a wait cursor, centres the browser, subscribes to DocumentCompleted
 * and starts navigation. The handler unsubscribes, shows the browser and disposes the cursor.
 * OnPageDestroy blanks and hides the browser, and DeInit disposes it. The ISetupForm members
 * register the plugin under the same id, 9990, that GetID returns.
 */
using System;
using System.Windows.Forms;

using MediaPortal;
using MediaPortal.GUI;
using MediaPortal.GUI.Library;
using System.Drawing;

namespace MPflashdemo
{
    public class WebPlayerWindow : GUIWindow, ISetupForm
    {
        #region SetupForm
        public string PluginName()
        {
            return "MPonDemand";
        }

        public string Description()
        {
            return "Watch Tv on demand";
        }

        public string Author()
        {
            return "Mibevel";
        }

        public void ShowPlugin()
        {
            MessageBox.Show("Nothing to configure, this is just an example");
        }

        public bool CanEnable()
        {
            return true;
        }

        /// <summary>
        /// Must stay equal to the value GetID returns, since both identify this window.
        /// </summary>
        public int GetWindowId()
        {
            return 9990;
        }

        public bool DefaultEnabled()
        {
            return true;
        }

        public bool HasSetup()
        {
            return true;
        }

        /// <summary>
        /// Returning true adds a home button labelled with the plugin name and no images.
        /// </summary>
        public bool GetHome(out string strButtonText, out string strButtonImage,
            out string strButtonImageFocus, out string strPictureImage)
        {
            strButtonText = PluginName();
            strButtonImage = String.Empty;
            strButtonImageFocus = String.Empty;
            strPictureImage = String.Empty;
            return true;
        }
        #endregion

        System.Windows.Forms.WebBrowser _webBrowser = new System.Windows.Forms.WebBrowser();

        public WebPlayerWindow()
        {
            
        }

        public override bool Init()
        {
            // The browser is a native control drawn above the GUI, so it starts hidden and is only
            // shown once a page has loaded.
            GUIGraphicsContext.form.Controls.Add(_webBrowser);
            _webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            _webBrowser.Name = "webBrowser1";
            _webBrowser.Size = new System.Drawing.Size(512, 310);
            _webBrowser.TabIndex = 0;
            _webBrowser.ScrollBarsEnabled = false;
            _webBrowser.ScriptErrorsSuppressed = true;
            _webBrowser.IsWebBrowserContextMenuEnabled = false;
            _webBrowser.Visible = false;
            // Init succeeds only if this skin file loads.
            return Load(GUIGraphicsContext.Skin + @"\MPflashdemo.xml");
        }

        public override void DeInit()
        {
            _webBrowser.Visible = false;
            _webBrowser.Dispose();
            GUIGraphicsContext.form.Focus();
            base.DeInit();
        }

        public override int GetID
        {
            get { return 9990; }
            // The setter ignores assignments so the id stays fixed.
            set { }
        }


        protected override void OnPageLoad()
        {
            GUIWaitCursor.Init();
            GUIWaitCursor.Show();
            // Subtracting half the 512x310 size centres the browser; with an overscan area of
            // 1280x720 the location is (384, 205).
            _webBrowser.Location = new System.Drawing.Point(GUIGraphicsContext.OverScanWidth / 2 - 256, GUIGraphicsContext.OverScanHeight / 2 - 155);
            // Added on every visit and removed again by the handler itself, so each visit holds at
            // most one subscription.
            _webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(_webBrowser_DocumentCompleted);
            _webBrowser.Navigate("http://www.channel4.com/programmes/hollyoaks/4od/player/3137286");
            base.OnPageLoad();
        }


        protected override void OnPageDestroy(int new_windowId)
        {
            base.OnPageDestroy(new_windowId);
            // Loading a blank page stops the current page, and the DocumentCompleted handler
            // recognises this load by its URL.
            _webBrowser.Navigate("about:blank");
            _webBrowser.Visible = false;
            GUIGraphicsContext.form.Focus();
        }

        private void _webBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            // Removed on the first completed document so later loads within the same visit don't
            // run this again.
            _webBrowser.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(_webBrowser_DocumentCompleted);
            // Leaving the screen navigates to about:blank, and that load must not make the browser
            // visible again; a visit left before its page finished ends here, with its wait cursor.
            if (_webBrowser.Url.AbsoluteUri == "about:blank")
            {
                GUIWaitCursor.Dispose();
                return;
            }
            // Any exception from showing the browser is swallowed, and finally still disposes the
            // wait cursor.
            try
            {
                _webBrowser.Visible = true;
            }
            catch { }
            finally
            {
                GUIWaitCursor.Dispose();
            }
        }

    }
}
