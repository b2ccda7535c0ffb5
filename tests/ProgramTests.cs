using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Ellanor.Functions.HotKey;
using SOLTAVEL;
using SOLTAVEL.dataprocess;
using SOLTAVEL.ServicerTalk.Class;
using SOLTAVEL.ServicerTalk.db;
using SOLTAVEL.ServicerTalk.Forms;
using Xunit;

namespace Soltavel.Tests
{
    /// <summary>
    /// The program as Program.Main joins it: signed in as the agent through the login window, the
    /// IM set up (Program.initServer), the main window shown with its visitor list polling the
    /// chat service stand-in. The program never stops its poll thread; the fixture does.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public readonly Mainfrm Main;
        public readonly ClientTalkfrm List;
        public readonly ListView Visitors;

        public ProgramFixture()
        {
            TestEnv.InitProgram();
            TestEnv.LogIn("demo", "agent", "agent123");
            typeof(Loginfrm).Assembly.GetType("SOLTAVEL.Program").GetMethod("initServer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            Main = new Mainfrm();
            Main.Show();
            List = TestEnv.Field<ClientTalkfrm>(Main, "clientTalk");
            Visitors = TestEnv.Field<ListView>(List, "listView1");
            TestEnv.Pump(() => TestEnv.Field<Thread>(List, "tickThread") != null);
        }

        public void Dispose()
        {
            Thread poll = TestEnv.Field<Thread>(List, "tickThread");
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
            poll.Abort();
            FormAccess.udp.Close();
        }

        public ListViewItem Row(int callerId)
        {
            return Visitors.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems["callerId"].Text == callerId.ToString());
        }

        public ListViewItem WaitRow(int callerId, Func<ListViewItem, bool> until)
        {
            TestEnv.Pump(() => Row(callerId) != null && until(Row(callerId)));
            return Row(callerId);
        }

        /// <summary>
        /// A click on the visitor's row, where the mouse is.
        /// </summary>
        public void Click(int callerId)
        {
            Rectangle bounds = Row(callerId).Bounds;
            Cursor.Position = Visitors.PointToScreen(new Point(bounds.Left + 30, bounds.Top + bounds.Height / 2));
            TestEnv.Call(List, "ListViewRow_select", Visitors, EventArgs.Empty);
        }

        public void Press(string button)
        {
            ToolStripButton b = TestEnv.Field<ToolStripButton>(Main, button);
            Assert.True(b.Enabled, button + " disabled");
            b.PerformClick();
        }

        /// <summary>
        /// The visitor's status on the chat service, as a servicer sees it.
        /// </summary>
        public static int ServerStatus(int servicerId, int callerId)
        {
            return (int)new CustomerCompany(1).GetOnlineListByCompany(servicerId).Select("callerId=" + callerId)[0]["status"];
        }
    }

    public class ProgramTests : IClassFixture<ProgramFixture>
    {
        private readonly ProgramFixture f;

        public ProgramTests(ProgramFixture fixture)
        {
            f = fixture;
        }

        static T Proxy<T>(CookieContainer cookies) where T : System.Web.Services.Protocols.SoapHttpClientProtocol, new()
        {
            T proxy = new T();
            proxy.CookieContainer = cookies;
            return proxy;
        }

        /// <summary>
        /// The manager signed in from another client: his own cookies, polled once so that he
        /// counts as online.
        /// </summary>
        static CookieContainer AdminOnline()
        {
            CookieContainer cookies = new CookieContainer();
            string session, name;
            Proxy<BrineDor.LiveServicesLogin.Login>(cookies).ServicerLogin("demo", "admin", "admin123", out session, out name);
            DateTime t;
            BrineDor.LiveServicesMessage.UploadFile[] files;
            bool more;
            Proxy<BrineDor.LiveServicesMessage.Message>(cookies).GetListByServicer(2, DateTime.Now, session, out t, out files, out more);
            return cookies;
        }

        [Fact]
        public void SignInFillsTheSessionRemembersTheAccountAndSignsInAgain()
        {
            Assert.Equal(3, ShareValues.UserID);
            Assert.Equal(1, ShareValues.CommpanyID);
            Assert.Equal("李客服", ShareValues.UserName);
            Assert.Equal("agent", ShareValues.Account);
            Assert.Equal("示例公司", ShareValues.CompanyName);
            Assert.False(ShareValues.IsManager);
            Assert.True(ShareValues.IsDialog);
            Assert.Equal("agent123", xmlDB.loginTable.getLoginedUsers().find("AGENT").password);

            Assert.Equal(new[] { "请输入帐号！" }, TestEnv.LogIn("demo", "", "x"));
            Assert.Equal(new[] { "公司、帐号或密码错误！" }, TestEnv.LogIn("demo", "agent", "wrong"));
            Assert.Equal(3, ShareValues.UserID);

            xmlDB.loginTable.addLoginedUser("agent", "agent123", true);
            using (Loginfrm next = new Loginfrm())
                Assert.True(next.hasLogin);
            xmlDB.loginTable.addLoginedUser("agent", "agent123", false);
            using (Loginfrm next = new Loginfrm())
                Assert.False(next.hasLogin);

            // A lost session signs in again, and an open info window binds the new one.
            string session = ShareValues.Session;
            ShareValues.Session = "lost";
            ServicerClass me = new ServicerClass(3);
            me.LoadDetails();
            using (Webfrm web = new Webfrm(me))
            {
                web.Show();
                WebBrowser browser = TestEnv.Field<WebBrowser>(web, "webBrowser1");
                TestEnv.Pump(() => browser.Url != null);
                Assert.EndsWith("sid=lost", browser.Url.ToString());
                Assert.True(Loginfrm.loadAgain());
                Assert.Equal(session, ShareValues.Session);
                TestEnv.Pump(() => browser.Url.ToString().EndsWith("BindCookie.aspx?sid=" + session));
            }
        }

        [Fact]
        public void MainWindowHostsTheListAndTheColleaguesAndShowsCountsAndOrders()
        {
            Assert.Same(f.Main, f.List.ParentForm);
            Assert.Same(f.Main, TestEnv.Field<FormServicerMain>(f.Main, "servicerMain").ParentForm);
            Assert.True(f.Main.notifyIcon1.Visible);

            f.Main.setVisitStatus("3", "5", "9");
            Assert.Equal("当前访客:3  今日访客:5  网站访问:9", TestEnv.Field<ToolStripStatusLabel>(f.Main, "visitLabel").Text);
            f.Main.Tranbar = true;
            Assert.True(TestEnv.Field<ToolStripButton>(f.Main, "tranButton").Enabled);
            f.Main.Tranbar = false;

            // Closing the colleagues' panel only hides it.
            FormServicerMain panel = TestEnv.Field<FormServicerMain>(f.Main, "servicerMain");
            panel.Close();
            Assert.False(panel.IsDisposed);
            Assert.False(panel.Visible);
            panel.Show();

            // The info window, the stock phrases and the face picker open from here.
            f.Press("webButton");
            Application.OpenForms.OfType<Webfrm>().Last().Dispose();
            foreach (string button in new[] { "oftenuseButton", "faceButton" })
            {
                Form opened = null;
                using (new Dialogs(DialogResult.OK, form => { opened = form; form.DialogResult = DialogResult.Cancel; return true; }))
                    f.Press(button);
                Assert.IsType(button == "faceButton" ? typeof(faceSelect) : typeof(oftenusefrm), opened);
            }

            // The window registered its hotkey when it loaded.
            Assert.False(WinHotKey.RegisterHotKey(f.Main.Handle, 100, WinHotKey.KeyModifiers.Alt, Keys.Z));

            DataTable orders = new DataTable();
            orders.Columns.Add("title");
            orders.Columns.Add("content");
            orders.Rows.Add("新订单", "A100");
            f.Main.showSysInform(orders);
            TestEnv.Pump(() => f.Main.notifyIcon1.BalloonTipText == "新订单: A100");
            Assert.Equal("订单提醒", f.Main.notifyIcon1.BalloonTipTitle);
        }

        [Fact]
        public void VisitorsArriveChangeAndLeaveInTheList()
        {
            int caller = TestEnv.Arrive("访客甲");
            ListViewItem row = f.WaitRow(caller, r => true);
            Assert.Equal("有访客到达!!", f.Main.notifyIcon1.BalloonTipText);
            Assert.Equal("访客甲", row.SubItems["callerName"].Text);
            Assert.Equal("产品页", row.SubItems["currenttitle"].Text);
            Assert.Equal("网页", row.SubItems["source"].Text);
            Assert.Equal("简体中文", row.SubItems["language"].Text);
            Assert.Equal(0, row.StateImageIndex);

            TestEnv.Visitor("Request?callerId=" + caller);
            row = f.WaitRow(caller, r => r.StateImageIndex == 1);
            Assert.Equal(Color.Violet, row.BackColor);
            Assert.Equal("有访客要求对话!!", f.Main.notifyIcon1.BalloonTipText);
            // The request is told once, not again at every poll while the visitor waits.
            f.Main.notifyIcon1.BalloonTipText = "";
            DateTime polls = DateTime.Now.AddSeconds(5);
            TestEnv.Pump(() => DateTime.Now > polls);
            Assert.Equal("", f.Main.notifyIcon1.BalloonTipText);

            int later = TestEnv.Arrive("访客乙");
            f.WaitRow(later, r => true);
            TestEnv.Call(f.List, "ListViewColumn_Click", f.Visitors, new ColumnClickEventArgs(1));
            Assert.Equal(later.ToString(), f.Visitors.Items[0].SubItems["callerId"].Text);
            TestEnv.Call(f.List, "ListViewColumn_Click", f.Visitors, new ColumnClickEventArgs(1));
            Assert.NotEqual(later.ToString(), f.Visitors.Items[0].SubItems["callerId"].Text);

            TestEnv.Visitor("Leave?callerId=" + caller);
            TestEnv.Visitor("Leave?callerId=" + later);
            TestEnv.Pump(() => f.Row(caller) == null && f.Row(later) == null);
            Assert.Contains("当前访客:" + f.Visitors.Items.Count + " ", TestEnv.Field<ToolStripStatusLabel>(f.Main, "visitLabel").Text);
        }

        [Fact]
        public void DialogsAreRequestedStartedAcceptedEndedAndTransferred()
        {
            // Request: an invite that the visitor may take.
            int a = TestEnv.Arrive("访客丙");
            f.WaitRow(a, r => true);
            f.Click(a);
            f.Press("requestButton");
            Assert.Equal(5, ProgramFixture.ServerStatus(3, a));
            f.WaitRow(a, r => r.StateImageIndex == 4);

            // Start: the dialog opens at once.
            int b = TestEnv.Arrive("访客丁");
            f.WaitRow(b, r => true);
            f.Click(b);
            f.Press("domainButton");
            f.WaitRow(b, r => r.StateImageIndex == 3);
            Assert.Equal(4, ProgramFixture.ServerStatus(3, b));

            // Accept a waiting visitor, then end the dialog.
            int c = TestEnv.Arrive("访客戊");
            TestEnv.Visitor("Request?callerId=" + c);
            f.WaitRow(c, r => r.StateImageIndex == 1);
            f.Click(c);
            f.Press("acceptButton");
            Assert.Equal(4, ProgramFixture.ServerStatus(3, c));
            string transcript = Path.Combine(TestEnv.StartupPath, "chat", c + ".html");
            TestEnv.Pump(() => File.Exists(transcript) && File.ReadAllText(transcript).Contains("与访客 访客戊 的对话开始于"));
            f.WaitRow(c, r => r.StateImageIndex == 3);
            f.Click(c);
            f.Press("endButton");
            Assert.Equal(1, ProgramFixture.ServerStatus(3, c));

            // Transfer: the picker lists the online manager and asks him to take the dialog.
            CookieContainer admin = AdminOnline();
            int d = TestEnv.Arrive("访客己");
            int dialog = int.Parse(TestEnv.Visitor("Request?callerId=" + d));
            f.WaitRow(d, r => r.StateImageIndex == 1);
            f.Click(d);
            f.Press("acceptButton");
            f.WaitRow(d, r => r.StateImageIndex == 3);
            f.Click(d);
            using (Dialogs dialogs = new Dialogs(DialogResult.OK, form =>
            {
                ListView list = form.Controls["servicerList"] as ListView;
                if (list == null || list.Items.Count == 0) return false;
                Assert.Equal(new[] { "王经理" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                list.Items[0].Selected = true;
                form.BeginInvoke(new MethodInvoker(((Button)form.Controls["btnOK"]).PerformClick));
                return true;
            }))
            {
                f.Press("tranButton");
                Assert.Equal(new[] { "已请求王经理接过对话。" }, dialogs.Texts);
            }
            Assert.True(Proxy<BrineDor.LiveServicesDialog.Dialog>(admin).Transform(dialog, 2));
            Assert.Equal(4, ProgramFixture.ServerStatus(2, d));

            // The other way round: the manager asks this servicer, whose client asks and takes it over.
            int e = TestEnv.Arrive("访客庚");
            int other = int.Parse(TestEnv.Visitor("Request?callerId=" + e));
            Assert.True(Proxy<BrineDor.LiveServicesDialog.Dialog>(admin).TakeOver(other, 2));
            BrineDor.LiveServicesDialogTransInvite.DialogTransInvite1 ask = new BrineDor.LiveServicesDialogTransInvite.DialogTransInvite1();
            ask.dialogId = other;
            ask.toServicerId = 3;
            // While the question waits, the list goes on: it is answered once a visitor who
            // arrived meanwhile shows.
            string selected = Path.Combine(TestEnv.StartupPath, "chat", d + ".html");
            string kept = File.ReadAllText(selected);
            int g = 0;
            string asked = null;
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                answer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                    if (box == null) return;
                    asked = TestEnv.Field<string>(box, "msgbox_text");
                    if (g == 0) g = TestEnv.Arrive("访客辛");
                    else if (f.Row(g) != null) box.DialogResult = DialogResult.Yes;
                };
                answer.Start();
                Assert.True(Proxy<BrineDor.LiveServicesDialogTransInvite.DialogTransInvite>(admin).Create(ask));
                TestEnv.Pump(() => g != 0 && f.Row(g) != null && ProgramFixture.ServerStatus(3, e) == 4);
            }
            Assert.Equal("是否接受对话？", asked);
            // The dialog's own transcript begins; the selected visitor's stays as it was.
            string taken = Path.Combine(TestEnv.StartupPath, "chat", e + ".html");
            TestEnv.Pump(() => File.Exists(taken) && File.ReadAllText(taken).Contains("与访客 " + e + " 的对话开始于"));
            Assert.Equal(kept, File.ReadAllText(selected));
            // What the visitor says after the takeover reaches this servicer's transcript.
            TestEnv.Visitor("Say?callerId=" + e + "&text=" + Uri.EscapeDataString("还在吗"));
            TestEnv.Pump(() => File.ReadAllText(taken).Contains("还在吗"));
        }

        [Fact]
        public void MessagesReachTheTranscriptAndTheChatWindow()
        {
            int caller = TestEnv.Arrive("周八");
            TestEnv.Visitor("Browse?callerId=" + caller + "&page=" + Uri.EscapeDataString("价格页"));
            TestEnv.Visitor("Card?callerId=" + caller + "&name=" + Uri.EscapeDataString("周八") + "&tel=13800000000");
            int dialog = int.Parse(TestEnv.Visitor("Request?callerId=" + caller));
            f.WaitRow(caller, r => r.StateImageIndex == 1);
            f.Click(caller);
            f.Press("acceptButton");
            f.WaitRow(caller, r => r.StateImageIndex == 3);

            string transcript = Path.Combine(TestEnv.StartupPath, "chat", caller + ".html");
            TestEnv.Visitor("Say?callerId=" + caller + "&text=" + Uri.EscapeDataString("有货吗"));
            Func<ClientTalkMsgFrm> window = () => Application.OpenForms.OfType<ClientTalkMsgFrm>().FirstOrDefault(w => w.lvi.SubItems["callerId"].Text == caller.ToString());
            TestEnv.Pump(() => window() != null && File.ReadAllText(transcript).Contains("有货吗"));
            ClientTalkMsgFrm chat = window();
            Assert.Equal(dialog, chat.dialogId);
            TestEnv.Pump(() => TestEnv.Field<ListView>(chat, "trackList").Items.Count == 2);
            Assert.Contains(TestEnv.Field<ListView>(chat, "cardList").Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "13800000000");
            Assert.Equal("价格页", TestEnv.Field<ListView>(chat, "trackList").Items[0].SubItems[1].Text);

            // The agent acts once the window's transcript has loaded, as a person would.
            WebBrowser shown = TestEnv.Field<WebBrowser>(chat, "webBrowser1");
            TestEnv.Pump(() => shown.Document != null);
            chat.Controls.Find("textInput", true)[0].Text = "有的，请下单";
            ((Button)chat.Controls.Find("btnSend", true)[0]).PerformClick();
            Assert.Contains("有的，请下单", TestEnv.Visitor("Read?callerId=" + caller));
            Assert.Contains("有的，请下单", File.ReadAllText(transcript));

            using (WebClient web = new WebClient())
                web.UploadData("http://chat.example/Visitor/SendFile?callerId=" + caller + "&name=list.txt", new byte[] { 1, 2 });
            TestEnv.Pump(() => File.ReadAllText(transcript).Contains("&quot;list.txt&quot;"));
            Assert.Contains("给您传送了一个文件<a target=\"_blank\" href=\"http://chat.example/UploadServer?id=", File.ReadAllText(transcript));

            string sent = Path.Combine(Path.GetTempPath(), "报价.txt");
            File.WriteAllText(sent, "price");
            // The file dialog answered as a user does, from its own message: the path typed, then
            // Open. On Mono the window's Enabled changes around the dialog refresh its browser.
            using (new Dialogs(DialogResult.OK, form =>
            {
                form.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = sent;
                form.BeginInvoke((MethodInvoker)form.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick);
                return true;
            }))
                TestEnv.Field<ToolStripButton>(chat, "fileButton").PerformClick();
            Assert.Contains("正在传送文件", File.ReadAllText(transcript));
            TestEnv.Pump(() => File.ReadAllText(transcript).Contains("文件传送成功"));
            string read = TestEnv.Visitor("Read?callerId=" + caller);
            Assert.Contains("文件:报价.txt /UploadServer?id=", read);
            using (WebClient web = new WebClient())
                Assert.Equal("price", web.DownloadString("http://chat.example" + read.Substring(read.IndexOf("/UploadServer?id=")).Trim()));

            TestEnv.Visitor("Order?company=demo&title=" + Uri.EscapeDataString("订单") + "&content=B200");
            TestEnv.Pump(() => f.Main.notifyIcon1.BalloonTipText.Contains("订单: B200"));

            Button send = (Button)chat.Controls.Find("btnSend", true)[0];
            Assert.True(send.Enabled);
            TestEnv.Visitor("Leave?callerId=" + caller);
            TestEnv.Pump(() => !send.Enabled);
        }

        [Fact]
        public void ALostConnectionGoesOfflineAndComesBack()
        {
            ToolStripStatusLabel state = TestEnv.Field<ToolStripStatusLabel>(f.Main, "stateLabel");
            Assert.Equal("在线", state.Text);
            Process.GetProcessById(int.Parse(File.ReadAllText(TestEnv.ChatServerPidFile))).Kill();
            TestEnv.Pump(() => state.Text == "离线");
            // As a window whose first list could not be fetched (no table, no rows): the first
            // list that comes is shown.
            typeof(ClientTalkfrm).GetField("clientdetailtable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(f.List, null);
            f.Visitors.Items.Clear();
            TestEnv.StartChatServer();
            TestEnv.Pump(() => state.Text == "在线");
            Assert.Equal("陌客(Soltavel)", f.Main.notifyIcon1.Text);
            f.WaitRow(TestEnv.Arrive("访客壬"), r => r.SubItems["callerName"].Text == "访客壬");
        }
    }
}
