using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ellanor.Functions.HotKey;
using SOLTAVEL.dataprocess;
using SOLTAVEL.ServicerTalk.Forms;

namespace SOLTAVEL
{
    /// <summary>
    /// 主窗口：左边是访客列表(ClientTalkfrm)，右边是同事(FormServicerMain)，工具栏上是对话操作，
    /// 以及信息窗口、常用语和头像。
    /// </summary>
    public class Mainfrm : Form
    {
        private const int WM_HOTKEY = 0x0312;

        private IContainer components = null;
        public NotifyIcon notifyIcon1;
        private ToolStrip toolStrip1;
        private ToolStripButton acceptButton;
        private ToolStripButton requestButton;
        private ToolStripButton endButton;
        private ToolStripButton tranButton;
        private ToolStripButton domainButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton webButton;
        private ToolStripButton oftenuseButton;
        private ToolStripButton faceButton;
        private SplitContainer splitContainer1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel faceLabel;
        private ToolStripStatusLabel userLabel;
        private ToolStripStatusLabel stateLabel;
        private ToolStripStatusLabel visitLabel;
        private Timer offlineTimer;

        private ClientTalkfrm clientTalk;
        private FormServicerMain servicerMain;
        private HotKeySettings hotKey = new HotKeySettings();
        // 掉线时的轮询时间，轮询成功后ShareValues.PreTime会变
        private DateTime offlinePreTime;

        public Mainfrm()
        {
            InitializeComponent();
            ShareValues.main = this;
            this.Text = "陌客(Soltavel) - " + ShareValues.CompanyName;
            this.userLabel.Text = ShareValues.UserName + "(" + ShareValues.Account + ")";
            showFace();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.acceptButton = new System.Windows.Forms.ToolStripButton();
            this.requestButton = new System.Windows.Forms.ToolStripButton();
            this.endButton = new System.Windows.Forms.ToolStripButton();
            this.tranButton = new System.Windows.Forms.ToolStripButton();
            this.domainButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.webButton = new System.Windows.Forms.ToolStripButton();
            this.oftenuseButton = new System.Windows.Forms.ToolStripButton();
            this.faceButton = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.faceLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.userLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.stateLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.visitLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.offlineTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = global::SOLTAVEL.Properties.Resources.soltavel;
            this.notifyIcon1.Text = "陌客(Soltavel)";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.acceptButton,
            this.requestButton,
            this.endButton,
            this.tranButton,
            this.domainButton,
            this.toolStripSeparator1,
            this.webButton,
            this.oftenuseButton,
            this.faceButton});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // acceptButton
            // 
            this.acceptButton.Enabled = false;
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Text = "接受对话";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // requestButton
            // 
            this.requestButton.Enabled = false;
            this.requestButton.Name = "requestButton";
            this.requestButton.Text = "请求对话";
            this.requestButton.Click += new System.EventHandler(this.requestButton_Click);
            // 
            // endButton
            // 
            this.endButton.Enabled = false;
            this.endButton.Name = "endButton";
            this.endButton.Text = "结束对话";
            this.endButton.Click += new System.EventHandler(this.endButton_Click);
            // 
            // tranButton
            // 
            this.tranButton.Enabled = false;
            this.tranButton.Name = "tranButton";
            this.tranButton.Text = "转移对话";
            this.tranButton.Click += new System.EventHandler(this.tranButton_Click);
            // 
            // domainButton
            // 
            this.domainButton.Enabled = false;
            this.domainButton.Name = "domainButton";
            this.domainButton.Text = "主动对话";
            this.domainButton.Click += new System.EventHandler(this.domainButton_Click);
            // 
            // webButton
            // 
            this.webButton.Name = "webButton";
            this.webButton.Text = "信息窗口";
            this.webButton.Click += new System.EventHandler(this.webButton_Click);
            // 
            // oftenuseButton
            // 
            this.oftenuseButton.Name = "oftenuseButton";
            this.oftenuseButton.Text = "常用语";
            this.oftenuseButton.Click += new System.EventHandler(this.oftenuseButton_Click);
            // 
            // faceButton
            // 
            this.faceButton.Name = "faceButton";
            this.faceButton.Text = "头像";
            this.faceButton.Click += new System.EventHandler(this.faceButton_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(960, 520);
            this.splitContainer1.SplitterDistance = 760;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.faceLabel,
            this.userLabel,
            this.stateLabel,
            this.visitLabel});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // faceLabel
            // 
            this.faceLabel.Name = "faceLabel";
            // 
            // userLabel
            // 
            this.userLabel.Name = "userLabel";
            // 
            // stateLabel
            // 
            this.stateLabel.Name = "stateLabel";
            this.stateLabel.Text = "在线";
            // 
            // visitLabel
            // 
            this.visitLabel.Name = "visitLabel";
            this.visitLabel.Text = "当前访客:0  今日访客:0  网站访问:0";
            // 
            // offlineTimer
            // 
            this.offlineTimer.Interval = 1000;
            this.offlineTimer.Tick += new System.EventHandler(this.offlineTimer_Tick);
            // 
            // Mainfrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(960, 570);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = global::SOLTAVEL.Properties.Resources.soltavel;
            this.Name = "Mainfrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "陌客(Soltavel)";
            this.Load += new System.EventHandler(this.Mainfrm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Mainfrm_FormClosed);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 放入访客列表和同事面板，注册显示主窗口的热键Ctrl+Alt+Z
        /// </summary>
        private void Mainfrm_Load(object sender, EventArgs e)
        {
            servicerMain = new FormServicerMain();
            embed(servicerMain, splitContainer1.Panel2);
            clientTalk = new ClientTalkfrm();
            embed(clientTalk, splitContainer1.Panel1);
            hotKey.SetHotKey(true, false, true, false, Keys.Z, this.Handle);
        }

        private static void embed(Form form, Control panel)
        {
            form.TopLevel = false;
            form.Dock = DockStyle.Fill;
            panel.Controls.Add(form);
            form.Show();
        }

        private void Mainfrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            hotKey.UnSetHotKey(this.Handle);
            notifyIcon1.Visible = false;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY)
                notifyIcon1_DoubleClick(this, EventArgs.Empty);
            base.WndProc(ref m);
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        #region 对话按钮

        public bool Acceptbar
        {
            get { return acceptButton.Enabled; }
            set { acceptButton.Enabled = value; }
        }

        public bool Requestbar
        {
            get { return requestButton.Enabled; }
            set { requestButton.Enabled = value; }
        }

        public bool Endbar
        {
            get { return endButton.Enabled; }
            set { endButton.Enabled = value; }
        }

        public bool Tranbar
        {
            get { return tranButton.Enabled; }
            set { tranButton.Enabled = value; }
        }

        public bool Domainbar
        {
            get { return domainButton.Enabled; }
            set { domainButton.Enabled = value; }
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            clientTalk.AttachcDialog(new ShareValues().Dsid);
        }

        private void requestButton_Click(object sender, EventArgs e)
        {
            clientTalk.RequestDialog(new ShareValues().Csid);
        }

        private void endButton_Click(object sender, EventArgs e)
        {
            clientTalk.NAttachcDialog();
        }

        private void tranButton_Click(object sender, EventArgs e)
        {
            clientTalk.TrandDialog();
        }

        private void domainButton_Click(object sender, EventArgs e)
        {
            clientTalk.initiativeDialog();
        }

        #endregion

        private void webButton_Click(object sender, EventArgs e)
        {
            ServicerClass me = new ServicerClass(ShareValues.UserID);
            me.LoadDetails();
            new Webfrm(me).Show();
        }

        private void oftenuseButton_Click(object sender, EventArgs e)
        {
            new oftenusefrm().ShowDialog(this);
        }

        private void faceButton_Click(object sender, EventArgs e)
        {
            if (new faceSelect().ShowDialog(this) == DialogResult.OK)
                showFace();
        }

        /// <summary>
        /// 状态栏上显示头像选择窗口记下的头像
        /// </summary>
        private void showFace()
        {
            string face = new LayerOut(Application.StartupPath + "\\Settings.ini").IniReadValue("appearance", ShareValues.Account + "_faceIcon");
            string file = Path.Combine(faceSelect.faceDir, face);
            if (face != "" && File.Exists(file))
            {
                using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(file))))
                    faceLabel.Image = new Bitmap(image, 16, 16);
            }
        }

        /// <summary>
        /// 当前访客、今日访客、网站访问人数
        /// </summary>
        public void setVisitStatus(string current, string today, string site)
        {
            visitLabel.Text = "当前访客:" + current + "  今日访客:" + today + "  网站访问:" + site;
        }

        /// <summary>
        /// 连接服务器失败时由轮询线程调用：显示离线，直到轮询再次成功
        /// </summary>
        public void enableOfflineTimer()
        {
            this.BeginInvoke(new MethodInvoker(delegate
            {
                if (offlineTimer.Enabled)
                    return;
                offlinePreTime = ShareValues.PreTime;
                stateLabel.Text = "离线";
                stateLabel.ForeColor = Color.Red;
                notifyIcon1.Text = "陌客(Soltavel) - 离线";
                offlineTimer.Enabled = true;
            }));
        }

        private void offlineTimer_Tick(object sender, EventArgs e)
        {
            if (ShareValues.PreTime != offlinePreTime)
            {
                offlineTimer.Enabled = false;
                stateLabel.Text = "在线";
                stateLabel.ForeColor = SystemColors.ControlText;
                notifyIcon1.Text = "陌客(Soltavel)";
            }
            else
            {
                stateLabel.ForeColor = stateLabel.ForeColor == Color.Red ? SystemColors.GrayText : Color.Red;
            }
        }

        /// <summary>
        /// 订单提醒：由轮询线程调用，在托盘上提示每条订单的标题和内容
        /// </summary>
        public void showSysInform(DataTable messagetable)
        {
            string text = "";
            foreach (DataRow row in messagetable.Rows)
            {
                text += row["title"] + ": " + row["content"] + "\n";
            }
            this.BeginInvoke(new MethodInvoker(delegate
            {
                notifyIcon1.BalloonTipTitle = "订单提醒";
                notifyIcon1.BalloonTipText = text.TrimEnd('\n');
                notifyIcon1.ShowBalloonTip(5000);
            }));
        }
    }
}
