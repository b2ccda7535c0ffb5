/*
 * Starts the desktop application: it runs an external updater and waits for it to finish, then
 * shows a login form, sets the database connection string and the chat-service settings, and runs
 * the main window. Exceptions from the UI thread, from other threads and from startup itself are
 * all passed to one shared writer that appends them to a text log. The chat settings are saved
 * each time one of their properties changes.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace SOLTAVEL
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Anything thrown during startup is logged below and the process then exits (a throw
            // during login or the main window's run is logged in the loop); the handlers
            // registered here catch only what escapes elsewhere.
            try
            {
                //捕获窗体线程异常
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                // This handler only receives UI-thread exceptions because the CatchException mode
                // is set on the line above, before any form is created.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                //捕获非窗体线程的异常
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                Process process = new Process();//设定需要启动的进程 
                process.StartInfo.FileName = Application.StartupPath+"\\autoupdate.exe";
                try
                {
                    // Main blocks here, polling every 50 ms, until the updater exits. Any failure,
                    // such as a missing executable, is swallowed and startup continues.
                    process.Start();
                    while (!process.HasExited)
                    {
                        Thread.Sleep(50);
                    }
                }
                catch
                { }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                //登陆系统
                bool bLogin = false;
                // A throw while building the login form or running the main window is logged and
                // retries from a fresh login, up to three times; a normal close or a cancelled login
                // ends the loop.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        Loginfrm login = new Loginfrm();
                        // When hasLogin is already true the dialog is skipped entirely.
                        if(login.hasLogin)
                        {
                            bLogin = true;
                        }
                        else
                        {
                            // ShowDialog throws on a form that is already visible, so the form is
                            // hidden first.
                            login.Visible = false;
                            if (login.ShowDialog() == DialogResult.OK)
                            { bLogin = true; }
                        }
                        if (bLogin)
                        {
                            // initServer copies ShareValues.UserID and CommpanyID into the chat
                            // login form, so those values must be set by the time it runs.
                            initServer();
                            Mainfrm mainForm = new Mainfrm();
                            // Application.Run blocks until the main window closes.
                            Application.Run(mainForm);
                            mainForm.Activate(); 
                            mainForm.BringToFront(); 
                        }
                        // Reached after a normal close or a cancelled login, so the retry loop
                        // only repeats after a throw.
                        break;
                    }
                    catch (Exception ex)
                    {
                        writeLog("登录或主窗口异常：" + DateTime.Now.ToString() + "\r\n" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMsg = null;
                string name="出现应用程序未处理的异常："+DateTime.Now.ToString()+"\r\n";
                if (ex != null)
                {
                    errorMsg = string.Format(name + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n", ex.GetType().Name, ex.Message, ex.StackTrace);
                }
                else
                {
                    errorMsg = string.Format("应用程序线程错误:{0}", ex);
                }
                writeLog(errorMsg);
            }
        }

        private static void initServer()
        {
            // Every DataAccess call after this point uses a Jet OLE DB file named MSTRecord.data
            // in the startup folder.
            MSTLibrary.OleDb.DataAccess.ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\MSTRecord.data" + ";Persist Security Info=true;";
            //初始化聊天窗口
            SOLTAVEL.ServicerTalk.Class.FormAccess.settings.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(settings_PropertyChanged);
            try
            {
                // If resolution fails, or returns no addresses (which makes the index throw), the
                // fixed address below is used instead.
                System.Net.IPHostEntry et = System.Net.Dns.GetHostEntry("chat.example");
                SOLTAVEL.ServicerTalk.Class.FormAccess.ServerIP = et.AddressList[0];
            }
            catch
            {
                SOLTAVEL.ServicerTalk.Class.FormAccess.ServerIP = System.Net.IPAddress.Parse("203.0.113.10");
            }
            // If the resource text is not numeric, Convert throws. The throw escapes initServer
            // and is logged by the login loop, which then retries.
            SOLTAVEL.ServicerTalk.Class.FormAccess.ServerPort = Convert.ToInt32(SOLTAVEL.ServicerTalk.Class.FormAccess.resourceManager.GetString("ServerPort"));
            SOLTAVEL.ServicerTalk.Class.FormAccess.fLogin = new SOLTAVEL.ServicerTalk.Class.FormLogin();
            // Appending an empty string turns the value into a string, so a null UserID becomes
            // empty text.
            SOLTAVEL.ServicerTalk.Class.FormAccess.fLogin.textUserID = SOLTAVEL.dataprocess.ShareValues.UserID + "";
            SOLTAVEL.ServicerTalk.Class.FormAccess.fLogin.textCompanyId = SOLTAVEL.dataprocess.ShareValues.CommpanyID;
        }

        #region 异常处理
        //聊天窗口配置文件保存
        private static void settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SOLTAVEL.ServicerTalk.Class.FormAccess.settings.Save();
        }

        //窗体线程异常处理
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            string errorMsg = null;
            string name = "出现应用程序未处理的异常：" + DateTime.Now.ToString() + "\r\n";
            Exception ex = e.Exception;
            if (ex != null)
            {
                errorMsg = string.Format(name + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n", ex.GetType().Name, ex.Message, ex.StackTrace);
            }
            else
            {
                errorMsg = string.Format("应用程序线程错误:{0}", e);
            }
            // In CatchException mode the application keeps running after this logs.
            writeLog(errorMsg);
        }

        //非窗体线程异常处理
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string errorMsg = null;
            // ExceptionObject need not be an Exception. In that case the cast gives null and the
            // event args object itself is formatted instead.
            Exception ex = e.ExceptionObject as Exception;
            string name = "出现应用程序未处理的异常：" + DateTime.Now.ToString() + "\r\n";
            if (ex != null)
            {
                errorMsg = string.Format(name + "Application UnhandledException:{0};\n\r堆栈信息:{1}", ex.Message, ex.StackTrace);
            }
            else
            {
                errorMsg = string.Format("Application UnhandledError:{0}", e);
            }
            writeLog(errorMsg);
        }

        //文件写入错误记录
        private static void writeLog(string str)
        {
            // The relative file name resolves against the current working directory, not the
            // startup folder. The true argument appends to the file rather than overwriting it.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter("UnHandleErrLog.txt", true))
            {
                sw.WriteLine(str);
                sw.WriteLine("---------------------------------------------------------");
                sw.Close();
            }
        }
        #endregion
    }
}
