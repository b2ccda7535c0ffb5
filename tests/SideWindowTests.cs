using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Ellanor.Functions.HotKey;
using Ellanor.Live.BLL;
using Ellanor.Live.DAL;
using SOLTAVEL;
using SOLTAVEL.Controls;
using SOLTAVEL.dataprocess;
using Xunit;

namespace Soltavel.Tests
{
    /// <summary>
    /// Stock phrases, the info window, the face picker, the network check, hotkeys and dxLabel.
    /// </summary>
    public class SideWindowTests
    {
        static ServicerClass SignedIn(string account)
        {
            TestEnv.InitProgram();
            string session;
            ServicerClass me = new ServicerClass(TestEnv.SignIn(account, out session));
            me.LoadDetails();
            ShareValues.CommpanyID = me.CompanyId;
            ShareValues.Session = session;
            ShareValues.Account = account;
            ShareValues.IsManager = me.IsManager;
            return me;
        }

        [Fact]
        public void StockPhrasesAreAddedEditedAndDeleted()
        {
            SignedIn("agent");
            string title = "报价" + Guid.NewGuid().ToString("N").Substring(0, 4);
            using (oftenusefrm form = new oftenusefrm())
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                form.Show();
                TreeView tree = (TreeView)form.Controls.Find("treeView1", true)[0];
                Func<string, Button> button = name => (Button)form.Controls.Find(name, true)[0];
                TextBox titleBox = (TextBox)form.Controls.Find("textBox1", true)[0];
                TextBox message = (TextBox)form.Controls.Find("textBox2", true)[0];
                Assert.Equal("常用语", tree.Nodes[0].Text);
                Assert.Contains(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == "问候");

                tree.SelectedNode = tree.Nodes[0];
                button("editbutton").Enabled = true;
                button("editbutton").PerformClick();
                TestEnv.Pump(() => dialogs.Texts.Count == 1);
                Assert.Equal("请选择常用语子节点！！", dialogs.Texts[0]);

                button("addbutton").PerformClick();
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Last();
                titleBox.Text = title;
                message.Text = "价格见附件";
                button("savebutton").PerformClick();
                TestEnv.Pump(() => dialogs.Texts.Count == 2);
                DataRow row = GeneralClass.GetList(1).Select("title='" + title + "'").Single();
                Assert.Equal("价格见附件", row["msg"]);

                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<myTreeNode>().Single(n => n.CID == row["id"].ToString());
                button("editbutton").PerformClick();
                message.Text = "价格已更新";
                button("savebutton").PerformClick();
                TestEnv.Pump(() => dialogs.Texts.Count == 3);
                Assert.Equal("价格已更新", GeneralClass.GetList(1).Select("id=" + row["id"]).Single()["msg"]);

                // An edit left for the root can't be saved onto it.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<myTreeNode>().Single(n => n.CID == row["id"].ToString());
                button("editbutton").PerformClick();
                tree.SelectedNode = tree.Nodes[0];
                Assert.False(button("savebutton").Enabled);

                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<myTreeNode>().Single(n => n.CID == row["id"].ToString());
                button("delbutton").PerformClick();
                Assert.Empty(GeneralClass.GetList(1).Select("id=" + row["id"]));
                Assert.DoesNotContain(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == title);

                // A new phrase saved as it is added holds its own text, not the last selected one's.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "问候");
                tree.SelectedNode = tree.Nodes[0];
                button("addbutton").PerformClick();
                button("savebutton").PerformClick();
                TestEnv.Pump(() => dialogs.Texts.Count == 4);
                DataRow added = GeneralClass.GetList(1).Select("title='新建语句'").Single();
                Assert.Equal("", added["msg"]);
                new GeneralClass(int.Parse(added["id"].ToString())).Delete();
            }
        }

        [Fact]
        public void TheVisitorListsMenuOpensTheStockPhrases()
        {
            SignedIn("agent");
            using (ClientTalkfrm list = new ClientTalkfrm())
            {
                ToolStripItem item = TestEnv.Field<ContextMenuStrip>(list, "contextMenuStrip1").Items.Cast<ToolStripItem>().Single(i => i.Text == "常用语管理");
                int phrases = -1;
                using (new Dialogs(DialogResult.OK, form =>
                {
                    if (!(form is oftenusefrm)) return false;
                    phrases = ((TreeView)form.Controls.Find("treeView1", true)[0]).Nodes[0].Nodes.Count;
                    form.DialogResult = DialogResult.Cancel;
                    return true;
                }))
                    item.PerformClick();
                Assert.Equal(GeneralClass.GetList(1).Rows.Count, phrases);
            }
        }

        [Fact]
        public void CheckPopedomGivesHeldRightsAndAllToAManager()
        {
            ServicerClass agent = SignedIn("agent");
            Assert.True(agent.checkPopedom(ServicerPopedom.DialogAccept));
            Assert.True(agent.checkPopedom(ServicerPopedom.SeeCallingCard));
            Assert.False(agent.checkPopedom(ServicerPopedom.SeeAnalyse));
            ServicerClass admin = SignedIn("admin");
            Assert.True(admin.checkPopedom(ServicerPopedom.SeeAnalyse));
            Assert.True(admin.checkPopedom(ServicerPopedom.ChangeCallingCardSort));
        }

        [Fact]
        public void InfoWindowOpensTheSessionAndThePagesItsRightsAllow()
        {
            ServicerClass agent = SignedIn("agent");
            using (Webfrm web = new Webfrm(agent))
            {
                web.Show();
                WebBrowser browser = TestEnv.Field<WebBrowser>(web, "webBrowser1");
                Func<string, ToolStripButton> button = name => TestEnv.Field<ToolStripButton>(web, name);
                TestEnv.Pump(() => browser.Url != null);
                Assert.Equal("http://chat.example/CustomerClient/BindCookie.aspx?sid=" + ShareValues.Session, browser.Url.ToString());
                Assert.False(button("toolStrip数据分析").Enabled);
                Assert.False(button("toolStrip访客留言").Enabled);
                Assert.True(button("toolStrip名片管理").Enabled);
                Assert.True(button("toolStrip对话记录").Enabled);

                button("toolStrip对话记录").PerformClick();
                TestEnv.Pump(() => browser.Url.AbsolutePath == "/CustomerClient/DialogAnnal/ShowList.aspx");
                button("toolStrip名片管理").PerformClick();
                TestEnv.Pump(() => browser.Url.AbsolutePath == "/CustomerClient/CallCardManage/CardList.aspx");
                button("goback").PerformClick();
                TestEnv.Pump(() => browser.Url.AbsolutePath == "/CustomerClient/DialogAnnal/ShowList.aspx");
                button("goforward").PerformClick();
                TestEnv.Pump(() => browser.Url.AbsolutePath == "/CustomerClient/CallCardManage/CardList.aspx");
                string card = browser.Url.ToString();
                button("first").PerformClick();
                TestEnv.Pump(() => browser.Url.AbsolutePath == "/CustomerClient/CallCardManage/CardList.aspx" && browser.Url.Query.StartsWith("?temp=") && browser.Url.ToString() != card && !browser.CanGoForward);
                string url = browser.Url.ToString();
                button("gobar").PerformClick();
                TestEnv.Pump(() => browser.Url.ToString() == url);
            }

            ServicerClass admin = SignedIn("admin");
            using (Webfrm web = new Webfrm(admin))
                Assert.True(TestEnv.Field<ToolStripButton>(web, "toolStrip数据分析").Enabled);
        }

        [Fact]
        public void FacePickerSavesTheChosenFaceAndCancelChangesNothing()
        {
            SignedIn("agent");
            string face = Path.Combine(TestEnv.StartupPath, "PICTURE", "face", "face2.jpg");
            File.Delete(face);
            using (faceSelect picker = new faceSelect())
            {
                picker.Show();
                ListView list = (ListView)picker.Controls["listView1"];
                Assert.Equal(new[] { "face1", "face2", "face3", "face4" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).OrderBy(n => n).ToArray());

                ((Button)picker.Controls["SelectBtn"]).PerformClick();
                Assert.Equal(DialogResult.None, picker.DialogResult);

                ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "face2");
                Cursor.Position = list.PointToScreen(new Point(item.Bounds.Left + 5, item.Bounds.Top + 5));
                TestEnv.Call(picker, "listView1_Click", list, EventArgs.Empty);
                ((Button)picker.Controls["SelectBtn"]).PerformClick();
                Assert.Equal(DialogResult.OK, picker.DialogResult);
            }
            Assert.True(File.Exists(face));
            LayerOut settings = new LayerOut(Path.Combine(TestEnv.StartupPath, "Settings.ini"));
            Assert.Equal("face2.jpg", settings.IniReadValue("appearance", "agent_faceIcon"));

            settings.IniWriteValue("appearance", "agent_faceIcon", "face1.jpg");
            using (faceSelect picker = new faceSelect())
            {
                picker.Show();
                ((Button)picker.Controls["cancelBtn"]).PerformClick();
                Assert.Equal(DialogResult.Cancel, picker.DialogResult);
            }
            Assert.Equal("face1.jpg", settings.IniReadValue("appearance", "agent_faceIcon"));
        }

        [Fact]
        public void NetworkCheckReportsTheMachinesConnection()
        {
            NetWorkStatus.netstatusClass net = new NetWorkStatus.netstatusClass();
            bool lan = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            if (lan)
            {
                // Then the public host is pinged, which cannot be resolved here: it counts as
                // unreachable, and the report goes on.
                net.checknetstat();
                Assert.StartsWith("采用网卡上网。\r\n", net.info);
                Assert.False(net.internetstat);
                Assert.Contains("Ping耗时:", net.info);
                Assert.True(net.netstat);
            }
            else
            {
                net.checknetstat();
                Assert.Equal("未连网!", net.info);
            }
            Assert.Contains("操作系统:", new NetWorkStatus.SystemInfo().systeminfo());
        }

        [Fact]
        public void AHotkeyIdRegistersOncePerWindow()
        {
            IntPtr window = new IntPtr(0x5a5a);
            Assert.True(WinHotKey.RegisterHotKey(window, 7, WinHotKey.KeyModifiers.Control, Keys.F1));
            Assert.False(WinHotKey.RegisterHotKey(window, 7, WinHotKey.KeyModifiers.Alt, Keys.F2));
            Assert.True(WinHotKey.RegisterHotKey(new IntPtr(0x5a5b), 7, WinHotKey.KeyModifiers.Control, Keys.F1));
            Assert.True(WinHotKey.UnregisterHotKey(window, 7));
            Assert.False(WinHotKey.UnregisterHotKey(window, 7));

            HotKeySettings settings = new HotKeySettings();
            settings.SetHotKey(true, false, true, false, Keys.Z, window);
            Assert.False(WinHotKey.RegisterHotKey(window, 100, WinHotKey.KeyModifiers.None, Keys.A));
            settings.UnSetHotKey(window);
            Assert.True(WinHotKey.RegisterHotKey(window, 100, WinHotKey.KeyModifiers.None, Keys.A));
        }

        class PaintedLabel : dxLabel
        {
            /// <summary>
            /// The rows of the label that hold ink, as it paints itself.
            /// </summary>
            public int[] InkRows()
            {
                using (Bitmap bitmap = new Bitmap(Math.Max(Width, 1), Height))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.White);
                        OnPaint(new PaintEventArgs(g, ClientRectangle));
                    }
                    return Enumerable.Range(0, Height).Where(y => Enumerable.Range(0, Width).Any(x => bitmap.GetPixel(x, y).R < 128)).ToArray();
                }
            }
        }

        [Fact]
        public void DxLabelWrapsItsTextToItsWidthWithTheLineDistance()
        {
            Func<int, int[]> paint = distance =>
            {
                using (PaintedLabel label = new PaintedLabel())
                {
                    label.AutoSize = false;
                    label.Size = new Size(60, 200);
                    label.ForeColor = Color.Black;
                    label.LineDistance = distance;
                    label.Text = "WWWWWWWWWWWWWWWW";
                    return label.InkRows();
                }
            };
            int[] close = paint(0);
            int[] apart = paint(30);
            Assert.True(close.Last() - close.First() > 20, "the text wraps to more than one line");
            Assert.True(apart.Last() - close.Last() >= 30, "lines are LineDistance further apart");

            // Laid out to no width, it paints nothing and doesn't fail.
            using (PaintedLabel label = new PaintedLabel())
            {
                label.AutoSize = false;
                label.Size = new Size(0, 20);
                label.Text = "W";
                Assert.Empty(label.InkRows());
            }
        }
    }
}
