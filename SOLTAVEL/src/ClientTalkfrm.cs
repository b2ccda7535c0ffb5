/*
 * Shows the signed-in agent's list of online visitors and carries each visitor's chat between the
 * server, an HTML transcript file per visitor and a floating chat window. Form_Load builds the
 * columns, binds the first list and starts a background thread. Every two seconds that thread
 * calls UpdateOnlineList, which merges the fresh list into the rows through isInOrOut, and then
 * gettalk, which fetches new messages, uploaded files, transfer requests and order notices and
 * hands them to getdata. Incoming messages wait in per-dialog DataTables in msgarr until
 * BindMessgae renders them into transcripts on the UI thread. Both threads share
 * clientdetailtable, msgarr and the cached selection fields; updateOnlineListLock serializes the
 * poll work and Invoke moves list changes onto the UI thread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Text.RegularExpressions;
using SOLTAVEL.dataprocess;
using System.Resources;
using System.Collections.Generic;
using Ellanor.Live.BLL;
using Ellanor.Live.DAL;
using DialogInvite = SOLTAVEL.dataprocess.DialogInvite;

namespace SOLTAVEL
{
    public class ClientTalkfrm : Form
    {
        /// <summary>
        /// Header written at the start of every transcript file that BindMessgae rewrites. The
        /// body's onLoad scrolls far down so the newest message is in view, and the UTF-8 meta tag
        /// matches the UTF-8 encoding the files are written with.
        /// </summary>
        static string topHtml = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body onLoad='scroll(0, 50000)' style='border:none'>";
        /// <summary>
        /// Closes the page opened by topHtml; BindMessgae writes it last, after the old body and
        /// the new messages.
        /// </summary>
        static string bottomHtml = "</body></html>";

        private IContainer components = null;
        /// <summary>
        /// Disposing the components container also disposes everything InitializeComponent created
        /// with it: both context menus, the image list, both binding sources and the poll-watch
        /// timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// One row per online visitor. A row's Name is the visitor's onlineid and its subitems are
        /// named after the configured columns, some of them renamed. Each row also ends with hidden
        /// visitannalid, DialogId and servicerId subitems, and its Tag may point to the visitor's
        /// open ClientTalkMsgFrm.
        /// </summary>
        private ListViewDouble listView1;
        /// <summary>
        /// Status icons for the rows. A row's StateImageIndex is kept one below its status, so
        /// adding 1 and casting to DialogStatus recovers the status wherever the visitor table
        /// isn't at hand.
        /// </summary>
        private ImageList imageList1;
        /// <summary>
        /// Right-click menu with the accept, request, transfer, refuse and initiate actions;
        /// right_MouseUp turns each item on or off for the status of the clicked row.
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem Attachcmenu;
        private ToolStripMenuItem Requestcmenu;
        private ToolStripMenuItem trandialogmenu;
        private ToolStripMenuItem NAttachcmenu;
        private ToolStripMenuItem initiativemenu;
        private OpenFileDialog openFileDialog1;
        private FontDialog fontDialog1;
        private BindingSource bindingSource1;
        private BindingSource bindingSource2;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem 常用语管理ToolStripMenuItem;
        /// <summary>
        /// Browser that is never shown. domhelp writes dialog-begin entries into it, and every row
        /// selection navigates it to that visitor's transcript.
        /// </summary>
        private WebBrowser webBrowser1;
        /// <summary>
        /// Fires every second on the UI thread so threadTimer_Tick can check on the poll thread.
        /// </summary>
        private System.Windows.Forms.Timer threadMonitorTimer;

        /// <summary>
        /// Designer-built layout: the list fills the borderless form. Its mouse events drive
        /// selection (Click), chat windows (DoubleClick), sorting (ColumnClick) and the context
        /// menu (MouseClick).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientTalkfrm));
            this.listView1 = new SOLTAVEL.dataprocess.ListViewDouble();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Attachcmenu = new System.Windows.Forms.ToolStripMenuItem();
            this.Requestcmenu = new System.Windows.Forms.ToolStripMenuItem();
            this.trandialogmenu = new System.Windows.Forms.ToolStripMenuItem();
            this.NAttachcmenu = new System.Windows.Forms.ToolStripMenuItem();
            this.initiativemenu = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.常用语管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.threadMonitorTimer = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(755, 482);
            this.listView1.StateImageList = this.imageList1;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.right_MouseUp);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.MouseEnter += new System.EventHandler(this.listView_Enter);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListViewColumn_Click);
            this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
            this.listView1.MouseHover += new System.EventHandler(this.listView_Hover);
            this.listView1.MouseLeave += new System.EventHandler(this.listView_Leave);
            this.listView1.Click += new System.EventHandler(this.ListViewRow_select);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Attachcmenu,
            this.Requestcmenu,
            this.trandialogmenu,
            this.NAttachcmenu,
            this.initiativemenu});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(123, 114);
            // 
            // Attachcmenu
            // 
            this.Attachcmenu.Name = "Attachcmenu";
            this.Attachcmenu.Size = new System.Drawing.Size(122, 22);
            this.Attachcmenu.Text = "接受对话";
            this.Attachcmenu.Click += new System.EventHandler(this.Attachcmenu_Click);
            // 
            // Requestcmenu
            // 
            this.Requestcmenu.Name = "Requestcmenu";
            this.Requestcmenu.Size = new System.Drawing.Size(122, 22);
            this.Requestcmenu.Text = "请求对话";
            this.Requestcmenu.Click += new System.EventHandler(this.Requestcmenu_Click);
            // 
            // trandialogmenu
            // 
            this.trandialogmenu.Name = "trandialogmenu";
            this.trandialogmenu.Size = new System.Drawing.Size(122, 22);
            this.trandialogmenu.Text = "转移对话";
            this.trandialogmenu.Click += new System.EventHandler(this.trandialogmenu_Click);
            // 
            // NAttachcmenu
            // 
            this.NAttachcmenu.Name = "NAttachcmenu";
            this.NAttachcmenu.Size = new System.Drawing.Size(122, 22);
            this.NAttachcmenu.Text = "拒绝对话";
            this.NAttachcmenu.Click += new System.EventHandler(this.NAttachcmenu_Click);
            // 
            // initiativemenu
            // 
            this.initiativemenu.Name = "initiativemenu";
            this.initiativemenu.Size = new System.Drawing.Size(122, 22);
            this.initiativemenu.Text = "主动对话";
            this.initiativemenu.Click += new System.EventHandler(this.initiativemenu_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "访客正在浏览网页.gif");
            this.imageList1.Images.SetKeyName(1, "访客正在请求对话.gif");
            this.imageList1.Images.SetKeyName(2, "访客正在与其他客服对话.gif");
            this.imageList1.Images.SetKeyName(3, "访客正在与当前客服对话.gif");
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.常用语管理ToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(135, 26);
            // 
            // 常用语管理ToolStripMenuItem
            // 
            this.常用语管理ToolStripMenuItem.Name = "常用语管理ToolStripMenuItem";
            this.常用语管理ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.常用语管理ToolStripMenuItem.Text = "常用语管理";
            this.常用语管理ToolStripMenuItem.Click += new System.EventHandler(this.addGTalkMenu_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(638, 413);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(54, 37);
            this.webBrowser1.TabIndex = 2;
            this.webBrowser1.Visible = false;
            // 
            // threadMonitorTimer
            // 
            this.threadMonitorTimer.Interval = 1000;
            this.threadMonitorTimer.Tick += new System.EventHandler(this.threadTimer_Tick);
            // 
            // ClientTalkfrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(755, 482);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ClientTalkfrm";
            this.Text = "访客对话";
            this.Load += new System.EventHandler(this.Form_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ClientTalkfrm_Close);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region 变量声明

        // 客服ID
        private string id;

        // 客服名字
        private string name;

        // 访问次数 
        private string visitcount;

        //访客IP 
        private string ip;

        // 访客地区 
        private string location;

        // 进入网站的时间 
        private string intime;

        // 客服员ID
        private string clientserver;

        // 访客当前URL 
        private string currenttitle;

        // 访客使用语言 
        private string language;

        /// <summary>
        /// 客服员ID
        /// </summary>
        private string servicerId;

        /// <summary>
        /// 状态
        /// </summary>
        private int state;

        /// <summary>
        /// 上次时间
        /// </summary>
        private DateTime pretime;

        /// <summary>
        /// mokor访客路径
        /// </summary>
        private string filepath;

        /// <summary>
        /// 点击客户端列表选择的client的id
        /// </summary>
        private string clientselectid;

        /// <summary>
        /// 点击客户端列表选择的dialog的id
        /// </summary>
        private string dialogselectid;

        /// <summary>
        /// 点击访客客户端列表选择的访客名字
        /// </summary>
        private string visitselectname;

        ///<summary>
        /// 点击访客客户端列表选择的访问记录ID
        /// </summary>
        private string visitrecordid;

        ///<summary>
        /// 点击访客客户端列表选中的列表项
        /// </summary>
        private ListViewItem lviSelected;

        /// <summary>
        /// 用于判断访客列中状态列的type状态
        /// </summary>
        private DialogStatus statusdselect;

        /// <summary>
        /// 目录流
        /// </summary>
        private DirectoryInfo dir;

        /// <summary>
        /// 流的传输
        /// </summary>
        private StreamWriter sw;


        /// <summary>
        /// 默认字体
        /// </summary>
        private Font font;

        /// <summary>
        /// 默认字体颜色
        /// </summary>
        private Color fontcolor;

        /// <summary>
        /// DOM接口
        /// </summary>
        private Ellanor.Live.BLL.DomHelp domhelp;
        /// <summary>
        /// Last visitor list that was bound, in the server's row order; isInOrOut diffs each fresh
        /// list against it and then replaces it. It stays null until a first list has been bound,
        /// and UpdateOnlineList checks for that.
        /// </summary>
        private DataTable clientdetailtable;

        /// <summary>
        ///  DOM接口
        /// </summary>
        private Ellanor.Live.BLL.DomHelp tmpDomHelp;

        ///<summary>
        ///  将传输传入修改过的datatable
        ///</summary>
        private DataTable tracktable;

        ///<summary>
        ///  访客详细信息 VisitRecordClass
        ///</summary>
        private VisitRecordClass vrclass;

        /// <summary>
        /// 访问历史信息
        /// </summary>
        private DataTable HistoryRecordTable;

        /// <summary>
        /// 访客名片
        /// </summary>
        private ClientCardClass ccc;

        /// <summary>
        /// Mouse Button
        /// </summary>
        private MouseButtons mouseButton;

        /// <summary>
        /// 控制点击列表的列相应
        /// </summary>
        private String clickflag = "0";

        /// <summary>
        /// 当前页数
        /// </summary>
        private int pageid = 1;

        /// <summary>
        /// 信息存储数组
        /// </summary>
        private ArrayList msgarr = new ArrayList();

        /// <summary>
        /// 点击保存列子名称
        /// </summary>
        private string itemname = null;

        /// <summary>
        /// Start of the current run of poll failures; gettalk measures its 40, 50 and 60 second
        /// windows from here. The fixed early value puts the first failure outside the 60 second
        /// window, so that failure starts a new run.
        /// </summary>
        private DateTime firstFailedTime = new DateTime(2010, 12, 20, 0, 0, 1);
        private DateTime lastEnvironment = new DateTime(2010, 12, 20, 0, 0, 1);

        /// <summary>
        /// Time the poll loop last finished a pass. When it is more than a minute old,
        /// threadTimer_Tick and Message_Tick treat the thread as stalled.
        /// </summary>
        private DateTime lastTickTime = DateTime.Now;

        /// <summary>
        /// nt and sys produce the network and system text that gettalk appends to the daily sysinfo
        /// log during a run of failures.
        /// </summary>
        NetWorkStatus.netstatusClass nt = new NetWorkStatus.netstatusClass();

        NetWorkStatus.SystemInfo sys = new NetWorkStatus.SystemInfo();
        /// <summary>
        /// Configured visitor columns from SetColumnIndex.getInitDT, one row per column. Each row
        /// has colText (the header), colWidth, and param, which names the column to read from the
        /// visitor table.
        /// </summary>
        DataTable columnDTForCallerListView = null;
        /// <summary>
        /// Gates the connection-failure balloons in the dialog actions and in gettalk; while it is
        /// false those failures are only written to the error log.
        /// </summary>
        private bool showWarning = false;

        /// <summary>
        /// Off-screen browser used as a scratch page. tmpDomHelp renders queued messages into its
        /// body, and BindMessgae copies that HTML into the transcript file and then empties the
        /// body.
        /// </summary>
        private WebBrowser tmpWebBrowser = new WebBrowser();

        #endregion

        #region 初始化
        /// <summary>
        /// 客服客户端列表
        /// </summary>
        public ClientTalkfrm()
        {
            // The designer code has to run first, since every control used below is created there.
            InitializeComponent();
            // Stock phrase management is offered on the visitor list's right-click menu.
            this.listView1.ContextMenuStrip.Items.Add(this.常用语管理ToolStripMenuItem);

            // Folder holding one transcript per visitor, named after the caller id with an .html
            // extension. It also holds default.html, which is shown for visitors without a
            // transcript and copied when a chat window needs a new one.
            filepath = GetFilePathClass.getfilepath() + @"\chat";

            // Turns off WinForms' cross-thread check for the whole application. The poll thread's
            // direct touches of controls, such as showing balloons or clearing the list after
            // failures, then don't throw InvalidOperationException; list rebuilding still goes
            // through Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;

            dir = new DirectoryInfo(filepath);

            // Loading a blank page gives tmpWebBrowser a Document and Body for tmpDomHelp and
            // BindMessgae to write into.
            tmpWebBrowser.Navigate("about:blank");

            // domhelp drives the form's hidden webBrowser1 and tmpDomHelp drives the off-screen
            // scratch browser; both get the same base address.
            domhelp = new DomHelp(webBrowser1, "http://chat.example");
            tmpDomHelp = new DomHelp(tmpWebBrowser, "http://chat.example");

            // Every menu action starts disabled; right_MouseUp enables the ones that fit the
            // clicked row's status.
            Attachcmenu.Enabled = false;
            Requestcmenu.Enabled = false;
            NAttachcmenu.Enabled = false;
            trandialogmenu.Enabled = false;
            initiativemenu.Enabled = false;

            // The image list holds four state icons, indexes 0 to 3, but WaitingForOther rows use index 4.
            // Appending a copy of icon 0 gives them the browsing icon.
            Image m = imageList1.Images[0];
            imageList1.Images.Add(m);
        }

        /// <summary>
        /// Set each time tmpWebBrowser finishes loading a document. As an AutoResetEvent it
        /// releases a single waiter and then resets itself.
        /// </summary>
        private AutoResetEvent autoEvent = new AutoResetEvent(false);
        void tmpWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            autoEvent.Set();
        }

        /// <summary>
        /// 初始化列表名称
        /// </summary>
        internal void initListView1()
        {
            // Columns are rebuilt from scratch: the 40-pixel status icon column first, then one
            // per configured row in configuration order, then three zero-width columns. Rows are
            // cleared as well, since their subitems must line up with the new columns.
            listView1.Items.Clear();
            listView1.Columns.Clear();

            columnDTForCallerListView = SetColumnIndex.getInitDT();

            listView1.Columns.Add("状态", 40, HorizontalAlignment.Center);
            foreach (DataRow dr in columnDTForCallerListView.Rows)
            {
                listView1.Columns.Add(dr["colText"].ToString(), (int)dr["colWidth"], HorizontalAlignment.Center);
            }
            // Width 0 hides these columns; they line up with the visitannalid, DialogId and
            // servicerId subitems that end each row.
            listView1.Columns.Add("访问ID", 0, HorizontalAlignment.Center);
            listView1.Columns.Add("对话ID", 0, HorizontalAlignment.Center);
            listView1.Columns.Add("客服ID", 0, HorizontalAlignment.Center);
        }

        /// <summary>
        /// 初始化绑定
        /// </summary>
        /// <param name="dbTable"></param>
        private void DataBind(DataTable dbTable)
        {
            // Stores the table as the baseline that isInOrOut later diffs against, then adds one
            // row per record. RefreshCallerList and the arrival loop in isInOrOut build rows with
            // the same steps, so a change to colors, icons or subitem names belongs in all three.
            clientdetailtable = dbTable;
            for (int i = 0; i < dbTable.Rows.Count; i++)
            {
                NewListItem lvi = new NewListItem();

                state = (int)dbTable.Rows[i]["status"];

                servicerId = dbTable.Rows[i]["servicerId"].ToString();

                // Status picks the row's look. Looking is transparent with icon 0, Waiting violet
                // with 1, TalkingWithOther yellow with 2, TalkingWithMe spring green with 3, and
                // WaitingForOther transparent with 4. Any other value gets black with white text
                // and keeps the item's default icon index.
                switch ((DialogStatus)state)
                {
                    case DialogStatus.Looking:
                        lvi.BackColor = Color.Transparent;
                        lvi.StateImageIndex = 0;
                        break;
                    case DialogStatus.Waiting:
                        lvi.BackColor = Color.Violet;
                        lvi.StateImageIndex = 1;
                        break;
                    case DialogStatus.TalkingWithOther:
                        lvi.BackColor = Color.Yellow;
                        lvi.StateImageIndex = 2;
                        break;
                    case DialogStatus.TalkingWithMe:
                        lvi.BackColor = Color.SpringGreen;
                        lvi.StateImageIndex = 3;
                        // Only dialogs with this agent get a message buffer in msgarr here, so
                        // getdata collects incoming messages only for them.
                        addTable(dbTable.Rows[i]["dialogid"].ToString().Trim());
                        break;
                    case DialogStatus.WaitingForOther:
                        lvi.BackColor = Color.Transparent;
                        lvi.StateImageIndex = 4;
                        break;
                    default:
                        lvi.BackColor = Color.Black;
                        lvi.ForeColor = Color.White;
                        break;
                }

                lvi.FlagLayout = this.id;

                // The first subitem is the status column, which shows only the icon.
                lvi.SubItems[0].Text = "";

                // Each configured column adds one subitem, filled from the table column named by
                // param. Some params get fixed keys: callcount becomes visitCount, region
                // location, calltime inTime, servicername servicer, currentpagetitle currenttitle,
                // callersource source and lang language. Every other param keeps its own name,
                // which lookups such as SubItems["callerId"] rely on.
                foreach (DataRow dr in columnDTForCallerListView.Rows)
                {
                    string strparam = dr["param"].ToString().Trim();
                    string itemName;
                    string itemValue;

                    itemName = strparam;
                    // The value is read under the original param before the rename. A param that
                    // names no column in the table throws and ends the bind.
                    itemValue = dbTable.Rows[i][itemName].ToString().Trim();
                    switch (strparam)
                    {
                        case "callcount":
                            itemName = "visitCount";
                            break;
                        case "region":
                            itemName = "location";
                            break;
                        case "calltime":
                            itemName = "inTime";
                            break;
                        case "servicername":
                            itemName = "servicer";
                            break;
                        case "currentpagetitle":
                            itemName = "currenttitle";
                            break;
                        case "callersource":
                            itemName = "source";
                            // A Website source shows as 网页 and any other as 光盘. A non-numeric
                            // value throws and stops the bind.
                            itemValue = (DialogSourceType)int.Parse(itemValue) == DialogSourceType.Website ? "网页" : "光盘";
                            break;
                        case "lang":
                            itemName = "language";
                            // Language numbers map to display names for CHS, CHC and EN, and any
                            // other number shows as 简体中文. A non-numeric value throws.
                            switch ((Language)int.Parse(itemValue))
                            {
                                case Language.CHS:
                                    itemValue = "简体中文";
                                    break;
                                case Language.CHC:
                                    itemValue = "繁体中文";
                                    break;
                                case Language.EN:
                                    itemValue = "英文";
                                    break;
                                default:
                                    itemValue = "简体中文";
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    lvi.SubItems.Add(itemValue).Name = itemName;
                }

                // Hidden trailing subitems that match the zero-width columns; later code reads
                // them by these names.
                lvi.SubItems.Add(dbTable.Rows[i]["visitannalid"].ToString()).Name = "visitannalid";
                lvi.SubItems.Add(dbTable.Rows[i]["DialogId"].ToString().Trim()).Name = "DialogId";
                lvi.SubItems.Add(servicerId).Name = "servicerId";
                // The onlineid is the row key used by Items[key], Items.Find and listViewEnter; a
                // lookup by key returns the first row with that name.
                lvi.Name = dbTable.Rows[i]["onlineid"].ToString().Trim();
                listView1.Items.Add(lvi);
            }
        }

        /// <summary>
        /// 鼠标进入时行的颜色变换
        /// </summary>
        private void listViewEnter()
        {
            // itemname holds the Name of the last selected row. This reselects that row and
            // restores its status color from the icon for Looking, Waiting, TalkingWithMe and
            // TalkingWithOther; anything else, WaitingForOther included, turns white. If no row
            // has that name, the indexer returns null and the empty catch swallows the resulting
            // exception.
            try
            {
                if (itemname != null)
                {
                    listView1.Items[itemname].Selected = true;
                    switch ((DialogStatus)(listView1.Items[itemname].StateImageIndex + 1))
                    {
                        case DialogStatus.Looking:
                            listView1.Items[itemname].BackColor = Color.Transparent;
                            break;
                        case DialogStatus.Waiting:
                            listView1.Items[itemname].BackColor = Color.Violet;
                            break;
                        case DialogStatus.TalkingWithMe:
                            listView1.Items[itemname].BackColor = Color.SpringGreen;
                            break;
                        case DialogStatus.TalkingWithOther:
                            listView1.Items[itemname].BackColor = Color.Yellow;
                            break;
                        default:
                            listView1.Items[itemname].BackColor = Color.White;
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 鼠标悬停时行的颜色变化
        /// </summary>
        private void listViewHover()
        {
            try
            {
                if (itemname != null)
                {
                    // Blue marks the row under the mouse. isInOrOut leaves Blue and Red rows'
                    // colors alone when a status changes.
                    listView1.Items[itemname].BackColor = Color.Blue;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 鼠标离开时恢复行的颜色
        /// </summary>
        private void listViewLeave()
        {
            try
            {
                // Resets the remembered row to transparent unless it is red, the unread-message
                // marker set by newmsgColor.
                if (itemname != null)
                {
                    if (listView1.Items[itemname].BackColor != Color.Red)
                        listView1.Items[itemname].BackColor = Color.Transparent;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 把获得的信息截断分成多段通过for循环输出
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string[] getstr(string str)
        {
            // Splits on commas without trimming and keeps empty pieces: "a,,b" gives "a", "" and
            // "b", and an empty string gives one empty entry.
            char[] ch = new char[1];
            ch[0] = ',';
            string[] arr;
            arr = str.Split(ch);
            return arr;
        }

        /// <summary>
        /// 增加聊天记录
        /// </summary>
        /// <param name="did"></param>
        private void addTable(string did)
        {
            // Builds an empty buffer named by the dialog id, with Send and Content columns. It
            // joins msgarr only when ExistClient finds no buffer of that name, so repeated calls
            // for one dialog keep a single buffer and its queued messages.
            DataTable m = new DataTable();
            m.TableName = did;
            m.Columns.Add("Send", typeof(System.String));
            m.Columns.Add("Content", typeof(System.String));
            if (ExistClient(did))
            {
                msgarr.Add(m);
            }
        }

        /// <summary>
        /// 判断是否还不存在该对话的聊天记录。
        /// </summary>
        /// <param name="did"></param>
        /// <returns></returns>
        public bool ExistClient(string did)
        {
            // Returns true when no buffer in msgarr has this name and false as soon as one does.
            // Names compare exactly, so " 12" and "12" count as different.
            for (int i = 0; i < msgarr.Count; i++)
            {
                if (((DataTable)msgarr[i]).TableName == did)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 访客列表事件

        /// <summary>
        /// Called when a new form is created
        /// Initializes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Load(object sender, EventArgs e)
        {
            // Columns must exist before DataBind, which reads columnDTForCallerListView for every
            // row.
            initListView1();
            // 一载入就获取当前的访客列表
            try
            {
                // If this first fetch fails, the failure is logged and clientdetailtable stays
                // null; the poll thread's first UpdateOnlineList then binds the list instead.
                CustomerCompany cus = new CustomerCompany(ShareValues.CommpanyID);
                DataTable m = cus.GetOnlineListByCompany(ShareValues.UserID);
                DataBind(m);
            }
            catch (Exception ex)
            {
                errlogRecord("初始化第一次加载(获取)访客列表" + ex.Source + "1|" + ex.Message);
            }
            // Selects the first row and caches its ids, as a click would. Csid and Dsid go into
            // ShareValues, and the accept and request menu handlers read them back from there.
            if (listView1.Items.Count > 0)
            {
                listView1.Items[0].Selected = true;
                listView1.Items[0].Focused = true;
                clientselectid = listView1.Items[0].SubItems["callerId"].Text;
                dialogselectid = listView1.Items[0].SubItems["DialogId"].Text;
                visitselectname = listView1.Items[0].SubItems["callerName"].Text;
                visitrecordid = listView1.SelectedItems[0].SubItems["visitannalid"].Text;
                itemname = listView1.Items[0].Name;
                statusdselect = (DialogStatus)(listView1.SelectedItems[0].StateImageIndex + 1);
                ShareValues svalue = new ShareValues();
                svalue.Csid = listView1.SelectedItems[0].SubItems["callerId"].Text;
                svalue.Dsid = listView1.SelectedItems[0].SubItems["DialogId"].Text;
            }
    
            // Sets PreTime to an early fixed time so the first gettalk asks the server for
            // everything since then; each successful poll then moves it forward.
            ShareValues.PreTime = new DateTime(2007, 1, 1);
            ShareValues.Filte = -1;
            // With an empty list, statusdselect still holds its default value, and BarEnable sets
            // the toolbar from that.
            BarEnable(statusdselect);
            // Starts the poll thread before the timer, so the timer's first tick finds it running.
            Message_Tick();
            threadMonitorTimer.Enabled = true;
            threadMonitorTimer.Start();
            try
            {
                // Keeps the daily sysinfo logs from piling up. The files are ordered by
                // FileSystemComparer and every file after the first six in that order is deleted,
                // so which six survive depends on the comparer. Any failure here is ignored.
                DirectoryInfo tinydir = new DirectoryInfo(Application.StartupPath);
                FileInfo[] tinyfiles = tinydir.GetFiles("sysinfo*.log");
                Array.Sort(tinyfiles, new FileSystemComparer());
                for (int i = 0; i < tinyfiles.Length; ++i)
                {
                    if (i < 6) continue;
                    tinyfiles[i].Delete();
                }
            }
            catch { }
        }

        private void ClientTalkfrm_Close(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds every row from clientdetailtable under updateOnlineListLock, with the same
        /// row-building steps as DataBind, then reconnects open chat windows. Monitor locks are
        /// reentrant, so a caller that already holds the lock on this thread does not block.
        /// </summary>
        internal void RefreshCallerList()
        {
            DataTable dbTable = clientdetailtable;
            
            try
            {
                System.Threading.Monitor.Enter(updateOnlineListLock);
                listView1.Items.Clear();
                for (int i = 0; i < dbTable.Rows.Count; i++)
                {
                    NewListItem lvi = new NewListItem();

                    state = (int)dbTable.Rows[i]["status"];

                    servicerId = dbTable.Rows[i]["servicerId"].ToString();

                    switch ((DialogStatus)state)
                    {
                        case DialogStatus.Looking:
                            lvi.BackColor = Color.Transparent;
                            lvi.StateImageIndex = 0;
                            break;
                        case DialogStatus.Waiting:
                            lvi.BackColor = Color.Violet;
                            lvi.StateImageIndex = 1;
                            break;
                        case DialogStatus.TalkingWithOther:
                            lvi.BackColor = Color.Yellow;
                            lvi.StateImageIndex = 2;
                            break;
                        case DialogStatus.TalkingWithMe:
                            lvi.BackColor = Color.SpringGreen;
                            lvi.StateImageIndex = 3;
                            addTable(dbTable.Rows[i]["dialogid"].ToString().Trim());
                            break;
                            
                        case DialogStatus.WaitingForOther:
                            lvi.BackColor = Color.Transparent;
                            lvi.StateImageIndex = 4;
                            break;
                        default:
                            lvi.BackColor = Color.Black;
                            lvi.ForeColor = Color.White;
                            break;
                    }

                    lvi.FlagLayout = this.id;

                    lvi.SubItems[0].Text = "";

                    foreach (DataRow dr in columnDTForCallerListView.Rows)
                    {
                        string strparam = dr["param"].ToString().Trim();
                        string itemName;
                        string itemValue;

                        itemName = strparam;
                        itemValue = dbTable.Rows[i][itemName].ToString().Trim();
                        switch (strparam)
                        {
                            case "callcount":
                                itemName = "visitCount";
                                break;
                            case "region":
                                itemName = "location";
                                break;
                            case "calltime":
                                itemName = "inTime";
                                break;
                            case "servicername":
                                itemName = "servicer";
                                break;
                            case "currentpagetitle":
                                itemName = "currenttitle";
                                break;
                            case "callersource":
                                itemName = "source";
                                itemValue = (DialogSourceType)int.Parse(itemValue) == DialogSourceType.Website ? "网页" : "光盘";
                                break;
                            case "lang":
                                itemName = "language";
                                switch ((Language)int.Parse(itemValue))
                                {
                                    case Language.CHS:
                                        itemValue = "简体中文";
                                        break;
                                    case Language.CHC:
                                        itemValue = "繁体中文";
                                        break;
                                    case Language.EN:
                                        itemValue = "英文";
                                        break;
                                    default:
                                        itemValue = "简体中文";
                                        break;
                                }
                                break;
                            default:
                                break;
                        }
                        lvi.SubItems.Add(itemValue).Name = itemName;
                    }

                    lvi.SubItems.Add(dbTable.Rows[i]["visitannalid"].ToString()).Name = "visitannalid";
                    lvi.SubItems.Add(dbTable.Rows[i]["DialogId"].ToString().Trim()).Name = "DialogId";
                    lvi.SubItems.Add(servicerId).Name = "servicerId";
                    lvi.Name = dbTable.Rows[i]["onlineid"].ToString().Trim();
                    listView1.Items.Add(lvi);
                }

                // Rebuilt rows start with empty Tags. Each open ClientTalkMsgFrm is matched by the
                // Name of its own lvi and set back as that row's Tag; a window whose visitor has
                // no row stays unattached.
                foreach (Form otherForm in Application.OpenForms)
                {
                    if (otherForm is ClientTalkMsgFrm)
                    {
                        ClientTalkMsgFrm f = (ClientTalkMsgFrm)otherForm;
                        ListViewItem[] foundLvi = listView1.Items.Find(f.lvi.Name, false);
                        if (foundLvi.Length > 0)
                            foundLvi[0].Tag = f;
                    }
                }
            }
            catch (Exception e)
            {
                errlogRecord("RefreshCallerList" + e.Source + "1|" + e.Message);
            }
            finally
            {
                System.Threading.Monitor.Exit(updateOnlineListLock);
            }
        }

        /// <summary>
        /// 列表鼠标进入时的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_Enter(object sender, EventArgs e)
        {
            // Runs only when rows exist, since listViewEnter indexes the remembered row.
            if (listView1.Items.Count > 0)
            {
                listViewEnter();
            }
        }

        /// <summary>
        /// 列表鼠标滑过时的委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_Hover(object sender, EventArgs e)
        {
            if (listView1.Items.Count > 0)
            {
                listViewHover();
            }
        }

        /// <summary>
        /// 列表鼠标离开时执行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_Leave(object sender, EventArgs e)
        {
            if (listView1.Items.Count > 0)
            {
            }
        }

        #endregion

        #region 数据处理

        ///<summary>
        /// 线程方法
        /// </summary>
        Thread tickThread = null;
        /// <summary>
        /// Starts the poll thread when there is none or it has ended. When the thread is alive but
        /// lastTickTime is over a minute old, only its ThreadState is logged and no second thread
        /// is started. For example, if gettalk sits in its login loop for three minutes,
        /// threadTimer_Tick calls this every second after the first minute, and each call logs one
        /// line.
        /// </summary>
        private void Message_Tick()
        {
            // 如果没有线程则开启线程待机监视数据库
            if (tickThread == null || !tickThread.IsAlive || lastTickTime.AddMinutes(1) < DateTime.Now)
            {
                // 记录日志
                if (tickThread != null)
                {
                    errlogRecord("Message_Tick  tickThread.ThreadState:" + tickThread.ThreadState.ToString());
                }

                if (tickThread == null || !tickThread.IsAlive)
                {
                    // A background thread does not keep the process alive once the forms have
                    // closed.
                    tickThread = new Thread(new ThreadStart(forMessageTick));
                    tickThread.IsBackground = true;
                    tickThread.Start();
                }
            }
        }

        private bool NeedLoad = true;
        /// <summary>
        /// Serializes UpdateOnlineList, gettalk and RefreshCallerList, which all read or replace
        /// clientdetailtable and msgarr; the refresh thread started by AttachcDialog waits on it
        /// too.
        /// </summary>
        private object updateOnlineListLock = new object();
        /// <summary>
        /// Keeps appends to errlog.txt from the UI thread and the poll thread from interleaving.
        /// </summary>
        private object errlogRecordLock = new object();

        /// <summary>
        /// Each pass refreshes the visitor list before fetching messages, so a dialog id that
        /// changed in this pass already has its buffer in msgarr when getdata matches new messages.
        /// The pass then stamps lastTickTime and sleeps two seconds. The loop has no exit and ends
        /// only with the process.
        /// </summary>
        private void forMessageTick()
        {
            while (true)
            {
                UpdateOnlineList(null);
                gettalk(null);
                lastTickTime = DateTime.Now;
                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// 判断是否存在某个文件
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <returns></returns>
        private bool Existhtml(string filename)
        {
            // filename is relative to the transcript folder.
            bool success = false;
            if (System.IO.File.Exists(filepath + "\\" + filename))
                success = true;
            return success;
        }

        /// <summary>
        /// 修改列表颜色
        /// </summary>
        /// <param name="did"></param>
        private void newmsgColor(string did)
        {
            // Runs on the UI thread; Invoke blocks the calling thread until the work is done. Rows
            // of the given dialog turn red as an unread marker, except the dialog currently
            // selected, which the agent is already looking at. A click on the row restores its
            // status color.
            if (this.listView1.InvokeRequired)
            {
                updaterowcolor mwd = new updaterowcolor(newmsgColor);
                this.Invoke(mwd, new object[] { did });
            }
            else
            {
                for (int i = 0; i < this.listView1.Items.Count; i++)
                {
                    if (this.listView1.Items[i].SubItems["DialogId"].Text == did && did != dialogselectid)
                    {
                        this.listView1.Items[i].BackColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// 转移更改
        /// </summary>
        /// <param name="did"></param>
        private void selectTrancolumn(string did)
        {
            // Selects and caches the first row whose callerId equals the given id; with no match
            // nothing changes. tranDialog passes the dialog's callid here.
            if (this.listView1.InvokeRequired)
            {
                selecttran mwd = new selecttran(selectTrancolumn);
                this.Invoke(mwd, new object[] { did });
            }
            else
            {
                for (int i = 0; i < this.listView1.Items.Count; i++)
                {
                    if (this.listView1.Items[i].SubItems["callerId"].Text == did)
                    {
                        this.listView1.Items[i].Selected = true;
                        this.listView1.Items[i].Focused = true;
                        clientselectid = this.listView1.Items[i].SubItems["callerId"].Text;
                        visitselectname = this.listView1.Items[i].SubItems["callerName"].Text;
                        visitrecordid = this.listView1.Items[i].SubItems["visitannalid"].Text;
                        itemname = this.listView1.Items[i].Name;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the dialog-begin entry through domhelp on the UI thread, since that touches
        /// webBrowser1.
        /// </summary>
        private void selecttranweb(string callid, DateTime d)
        {
            if (this.webBrowser1.InvokeRequired)
            {
                selecttranw mwd = new selecttranw(selecttranweb);
                this.Invoke(mwd, new Object[] { callid, d });
            }
            else
            {
                domhelp.BeginDialog(callid.ToString(), d);
            }
        }

        /// <summary>
        /// 转移对话
        /// </summary>
        public void tranDialog(System.Data.DataTable table)
        {
            // Asks once per transfer request, on the UI thread: the poll thread hands the table on
            // and goes on without waiting for the answer. A failed Transform ends the loop, so
            // later requests in the same table are not offered.
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, so the poll thread doesn't wait
                // for the agent to answer each box.
                this.BeginInvoke(new updatemsg(tranDialog), new object[] { table });
                return;
            }
            DialogResult answer = DialogResult.None;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                answer = System.Windows.Forms.MessageBox.Show("是否接受对话？", "转移确认！！", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                if (answer == DialogResult.Yes)
                {
                    // The full dialog record supplies callid, which names the transcript file and
                    // identifies the row to select.
                    DialogClass d = new DialogClass(int.Parse(table.Rows[i]["dialogid"].ToString()));
                    d.LoadDetailsCurrent();
                    int cid = d.callid;
                    try
                    {
                        d.Transform(ShareValues.UserID);
                    }
                    catch (Exception e)
                    {
                        if (showWarning) showNotifyIconMessage("连接服务器失败", "陌客(Soltavel)提示", 3000);
                        errlogRecord(e.Source + " | " + e.Message);
                        return;
                    }
                    addTable(table.Rows[i]["dialogid"].ToString().Trim());
                    // The StreamWriter below is created without append, which truncates the file:
                    // taking over a transfer starts the caller's transcript empty even if one
                    // already existed.
                    GetFilePathClass getfile = new GetFilePathClass();
                    //html记录
                    sw = new StreamWriter(filepath + "\\" + cid + ".html");
                    sw.Close();

                    // When no name is cached, the label falls back to 访客 plus clientselectid,
                    // which at this point still holds the previously selected visitor's id.
                    if (visitselectname == "")
                    {
                        visitselectname = "访客" + clientselectid;
                    }

                    webBrowser1.Navigate("File:///" + getfile.getfilewebpath() + @"/" + cid + ".html");
                    DateTime now = DateTime.Now;
                    if (webBrowser1 != null)
                    {
                        selectTrancolumn(cid.ToString());
                        // The begin marker goes into the new transcript once it has loaded.
                        WebBrowserDocumentCompletedEventHandler begin = null;
                        // The handler removes itself first, so the begin entry is written once,
                        // after the next page load completes, and not on later navigations.
                        begin = delegate { webBrowser1.DocumentCompleted -= begin; selecttranweb(cid.ToString(), now); };
                        webBrowser1.DocumentCompleted += begin;
                    }
                }
            }
        }

        /// <summary>
        /// 取得新信息
        /// </summary>
        /// <param name="obj"></param>
        private void gettalk(Object obj)
        {
            // One poll for new traffic, done under updateOnlineListLock. GetListByServicer takes
            // the last PreTime and the session. It returns the new messages, the next PreTime,
            // uploaded files, a success flag, and a DataSet whose third table holds transfer
            // requests and whose fourth holds order notices. On success the data goes to getdata;
            // a false flag is treated as a lost session, and the thread retries Loginfrm.loadAgain
            // every second until it succeeds.
            System.Data.DataSet AllInfoDS;
            try
            {
                System.Threading.Monitor.Enter(updateOnlineListLock);
                bool more = false;
                //状态表
                MessageClass px = new MessageClass();
                UploadFile[] uploadfile;
                DataTable table = px.GetListByServicer(ShareValues.UserID, ShareValues.PreTime, ShareValues.Session, out pretime, out uploadfile, out more, out AllInfoDS);
                //获取数据表的更新
                if (more)
                {
                    FilemsgClass filems = new FilemsgClass();
                    filems.SaveFileMsg(uploadfile);
                    DataTable trantable;
                    //获取转移对话的表
                    if (AllInfoDS.Tables.Count >= 3)
                        trantable = AllInfoDS.Tables[2];
                    else
                        trantable = new DataTable();
                    // PreTime moves forward before dispatch, so the next poll asks only for newer
                    // items even if handling this batch fails.
                    ShareValues.PreTime = pretime;

                    // getdata runs only when there is something to hand on: messages, files,
                    // transfer rows or a fourth table.
                    if (table.Rows.Count > 0 || uploadfile.Length > 0 || trantable.Rows.Count > 0 || AllInfoDS.Tables.Count > 3)
                    {
                        getdata(table, uploadfile, trantable, AllInfoDS);
                    }
                }
                else
                {
                    //登陆
                    while (true)
                    {
                        // The retry runs while this thread still holds updateOnlineListLock, so
                        // list refreshes from other threads wait until a login succeeds.
                        if (Loginfrm.loadAgain())
                        {
                            break;
                        }
                        else
                            Application.DoEvents();
                        errlogRecord("try--loadAgain()");
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception ex)
            {
                ((Mainfrm)this.ParentForm).enableOfflineTimer();

                // Failure timing is measured from firstFailedTime. Under 50 seconds nothing is
                // reported, from 50 to 60 seconds the warning is logged (and shown when
                // showWarning is set), and at 60 seconds or more a new run starts now. Strictly
                // between 40 and 50 seconds the list is also emptied and the environment logged.
                // Example: failures at 0, 45 and 55 seconds start a run, then clear the list and
                // write the log, then warn; a failure at 65 seconds starts a new run.
                if (firstFailedTime.AddSeconds(60) > System.DateTime.Now)
                {
                    // 上次失败还不到50秒的情况
                    if (firstFailedTime.AddSeconds(50) > System.DateTime.Now)
                    {

                    }
                    else
                    {
                        // 显示提示信息
                        if (showWarning) showNotifyIconMessage("连接服务器失败,如这个提示不是第一次出现,请检查您的网络连接速度及您电脑cpu的使用情况!\n详细信息提示:"+ex.Message, "陌客(Soltavel)提示", 3000);
                        errlogRecord("连接服务器失败,如这个提示不是第一次出现,请检查您的网络连接速度及您电脑cpu的使用情况!\n详细信息提示:" + ex.Message);
                    }

                    // 上次失败已经超过40秒且不到50秒的情况下 才执行写环境的动作
                    if (firstFailedTime.AddSeconds(50) > System.DateTime.Now && firstFailedTime.AddSeconds(40) < System.DateTime.Now)
                    {
                        // 断开和清空连接的访客
                        clientdetailtable.Clear();
                        // With the baseline emptied, the next isInOrOut treats every visitor in
                        // the fresh list as a new arrival, playing the arrival sound and raising
                        // the daily counters for each.
                        listView1.Items.Clear();

                        // 还不到60秒记录连接的信息
                        try
                        {
                            //记录网络和系统环境
                            string info = "\r\n\r\n" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "运行环境:\r\n";
                            nt.checknetstat();
                            info += nt.info;
                            info += sys.systeminfo();
                            // One sysinfo file per day, appended to; Form_Load prunes these files
                            // at start.
                            StreamWriter swinfo = new StreamWriter(Application.StartupPath + "\\sysinfo" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".log", true);
                            swinfo.Write(info);
                            swinfo.Flush();
                            swinfo.Close();
                        }
                        catch { }
                    }
                }
                else
                {
                    firstFailedTime = System.DateTime.Now;
                }

                //登录
                try
                {
                    // The failure path also retries login every second. Anything thrown from the
                    // retry is swallowed, and the lock is still released in finally.
                    while (true)
                    {
                        if (Loginfrm.loadAgain())
                        {
                            break;
                        }
                        else
                            Application.DoEvents();
                        errlogRecord("catch--loadAgain()");
                        Thread.Sleep(1000);
                    }
                }
                catch
                { }
            }
            finally
            {
                System.Threading.Monitor.Exit(updateOnlineListLock);
            }
        }

        /// <summary>
        /// 状态的改变
        /// </summary>
        /// <param name="table"></param>
        public void getdata(DataTable table, UploadFile[] uploadFiles, DataTable trantable,System.Data.DataSet AllInfoDS)
        {
            // Routes one poll's results. For each message buffer it pulls that dialog's new rows
            // out of table, queues them, plays a sound, shows a balloon naming the visitor and
            // marks the row red; BindMessgae then renders all buffers. Uploaded files, transfer
            // requests and order notices follow, in that order. Any exception is logged and the
            // rest of the batch is dropped, though PreTime has already moved on.
            string time = null;
            string tmpstr = null;
            try
            {
                DataRow[] row;

                for (int i = 0; i < msgarr.Count; i++)
                {
                    DataTable m = (DataTable)msgarr[i];
                    // A buffer named "-1" is skipped.
                    if (m.TableName.Trim() != "-1")
                    {
                        // The buffer name is inserted into a DataTable filter expression, so it
                        // has to be a plain number; buffer names come from the visitor table's
                        // dialogid values.
                        row = table.Select("dialogid=" + m.TableName.Trim());
                        if (row.Length > 0)
                        {
                            for (int j = 0; j < row.Length; j++)
                            {
                                // BindMessgae reads only the Content column (the lookup "content"
                                // resolves case-insensitively), so this Send label is stored but
                                // not rendered.
                                time = visitselectname + " 对看这一段是否出现访客ID" + ShareValues.UserID.ToString() + " 说:";
                                tmpstr = row[j]["content"].ToString();
                                DataRow m1 = m.NewRow();
                                m1["Send"] = time;
                                m1["Content"] = tmpstr;
                                m.Rows.Add(m1);
                                SoundClass.NotifySound("msg");
                                // The visitor's display name comes from a copy of the current
                                // list: callername, or callerId when the name is blank. The loop
                                // stops after the first balloon is shown.
                                DataTable visitors = clientdetailtable.Copy();
                                foreach (DataRow visitor in visitors.Rows)
                                {
                                    string dialogId = visitor["DialogId"].ToString();
                                    if (m.TableName == dialogId)
                                    {
                                        try
                                        {
                                            string name = visitor["callername"].ToString().Trim() == "" ? visitor["callerId"].ToString() : visitor["callername"].ToString();
                                            ((Mainfrm)this.ParentForm).notifyIcon1.BalloonTipText = "访客 " + name + " 来信息!!";
                                            ((Mainfrm)this.ParentForm).notifyIcon1.BalloonTipTitle = "新信息提示！";
                                            ((Mainfrm)this.ParentForm).notifyIcon1.ShowBalloonTip(3000);
                                            break;
                                        }
                                        catch (Exception e)
                                        {
                                            errlogRecord("getdata " + e.Source + "弹出提示|" + e.Message);
                                            errlogRecord(e.StackTrace);
                                        }
                                    }
                                }
                            }
                            // Marks the row once for each dialog that got messages in this batch.
                            newmsgColor(m.TableName);
                        }
                    }
                }
                if (msgarr.Count > 0)
                {
                    // Runs whenever any buffer exists, even if this batch added nothing; buffers
                    // without rows add nothing to their transcripts.
                    BindMessgae();
                }
                if (uploadFiles.Length > 0)
                {
                    BindFileMessage();
                }
                if (trantable.Rows.Count > 0)
                {
                    tranDialog(trantable);
                }
                // A fourth table carries order notices. They are announced only when the
                // Settings.ini switch allows it.
                if (AllInfoDS.Tables.Count >= 4)
                {
                    DataTable messagetable = AllInfoDS.Tables[3];
                   
                if (messagetable.Rows.Count>0 ) 
                {
                    if (ShowOrderInfo())
                    {
                        SoundClass.NotifySound("订单提醒");
                        ((Mainfrm)this.ParentForm).showSysInform(messagetable);
                    }
                }
            }
                
            }
            catch (Exception e)
            {
                errlogRecord("getdata " + e.Source + "1|" + e.Message);
                errlogRecord(e.StackTrace);
            }
        }

        /// <summary>
        /// Caches the order-notice setting: -1 means not read yet, 0 off and 1 on.
        /// </summary>
        private int iShowOrderInfo = -1;
        /// <summary>
        /// Settings.ini is read on the first call only, so later edits to the file take effect only
        /// in a new form.
        /// </summary>
        private bool ShowOrderInfo()
        {
            if (iShowOrderInfo == -1)
                loadShowOrderInfoSettings();
            return iShowOrderInfo == 1;
        }

        private bool loadShowOrderInfoSettings()
        {
            // Reads key show in section ShowOrderInfo of Settings.ini beside the executable. Only
            // the exact value "0" turns notices off; any other value leaves them on.
            LayerOut Mylayerout = new LayerOut(Application.StartupPath + "\\Settings.ini");

            if (Mylayerout.IniReadValue("ShowOrderInfo", "show") == "0")
            {
                iShowOrderInfo = 0;
                return false;
            }
            else
            {
                iShowOrderInfo = 1;
                return true;
            }
        }

        //访客对话消息处理
        private void BindMessgae()
        {
            // Runs on the UI thread through Invoke because it drives both browsers. For each
            // visitor it loads the existing transcript body and renders that visitor's queued
            // messages into the scratch browser. It then rewrites the file as header, old body,
            // new messages and footer, and shows the file in the visitor's chat window, creating
            // or reattaching the window as needed.
            try
            {
                if (this.webBrowser1.InvokeRequired)
                {
                    updateweb mwd = new updateweb(BindMessgae);
                    this.Invoke(mwd);
                }
                else
                {
                    DataTable dt = clientdetailtable.Copy();
                    // ArrayList.Clone is shallow: the buffers inside are the same DataTable
                    // objects, so clearing their rows below empties the real queues in msgarr.
                    ArrayList al = (ArrayList)msgarr.Clone();
                    foreach (DataRow dr in dt.Rows)
                    {
                        bool bflag = false;
                        string dialogid = dr["DialogId"].ToString();
                        string callername = dr["callername"].ToString().Trim() == "" ? dr["callerId"].ToString() : dr["callername"].ToString();
                        string file = "File:///" + filepath + "/" + dr["callerId"].ToString() + ".html";
                        string filepatstr = filepath + "\\" + dr["callerId"].ToString() + ".html";
                        string msgstr;
                        if (System.IO.File.Exists(filepatstr))
                        {
                            System.IO.StreamReader one = new StreamReader(filepatstr, System.Text.Encoding.UTF8);
                            msgstr = one.ReadToEnd();
                            one.Close();
                        }
                        else
                        {
                            msgstr = "";
                        }

                        // Keeps only what lies between the body tags. Singleline lets the match
                        // span lines, and the lazy group stops at the first </body>. For
                        // "<html><body onLoad='x'>A<br>B</body></html>" the group is "A<br>B".
                        // With no body match the old content is dropped, and the file restarts
                        // with just the new messages.
                        Regex re = new Regex("<body.*?>(?<con>.*?)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        Match ma = re.Match(msgstr);
                        if (ma.Success)
                        {
                            msgstr = ma.Groups["con"].Value;
                        }
                        else
                        {
                            msgstr = "";
                        }

                        for (int i = 0; i < al.Count; i++)
                        {
                            DataTable storetable = (DataTable)al[i];
                            if (storetable.TableName == dialogid)
                            {
                                for (int j = 0; j < storetable.Rows.Count; j++)
                                {
                                    bflag = true;
                                    // Every message in the batch is stamped with pretime, the time
                                    // returned by the last poll, and the visitor's display name is
                                    // passed as the sender.
                                    tmpDomHelp.SendMsgByCaller(callername, storetable.Rows[j]["content"].ToString(), pretime, 123456);
                                }

                                // Rows are cleared so the next pass doesn't render them again; the
                                // break stops at the first buffer for this dialog.
                                storetable.Rows.Clear();
                                break;
                            }
                        }
                        if (bflag)
                        {
                            StreamWriter sw = new StreamWriter(filepatstr, false, System.Text.Encoding.UTF8);
                            sw.Write(topHtml);
                            sw.Write(msgstr);
                            // The scratch body holds only this visitor's new messages, because it
                            // is emptied right after each write.
                            sw.Write(tmpWebBrowser.Document.Body.InnerHtml);
                            sw.Write(bottomHtml);
                            sw.Close();
                            tmpWebBrowser.Document.Body.InnerHtml = "";
                        }
                        if (bflag)
                        {                            
                            ListViewItem[] itemArray=listView1.Items.Find(dr["onlineId"].ToString(), false);
                            if (itemArray.Length > 0)
                            {
                                ListViewItem currentLvi = itemArray[0];
                                ClientTalkMsgFrm clienttalkmsgInstance = currentLvi.Tag as ClientTalkMsgFrm;
                                if (clienttalkmsgInstance == null)
                                {
                                    // A row rebuilt by RefreshCallerList or isInOrOut may have
                                    // lost its Tag. findFloatWin then looks for an open chat
                                    // window with the same callerId and reattaches it.
                                    findFloatWin(ref clienttalkmsgInstance, ref currentLvi);
                                }

                                if (clienttalkmsgInstance == null || clienttalkmsgInstance.IsDisposed)
                                {
                                    // A new window is titled 访客 plus the caller id, with the
                                    // caller name in parentheses when known. An existing window
                                    // flashes, comes forward and gets the current dialog id, which
                                    // may have changed for the same caller.
                                    clienttalkmsgInstance = new ClientTalkMsgFrm(int.Parse(currentLvi.SubItems["DialogId"].Text), currentLvi);
                                    currentLvi.Tag = clienttalkmsgInstance;
                                    clienttalkmsgInstance.Text = "访客" + currentLvi.SubItems["callerId"].Text;
                                    if (currentLvi.SubItems["callerName"].Text != "")
                                        clienttalkmsgInstance.Text += "(" + currentLvi.SubItems["callerName"].Text + ")";
                                    clienttalkmsgInstance.Show();
                                }
                                else
                                {
                                    clienttalkmsgInstance.flashShow();
                                    clienttalkmsgInstance.Activate();
                                    clienttalkmsgInstance.dialogId = int.Parse(currentLvi.SubItems["DialogId"].Text);
                                }
                                // Navigating reloads the rewritten transcript, so the window shows
                                // the new messages.
                                clienttalkmsgInstance.Navigate(file);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                errlogRecord("BindMessgae " + e.Source + "1|" + e.Message);
                errlogRecord(e.StackTrace);
            }
        }

        //访客文件信息处理
        public void BindFileMessage()
        {
            // Shows uploaded files in chat windows, on the UI thread. Each file from
            // FilemsgClass.getfilearr, as stored by SaveFileMsg in gettalk, is matched to every
            // row whose DialogId text equals the file's DialogId formatted with "D". The matching
            // row's chat window is created or brought forward and told to bind its file messages.
            if (this.webBrowser1.InvokeRequired)
            {
                fileweb mwd = new fileweb(BindFileMessage);
                this.Invoke(mwd);
            }
            else
            {
                ArrayList filearr = FilemsgClass.getfilearr();

                for (int i = 0; i < filearr.Count; i++)
                {
                    foreach (ListViewItem lvi in listView1.Items)
                    {
                        if (((UploadFile)filearr[i]).DialogId.ToString("D") == lvi.SubItems["DialogId"].Text)
                        {
                            ListViewItem currentLvi = lvi;
                            string file = filepath + "\\" + currentLvi.SubItems["callerId"].Text + ".html";

                            // Opening with append creates an empty transcript when none exists, so
                            // a new window has a file to navigate to.
                            if (!System.IO.File.Exists(file))
                            {
                                StreamWriter sw = new StreamWriter(file, true, System.Text.Encoding.UTF8);
                                sw.Close();
                            }

                            string url = "File:///" + filepath + @"/" + currentLvi.SubItems["callerId"].Text + ".html";
                            ClientTalkMsgFrm clienttalkmsgInstance = currentLvi.Tag as ClientTalkMsgFrm;
                            if (clienttalkmsgInstance == null)
                            {
                                findFloatWin(ref clienttalkmsgInstance, ref currentLvi);
                            }

                            if (clienttalkmsgInstance == null || clienttalkmsgInstance.IsDisposed)
                            {
                                clienttalkmsgInstance = new ClientTalkMsgFrm(int.Parse(currentLvi.SubItems["DialogId"].Text), currentLvi);
                                currentLvi.Tag = clienttalkmsgInstance;
                                clienttalkmsgInstance.Text = "访客" + currentLvi.SubItems["callerId"].Text;
                                if (currentLvi.SubItems["callerName"].Text != "")
                                    clienttalkmsgInstance.Text += "(" + currentLvi.SubItems["callerName"].Text + ")";
                                clienttalkmsgInstance.Show();
                                // Only a newly created window is flagged and navigated here; an
                                // existing window keeps its current page.
                                clienttalkmsgInstance.bBindFileMessageOpen = true;
                                clienttalkmsgInstance.Navigate(url);
                            }
                            else
                            {
                                clienttalkmsgInstance.Activate();
                                clienttalkmsgInstance.BringToFront();
                            }
                            clienttalkmsgInstance.BindFileMessage();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="dialogid"></param>
        /// <param name="content"></param>
        private void sendMessage(int dialogid, string content)
        {
            // Sends text for a dialog through MessageClass. A failure is logged, shown as a
            // balloon only when showWarning is set, and not passed on.
            MessageClass ms = new MessageClass(dialogid, content, true);
            try
            {
                ms.Send();
            }
            catch (Exception e)
            {
                if (showWarning) showNotifyIconMessage("连接服务器失败", "陌客(Soltavel)提示", 3000);
                errlogRecord(e.Source + " | " + e.Message);
            }
        }

        #endregion

        #region 列表菜单与对话操作

        /// <summary>
        /// 点击标题排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListViewColumn_Click(object sender, ColumnClickEventArgs e)
        {
            // clickflag toggles on every header click, whatever the column, alternating descending
            // and ascending. Example: clicking column 2 sorts it descending, and a following click
            // on column 3 sorts that column ascending. Assigning a new ListSortClass re-sorts the
            // rows at once.
            int i = e.Column;
            if (clickflag == "0")
            {
                this.listView1.Sorting = SortOrder.Descending;
                this.listView1.ListViewItemSorter = new ListSortClass(i);
                clickflag = "1";
            }
            else
            {
                this.listView1.Sorting = SortOrder.Ascending;
                this.listView1.ListViewItemSorter = new ListSortClass(i);
                clickflag = "0";
            }
        }

        /// <summary>
        /// 右键单击时获得状态用于右键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void right_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Acts only while ShareValues.IsDialog is set and only for the right button. The row's
            // status decides which menu actions are live: Waiting allows accept and refuse, and
            // TalkingWithMe allows refuse and transfer. Looking allows request and initiate only
            // when the servicer cell is empty; every other status disables all five.
            if (ShareValues.IsDialog)
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (listView1.SelectedItems.Count == 0)
                    {
                        // With nothing selected, the status is read from the row under the cursor
                        // instead.
                        statusdselect = (DialogStatus)(((NewListItem)((ListView)sender).GetItemAt(e.X, e.Y)).StateImageIndex + 1);
                    }
                    else
                    {
                        statusdselect = (DialogStatus)(listView1.SelectedItems[0].StateImageIndex + 1);
                    }

                    switch (statusdselect)
                    {
                        case DialogStatus.TalkingWithOther:
                            Attachcmenu.Enabled = false;
                            Requestcmenu.Enabled = false;
                            NAttachcmenu.Enabled = false;
                            trandialogmenu.Enabled = false;
                            initiativemenu.Enabled = false;
                            break;
                        case DialogStatus.TalkingWithMe:
                            Attachcmenu.Enabled = false;
                            Requestcmenu.Enabled = false;
                            NAttachcmenu.Enabled = true;
                            trandialogmenu.Enabled = true;
                            initiativemenu.Enabled = false;
                            break;
                        case DialogStatus.WaitingForOther:
                            Attachcmenu.Enabled = false;
                            Requestcmenu.Enabled = false;
                            NAttachcmenu.Enabled = false;
                            trandialogmenu.Enabled = false;
                            initiativemenu.Enabled = false;
                            break;

                        case DialogStatus.Looking:
                            // An empty servicer cell means no agent has the visitor yet.
                            if (listView1.SelectedItems[0].SubItems["servicer"].Text == "")
                            {
                                Attachcmenu.Enabled = false;
                                Requestcmenu.Enabled = true;
                                NAttachcmenu.Enabled = false;
                                trandialogmenu.Enabled = false;
                                initiativemenu.Enabled = true;
                            }
                            else
                            {
                                Attachcmenu.Enabled = false;
                                Requestcmenu.Enabled = false;
                                NAttachcmenu.Enabled = false;
                                trandialogmenu.Enabled = false;
                                initiativemenu.Enabled = false;
                            }
                            break;
                        case DialogStatus.Waiting:
                            Requestcmenu.Enabled = false;
                            NAttachcmenu.Enabled = true;
                            Attachcmenu.Enabled = true;
                            trandialogmenu.Enabled = false;
                            initiativemenu.Enabled = false;
                            break;
                        default:
                            Attachcmenu.Enabled = false;
                            Requestcmenu.Enabled = false;
                            NAttachcmenu.Enabled = false;
                            trandialogmenu.Enabled = false;
                            initiativemenu.Enabled = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 转移对话右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trandialogmenu_Click(object sender, EventArgs e)
        {
            TrandDialog();
        }

        /// <summary>
        ///否决对话右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NAttachcmenu_Click(object sender, EventArgs e)
        {
            NAttachcDialog();
        }

        /// <summary>
        ///请求对话右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Requestcmenu_Click(object sender, EventArgs e)
        {
            // Only a Looking row (icon 0) can be invited; the caller id comes from what the last
            // selection stored in ShareValues.
            if (listView1.SelectedItems[0].StateImageIndex == 0)
            {
                ShareValues st = new ShareValues();
                RequestDialog(st.Csid);
            }
        }

        /// <summary>
        /// 常用语右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addGTalkMenu_Click(object sender, EventArgs e)
        {


            // Opens the stock-phrase editor modally; its result isn't used here.
            oftenusefrm frm = new oftenusefrm();


            if (frm.ShowDialog(this) == DialogResult.OK)
            {
            }

        }

        /// <summary>
        /// 接受对话右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Attachcmenu_Click(object sender, EventArgs e)
        {
            // Accepts the dialog whose id the last selection stored in ShareValues.
            ShareValues svalue = new ShareValues();
            AttachcDialog(svalue.Dsid);
        }

        /// <summary>
        /// 发起对话右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void initiativemenu_Click(object sender, EventArgs e)
        {
            initiativeDialog();
        }

        /// <summary>
        /// 获取点击位置(左键或右键)含翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListViewRow_select(object sender, EventArgs e)
        {
            // Click handler. The cursor's screen position is converted to list coordinates to find
            // the clicked row, which becomes the only selected row and lviSelected. The selection
            // fields and ShareValues then take that row's ids, and the hidden browser shows its
            // transcript. A red unread marker is cleared back to the status color, and while
            // IsDialog is set the toolbar follows the row's status.
            Point pt = listView1.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
            ListViewItem item = ((ListView)sender).GetItemAt(pt.X, pt.Y);
            if (item != null)
            {
                lviSelected = item;
                if (listView1.SelectedItems.Count > 0 && item.Index != listView1.SelectedItems[0].Index)
                {
                    int rowOfSelectedItem = listView1.SelectedItems[0].Index;
                    item.Selected = true;
                    listView1.Items[rowOfSelectedItem].Selected = false;
                }
                else
                    item.Selected = true;
            }
            if (item != null)
            {
                GetFilePathClass getfile = new GetFilePathClass();
                ShareValues svalue = new ShareValues();
                svalue.Csid = listView1.SelectedItems[0].SubItems["callerId"].Text;
                clientselectid = listView1.SelectedItems[0].SubItems["callerId"].Text;
                dialogselectid = listView1.SelectedItems[0].SubItems["DialogId"].Text;
                svalue.Dsid = listView1.SelectedItems[0].SubItems["DialogId"].Text;
                visitselectname = listView1.SelectedItems[0].SubItems["callerName"].Text;
                visitrecordid = listView1.SelectedItems[0].SubItems["visitannalid"].Text;
                itemname = listView1.SelectedItems[0].Name;
                if (Existhtml(clientselectid + ".html"))
                {
                    webBrowser1.Navigate("File:///" + getfile.getfilewebpath() + @"/" + clientselectid + ".html");
                }
                else
                {
                  // default.html is shown for visitors who have no transcript yet.
                  webBrowser1.Navigate("File:///" + getfile.getfilewebpath() + @"/default.html");
                }
                // Red is the unread marker from newmsgColor. The switch restores the color for the
                // status the icon encodes, with black for the other statuses.
                if (listView1.SelectedItems[0].BackColor == Color.Red)
                {
                    switch ((DialogStatus)(listView1.SelectedItems[0].StateImageIndex + 1))
                    {
                        case DialogStatus.Looking:
                            listView1.SelectedItems[0].BackColor = Color.Transparent;
                            break;
                        case DialogStatus.Waiting:
                            listView1.SelectedItems[0].BackColor = Color.Violet;
                            break;
                        case DialogStatus.TalkingWithOther:
                            listView1.SelectedItems[0].BackColor = Color.Yellow;
                            break;
                        case DialogStatus.TalkingWithMe:
                            listView1.SelectedItems[0].BackColor = Color.SpringGreen;
                            break;
                        default:
                            listView1.SelectedItems[0].BackColor = Color.Black;
                            break;
                    }
                }
                else
                { }
                if (ShareValues.IsDialog)
                {
                    statusdselect = (DialogStatus)(listView1.SelectedItems[0].StateImageIndex + 1);
                    // The toolbar follows the selection only while IsDialog is set; the cached ids
                    // are updated either way.
                    BarEnable(statusdselect);
                }
            }
        }

        /// <summary>
        /// 转移对话
        /// </summary>
        public void TrandDialog()
        {
            // Opens the agent picker for the selected dialog; dialogselectid must parse as an
            // integer. Whatever happens in the picker, the chat window's dialog buttons are
            // disabled afterwards.
            CurrentServerfrm frm = new CurrentServerfrm();

            frm.DialogID = int.Parse(dialogselectid);
            frm.ShowDialog();

            if (lviSelected != null)
            {
                ListViewItem currentLvi = lviSelected;
                ClientTalkMsgFrm clienttalkmsgInstance = currentLvi.Tag as ClientTalkMsgFrm;
                if (clienttalkmsgInstance == null || clienttalkmsgInstance.IsDisposed)
                    return;

                clienttalkmsgInstance.DialogButtonEnable(false);
            }
        }

        /// <summary>
        /// 否决对话 
        /// </summary>
        public void NAttachcDialog()
        {
            // Ends the selected dialog on the server when msgarr has a buffer for it and its id is
            // positive. If ending fails, the method returns at once and leaves the chat window's
            // buttons as they were; otherwise the window's dialog buttons are disabled.
            for (int i = 0; i < msgarr.Count; i++)
            {
                DataTable m = (DataTable)msgarr[i];
                if (m.TableName.Trim() == dialogselectid && int.Parse(dialogselectid) > 0)
                {
                    DialogClass diaNAttachc = new DialogClass(int.Parse(dialogselectid));

                    try
                    {
                        diaNAttachc.End();
                    }
                    catch (Exception e)
                    {
                        if (showWarning) showNotifyIconMessage("连接服务器失败", "陌客(Soltavel)提示", 3000);
                        errlogRecord(e.Source + " | " + e.Message);
                        return;
                    }

                    msgarr.Remove(m.TableName);
                }
            }

            if (lviSelected != null)
            {
                ListViewItem currentLvi = lviSelected;
                ClientTalkMsgFrm clienttalkmsgInstance = currentLvi.Tag as ClientTalkMsgFrm;
                if (clienttalkmsgInstance == null || clienttalkmsgInstance.IsDisposed)
                    return;

                clienttalkmsgInstance.DialogButtonEnable(false);
            }
        }

        /// <summary>
        /// 请求对话
        /// </summary>
        public void RequestDialog(string csid)
        {
            // Sends an invitation from this agent to the visitor. It differs from initiativeDialog
            // only in the last constructor flag, false here and true there. A failure is logged
            // and the method returns.
            int ccsid = int.Parse(csid);
            DialogInvite reqinv = new DialogInvite(ShareValues.CommpanyID, ccsid, ShareValues.UserID, false);
            try
            {
                reqinv.Create();
            }
            catch (Exception e)
            {
                if (showWarning) showNotifyIconMessage("连接服务器失败", "陌客(Soltavel)提示", 3000);
                errlogRecord(e.Source + " | " + e.Message);
                return;
            }
        }

        /// <summary>
        /// 接受对话
        /// </summary>
        public void AttachcDialog(string dsid)
        {
            // Takes over the dialog for this agent. On success it creates the message buffer for
            // dialogselectid and, when the visitor has no transcript, starts an empty one with a
            // begin entry. It then enables the chat window's dialog buttons and refreshes the list
            // on a separate thread instead of waiting for the next poll.
            int ddsid = int.Parse(dsid);
            bool success = false;
            DialogClass diaAttachc = new DialogClass(ddsid);
            try
            {
                success = diaAttachc.TakeOver(ShareValues.UserID);
            }
            catch (Exception e)
            {
                if (showWarning) showNotifyIconMessage("连接服务器失败", "陌客(Soltavel)提示", 3000);
                errlogRecord(e.Source + " | " + e.Message);
                return;
            }

            if (success)
            {
                addTable(dialogselectid);
                GetFilePathClass getfile = new GetFilePathClass();
                bool n = Existhtml(clientselectid + ".html");
                if (n == true)
                {
                }
                else
                {
                    sw = new StreamWriter(filepath + "\\" + clientselectid + ".html");
                    sw.Close();

                    if (visitselectname == "")
                    {
                        visitselectname = "访客" + clientselectid;
                    }

                    // The begin marker goes into the new transcript once it has loaded.
                    string beginName = visitselectname;
                    WebBrowserDocumentCompletedEventHandler begin = null;
                    // The handler removes itself, so the entry is written once after the
                    // transcript loads. It uses beginName, copied before navigation, so a later
                    // change of selection cannot alter the entry.
                    begin = delegate { webBrowser1.DocumentCompleted -= begin; domhelp.BeginDialog(beginName, DateTime.Now); };
                    webBrowser1.DocumentCompleted += begin;
                    webBrowser1.Navigate("File:///" + getfile.getfilewebpath() + @"/" + clientselectid + ".html");
                }
                if (lviSelected != null)
                {
                    ListViewItem currentLvi = lviSelected;
                    ClientTalkMsgFrm clienttalkmsgInstance = currentLvi.Tag as ClientTalkMsgFrm;
                    if (clienttalkmsgInstance != null && !clienttalkmsgInstance.IsDisposed)
                        clienttalkmsgInstance.DialogButtonEnable(true);
                }

                // The refresh runs on a background thread, so this handler returns without waiting
                // on updateOnlineListLock or the server call.
                Thread t = new Thread(new ThreadStart(UpdateOnlineListForAccept));
                t.IsBackground = true;
                t.Start();
            }
        }

        /// <summary>
        /// Parameterless wrapper so that UpdateOnlineList fits ThreadStart.
        /// </summary>
        private void UpdateOnlineListForAccept() 
        {
            UpdateOnlineList(null);
        }

        /// <summary>
        /// 发起对话
        /// </summary>
        public void initiativeDialog()
        {
            // Starts a dialog with the selected visitor; clientselectid must parse as an integer.
            // On failure the method returns after logging; on success the visitor's chat window,
            // if open, gets its dialog buttons disabled.
            DialogInvite ida = new DialogInvite(ShareValues.CommpanyID, int.Parse(clientselectid), ShareValues.UserID, true);
            try
            {
                ida.Create();
            }
            catch (Exception e)
            {
                if (showWarning) showNotifyIconMessage("连接服务器失败", "陌客(Soltavel)提示", 3000);
                errlogRecord(e.Source + " | " + e.Message);
                return;
            }
            if (lviSelected != null)
            {
                ListViewItem currentLvi = lviSelected;
                ClientTalkMsgFrm clienttalkmsgInstance = currentLvi.Tag as ClientTalkMsgFrm;
                if (clienttalkmsgInstance == null || clienttalkmsgInstance.IsDisposed)
                    return;

                clienttalkmsgInstance.DialogButtonEnable(false);
            }
        }

        /// <summary>
        /// 按钮状态
        /// </summary>
        /// <param name="statusindex">访客状态</param>
        private void BarEnable(DialogStatus statusindex)
        {
            // Sets Mainfrm's five toolbar switches from a status. Waiting enables accept and end,
            // TalkingWithMe end and transfer, and Looking request and Domainbar; every other
            // status disables all five. The form must be hosted in a Mainfrm, or the cast fails.
            switch (statusindex)
            {
                case DialogStatus.TalkingWithOther:
                    ((Mainfrm)this.ParentForm).Acceptbar = false;
                    ((Mainfrm)this.ParentForm).Requestbar = false;
                    ((Mainfrm)this.ParentForm).Endbar = false;
                    ((Mainfrm)this.ParentForm).Tranbar = false;
                    ((Mainfrm)this.ParentForm).Domainbar = false;
                    break;
                case DialogStatus.TalkingWithMe:
                    ((Mainfrm)this.ParentForm).Acceptbar = false;
                    ((Mainfrm)this.ParentForm).Requestbar = false;
                    ((Mainfrm)this.ParentForm).Endbar = true;
                    ((Mainfrm)this.ParentForm).Tranbar = true;
                    ((Mainfrm)this.ParentForm).Domainbar = false;
                    break;
                case DialogStatus.Looking:
                    ((Mainfrm)this.ParentForm).Acceptbar = false;
                    ((Mainfrm)this.ParentForm).Requestbar = true;
                    ((Mainfrm)this.ParentForm).Endbar = false;
                    ((Mainfrm)this.ParentForm).Tranbar = false;
                    ((Mainfrm)this.ParentForm).Domainbar = true;
                    break;
                case DialogStatus.Waiting:
                    ((Mainfrm)this.ParentForm).Acceptbar = true;
                    ((Mainfrm)this.ParentForm).Requestbar = false;
                    ((Mainfrm)this.ParentForm).Endbar = true;
                    ((Mainfrm)this.ParentForm).Tranbar = false;
                    ((Mainfrm)this.ParentForm).Domainbar = false;
                    break;
                case DialogStatus.WaitingForOther:
                    ((Mainfrm)this.ParentForm).Acceptbar = false;
                    ((Mainfrm)this.ParentForm).Requestbar = false;
                    ((Mainfrm)this.ParentForm).Endbar = false;
                    ((Mainfrm)this.ParentForm).Tranbar = false;
                    ((Mainfrm)this.ParentForm).Domainbar = false;
                    break;
                default:
                    ((Mainfrm)this.ParentForm).Acceptbar = false;
                    ((Mainfrm)this.ParentForm).Requestbar = false;
                    ((Mainfrm)this.ParentForm).Endbar = false;
                    ((Mainfrm)this.ParentForm).Tranbar = false;
                    ((Mainfrm)this.ParentForm).Domainbar = false;
                    break;
            }
        }

        /// <summary>
        /// 刷新访客列表
        /// </summary>
        /// <param name="obj"></param>
        private void UpdateOnlineList(object obj)
        {
            // One list refresh under updateOnlineListLock. It fetches the company's online
            // visitors for this agent and, on the UI thread, either binds them or merges them into
            // the rows. Errors are logged and not rethrown, so the poll loop keeps running.
            try
            {
                System.Threading.Monitor.Enter(updateOnlineListLock);
                CustomerCompany cus = new CustomerCompany(ShareValues.CommpanyID);
                DataTable m = cus.GetOnlineListByCompany(ShareValues.UserID);
                // Without a first list (Form_Load's fetch failed), this one is bound as the first.
                if (clientdetailtable == null)
                {
                    this.Invoke(new updatemsg(DataBind), new Object[] { m });
                }
                else if (m.Rows.Count > 0 || clientdetailtable.Rows.Count > 0)
                {
                    // When both the old and the fresh lists are empty there is nothing to merge.
                    isInOrOut(m);
                }
            }
            catch (Exception e)
            {
                errlogRecord("updataonlinelist" + e.Source + "1|" + e.Message);
                errlogRecord(e.StackTrace);
            }
            finally
            {
                System.Threading.Monitor.Exit(updateOnlineListLock);
            }
        }

        /// <summary>
        /// 访客进和出
        /// </summary>
        /// <param name="dbTable"></param>
        private void isInOrOut(System.Data.DataTable dbTable)
        {
            // newMessgagb records whether any visitor moved into, or arrived in, Waiting during
            // this pass; if so, a request balloon is shown at the end.
            bool newMessgagb = false;
            int m = 0;
            int n = 0;
            string code = null;
            string code1 = null;
            // Empty table with clientdetailtable's columns. It collects the matched fresh rows and
            // becomes the new baseline at the end.
            DataTable newTable = clientdetailtable.Clone();
            // When called from the poll thread, the method reruns itself on the UI thread through
            // Invoke; a failure there is logged and rethrown to UpdateOnlineList.
            if (listView1.InvokeRequired)
            {
                try
                {
                    updatemsg cupm = new updatemsg(isInOrOut);
                    this.Invoke(cupm, new Object[] { dbTable });
                }
                catch (Exception e)
                {
                    errlogRecord("isInOrOut" + e.Source + "2|" + e.Message);
                    throw;
                }
            }
            else
            {
                // One forward walk over both tables, assuming both list visitors in the same
                // order: n steps through old rows, m through fresh ones. When onlineids match, the
                // row is updated and copied into newTable, and m advances. When they differ, the
                // old visitor has left and its row is removed; once the fresh list is used up,
                // every remaining old row is removed. Example: with old A, B, C and fresh A, C, D,
                // A updates, B goes, C updates, and D is added as an arrival.
                for (n = 0; n < clientdetailtable.Rows.Count; n++)
                {
                    code = clientdetailtable.Rows[n]["onlineid"].ToString().Trim();
                    
                    if (clientdetailtable.Rows.Count>0&&dbTable.Rows.Count > 0 && dbTable.Rows.Count > m)
                    {
                        if(dbTable.Rows.Count==0)
                            code1 = "-1";
                        else
                            code1 = dbTable.Rows[m]["onlineid"].ToString().Trim();
                        try
                        {
                            if (code == code1)
                            {
                                // BeginUpdate defers repainting while a row changes. The catch
                                // below also calls EndUpdate, so a failure doesn't leave painting
                                // suspended.
                                listView1.BeginUpdate();
                                DataRow dtRow = newTable.NewRow();
                                // Only a status change recolors the row and swaps its icon; Red
                                // and Blue rows keep their color, so an unread or hover marker
                                // survives. If the row is the selected one, Mainfrm's toolbar is
                                // updated too, and a change to Waiting plays a sound and flags the
                                // request balloon.
                                if (!clientdetailtable.Rows[n]["status"].Equals(dbTable.Rows[m]["status"]))
                                {
                                    switch ((DialogStatus)dbTable.Rows[m]["status"])
                                    {
                                        case DialogStatus.Looking:
                                            if (listView1.Items[code].BackColor.Name != "Red" && listView1.Items[code].BackColor.Name != "Blue")
                                            {
                                                listView1.Items[code].BackColor = Color.Transparent;
                                            }
                                            if (listView1.Items[code].Name == this.itemname)
                                            {
                                                ((Mainfrm)this.ParentForm).Acceptbar = false;
                                                ((Mainfrm)this.ParentForm).Requestbar = true;
                                                ((Mainfrm)this.ParentForm).Endbar = false;
                                                ((Mainfrm)this.ParentForm).Tranbar = false;
                                                ((Mainfrm)this.ParentForm).Domainbar = true;
                                            }
                                            listView1.Items[code].StateImageIndex = 0;
                                            break;
                                        case DialogStatus.Waiting:
                                            if (listView1.Items[code].BackColor.Name != "Red" && listView1.Items[code].BackColor.Name != "Blue")
                                            {
                                                listView1.Items[code].BackColor = Color.Violet;
                                            }
                                            if (listView1.Items[code].Name == this.itemname)
                                            {
                                                ((Mainfrm)this.ParentForm).Acceptbar = true;
                                                ((Mainfrm)this.ParentForm).Requestbar = false;
                                                ((Mainfrm)this.ParentForm).Endbar = true;
                                                ((Mainfrm)this.ParentForm).Tranbar = false;
                                                ((Mainfrm)this.ParentForm).Domainbar = false;
                                            }
                                            listView1.Items[code].StateImageIndex = 1;
                                            SoundClass.NotifySound("wait");
                                            newMessgagb = true;
                                            break;
                                        case DialogStatus.TalkingWithOther:
                                            if (listView1.Items[code].BackColor.Name != "Red" && listView1.Items[code].BackColor.Name != "Blue")
                                            {
                                                listView1.Items[code].BackColor = Color.Yellow;

                                            }
                                            if (listView1.Items[code].Name == this.itemname)
                                            {
                                                ((Mainfrm)this.ParentForm).Acceptbar = false;
                                                ((Mainfrm)this.ParentForm).Requestbar = false;
                                                ((Mainfrm)this.ParentForm).Endbar = false;
                                                ((Mainfrm)this.ParentForm).Tranbar = false;
                                                ((Mainfrm)this.ParentForm).Domainbar = false;
                                            }
                                            listView1.Items[code].StateImageIndex = 2;
                                            break;
                                        case DialogStatus.TalkingWithMe:
                                            if (listView1.Items[code].BackColor.Name != "Red" && listView1.Items[code].BackColor.Name != "Blue")
                                            {
                                                listView1.Items[code].BackColor = Color.SpringGreen;
                                            }
                                            if (listView1.Items[code].Name == this.itemname)
                                            {
                                                ((Mainfrm)this.ParentForm).Acceptbar = false;
                                                ((Mainfrm)this.ParentForm).Requestbar = false;
                                                ((Mainfrm)this.ParentForm).Endbar = true;
                                                ((Mainfrm)this.ParentForm).Tranbar = true;
                                                ((Mainfrm)this.ParentForm).Domainbar = false;
                                            }
                                            listView1.Items[code].StateImageIndex = 3;
                                            break;
                                        case DialogStatus.WaitingForOther:
                                            if (listView1.Items[code].BackColor.Name != "Red" && listView1.Items[code].BackColor.Name != "Blue")
                                            {
                                                listView1.Items[code].BackColor = Color.Transparent;
                                            }
                                            if (listView1.Items[code].Name == this.itemname)
                                            {
                                                ((Mainfrm)this.ParentForm).Acceptbar = false;
                                                ((Mainfrm)this.ParentForm).Requestbar = true;
                                                ((Mainfrm)this.ParentForm).Endbar = false;
                                                ((Mainfrm)this.ParentForm).Tranbar = false;
                                                ((Mainfrm)this.ParentForm).Domainbar = true;
                                            }
                                            listView1.Items[code].StateImageIndex = 4;
                                            break;

                                        default:
                                            listView1.Items[code].BackColor = Color.Black;
                                            listView1.Items[code].ForeColor = Color.White;
                                            break;
                                    }
                                }

                                // On every pass, each matched row's open chat window gets its
                                // title and input state refreshed from the fresh status, whether
                                // or not the status changed.
                                ListViewItem currentLvi = listView1.Items[code];
                                ClientTalkMsgFrm clienttalkmsgInstance = currentLvi.Tag as ClientTalkMsgFrm;
                                if (clienttalkmsgInstance != null && !clienttalkmsgInstance.IsDisposed)
                                {
                                    clienttalkmsgInstance.Text = "访客" + currentLvi.SubItems["callerId"].Text;
                                    if (currentLvi.SubItems["callerName"].Text != "")
                                        clienttalkmsgInstance.Text += "(" + currentLvi.SubItems["callerName"].Text + ")";
                                    clienttalkmsgInstance.textEnable((int)dbTable.Rows[m]["status"]);
                                }

                                // A new dialog id for the same visitor goes into the hidden
                                // DialogId subitem and gets its own message buffer. If ShareValues
                                // held the old id as the selected dialog, both it and
                                // dialogselectid move to the new id.
                                if (clientdetailtable.Rows[n]["dialogid"].ToString() != dbTable.Rows[m]["dialogid"].ToString())
                                {
                                    ShareValues st = new ShareValues();
                                    if (st.Dsid == clientdetailtable.Rows[n]["dialogid"].ToString())
                                    {
                                        dialogselectid = st.Dsid = dbTable.Rows[m]["dialogid"].ToString().Trim();
                                    }
                                    listView1.Items[code].SubItems["DialogId"].Text = dbTable.Rows[m]["dialogid"].ToString().Trim();
                                    addTable(dbTable.Rows[m]["dialogid"].ToString().Trim());                                 
                                }
                                // Only changed values are copied into the cells. The visitCount,
                                // servicer, callerName and currenttitle subitems must exist, so
                                // the column configuration has to include their columns.
                                if (clientdetailtable.Rows[n]["callcount"].ToString() != dbTable.Rows[m]["callcount"].ToString())
                                {
                                    listView1.Items[code].SubItems["visitCount"].Text = dbTable.Rows[m]["callcount"].ToString().Trim();
                                }
                                if (clientdetailtable.Rows[n]["servicername"].ToString() != dbTable.Rows[m]["servicername"].ToString())
                                {
                                    listView1.Items[code].SubItems["servicer"].Text = dbTable.Rows[m]["servicername"].ToString().Trim();
                                }
                                if (clientdetailtable.Rows[n]["callername"].ToString() != dbTable.Rows[m]["callername"].ToString())
                                {
                                    listView1.Items[code].SubItems["callerName"].Text = dbTable.Rows[m]["callername"].ToString().Trim();
                                }
                                if (clientdetailtable.Rows[n]["currentpagetitle"].ToString() != dbTable.Rows[m]["currentpagetitle"].ToString())
                                {
                                    listView1.Items[code].SubItems["currenttitle"].Text = dbTable.Rows[m]["currentpagetitle"].ToString().Trim();
                                }
                                if (clientdetailtable.Rows[n]["servicerId"].ToString() != dbTable.Rows[m]["servicerId"].ToString())
                                {
                                    listView1.Items[code].SubItems["servicerId"].Text = dbTable.Rows[m]["servicerId"].ToString().Trim();
                                }
                                if (clientdetailtable.Rows[n]["onlineid"].ToString() != dbTable.Rows[m]["onlineid"].ToString())
                                {
                                    if (itemname == clientdetailtable.Rows[n]["onlineid"].ToString())
                                    {
                                        itemname = dbTable.Rows[m]["onlineid"].ToString();
                                    }
                                    listView1.Items[code].Name = dbTable.Rows[m]["onlineid"].ToString().Trim();
                                }
                                listView1.EndUpdate();
                                // Columns are copied by position, which relies on the fresh table
                                // having the same columns, in the same order, as the baseline
                                // newTable was cloned from.
                                for (int j = 0; j < dbTable.Columns.Count; j++)
                                {
                                    dtRow[j] = dbTable.Rows[m][j];
                                }
                                newTable.Rows.Add(dtRow);
                                m++;
                            }
                            //访客关闭窗口
                            else if (code != code1)
                            {
                                // Removes a departed visitor. Its chat window's dialog buttons are
                                // disabled, the transcript's entry in DomEvents is removed by its
                                // file address, and the row goes. A failure is logged and the walk
                                // continues.
                                try
                                {
                                    if (listView1.Items[code] != null)
                                    {
                                        ListViewItem currentLvi = listView1.Items[code];
                                        ClientTalkMsgFrm clienttalkmsgInstance = currentLvi.Tag as ClientTalkMsgFrm;
                                        if (clienttalkmsgInstance != null && !clienttalkmsgInstance.IsDisposed)
                                            clienttalkmsgInstance.DialogButtonEnable(false);

                                        DataTable buffer = new DataTable(clientdetailtable.Rows[n]["callerid"].ToString().Trim() + clientdetailtable.Rows[n]["dialogid"].ToString().Trim());
                                        msgarr.Remove(buffer);

                                        int n1 = listView1.Items[code].Index;
                                        GetFilePathClass getfile = new GetFilePathClass();
                                        Ellanor.Live.BLL.DomEvents.Remove(@"File:///" + getfile.getfilewebpath() + @"/" + clientdetailtable.Rows[n]["callerid"].ToString().Trim() + ".html");
                                        listView1.Items.RemoveAt(n1);                                        
                                    }
                                }
                                catch (Exception e)
                                {
                                    errlogRecord("isInOrOut" + e.Source + "3|" + e.Message);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            listView1.EndUpdate();                          
                            errlogRecord("  isInOrOut" + e.Source + "4|" + e.Message + "\r\n" + e.TargetSite);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Same removal for old rows left over once the fresh list is used up.
                            // This path also lowers ShareValues.CurrentVisitCount by one, and a
                            // failure here is rethrown.
                            if (listView1.Items[code] != null)
                            {
                                ListViewItem currentLvi = listView1.Items[code];
                                ClientTalkMsgFrm clienttalkmsgInstance = currentLvi.Tag as ClientTalkMsgFrm;
                                if (clienttalkmsgInstance != null && !clienttalkmsgInstance.IsDisposed)
                                    clienttalkmsgInstance.DialogButtonEnable(false);

                                DataTable buffer = new DataTable(clientdetailtable.Rows[n]["callerid"].ToString().Trim() + clientdetailtable.Rows[n]["dialogid"].ToString().Trim());

                                msgarr.Remove(buffer);
                                GetFilePathClass getfile = new GetFilePathClass();
                                Ellanor.Live.BLL.DomEvents.Remove(@"File:///" + getfile.getfilewebpath() + @"/" + clientdetailtable.Rows[n]["callerid"].ToString().Trim() + ".html");
                                ShareValues.CurrentVisitCount--;
                               
                                int n1 = listView1.Items[code].Index;
                                listView1.Items.RemoveAt(n1);
                            }
                        }
                        catch (Exception e)
                        {
                            errlogRecord("isInOrOut" + e.Source + "5|" + e.Message);
                            throw;
                        }
                    }
                }
                // newTable becomes the baseline; the arrival rows below are added to it through
                // clientdetailtable.
                int oldcount = clientdetailtable.Rows.Count;
                clientdetailtable.Clear();
                clientdetailtable = newTable;

                // Fresh rows from index m on had no match and are new arrivals. Each is added to
                // the baseline and the list with the same steps as DataBind, except that
                // TalkingWithMe gets no message buffer here. Each arrival also plays the arrival
                // sound, shows a balloon and raises the day and web counters by one.
                if (dbTable.Rows.Count > m ||
                    (oldcount == 0 && dbTable.Rows.Count == 1))
                {
                    for (; m < dbTable.Rows.Count; m++)
                    {
                        try
                        {
                            //将newTable添加新的一行            
                            DataRow dtRow = newTable.NewRow();
                            for (int j = 0; j < dbTable.Columns.Count; j++)
                            {
                                dtRow[j] = dbTable.Rows[m][j];
                            }
                            clientdetailtable.Rows.Add(dtRow);
                            NewListItem lvi = new NewListItem();

                            state = (int)dbTable.Rows[m]["status"];

                            servicerId = dbTable.Rows[m]["servicerId"].ToString();

                            switch ((DialogStatus)state)
                            {
                                case DialogStatus.Looking:
                                    lvi.BackColor = Color.Transparent;
                                    lvi.StateImageIndex = 0;
                                    break;
                                case DialogStatus.Waiting:
                                    lvi.BackColor = Color.Violet;
                                    lvi.StateImageIndex = 1;
                                    newMessgagb = true;
                                    break;
                                case DialogStatus.TalkingWithOther:
                                    lvi.BackColor = Color.Yellow;
                                    lvi.StateImageIndex = 2;
                                    break;
                                case DialogStatus.TalkingWithMe:
                                    lvi.BackColor = Color.SpringGreen;
                                    lvi.StateImageIndex = 3;
                                    break;
                                case DialogStatus.WaitingForOther:
                                    lvi.BackColor = Color.Transparent;
                                    lvi.StateImageIndex = 4;
                                    break;
                                default:
                                    lvi.BackColor = Color.Black;
                                    lvi.ForeColor = Color.White;
                                    break;
                            }
                            
                            lvi.FlagLayout = this.id;

                            lvi.SubItems[0].Text = "";

                            foreach (DataRow dr in columnDTForCallerListView.Rows)
                            {
                                string strparam = dr["param"].ToString().Trim();
                                string itemName;
                                string itemValue;

                                itemName = strparam;
                                itemValue = dbTable.Rows[m][itemName].ToString().Trim();
                                switch (strparam)
                                {
                                    case "callcount":
                                        itemName = "visitCount";
                                        break;
                                    case "region":
                                        itemName = "location";
                                        break;
                                    case "calltime":
                                        itemName = "inTime";
                                        break;
                                    case "servicername":
                                        itemName = "servicer";
                                        break;
                                    case "currentpagetitle":
                                        itemName = "currenttitle";
                                        break;
                                    case "callersource":
                                        itemName = "source";
                                        itemValue = (DialogSourceType)int.Parse(itemValue) == DialogSourceType.Website ? "网页" : "光盘";
                                        break;
                                    case "lang":
                                        itemName = "language";
                                        switch ((Language)int.Parse(itemValue))
                                        {
                                            case Language.CHS:
                                                itemValue = "简体中文";
                                                break;
                                            case Language.CHC:
                                                itemValue = "繁体中文";
                                                break;
                                            case Language.EN:
                                                itemValue = "英文";
                                                break;
                                            default:
                                                itemValue = "简体中文";
                                                break;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                lvi.SubItems.Add(itemValue).Name = itemName;
                            }

                            lvi.SubItems.Add(dbTable.Rows[m]["visitannalid"].ToString()).Name = "visitannalid";
                            lvi.SubItems.Add(dbTable.Rows[m]["DialogId"].ToString().Trim()).Name = "DialogId";
                            lvi.SubItems.Add(servicerId).Name = "servicerId";
                            lvi.Name = dbTable.Rows[m]["onlineid"].ToString().Trim();
                            listView1.Items.Add(lvi);
                            SoundClass.NotifySound("CALL");
                            try
                            {
                                showNotifyIconMessage("有访客到达!!", "访客到达提示！",3000);
                            }
                            catch
                            {
                            }
                            ShareValues.TodayVisitCount += 1;
                            ShareValues.VisitWebCount += 1;
                        }
                        catch (Exception e)
                        {
                            errlogRecord("isInOrOut" + e.Source + "6|" + e.Message);
                            throw;
                        }
                    }
                }
                // Mainfrm's status bar shows the row count, today's visit count and the web visit
                // count.
                try
                {
                    ((Mainfrm)this.ParentForm).setVisitStatus(listView1.Items.Count.ToString(), ShareValues.TodayVisitCount.ToString(), ShareValues.VisitWebCount.ToString());
                }
                catch (Exception e)
                {
                    errlogRecord("isInOrOut" + e.Source + "7|" + e.Message);
                    throw;
                }
                if (newMessgagb == true)
                {
                    try
                    {
                        showNotifyIconMessage("有访客要求对话!!", "提示！",3000);
                    }
                    catch { }
                }
                try
                {
                    // With no visitors left, every toolbar action is disabled.
                    if (clientdetailtable.Rows.Count == 0)
                    {
                        ((Mainfrm)this.ParentForm).Acceptbar = false;
                        ((Mainfrm)this.ParentForm).Requestbar = false;
                        ((Mainfrm)this.ParentForm).Endbar = false;
                        ((Mainfrm)this.ParentForm).Tranbar = false;
                        ((Mainfrm)this.ParentForm).Domainbar = false;
                    }
                }
                catch (Exception e)
                {
                    errlogRecord("isInOrOut" + e.Source + "8|" + e.Message);
                }
            }
        }

        /// <summary>
        /// 放大列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hightbutton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="column">列ID</param>
        public void listvieworderby(int column)
        {
            // Sorts by the given column in the list's current Sorting direction, which
            // ListViewColumn_Click toggles.
            listView1.ListViewItemSorter = new ListSortClass(column);
        }

        /// <summary>
        /// 弹出tip信息
        /// </summary>
        private void showNotifyIconMessage(string tip, string title, int timeLen)
        {
            ((Mainfrm)this.ParentForm).notifyIcon1.BalloonTipText = tip;
            ((Mainfrm)this.ParentForm).notifyIcon1.BalloonTipTitle = title;
            ((Mainfrm)this.ParentForm).notifyIcon1.ShowBalloonTip(timeLen);
        }

        /// <summary>
        /// Appends a line with the local time and the message to errlog.txt beside the executable,
        /// one writer at a time. There is no catch here, so an I/O failure propagates to the
        /// caller, including callers that run this inside their own catch blocks.
        /// </summary>
        private void errlogRecord(string msg)
        {
            try
            {
                System.Threading.Monitor.Enter(errlogRecordLock);
                using (StreamWriter readme = new StreamWriter(Application.StartupPath + @"\errlog.txt", true))
                {
                    readme.WriteLine(System.DateTime.Now.ToString() + " " + msg);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(errlogRecordLock);
            }
        }

        

        #endregion

        /// <summary>
        /// Records which button was last pressed on the list.
        /// </summary>
        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            mouseButton = e.Button;
        }

        /// <summary>
        /// Double-click opens the visitor's chat. The row under the cursor is selected, and its
        /// chat window is reused (reattached by findFloatWin if needed) or created. The window is
        /// pointed at the visitor's transcript, first copied from default.html when missing. The
        /// same selection caching as a single click follows, and a Waiting visitor is accepted at
        /// once. Exceptions in either part are swallowed.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            Point pt = listView1.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
            ListViewItem item = ((ListView)sender).GetItemAt(pt.X, pt.Y);
            if (item != null)
            {
                lviSelected = item;
                if (listView1.SelectedItems.Count > 0 && item.Index != listView1.SelectedItems[0].Index)
                {
                    int rowOfSelectedItem = listView1.SelectedItems[0].Index;
                    item.Selected = true;
                    listView1.Items[rowOfSelectedItem].Selected = false;
                }
                else
                    item.Selected = true;

                try
                {
                    ClientTalkMsgFrm newForm = item.Tag as ClientTalkMsgFrm;
                    if (newForm == null)
                    {
                        findFloatWin(ref newForm, ref item);
                    }

                    if (newForm == null || newForm.IsDisposed)
                    {
                        newForm = new ClientTalkMsgFrm(int.Parse(item.SubItems["DialogId"].Text), item);
                        item.Tag = newForm;
                        newForm.Text = "访客" + item.SubItems["callerId"].Text;
                        if (item.SubItems["callerName"].Text != "")
                            newForm.Text += "(" + item.SubItems["callerName"].Text + ")";
                        newForm.Show();
                        // textEnable receives the status recovered from the icon index.
                        newForm.textEnable(item.StateImageIndex + 1);
                    }
                    else
                    {
                        newForm.Activate();
                        newForm.BringToFront();
                    }
                    if (Existhtml(item.SubItems["callerId"].Text + ".html"))
                    {
                        newForm.Navigate("File:///" + filepath + @"/" + listView1.SelectedItems[0].SubItems["callerId"].Text + ".html");
                    }
                    else
                    {
                        // Overwriting is allowed, though this path runs only when the file is
                        // missing.
                        File.Copy(filepath + "\\default.html", filepath + "\\" + listView1.SelectedItems[0].SubItems["callerId"].Text + ".html", true);
                        newForm.Navigate("File:///" + filepath + @"/" + listView1.SelectedItems[0].SubItems["callerId"].Text + ".html");
                    }
                }
                catch 
                {
                }
            }
            if (item != null)
            {
                try
                {
                    GetFilePathClass getfile = new GetFilePathClass();
                    ShareValues svalue = new ShareValues();
                    svalue.Csid = listView1.SelectedItems[0].SubItems["callerId"].Text;
                    clientselectid = listView1.SelectedItems[0].SubItems["callerId"].Text;
                    dialogselectid = listView1.SelectedItems[0].SubItems["DialogId"].Text;
                    svalue.Dsid = listView1.SelectedItems[0].SubItems["DialogId"].Text;
                    visitselectname = listView1.SelectedItems[0].SubItems["callerName"].Text;
                    visitrecordid = listView1.SelectedItems[0].SubItems["visitannalid"].Text;
                    itemname = listView1.SelectedItems[0].Name;
                    if (Existhtml(clientselectid + ".html"))
                    {
                        webBrowser1.Navigate("File:///" + getfile.getfilewebpath() + @"/" + clientselectid + ".html");
                    }
                    else
                    {
                        webBrowser1.Navigate("File:///" + getfile.getfilewebpath() + @"/default.html");
                    }
                    if (listView1.SelectedItems[0].BackColor == Color.Red)
                    {
                        switch ((DialogStatus)(listView1.SelectedItems[0].StateImageIndex + 1))
                        {
                            case DialogStatus.Looking:
                                listView1.SelectedItems[0].BackColor = Color.Transparent;
                                break;
                            case DialogStatus.Waiting:
                                listView1.SelectedItems[0].BackColor = Color.Violet;
                                break;
                            case DialogStatus.TalkingWithOther:
                                listView1.SelectedItems[0].BackColor = Color.Yellow;
                                break;
                            case DialogStatus.TalkingWithMe:
                                listView1.SelectedItems[0].BackColor = Color.SpringGreen;
                                break;
                            default:
                                listView1.SelectedItems[0].BackColor = Color.Black;
                                break;
                        }
                    }
                    else
                    { }
                    if (ShareValues.IsDialog)
                    {
                        statusdselect = (DialogStatus)(listView1.SelectedItems[0].StateImageIndex + 1);
                        BarEnable(statusdselect);
                    }
                    // Double-clicking a waiting visitor accepts the dialog through AttachcDialog,
                    // using the id just stored.
                    if ((item.StateImageIndex + 1) == (int)DialogStatus.Waiting)
                        AttachcDialog(svalue.Dsid);
                }
                catch {
                }
            }
        }

        /// <summary>
        /// Looks through the open forms for a chat window whose row has the same callerId. The
        /// first one found is attached to newlvi's Tag and returned through the ref parameter; when
        /// none is found, both stay as they were.
        /// </summary>
        void findFloatWin(ref ClientTalkMsgFrm clienttalkmsgInstance, ref ListViewItem newlvi)
        {
            foreach (Form otherForm in Application.OpenForms)
            {
                if (otherForm is ClientTalkMsgFrm)
                {
                    ClientTalkMsgFrm f = (ClientTalkMsgFrm)otherForm;
                    if (f.lvi.SubItems["callerId"].Text == newlvi.SubItems["callerId"].Text)
                    {
                        newlvi.Tag = f;
                        clienttalkmsgInstance = f;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 检测当前请求的数据与存储的是否相同
        /// </summary>
        /// <param name="Table1"></param>
        /// <param name="Table2"></param>
        /// <returns></returns>
        public bool DataTableTheSameContent(System.Data.DataTable Table1, System.Data.DataTable Table2)
        {
            // Two nulls count as equal and one null as different. Otherwise the tables must match
            // in row and column counts, and cell by cell by position in their string forms: an int
            // 1 and a string "1" compare equal, and so do DBNull and an empty string.
            if (Table1 == null && Table2 == null)
            {
                return true;
            }

            if (Table1 == null || Table2 == null)
            {
                return false;
            }

            if (Table1.Rows.Count != Table2.Rows.Count)
            {
                return false;
            }

            if (Table1.Columns.Count != Table2.Columns.Count)
            {
                return false;
            }
            for (int i = 0; i < Table1.Rows.Count; i++)
            {
                for (int j = 0; j < Table1.Columns.Count; j++)
                {
                    if (Table1.Rows[i][j].ToString() != Table2.Rows[i][j].ToString())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs every second on the UI thread and calls Message_Tick on the same condition
        /// Message_Tick tests, so a dead poll thread is replaced within about a second.
        /// </summary>
        private void threadTimer_Tick(object sender, EventArgs e)
        {
            if (tickThread == null || !tickThread.IsAlive || lastTickTime.AddMinutes(1) < DateTime.Now)
                Message_Tick();
        }

        #region delegate
        /// <summary>
        /// Delegate types used to move calls onto the UI thread. updatemsg carries a DataTable for
        /// DataBind, isInOrOut and tranDialog, while fileweb and updateweb are parameterless, for
        /// BindFileMessage and BindMessgae. updaterowcolor, selecttran and selecttranw serve
        /// newmsgColor, selectTrancolumn and selecttranweb.
        /// </summary>
        private delegate void updatemsg(DataTable dbTable);
        private delegate void fileweb();
        private delegate void updaterowcolor(string did);
        private delegate void selecttran(string did);
        private delegate void selecttranw(string callid, DateTime d);
        private delegate void updateview(DataRow[] row);
        private delegate void updateweb();
        private delegate void updateweb2(int pageindex);
        public delegate void listViewFilter(string filter);
        #endregion
    }
}
