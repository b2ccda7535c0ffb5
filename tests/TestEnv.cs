using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Ellanor.Live.QuasaTia;
using SOLTAVEL;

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
        /// Runs the message loop until the condition holds (twenty seconds at most).
        /// </summary>
        public static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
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

        /// <summary>
        /// Puts what the program ships beside Soltavel.exe (the chat folder, the sounds, the face
        /// pictures) beside the running executable, where the program looks for them.
        /// </summary>
        public static void InitProgram()
        {
            Init();
            UseWinForms();
            string from = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string dir in new[] { "chat", "sound" })
            {
                Directory.CreateDirectory(Path.Combine(StartupPath, dir));
                foreach (string file in Directory.GetFiles(Path.Combine(from, dir)))
                    File.Copy(file, Path.Combine(StartupPath, dir, Path.GetFileName(file)), true);
            }
            File.Copy(Path.Combine(from, "PicResource.dll"), Path.Combine(StartupPath, "PicResource.dll"), true);
        }

        /// <summary>
        /// A private member of one of the program's forms.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>
        /// Signs in through the program's login window, as a user types; returns what the
        /// message boxes said.
        /// </summary>
        public static System.Collections.Generic.List<string> LogIn(string company, string account, string password)
        {
            using (Loginfrm login = new Loginfrm())
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                login.Show();
                login.Controls["textCompany"].Text = company;
                login.Controls["comboAccount"].Text = account;
                login.Controls["textPassword"].Text = password;
                ((Button)login.Controls["btnLogin"]).PerformClick();
                Pump(() => true);
                return dialogs.Texts;
            }
        }

        /// <summary>
        /// Where .ci/run and StartChatServer keep the process id of the chat service they started.
        /// </summary>
        public const string ChatServerPidFile = "/tmp/chatserver.pid";

        /// <summary>
        /// Starts the chat service stand-in, as .ci/run does, and waits until it answers.
        /// </summary>
        public static void StartChatServer()
        {
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/chatserver/bin/ChatServer.exe"));
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("/bin/sh", "-c 'exec mono \"" + exe + "\" >> /tmp/chatserver.log 2>&1'");
            start.UseShellExecute = false;
            File.WriteAllText(ChatServerPidFile, System.Diagnostics.Process.Start(start).Id.ToString());
            Pump(() =>
            {
                try { Visitor("Ping"); return true; }
                catch (WebException) { return false; }
            });
        }

        public static int Arrive(string name)
        {
            return int.Parse(Visitor("Arrive?company=demo&name=" + Uri.EscapeDataString(name) + "&page=" + Uri.EscapeDataString("产品页")));
        }
    }

    /// <summary>
    /// Answers the modal windows that the program opens while it lives: a message box gets the
    /// given answer (its text is kept), any other dialog goes to the handler, if there is one.
    /// Works while the test pumps messages.
    /// </summary>
    public class Dialogs : IDisposable
    {
        public readonly System.Collections.Generic.List<string> Texts = new System.Collections.Generic.List<string>();
        private readonly Timer timer = new Timer();

        public Dialogs(DialogResult answer, Func<Form, bool> other = null)
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (!form.Modal || form.IsDisposed)
                        continue;
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        Texts.Add(TestEnv.Field<string>(form, "msgbox_text"));
                        form.DialogResult = answer;
                    }
                    else if (other != null && other(form))
                    {
                        other = null;
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
