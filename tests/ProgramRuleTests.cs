using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ellanor.Live.DAL;
using SOLTAVEL;
using SOLTAVEL.dataprocess;
using Xunit;

namespace Soltavel.Tests
{
    /// <summary>
    /// The rules under the visitor list, on a list that is not shown and does not poll: it sits in
    /// a main window, as the program puts it.
    /// </summary>
    public class ProgramRuleTests
    {
        static ClientTalkfrm NewList(out Mainfrm main)
        {
            TestEnv.InitProgram();
            main = new Mainfrm();
            IntPtr handle = main.Handle;
            ClientTalkfrm list = new ClientTalkfrm();
            list.TopLevel = false;
            main.Controls.Add(list);
            return list;
        }

        static DataTable Online(params object[][] visitors)
        {
            DataTable t = new DataTable();
            foreach (string c in new[] { "onlineid", "status", "servicerId", "servicername", "callerId", "callerName", "DialogId", "visitannalid", "callcount", "region", "calltime", "currentpagetitle", "callersource", "lang" })
                t.Columns.Add(c, c == "status" || c == "onlineid" ? typeof(int) : typeof(string));
            foreach (object[] v in visitors)
                t.Rows.Add(v[0], v[1], "0", "", v[2], v[3], v[4], v[0], "1", "本地", "2026-12-14 10:00", "首页", "1", "1");
            return t;
        }

        [Fact]
        public void TheOnlineListMergeAddsChangesAndRemovesVisitors()
        {
            Mainfrm main;
            using (ClientTalkfrm list = NewList(out main))
            {
                ListView view = TestEnv.Field<ListView>(list, "listView1");
                list.initListView1();
                TestEnv.Call(list, "DataBind", Online(new object[] { 1, 1, "101", "甲", "0" }, new object[] { 2, 1, "102", "乙", "0" }, new object[] { 3, 4, "103", "丙", "9" }));
                Assert.Equal(3, view.Items.Count);
                Assert.Equal(Color.SpringGreen, view.Items["3"].BackColor);
                Assert.False(list.ExistClient("9"));

                TestEnv.Call(list, "isInOrOut", Online(new object[] { 1, 2, "101", "甲先生", "7" }, new object[] { 3, 4, "103", "丙", "9" }, new object[] { 4, 1, "104", "丁", "0" }));
                Assert.Equal(new[] { "1", "3", "4" }, view.Items.Cast<ListViewItem>().Select(i => i.Name).ToArray());
                Assert.Equal(1, view.Items["1"].StateImageIndex);
                Assert.Equal(Color.Violet, view.Items["1"].BackColor);
                Assert.Equal("甲先生", view.Items["1"].SubItems["callerName"].Text);
                Assert.Equal("7", view.Items["1"].SubItems["DialogId"].Text);
                Assert.False(list.ExistClient("7"));
                Assert.Equal("丁", view.Items["4"].SubItems["callerName"].Text);

                TestEnv.Call(list, "isInOrOut", Online());
                Assert.Empty(view.Items);
                Assert.False(main.Acceptbar || main.Requestbar || main.Endbar || main.Tranbar || main.Domainbar);
            }
            main.Dispose();
        }

        [Fact]
        public void MessageBuffersAreKeptOncePerDialog()
        {
            Mainfrm main;
            using (ClientTalkfrm list = NewList(out main))
            {
                Assert.True(list.ExistClient("5"));
                TestEnv.Call(list, "addTable", "5");
                TestEnv.Call(list, "addTable", "5");
                Assert.False(list.ExistClient("5"));
                Assert.True(list.ExistClient("6"));
                Assert.Single(TestEnv.Field<ArrayList>(list, "msgarr"));
            }
            main.Dispose();
        }

        [Fact]
        public void OrderNoticesFollowTheShowOrderInfoSetting()
        {
            string ini = Path.Combine(TestEnv.StartupPath, "Settings.ini");
            LayerOut settings = new LayerOut(ini);
            DataSet all = new DataSet();
            for (int i = 0; i < 3; i++) all.Tables.Add();
            DataTable orders = all.Tables.Add();
            orders.Columns.Add("title");
            orders.Columns.Add("content");
            orders.Rows.Add("订单", "C300");
            foreach (string show in new[] { "0", "1" })
            {
                settings.IniWriteValue("ShowOrderInfo", "show", show);
                Mainfrm main;
                using (ClientTalkfrm list = NewList(out main))
                {
                    main.notifyIcon1.BalloonTipText = "";
                    list.getdata(new DataTable(), new UploadFile[0], new DataTable(), all);
                    TestEnv.Pump(() => true);
                    Application.DoEvents();
                    Assert.Equal(show == "1" ? "订单: C300" : "", main.notifyIcon1.BalloonTipText);
                }
                main.Dispose();
            }
        }

        [Fact]
        public void ListSortClassSortsNumbersByValueAndTextAsText()
        {
            ListView view = new ListView();
            view.Columns.Add("a");
            view.Columns.Add("b");
            ListViewItem ten = view.Items.Add(new ListViewItem(new[] { "", "10" }));
            ListViewItem nine = view.Items.Add(new ListViewItem(new[] { "", "9" }));
            ListViewItem text = view.Items.Add(new ListViewItem(new[] { "", "abc" }));
            view.Sorting = SortOrder.Ascending;
            Assert.True(new ListSortClass(1).Compare(nine, ten) < 0);
            Assert.True(new ListSortClass(1).Compare(ten, text) < 0);
            view.Sorting = SortOrder.Descending;
            Assert.True(new ListSortClass(1).Compare(nine, ten) > 0);
            Assert.Equal(0, new ListSortClass(5).Compare(nine, ten));
        }

        [Fact]
        public void LayerOutReadsAndWritesIniValues()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            LayerOut ini = new LayerOut(file);
            Assert.Equal("", ini.IniReadValue("login", "company"));
            ini.IniWriteValue("login", "company", "demo");
            ini.IniWriteValue("appearance", "agent_faceIcon", "face1.jpg");
            ini.IniWriteValue("login", "user", "agent");
            ini.IniWriteValue("LOGIN", "Company", "other");
            Assert.Equal("other", ini.IniReadValue("login", "company"));
            Assert.Equal("agent", ini.IniReadValue("login", "user"));
            Assert.Equal("", ini.IniReadValue("appearance", "company"));
            Assert.Equal(new[] { "[login]", "Company=other", "user=agent", "[appearance]", "agent_faceIcon=face1.jpg" }, File.ReadAllLines(file));
            File.Delete(file);
        }
    }
}
