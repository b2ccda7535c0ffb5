using System.Collections;
using System.Configuration.Install;


namespace FenleLio
{
    using System.ComponentModel;
    using Microsoft.Win32;

    /// <summary>
    /// Summary description for Installer1.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Installer1()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }
        public override void Install(IDictionary stateSaver)
        {
            // This runs outside the try block, so a missing "targetdir" parameter throws here and
            // fails the install. A target directory of C:\App gives C:\App\Soltavel.exe.
            string parameter = Context.Parameters["targetdir"].ToString() + "\\Soltavel.exe";
            try
            {
                // This is the machine-wide Run key, opened writable so it applies to every user.
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                // A fixed value name means reinstalling overwrites the same entry.
                rk.SetValue("Soltavel", parameter);
            }
            catch
            {
            }

            // This runs whether or not the registry write succeeded.
            base.Install(stateSaver);

        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

        }

        #endregion
    }
}
