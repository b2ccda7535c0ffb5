using System;
using System.IO;
using System.Windows.Forms;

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
    }
}
