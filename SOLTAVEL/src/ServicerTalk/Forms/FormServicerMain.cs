/*
 * Hosts the servicer's main panel, a borderless form filled by a UsersOpt control, and drives
 * repeated login attempts. The constructor registers the form with FormAccess and subscribes to
 * own-state changes and to UsersOpt's password-error and logged-elsewhere events. It then starts
 * listening, prepares a login and enables timerLogin. While FormAccess.selfInfo.State is 0, the
 * one-second tick tries a login every fifth tick. After more than 20 attempts it steps the server
 * port up, and it gives up after 23 by restoring the port from resources. Closing the form only
 * hides it, unless WndProc has seen a session-end query.
 */
namespace SOLTAVEL.ServicerTalk.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Media;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using SOLTAVEL.dataprocess;
    using SOLTAVEL.ServicerTalk;
    using SOLTAVEL.ServicerTalk.Class;
    using SOLTAVEL.ServicerTalk.Controls;
    using MSTLibrary;

    public class FormServicerMain : Form
    {
        /// <summary>
        /// Windows message sent when the user session is ending; WndProc watches for it.
        /// </summary>
        private static int WM_QUERYENDSESSION = 17;
        private Button btnOffline;
        private IContainer components = null;
        private ContextMenuStrip contextMenuNotify;
        private ToolStripMenuItem MenuItemMyState;
        private Icon loginIcon;
        /// <summary>
        /// Login attempts made in the current retry run; reset to 0 when the timer stops or a
        /// password error arrives.
        /// </summary>
        private int loginCount = 0;
        /// <summary>
        /// Ticks counted in the current retry run; every fifth tick triggers an attempt.
        /// </summary>
        private int loginTimerCount = 0;
        private ToolStripMenuItem MenuItemGroupNotice;
        private ToolStripMenuItem MenuItemOpenMain;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MenuItemClose;
        private ToolStripMenuItem MenuItemExit;
        public ImageList imageList1;
        public UsersOpt usersOpt1;
        /// <summary>
        /// Static flag set by WndProc on a session-end query and not cleared here; while false,
        /// FormMain_FormClosing cancels every close.
        /// </summary>
        private static bool systemShutdown = false;
        private ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.Timer timerLogin;
        private ToolStripMenuItem 联机ToolStripMenuItem;
        private ToolStripMenuItem 接听电话ToolStripMenuItem;
        private ToolStripMenuItem 外出就餐ToolStripMenuItem;
        private ToolStripMenuItem 暂时离开ToolStripMenuItem;
        private ToolStripMenuItem 工作中ToolStripMenuItem;

        public FormServicerMain()
        {
            this.InitializeComponent();
            FormAccess.formMain = this;
            FormAccess.selfInfo.userStateChanged += new UserInfo.userStateChangedEventHandler(this.selfInfo_userStateChanged);
            this.usersOpt1.PasswordError += new UsersOpt.passwordError(this.usersOpt1_PasswordError);
            this.usersOpt1.UserElseLogin += new UsersOpt.userElseLogin(this.usersOpt1_UserElseLogin);
            // Replaces the list built in InitializeComponent with the UsersOpt control's own list,
            // so callers see the control's images.
            this.imageList1 = this.usersOpt1.imageList1;
            this.usersOpt1.BeginListen();
            this.usersOpt1.readyLogin(true);
            // Enabled last, so the first tick comes after readyLogin; ticks stop the timer once
            // State leaves 0.
            this.timerLogin.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sends a one-byte type-2 message to the server, then reuses the same Msg object with
        /// InfoClass 12 for the broadcast to all users.
        /// </summary>
        private void btnOffline_Click(object sender, EventArgs e)
        {
            byte[] message = new byte[1];
            Msg msg = new Msg(2, message);
            FormAccess.sendMsgToServer(msg);
            msg.InfoClass = 12;
            FormAccess.sendMsgToAllUser(msg);
        }

        private void fSendMsgGroup_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.usersOpt1.TreeUsers.CheckBoxes = false;
        }

        /// <summary>
        /// Unless the session is ending, the close is cancelled and the form is minimized and
        /// hidden, so the program keeps running.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!systemShutdown)
            {
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
                base.Hide();
            }
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.btnOffline = new Button();
            this.timerLogin = new System.Windows.Forms.Timer(this.components);
            this.contextMenuNotify = new ContextMenuStrip(this.components);
            this.MenuItemMyState = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.MenuItemGroupNotice = new ToolStripMenuItem();
            this.MenuItemOpenMain = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.MenuItemClose = new ToolStripMenuItem();
            this.MenuItemExit = new ToolStripMenuItem();
            this.imageList1 = new ImageList(this.components);
            this.usersOpt1 = new UsersOpt();
            this.联机ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.接听电话ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.外出就餐ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.暂时离开ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工作中ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuNotify.SuspendLayout();
            base.SuspendLayout();
            this.btnOffline.Location = new Point(0x44, 0x138);
            this.btnOffline.Name = "btnOffline";
            this.btnOffline.Size = new Size(0x4b, 0x17);
            this.btnOffline.TabIndex = 1;
            this.btnOffline.Text = "离线";
            this.btnOffline.UseVisualStyleBackColor = true;
            this.btnOffline.Visible = false;
            this.btnOffline.Click += new EventHandler(this.btnOffline_Click);
            this.timerLogin.Interval = 1000;
            this.timerLogin.Tick += new EventHandler(this.timerLogin_Tick);
            this.contextMenuNotify.Items.AddRange(new ToolStripItem[] { this.MenuItemMyState, this.toolStripSeparator1, this.MenuItemGroupNotice, this.MenuItemOpenMain, this.toolStripSeparator2, this.MenuItemClose, this.MenuItemExit });
            this.contextMenuNotify.Name = "cMenuNotify";
            this.contextMenuNotify.Size = new Size(0x99, 0x94);
            this.MenuItemMyState.DropDownItems.AddRange(new ToolStripItem[] { this.联机ToolStripMenuItem, this.接听电话ToolStripMenuItem, this.外出就餐ToolStripMenuItem, this.暂时离开ToolStripMenuItem, this.工作中ToolStripMenuItem });
            this.MenuItemMyState.Name = "MenuItemMyState";
            this.MenuItemMyState.Size = new System.Drawing.Size(152, 22);
            this.MenuItemMyState.Text = "我的状态";
            this.MenuItemMyState.Visible = false;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(0x95, 6);
            this.toolStripSeparator1.Visible = false;
            this.MenuItemGroupNotice.Name = "MenuItemGroupNotice";
            this.MenuItemGroupNotice.Size = new Size(0x98, 0x16);
            this.MenuItemGroupNotice.Text = "群发消息";
            this.MenuItemGroupNotice.Visible = false;
            this.MenuItemOpenMain.Name = "MenuItemOpenMain";
            this.MenuItemOpenMain.Size = new Size(0x98, 0x16);
            this.MenuItemOpenMain.Text = "打开主面板";
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(0x95, 6);
            this.MenuItemClose.Name = "MenuItemClose";
            this.MenuItemClose.Size = new Size(0x98, 0x16);
            this.MenuItemClose.Text = "关闭";
            this.MenuItemClose.Visible = false;
            this.MenuItemExit.Name = "MenuItemExit";
            this.MenuItemExit.Size = new Size(0x98, 0x16);
            this.MenuItemExit.Text = "退出程序";
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(0x10, 0x10);
            this.imageList1.TransparentColor = Color.Transparent;
            this.usersOpt1.Dock = DockStyle.Fill;
            this.usersOpt1.Location = new Point(0, 0);
            this.usersOpt1.Name = "usersOpt1";
            this.usersOpt1.Size = new Size(0xba, 0x19d);
            this.usersOpt1.TabIndex = 0;
            this.联机ToolStripMenuItem.Checked = true;
            this.联机ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.联机ToolStripMenuItem.Name = "联机ToolStripMenuItem";
            this.联机ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.联机ToolStripMenuItem.Text = "联机";
            this.接听电话ToolStripMenuItem.Name = "接听电话ToolStripMenuItem";
            this.接听电话ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.接听电话ToolStripMenuItem.Text = "接听电话";
            this.外出就餐ToolStripMenuItem.Name = "外出就餐ToolStripMenuItem";
            this.外出就餐ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.外出就餐ToolStripMenuItem.Text = "外出就餐";
            this.暂时离开ToolStripMenuItem.Name = "暂时离开ToolStripMenuItem";
            this.暂时离开ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.暂时离开ToolStripMenuItem.Text = "暂时离开";
            this.工作中ToolStripMenuItem.Name = "工作中ToolStripMenuItem";
            this.工作中ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.工作中ToolStripMenuItem.Text = "工作中";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            base.ClientSize = new System.Drawing.Size(0xba, 0x19d);
            base.Controls.Add(this.btnOffline);
            base.Controls.Add(this.usersOpt1);
            this.FormBorderStyle = FormBorderStyle.None;
            base.Name = "FormServicerMain";
            this.Text = "客服对话";
            base.Load += new EventHandler(this.FormMain_Load);
            base.FormClosing += new FormClosingEventHandler(this.FormMain_FormClosing);
            this.contextMenuNotify.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Reads MsgThroughServer/through from Settings.ini beside the executable; only the exact
        /// value "0" yields false, and any other value yields true.
        /// </summary>
        private bool loadMsgThroughServerSettings()
        {
            LayerOut settings = new LayerOut(Application.StartupPath + "\\Settings.ini");
            if (settings.IniReadValue("MsgThroughServer", "through") == "0")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes "1" or "0" to the same key that loadMsgThroughServerSettings reads.
        /// </summary>
        private void setLoadMsgThroughServerSettings(bool throughServer)
        {
            LayerOut settings = new LayerOut(Application.StartupPath + "\\Settings.ini");
            if (throughServer)
            {
                settings.IniWriteValue("MsgThroughServer", "through", "1");
            }
            else
            {
                settings.IniWriteValue("MsgThroughServer", "through", "0");
            }
        }

        /// <summary>
        /// When own state drops to 0, starts a fresh login and re-enables the retry timer; other
        /// states are ignored.
        /// </summary>
        private void selfInfo_userStateChanged(object sender)
        {
            UserInfo info = sender as UserInfo;
            if (info.State == 0)
            {
                this.usersOpt1.Login();
                this.timerLogin.Enabled = true;
            }
        }

        /// <summary>
        /// Shows a balloon tip for timeLen milliseconds on the notify icon of the parent Mainfrm.
        /// </summary>
        private void showNotifyIconMessage(string tip, string title, int timeLen)
        {
            (this.ParentForm as Mainfrm).notifyIcon1.BalloonTipText = tip;
            (this.ParentForm as Mainfrm).notifyIcon1.BalloonTipTitle = title;
            (this.ParentForm as Mainfrm).notifyIcon1.ShowBalloonTip(timeLen);
        }

        private void timerLogin_Tick(object sender, EventArgs e)
        {
            this.loginTimerCount++;
            // Any nonzero state counts as logged in: the counters reset, the timer stops and
            // fLogin.isLogin is set.
            if (FormAccess.selfInfo.State != 0)
            {
                this.loginCount = 0;
                this.loginTimerCount = 0;
                ((System.Windows.Forms.Timer) sender).Enabled = false;
                string message = "您上次登录IP：" + FormAccess.serverVersion.LastLoginIP.ToString() + "\n上次登录时间：" + FormAccess.serverVersion.LastLoginDate;
                FormAccess.fLogin.isLogin = true;
            }
            else
            {
                // With the 1000 ms interval, attempts fall on ticks 5, 10, 15 and so on, so
                // loginCount reaches 21 at tick 105.
                if (((this.loginTimerCount % 5) == 0) && (FormAccess.selfInfo.State == 0))
                {
                    this.usersOpt1.Login();
                    this.loginCount++;
                }
                // Example: at tick 105 the count goes from 20 to 21, so this branch tries port+1
                // and makes it 22. At tick 106 it tries port+2 and makes it 23. At tick 107 it
                // tries port+3 and makes it 24.
                if ((this.loginCount > 20) && (FormAccess.selfInfo.State == 0))
                {
                    FormAccess.ServerPort++;
                    this.usersOpt1.Login();
                    this.loginCount++;
                }
                // At 24 the run ends: the timer stops and the port goes back to the ServerPort
                // resource value. Retries resume only when a state drop or a password error
                // re-enables the timer.
                if ((this.loginCount > 23) && (FormAccess.selfInfo.State == 0))
                {
                    this.loginCount = 0;
                    this.loginTimerCount = 0;
                    ((System.Windows.Forms.Timer) sender).Enabled = false;
                    FormAccess.ServerPort = Convert.ToInt32(FormAccess.resourceManager.GetString("ServerPort"));
                }
            }
        }

        /// <summary>
        /// Stops the timer and clears the counters first, so the restart at the end begins a fresh
        /// run from tick 0. If the user is still at state 0, a message is shown; otherwise the
        /// login form is marked as logged in.
        /// </summary>
        private void usersOpt1_PasswordError(object sender)
        {
            this.timerLogin.Enabled = false;
            this.loginCount = 0;
            this.loginTimerCount = 0;
            if (FormAccess.selfInfo.State == 0)
            {
                FormAccess.showMessageBox("密码错误，请重新登录！");
            }
            else
            {
                FormAccess.fLogin.isLogin = true;
            }
            this.usersOpt1.readyLogin(false);
            this.timerLogin.Enabled = true;
        }

        /// <summary>
        /// Builds the notice from the user's name and ID and shows it for 2500 ms; the retry
        /// counters and timer are left untouched.
        /// </summary>
        private void usersOpt1_UserElseLogin(object sender)
        {
            string tip = "当前用户 " + FormAccess.selfInfo.userName + "(" + FormAccess.selfInfo.UserID + ") 已经在别处登录，您已被迫离线。";
            this.showNotifyIconMessage(tip, "提示", 2500);
        }

        /// <summary>
        /// Sets the flag before normal handling, so any close during session end is let through
        /// rather than hidden.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_QUERYENDSESSION) systemShutdown = true;
            base.WndProc(ref m);
        }
    }
}
