/*
 * Hosts an embedded browser that first loads a cookie-binding page keyed by the shared session id,
 * then moves between server pages through two rows of icon buttons and a back, forward, refresh
 * and home strip. An icon click passes its label to OpenUrlClick, which maps it to a key. seturl
 * turns that key into a URL, saves the bare URL in ShareValues.weburl for the home button and adds
 * a tick-count query. Unless the user is a manager, buttons are disabled for permissions the
 * servicer object lacks. The public Navigate delays its first request until the first page has
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SOLTAVEL.dataprocess;

namespace SOLTAVEL
{
    public class Webfrm : Form
    {
        /// <summary>
        /// The permission object may be null, and then every button stays enabled.
        /// InitializeComponent must run first, because the resizing and setButtonByPopedom work on
        /// controls it creates.
        /// </summary>
        internal Webfrm(ServicerClass scForPopedom)
        {

            InitializeComponent();
           
            // Replaces the designer's 911x455 client size with a 900x580 outer size.
            this.Width = 900;
            this.Height = 580;
            
            if (scForPopedom != null)
                this.setButtonByPopedom(scForPopedom);

            // The session is read once, here. forLoginAgain later builds the same URL from
            // whatever session value is current.
            String url = "http://chat.example/CustomerClient/BindCookie.aspx?sid=" + ShareValues.Session;
            webBrowser1.Navigate(url);  
            
            // Marks the first page load as in progress. The first call to the public Navigate then
            // waits for DocumentCompleted instead of cutting this load short.
            IsBusy = true;
        }

        private void WebForm_Load(object sender, System.EventArgs e)
        {
        }
        
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton goback;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton goforward;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton gobar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton first;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStrip名片管理;
        private System.Windows.Forms.ToolStripButton toolStrip光盘名片;
        private System.Windows.Forms.ToolStripButton toolStrip数据分析;
        private System.Windows.Forms.ToolStripButton toolStrip客服管理;
        private System.Windows.Forms.ToolStripButton toolStrip网页代码;
        private System.Windows.Forms.ToolStripButton toolStrip办公收藏;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStrip访问记录;
        private System.Windows.Forms.ToolStripButton toolStrip对话记录;
        private System.Windows.Forms.ToolStripButton toolStrip访客留言;
        private System.Windows.Forms.ToolStripButton toolStrip本人信息;
        private System.Windows.Forms.ToolStripButton toolStrip公司信息;
        private System.Windows.Forms.ToolStripButton toolStrip风格设置;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripButton toolStrip系统消息;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal and only if one was created;
            // base.Dispose then handles the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 設計工具支持所需的方法 - 不要使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Webfrm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.goback = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.goforward = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.gobar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.first = new System.Windows.Forms.ToolStripButton();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStrip名片管理 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip光盘名片 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip数据分析 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip客服管理 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip网页代码 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip办公收藏 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip系统消息 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStrip访问记录 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip对话记录 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip访客留言 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip本人信息 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip公司信息 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip风格设置 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.goback,
            this.toolStripSeparator1,
            this.goforward,
            this.toolStripSeparator2,
            this.gobar,
            this.toolStripSeparator3,
            this.first});
            this.toolStrip1.Location = new System.Drawing.Point(0, 72);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(911, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // goback
            // 
            this.goback.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.goback.Image = ((System.Drawing.Image)(resources.GetObject("goback.Image")));
            this.goback.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.goback.Name = "goback";
            this.goback.Size = new System.Drawing.Size(23, 22);
            this.goback.Text = "后退";
            this.goback.ToolTipText = "后退";
            this.goback.Click += new System.EventHandler(this.backbar_ItemClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // goforward
            // 
            this.goforward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.goforward.Image = ((System.Drawing.Image)(resources.GetObject("goforward.Image")));
            this.goforward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.goforward.Name = "goforward";
            this.goforward.Size = new System.Drawing.Size(23, 22);
            this.goforward.Text = "前进";
            this.goforward.ToolTipText = "前进";
            this.goforward.Click += new System.EventHandler(this.gobar_ItemClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // gobar
            // 
            this.gobar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.gobar.Image = ((System.Drawing.Image)(resources.GetObject("gobar.Image")));
            this.gobar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.gobar.Name = "gobar";
            this.gobar.Size = new System.Drawing.Size(23, 22);
            this.gobar.Text = "刷新";
            this.gobar.ToolTipText = "刷新";
            this.gobar.Click += new System.EventHandler(this.refreshbar_ItemClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // first
            // 
            this.first.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.first.Image = ((System.Drawing.Image)(resources.GetObject("first.Image")));
            this.first.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.first.Name = "first";
            this.first.Size = new System.Drawing.Size(23, 22);
            this.first.Text = "首页";
            this.first.ToolTipText = "首页";
            this.first.Click += new System.EventHandler(this.homebar_ItemClick);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 97);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(4);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(27, 25);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Size = new System.Drawing.Size(911, 358);
            this.webBrowser1.TabIndex = 1;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.toolStrip3);
            this.panel1.Controls.Add(this.toolStrip2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(911, 72);
            this.panel1.TabIndex = 2;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::SOLTAVEL.Properties.Resources.logo_170x581;
            this.pictureBox1.Location = new System.Drawing.Point(11, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(227, 72);
            this.pictureBox1.TabIndex = 38;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(249, 61);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(661, 5);
            this.label1.TabIndex = 37;
            // 
            // toolStrip3
            // 
            this.toolStrip3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStrip名片管理,
            this.toolStrip光盘名片,
            this.toolStrip数据分析,
            this.toolStrip客服管理,
            this.toolStrip网页代码,
            this.toolStrip办公收藏,
            this.toolStrip系统消息});
            this.toolStrip3.Location = new System.Drawing.Point(551, 8);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip3.Size = new System.Drawing.Size(325, 49);
            this.toolStrip3.TabIndex = 36;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStrip名片管理
            // 
            this.toolStrip名片管理.AutoSize = false;
            this.toolStrip名片管理.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip名片管理.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip名片管理.Image")));
            this.toolStrip名片管理.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip名片管理.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip名片管理.Name = "toolStrip名片管理";
            this.toolStrip名片管理.Size = new System.Drawing.Size(46, 46);
            this.toolStrip名片管理.Text = "名片管理";
            this.toolStrip名片管理.Click += new System.EventHandler(this.toolStrip名片管理_Click);
            // 
            // toolStrip光盘名片
            // 
            this.toolStrip光盘名片.AutoSize = false;
            this.toolStrip光盘名片.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip光盘名片.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip光盘名片.Image")));
            this.toolStrip光盘名片.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip光盘名片.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip光盘名片.Name = "toolStrip光盘名片";
            this.toolStrip光盘名片.Size = new System.Drawing.Size(46, 46);
            this.toolStrip光盘名片.Text = "光盘名片";
            this.toolStrip光盘名片.Click += new System.EventHandler(this.toolStrip光盘名片_Click);
            // 
            // toolStrip数据分析
            // 
            this.toolStrip数据分析.AutoSize = false;
            this.toolStrip数据分析.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip数据分析.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip数据分析.Image")));
            this.toolStrip数据分析.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip数据分析.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip数据分析.Name = "toolStrip数据分析";
            this.toolStrip数据分析.Size = new System.Drawing.Size(46, 46);
            this.toolStrip数据分析.Text = "数据分析";
            this.toolStrip数据分析.Click += new System.EventHandler(this.toolStrip数据分析_Click);
            // 
            // toolStrip客服管理
            // 
            this.toolStrip客服管理.AutoSize = false;
            this.toolStrip客服管理.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip客服管理.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip客服管理.Image")));
            this.toolStrip客服管理.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip客服管理.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip客服管理.Name = "toolStrip客服管理";
            this.toolStrip客服管理.Size = new System.Drawing.Size(46, 46);
            this.toolStrip客服管理.Text = "客服管理";
            this.toolStrip客服管理.Click += new System.EventHandler(this.toolStrip客服管理_Click);
            // 
            // toolStrip网页代码
            // 
            this.toolStrip网页代码.AutoSize = false;
            this.toolStrip网页代码.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip网页代码.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip网页代码.Image")));
            this.toolStrip网页代码.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip网页代码.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip网页代码.Name = "toolStrip网页代码";
            this.toolStrip网页代码.Size = new System.Drawing.Size(46, 46);
            this.toolStrip网页代码.Text = "网页代码";
            this.toolStrip网页代码.Click += new System.EventHandler(this.toolStrip网页代码_Click);
            // 
            // toolStrip办公收藏
            // 
            this.toolStrip办公收藏.AutoSize = false;
            this.toolStrip办公收藏.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip办公收藏.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip办公收藏.Image")));
            this.toolStrip办公收藏.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip办公收藏.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip办公收藏.Name = "toolStrip办公收藏";
            this.toolStrip办公收藏.Size = new System.Drawing.Size(46, 46);
            this.toolStrip办公收藏.Text = "办公收藏";
            this.toolStrip办公收藏.Click += new System.EventHandler(this.toolStrip办公收藏_Click);
            // 
            // toolStrip系统消息
            // 
            this.toolStrip系统消息.AutoSize = false;
            this.toolStrip系统消息.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip系统消息.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip系统消息.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.toolStrip系统消息.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip系统消息.Image")));
            this.toolStrip系统消息.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip系统消息.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip系统消息.Name = "toolStrip系统消息";
            this.toolStrip系统消息.Size = new System.Drawing.Size(46, 46);
            this.toolStrip系统消息.Text = "系统消息";
            this.toolStrip系统消息.Click += new System.EventHandler(this.toolStrip系统消息_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStrip访问记录,
            this.toolStrip对话记录,
            this.toolStrip访客留言,
            this.toolStrip本人信息,
            this.toolStrip公司信息,
            this.toolStrip风格设置});
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip2.Location = new System.Drawing.Point(243, 8);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip2.Size = new System.Drawing.Size(279, 49);
            this.toolStrip2.TabIndex = 35;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStrip访问记录
            // 
            this.toolStrip访问记录.AutoSize = false;
            this.toolStrip访问记录.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip访问记录.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip访问记录.Image")));
            this.toolStrip访问记录.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip访问记录.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip访问记录.Name = "toolStrip访问记录";
            this.toolStrip访问记录.Size = new System.Drawing.Size(46, 46);
            this.toolStrip访问记录.Text = "访问记录";
            this.toolStrip访问记录.Click += new System.EventHandler(this.toolStrip访问记录_Click);
            // 
            // toolStrip对话记录
            // 
            this.toolStrip对话记录.AutoSize = false;
            this.toolStrip对话记录.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip对话记录.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip对话记录.Image")));
            this.toolStrip对话记录.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip对话记录.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip对话记录.Name = "toolStrip对话记录";
            this.toolStrip对话记录.Size = new System.Drawing.Size(46, 46);
            this.toolStrip对话记录.Text = "对话记录";
            this.toolStrip对话记录.Click += new System.EventHandler(this.toolStrip对话记录_Click);
            // 
            // toolStrip访客留言
            // 
            this.toolStrip访客留言.AutoSize = false;
            this.toolStrip访客留言.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip访客留言.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip访客留言.Image")));
            this.toolStrip访客留言.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip访客留言.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip访客留言.Name = "toolStrip访客留言";
            this.toolStrip访客留言.Size = new System.Drawing.Size(46, 46);
            this.toolStrip访客留言.Text = "访客留言";
            this.toolStrip访客留言.Click += new System.EventHandler(this.toolStrip访客留言_Click);
            // 
            // toolStrip本人信息
            // 
            this.toolStrip本人信息.AutoSize = false;
            this.toolStrip本人信息.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip本人信息.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip本人信息.Image")));
            this.toolStrip本人信息.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip本人信息.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip本人信息.Name = "toolStrip本人信息";
            this.toolStrip本人信息.Size = new System.Drawing.Size(46, 46);
            this.toolStrip本人信息.Text = "本人信息";
            this.toolStrip本人信息.Click += new System.EventHandler(this.toolStrip本人信息_Click);
            // 
            // toolStrip公司信息
            // 
            this.toolStrip公司信息.AutoSize = false;
            this.toolStrip公司信息.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip公司信息.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip公司信息.Image")));
            this.toolStrip公司信息.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip公司信息.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip公司信息.Name = "toolStrip公司信息";
            this.toolStrip公司信息.Size = new System.Drawing.Size(46, 46);
            this.toolStrip公司信息.Text = "公司信息";
            this.toolStrip公司信息.Click += new System.EventHandler(this.toolStrip公司信息_Click);
            // 
            // toolStrip风格设置
            // 
            this.toolStrip风格设置.AutoSize = false;
            this.toolStrip风格设置.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip风格设置.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip风格设置.Image")));
            this.toolStrip风格设置.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStrip风格设置.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip风格设置.Name = "toolStrip风格设置";
            this.toolStrip风格设置.Size = new System.Drawing.Size(46, 46);
            this.toolStrip风格设置.Text = "风格设置";
            this.toolStrip风格设置.Click += new System.EventHandler(this.toolStrip风格设置_Click);
            // 
            // Webfrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(911, 455);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Webfrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "信息窗口";
            this.Load += new System.EventHandler(this.WebForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Reloads the binding page with the current ShareValues.Session, so a session id replaced
        /// after a new login is used. It navigates at once and leaves IsBusy alone.
        /// </summary>
        public void forLoginAgain()
        {
            String url = "http://chat.example/CustomerClient/BindCookie.aspx?sid=" + ShareValues.Session;
            webBrowser1.Navigate(url);
        }


        /// <summary>
        /// Shows a message instead of navigating when history has nothing behind. Before the first
        /// DocumentCompleted the button is still enabled, so this branch can run then.
        /// </summary>
        private void backbar_ItemClick(object sender, System.EventArgs e)
        {
            if (webBrowser1.CanGoBack)
            {
                webBrowser1.GoBack();
            }
            else
            {
                MessageBox.Show("无页面可后退！！");
            }
        }

        /// <summary>
        /// Wired to the goforward button; the gobar button is wired to refreshbar_ItemClick
        /// instead. Like back, it reports rather than navigates when no forward history exists.
        /// </summary>
        private void gobar_ItemClick(object sender, System.EventArgs e)
        {
            if (webBrowser1.CanGoForward)
            {
                webBrowser1.GoForward();
            }
            else
            {
                MessageBox.Show("无页面可前进！！");
            }
        }

        private void refreshbar_ItemClick(object sender, System.EventArgs e)
        {
            webBrowser1.Refresh();
        }

        /// <summary>
        /// Reloads the page last chosen through seturl, with a fresh tick suffix. Unlike seturl, it
        /// adds the suffix without checking for an http URL, and it uses whatever
        /// ShareValues.weburl already holds if no button has been clicked yet.
        /// </summary>
        private void homebar_ItemClick(object sender, System.EventArgs e)
        {
            webBrowser1.Navigate(ShareValues.weburl + "?temp=" + DateTime.Now.Ticks.ToString());
        }

        /// <summary>
        /// Runs after every completed load and keeps the back and forward buttons in step with the
        /// browser history.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.goback.Enabled = webBrowser1.CanGoBack;
            this.goforward.Enabled = webBrowser1.CanGoForward;
        }

        #region 依操作權限設置



        /// <summary>
        /// Managers skip every check. Each missing permission disables its buttons, and
        /// SeeCallingCard controls both 名片管理 and 光盘名片. 访问记录, 对话记录, 本人信息, 办公收藏 and 系统消息 have no
        /// check here.
        /// </summary>
        private void setButtonByPopedom(ServicerClass scForPopedom)
        {

            if (!ShareValues.IsManager)
            {
                if (!scForPopedom.checkPopedom(Ellanor.Live.BLL.ServicerPopedom.SeeLeaveWord))
                {
                    this.toolStrip访客留言.Enabled = false;
                }

                if (!scForPopedom.checkPopedom(Ellanor.Live.BLL.ServicerPopedom.SeeStyleSettings))
                {
                    this.toolStrip风格设置.Enabled = false;
                }

                if (!scForPopedom.checkPopedom(Ellanor.Live.BLL.ServicerPopedom.SeeCorInfo))
                {
                    this.toolStrip公司信息.Enabled = false;
                }

                if (!scForPopedom.checkPopedom(Ellanor.Live.BLL.ServicerPopedom.SeeServicerList))
                {
                    this.toolStrip客服管理.Enabled = false;
                }
                if (!scForPopedom.checkPopedom(Ellanor.Live.BLL.ServicerPopedom.SeeCallingCard))
                {
                    this.toolStrip名片管理.Enabled = false;
                    this.toolStrip光盘名片.Enabled = false;
                }
                if (!scForPopedom.checkPopedom(Ellanor.Live.BLL.ServicerPopedom.SeeAnalyse))
                {
                    this.toolStrip数据分析.Enabled = false;
                }

                if (!scForPopedom.checkPopedom(Ellanor.Live.BLL.ServicerPopedom.SeeHtmlCode))
                {
                    this.toolStrip网页代码.Enabled = false;
                }
            }
        
        }

        #endregion

        #region 点击按钮对应打开地址
        /// <summary>
        /// Maps a button label to a key that webopen resolves. The label must match a case string
        /// exactly. For example, "对话记录" gives "talkrecord", which seturl turns into the DialogAnnal
        /// ShowList page with a ticks suffix.
        /// </summary>
        private void OpenUrlClick(string text)
        {
            string textName = null;

            switch (text)
            {
                case "对话记录":
                    {
                        textName = "talkrecord";
                        webopen(textName);
                    }
                    break;
                case "访客留言":
                    {
                        textName = "clientmsg";
                        webopen(textName);
                    }
                    break;
                case "网页代码":
                    {
                        textName = "webcode";
                        webopen(textName);
                    }
                    break;
                case "风格设置":
                    {
                        textName = "displayset";
                        webopen(textName);
                    }
                    break;
                case "客服管理":
                    {
                        textName = "clientmanage";
                        webopen(textName);
                    }
                    break;
                case "本人信息":
                    {
                        textName = "mymsg";
                        webopen(textName);
                    }
                    break;
                case "名片管理":
                    {
                        textName = "cardmanage";
                        webopen(textName);
                    }
                    break;
                case "数据分析":
                    {
                        textName = "dataanalyse";
                        webopen(textName);
                    }
                    break;
                case "公司信息":
                    {
                        textName = "companymsg";
                        webopen(textName);
                    }
                    break;
                case "访问记录":
                    {
                        textName = "visitrecord";
                        webopen(textName);
                    }
                    break;
                case "光盘名片":
                    {
                        textName = "cdcart";
                        webopen(textName);
                    }
                    break;
                case "办公收藏":
                    {

                        textName = "office";
                        webopen(textName);
                    }
                    break;
                case "系统消息":
                    {

                        textName = "sysInform";
                        webopen(textName);
                    }
                    break;
                // An unknown label gives "bank". seturl has no case for that key, so it falls to
                // its default and loads about:blank.
                default:
                    {
                        textName = "bank";
                        webopen(textName);
                        return;
                    }
            }

        }

        /// <summary>
        /// Each click handler passes a fixed label and does not read the button's Text. Changing
        /// the displayed text therefore does not change routing, but changing these strings without
        /// changing OpenUrlClick does.
        /// </summary>
        private void toolStrip访问记录_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("访问记录");
        }

        private void toolStrip对话记录_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("对话记录");
        }

        private void toolStrip访客留言_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("访客留言");
        }

        private void toolStrip本人信息_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("本人信息");
        }

        private void toolStrip公司信息_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("公司信息");
        }

        private void toolStrip风格设置_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("风格设置");
        }

        private void toolStrip名片管理_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("名片管理");
        }

        private void toolStrip光盘名片_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("光盘名片");
        }

        private void toolStrip数据分析_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("数据分析");
        }

        private void toolStrip客服管理_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("客服管理");
        }

        private void toolStrip网页代码_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("网页代码");
        }

        private void toolStrip办公收藏_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("办公收藏");
        }
        private void toolStrip系统消息_Click(object sender, EventArgs e)
        {
            this.OpenUrlClick("系统消息");
        }

        #endregion 

        /// <summary>
        /// Navigates straight away and skips the IsBusy delay used by the public Navigate. It then
        /// resets the cursor to the default.
        /// </summary>
        private void webopen(string urlname)
        {
            string urlnameshow = seturl(urlname);
            webBrowser1.Navigate(urlnameshow);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Resolves a key to an absolute URL. For example, "visitrecord" gives the VisitAnnals
        /// showlist page, which is stored bare and returned as that URL plus "?temp=" and
        /// DateTime.Now.Ticks. Any key not listed gives about:blank.
        /// </summary>
        private string seturl(string urlname)
        {
            string url;

            switch (urlname)
            {
                case "talkrecord":
                    url = "http://chat.example/CustomerClient/DialogAnnal/ShowList.aspx";
                    break;
                case "clientmsg":
                    url = "http://chat.example/CustomerClient/Feedback/showList.aspx";
                    break;
                case "companymsg":
                    url = "http://chat.example/CustomerClient/Company/changeCompanyInfo.aspx";
                    break;
                case "webcode":
                    url = "http://chat.example/CustomerClient/PageCodeManage/ShowList.aspx";
                    break;
                case "displayset":
                    url = "http://chat.example/CustomerClient/Config/DialogConfig.aspx";
                    break;
                case "clientmanage":
                    url = "http://chat.example/CustomerClient/ServicerManage/ServicerList.aspx";
                    break;
                case "mymsg":
                    url = "http://chat.example/CustomerClient/ServicerManage/ServicerSelf.aspx";
                    break;
                case "cardmanage":
                    url = "http://chat.example/CustomerClient/CallCardManage/CardList.aspx";
                    break;
                case "dataanalyse":
                    url = "http://chat.example/CustomerClient/DataAnalyse/stateFlux.aspx";
                    break;
                case "visitrecord":
                    url = "http://chat.example/CustomerClient/VisitAnnals/showlist.aspx";
                    break;
                case "cdcart":
                    url = "http://chat.example/CustomerClient/CallCardManage/cdCardManager.aspx";
                    break;
                case "office":
                    url = "http://chat.example/CustomerClient/Favorites/FavoritesList.aspx";
                    break;
                case "sysInform":
                    url = "http://chat.example/CustomerClient/SysInforms/SysInformList.aspx";
                    break;
                default:
                    url = "about:blank";
                    break;
            }

            // Stored before the suffix is added, so the home button can attach a fresh suffix of
            // its own.
            ShareValues.weburl = url;

            // ToUpper makes the test case-insensitive. Of the URLs listed, only about:blank lacks
            // "HTTP:" and so returns unchanged. The tick value differs on every call, so each
            // request URL is distinct.
            if (url.ToUpper().IndexOf("HTTP:") > -1)
            {
                url = url + "?temp=" + DateTime.Now.Ticks.ToString();
            }
            return url;
        }

        /// <summary>
        /// Holds the target of the latest public Navigate call until it is loaded.
        /// </summary>
        private String newTargetUrl = "";
        /// <summary>
        /// Set by the constructor. It is true only from construction until the first public
        /// Navigate call.
        /// </summary>
        private bool IsBusy = false;

        /// <summary>
        /// The URL is stored first, because the deferred path has no argument through which to
        /// carry it. It is read later, when DocumentCompleted calls back.
        /// </summary>
        public void Navigate(string url)
        {
            newTargetUrl = url;
            Navigate(null, null);
        }

        /// <summary>
        /// Also serves as the DocumentCompleted handler. The first call while busy only subscribes
        /// and clears IsBusy. The next completed load re-enters with IsBusy false, unsubscribes and
        /// loads newTargetUrl. Once IsBusy is false, later calls take the direct branch at once.
        /// </summary>
        private void Navigate(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (IsBusy)
            {
                webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(Navigate);
                IsBusy = false;
            }
            else
            {
                // Removing a delegate that was never added does nothing in C#, so on the direct
                // path this line has no effect. On the deferred path it keeps later page loads
                // from navigating again.
                webBrowser1.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(Navigate);
                webBrowser1.Navigate(newTargetUrl);
            }
        }
    }
}
