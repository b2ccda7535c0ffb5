using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Ellanor.Live.BLL;
using Ellanor.Live.DAL;
using SOLTAVEL.dataprocess;

namespace SOLTAVEL
{
    /// <summary>
    /// 与一位访客的对话窗口：对话记录(chat目录下的访客记录)、回复、发送文件，右边是访客的名片和访问轨迹
    /// </summary>
    public class ClientTalkMsgFrm : Form
    {
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private WebBrowser webBrowser1;
        private ToolStrip toolStrip1;
        private ToolStripButton fontButton;
        private ToolStripButton fileButton;
        private TextBox textInput;
        private Button btnSend;
        private Button btnClose;
        private TabControl tabControl1;
        private TabPage tabCard;
        private TabPage tabTrack;
        private ListView cardList;
        private ListView trackList;
        private FontDialog fontDialog1;
        private OpenFileDialog openFileDialog1;
        private Timer flashTimer;

        /// <summary>
        /// 访客在访客列表中的行
        /// </summary>
        public ListViewItem lvi;
        public int dialogId;
        /// <summary>
        /// 由访客文件通知打开，记录载入后再显示文件
        /// </summary>
        public bool bBindFileMessageOpen = false;

        private DomHelp domhelp;
        private Font font;
        private Color fontcolor = Color.Black;
        private string title;
        private int flashCount;
        private List<long> shownFiles = new List<long>();

        public ClientTalkMsgFrm(int dialogId, ListViewItem lvi)
        {
            InitializeComponent();
            this.dialogId = dialogId;
            this.lvi = lvi;
            this.font = this.textInput.Font;
            domhelp = new DomHelp(webBrowser1, "http://chat.example");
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.fontButton = new System.Windows.Forms.ToolStripButton();
            this.fileButton = new System.Windows.Forms.ToolStripButton();
            this.textInput = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabCard = new System.Windows.Forms.TabPage();
            this.tabTrack = new System.Windows.Forms.TabPage();
            this.cardList = new System.Windows.Forms.ListView();
            this.trackList = new System.Windows.Forms.ListView();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.flashTimer = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.webBrowser1);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            this.splitContainer1.Panel1.Controls.Add(this.textInput);
            this.splitContainer1.Panel1.Controls.Add(this.btnSend);
            this.splitContainer1.Panel1.Controls.Add(this.btnClose);
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(640, 440);
            this.splitContainer1.SplitterDistance = 420;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.webBrowser1.Location = new System.Drawing.Point(3, 3);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(414, 290);
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fontButton,
            this.fileButton});
            this.toolStrip1.Location = new System.Drawing.Point(3, 296);
            this.toolStrip1.Name = "toolStrip1";
            // 
            // fontButton
            // 
            this.fontButton.Name = "fontButton";
            this.fontButton.Text = "字体";
            this.fontButton.Click += new System.EventHandler(this.fontButton_Click);
            // 
            // fileButton
            // 
            this.fileButton.Name = "fileButton";
            this.fileButton.Text = "发送文件";
            this.fileButton.Click += new System.EventHandler(this.fileButton_Click);
            // 
            // textInput
            // 
            this.textInput.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textInput.Location = new System.Drawing.Point(3, 322);
            this.textInput.Multiline = true;
            this.textInput.Name = "textInput";
            this.textInput.Size = new System.Drawing.Size(414, 80);
            this.textInput.TabIndex = 0;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSend.Location = new System.Drawing.Point(261, 410);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "发送";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.Location = new System.Drawing.Point(342, 410);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabCard);
            this.tabControl1.Controls.Add(this.tabTrack);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            // 
            // tabCard
            // 
            this.tabCard.Controls.Add(this.cardList);
            this.tabCard.Name = "tabCard";
            this.tabCard.Text = "名片";
            // 
            // tabTrack
            // 
            this.tabTrack.Controls.Add(this.trackList);
            this.tabTrack.Name = "tabTrack";
            this.tabTrack.Text = "访问轨迹";
            // 
            // cardList
            // 
            this.cardList.Columns.Add("项目", 50);
            this.cardList.Columns.Add("内容", 140);
            this.cardList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cardList.FullRowSelect = true;
            this.cardList.Name = "cardList";
            this.cardList.View = System.Windows.Forms.View.Details;
            // 
            // trackList
            // 
            this.trackList.Columns.Add("时间", 120);
            this.trackList.Columns.Add("页面", 100);
            this.trackList.Columns.Add("网址", 160);
            this.trackList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackList.FullRowSelect = true;
            this.trackList.Name = "trackList";
            this.trackList.View = System.Windows.Forms.View.Details;
            // 
            // fontDialog1
            // 
            this.fontDialog1.ShowColor = true;
            // 
            // flashTimer
            // 
            this.flashTimer.Interval = 500;
            this.flashTimer.Tick += new System.EventHandler(this.flashTimer_Tick);
            // 
            // ClientTalkMsgFrm
            // 
            this.AcceptButton = this.btnSend;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 440);
            this.Controls.Add(this.splitContainer1);
            this.Icon = global::SOLTAVEL.Properties.Resources.soltavel;
            this.Name = "ClientTalkMsgFrm";
            this.Text = "访客对话";
            this.Load += new System.EventHandler(this.ClientTalkMsgFrm_Load);
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private int callerId
        {
            get { return int.Parse(lvi.SubItems["callerId"].Text); }
        }

        private string callerName
        {
            get { return lvi.SubItems["callerName"].Text == "" ? "访客" + lvi.SubItems["callerId"].Text : lvi.SubItems["callerName"].Text; }
        }

        /// <summary>
        /// 载入访客的名片和访问轨迹
        /// </summary>
        private void ClientTalkMsgFrm_Load(object sender, EventArgs e)
        {
            try
            {
                ClientCardClass card = ClientCardClass.GetDetailByCallerId(callerId);
                if (card == null)
                {
                    cardList.Items.Add(new ListViewItem(new string[] { "", "没有名片" }));
                }
                else
                {
                    string[][] rows = {
                        new string[] { "姓名", card.Name }, new string[] { "性别", card.Sex == (int)Sex.female ? "女" : "男" },
                        new string[] { "电话", card.Tel }, new string[] { "手机", card.Handset }, new string[] { "邮箱", card.Email },
                        new string[] { "QQ", card.QQ }, new string[] { "地址", card.Address }, new string[] { "城市", card.City },
                        new string[] { "分类", card.SortName }, new string[] { "备注", card.Remark } };
                    foreach (string[] row in rows)
                        cardList.Items.Add(new ListViewItem(row));
                }
                foreach (DataRow row in ClietnTrackClass.GetList(ShareValues.CommpanyID, callerId).Rows)
                {
                    trackList.Items.Add(new ListViewItem(new string[] { row["lastUpdateTime"].ToString(), row["pageTitle"].ToString(), row["url"].ToString() }));
                }
            }
            catch (Exception ex)
            {
                cardList.Items.Add(new ListViewItem(new string[] { "", "读取失败:" + ex.Message }));
            }
        }

        /// <summary>
        /// 打开访客的对话记录
        /// </summary>
        public void Navigate(string url)
        {
            webBrowser1.Navigate(url);
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (bBindFileMessageOpen)
            {
                bBindFileMessageOpen = false;
                BindFileMessage();
            }
        }

        /// <summary>
        /// 把访客新传来的文件通知加进对话记录；窗口刚打开时等记录载入后再加
        /// </summary>
        public void BindFileMessage()
        {
            if (bBindFileMessageOpen)
                return;
            List<UploadFile> files = new List<UploadFile>();
            foreach (UploadFile f in FilemsgClass.getfilearr())
            {
                if (f.DialogId == dialogId && !shownFiles.Contains(f.Id))
                    files.Add(f);
            }
            for (int i = 0; i < files.Count; i++)
            {
                shownFiles.Add(files[i].Id);
                domhelp.SendFileByCaller(callerName, files[i].Id, files[i].FileName, files[i].FileLength, i == files.Count - 1, true);
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            string text = textInput.Text;
            if (text.Trim() == "")
                return;
            try
            {
                new MessageClass(dialogId, text, true).Send();
            }
            catch (Exception ex)
            {
                MessageBox.Show("发送失败！\n" + ex.Message, "提示");
                return;
            }
            domhelp.SendMsgByServicer(ShareValues.UserName, text, DateTime.Now, font, fontcolor);
            textInput.Clear();
        }

        private void fontButton_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = font;
            fontDialog1.Color = fontcolor;
            if (fontDialog1.ShowDialog(this) == DialogResult.OK)
            {
                font = fontDialog1.Font;
                fontcolor = fontDialog1.Color;
            }
        }

        private void fileButton_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                domhelp.SendFileByServicer(dialogId, openFileDialog1.FileName);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 对话进行中才能回复和发送文件
        /// </summary>
        public void DialogButtonEnable(bool enable)
        {
            textInput.Enabled = enable;
            btnSend.Enabled = enable;
            fileButton.Enabled = enable;
        }

        /// <summary>
        /// 按访客的状态：只有正与本客服对话时能输入
        /// </summary>
        public void textEnable(int status)
        {
            DialogButtonEnable(status == (int)DialogStatus.TalkingWithMe);
        }

        /// <summary>
        /// 有新消息：标题闪几下，最小化的窗口还原
        /// </summary>
        public void flashShow()
        {
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;
            if (!flashTimer.Enabled)
                title = this.Text;
            flashCount = 6;
            flashTimer.Enabled = true;
        }

        private void flashTimer_Tick(object sender, EventArgs e)
        {
            flashCount--;
            this.Text = flashCount % 2 == 1 ? "【新消息】" + title : title;
            if (flashCount <= 0)
                flashTimer.Enabled = false;
        }
    }
}
