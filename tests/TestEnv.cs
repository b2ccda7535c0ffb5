using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Ellanor.Live.QuasaTia;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Soltavel.Tests
{
    /// <summary>
    /// The code reads its files beside the running executable (Application.StartupPath), which
    /// under dotnet test is the test host's folder: the files the program ships are copied there,
    /// and the service addresses are loaded once, before the first proxy is made, as the
    /// program's start does.
    /// </summary>
    public static class TestEnv
    {
        static readonly object gate = new object();
        static bool ready;

        public static string StartupPath { get { return Application.StartupPath; } }

        public static void Init()
        {
            lock (gate)
            {
                if (ready) return;
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceUrl.data"), Path.Combine(StartupPath, "ServiceUrl.data"), true);
                BrineDor.Properties.Config.SetBidSerUrl();
                ready = true;
            }
        }

        /// <summary>
        /// Signs a seeded servicer in to the chat service stand-in and leaves his cookies in
        /// LoginClass.CookiesCon, which every proxy call uses; returns the servicer's id.
        /// </summary>
        public static int SignIn(string account, out string session)
        {
            Init();
            LoginClass.CookiesCon = new CookieContainer();
            string companyName;
            int id = LoginClass.Login("demo", account, account + "123", out session, out companyName);
            if (id == 0) throw new InvalidOperationException("sign-in refused: " + account);
            return id;
        }

        /// <summary>
        /// The visitor's side of the stand-in: a page such as "Arrive?company=demo" or
        /// "Say?callerId=1001&amp;text=hi"; returns its plain-text answer.
        /// </summary>
        public static string Visitor(string page)
        {
            using (WebClient web = new WebClient())
            {
                web.Encoding = Encoding.UTF8;
                return web.DownloadString("http://chat.example/Visitor/" + page);
            }
        }

        /// <summary>
        /// WinForms wants its own synchronization context on the test's thread, and the browser
        /// engine stand-in (stubs/mono-webkit) in place of Mono's missing one.
        /// </summary>
        public static void UseWinForms()
        {
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            if (!(System.Threading.SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        /// <summary>
        /// Runs the message loop until the condition holds (ten seconds at most).
        /// </summary>
        public static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Xunit.Assert.True(until(), "timed out");
        }

        public static void Load(WebBrowser browser, string url)
        {
            bool done = false;
            WebBrowserDocumentCompletedEventHandler completed = delegate { done = true; };
            browser.DocumentCompleted += completed;
            browser.Navigate(url);
            Pump(() => done);
            browser.DocumentCompleted -= completed;
        }

        public static int Arrive(string name)
        {
            return int.Parse(Visitor("Arrive?company=demo&name=" + Uri.EscapeDataString(name) + "&page=" + Uri.EscapeDataString("产品页")));
        }
    }
}
