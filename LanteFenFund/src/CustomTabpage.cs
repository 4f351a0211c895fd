using System;
using System.Windows.Forms;

namespace LanteFen.Fund
{
    /// <summary>
    /// A main-window tab. Every tab owns a browser at about:blank, so the refresh, back and
    /// forward buttons work on any tab; only a web tab adds it to its controls, which leaves a
    /// view tab's own view as Controls[0].
    /// </summary>
    public class CustomTabpage : LanteFen.WinformComponents.TabPageEx
    {
        public WebBrowser webBrowser;
        private string _navigate;

        public CustomTabpage()
        {
            webBrowser = new WebBrowser();
            webBrowser.Dock = DockStyle.Fill;
            webBrowser.Url = new Uri("about:blank");
        }

        /// <summary>
        /// The page this tab shows; setting it puts the browser on the tab and opens the page.
        /// </summary>
        public string Navigate
        {
            get { return _navigate; }
            set
            {
                _navigate = value;
                if (!Controls.Contains(webBrowser))
                    Controls.Add(webBrowser);
                webBrowser.Navigate(value);
            }
        }
    }
}
