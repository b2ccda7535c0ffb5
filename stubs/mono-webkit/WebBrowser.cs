// Stand-in for a browser engine. Mono's WebBrowser control has no engine on this machine, so its
// Document stays null; with MONO_BROWSER_ENGINE=webkit, Mono's Mono.WebBrowser.Manager loads the
// assembly named mono-webkit and creates Mono.WebKit.WebBrowser, this class. It renders nothing:
// it keeps each page as an in-memory HTML document (file: pages are read from disk and parsed,
// other addresses give an empty page) with the DOM members that WinForms' HtmlDocument and
// HtmlElement reach, raises the load events that make WinForms raise DocumentCompleted, and keeps
// the history for back, forward and reload. Members that nothing reaches throw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private readonly SynchronizationContext ui = SynchronizationContext.Current;
        private readonly List<string> history = new List<string>();
        private int current = -1;
        private Document document;
        private int navigations;

        public bool Load(IntPtr handle, int width, int height) { return true; }
        public bool Initialized { get { return true; } }
        public IDocument Document { get { return document; } }
        public INavigation Navigation { get { return this; } }
        public bool Offline { get; set; }
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { Render(Encoding.UTF8.GetString(data)); }
        public void Render(string html) { Render(html, "about:blank", "text/html"); }
        public void Render(string html, string uri, string contentType)
        {
            Show(uri, html);
        }
        public void ExecuteScript(string script) { throw new NotSupportedException(); }
        public IWindow Window { get { throw new NotSupportedException(); } }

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

        // INavigation
        public bool CanGoBack { get { return current > 0; } }
        public bool CanGoForward { get { return current < history.Count - 1; } }
        public int HistoryCount { get { return history.Count; } }

        public void Go(string url)
        {
            string uri = Absolute(url);
            history.RemoveRange(current + 1, history.Count - current - 1);
            history.Add(uri);
            current = history.Count - 1;
            Load(uri);
        }
        public void Go(string url, LoadFlags flags) { Go(url); }
        public bool Back()
        {
            if (!CanGoBack) return false;
            Load(history[--current]);
            return true;
        }
        public bool Forward()
        {
            if (!CanGoForward) return false;
            Load(history[++current]);
            return true;
        }
        /// <summary>
        /// Reads the page again at once. Mono's WebBrowser drops its Document at every Refresh, and
        /// Mono refreshes a control whenever its window's Enabled changes, as around every modal
        /// dialog: the document is back as soon as Refresh returns.
        /// </summary>
        public void Reload()
        {
            if (current >= 0) Load(history[current], true);
        }
        public void Reload(ReloadOption option) { Reload(); }
        public void Home() { throw new NotSupportedException(); }
        public void Stop() { }
        public void Go(int offset) { throw new NotSupportedException(); }
        public void Go(int offset, bool relative) { throw new NotSupportedException(); }

        /// <summary>
        /// Like a browser, takes a file address however many slashes or backslashes it has.
        /// </summary>
        private static string Absolute(string url)
        {
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                return new Uri("/" + url.Substring(5).Replace('\\', '/').TrimStart('/')).AbsoluteUri;
            return new Uri(url).AbsoluteUri;
        }

        /// <summary>
        /// Loads a page later on the UI thread, as a real engine does, or now, raising the load events.
        /// </summary>
        private void Load(string uri, bool now = false)
        {
            // A new navigation drops the one still pending, as a browser does.
            int navigation = ++navigations;
            SendOrPostCallback load = delegate
            {
                if (navigation != navigations) return;
                string html = "";
                Uri address = new Uri(uri);
                if (address.IsFile && File.Exists(address.LocalPath))
                    html = File.ReadAllText(address.LocalPath, Encoding.UTF8);
                Show(uri, html);
            };
            if (ui != null && !now) ui.Post(load, null);
            else load(null);
        }

        private void Show(string uri, string html)
        {
            LoadStartedEventArgs started = new LoadStartedEventArgs(uri, "");
            if (LoadStarted != null) LoadStarted(this, started);
            if (started.Cancel) return;
            document = new Document(uri, html);
            if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(uri));
            if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(uri));
        }
    }
}
