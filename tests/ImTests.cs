using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using MSTLibrary;
using MSTLibrary.Security;
using SOLTAVEL;
using SOLTAVEL.dataprocess;
using SOLTAVEL.ServicerTalk.Class;
using SOLTAVEL.ServicerTalk.Controls;
using SOLTAVEL.ServicerTalk.db;
using SOLTAVEL.ServicerTalk.Forms;
using Xunit;

namespace Soltavel.Tests
{
    /// <summary>
    /// The agents' IM panel against the IM server stand-in. The program's client is the agent
    /// (user 3), in a main window as the program hosts it; the manager (user 2) is a second client
    /// that speaks the same protocol from the test.
    /// </summary>
    public class ImTests
    {
        /// <summary>
        /// A fresh IM client for the agent, set up as Program.initServer does, once the main
        /// sign-in has remembered the account.
        /// </summary>
        class Client : IDisposable
        {
            public readonly Mainfrm Main;
            public readonly FormServicerMain Panel;
            public UsersOpt Users { get { return Panel.usersOpt1; } }

            public Client(string rememberedPassword = "agent123")
            {
                TestEnv.InitProgram();
                ShareValues.UserID = 3;
                ShareValues.CommpanyID = 1;
                ShareValues.UserName = "李客服";
                ShareValues.Account = "agent";
                xmlDB.loginTable.getLoginedUsers();
                xmlDB.loginTable.addLoginedUser("agent", rememberedPassword, false);
                FormAccess.selfInfo = new UserInfo();
                FormAccess.users = new exUserCollention();
                FormAccess.deps = new exDepartmentCollections();
                typeof(Loginfrm).Assembly.GetType("SOLTAVEL.Program").GetMethod("initServer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
                Main = new Mainfrm();
                IntPtr handle = Main.Handle;
                Panel = new FormServicerMain();
                Panel.TopLevel = false;
                Main.Controls.Add(Panel);
            }

            public void WaitOnline()
            {
                TestEnv.Pump(() => FormAccess.fLogin.isLogin);
            }

            public TreeNode Node(string name)
            {
                return Flatten(Users.TreeUsers.Nodes).FirstOrDefault(n => n.Text.StartsWith(name));
            }

            static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
            {
                foreach (TreeNode n in nodes)
                {
                    yield return n;
                    foreach (TreeNode c in Flatten(n.Nodes)) yield return c;
                }
            }

            public void Dispose()
            {
                Panel.timerLogin.Enabled = false;
                FormAccess.udp.Close();
                Main.Dispose();
            }
        }

        /// <summary>
        /// The second client: a bare socket speaking MSTLibrary's protocol.
        /// </summary>
        class Peer : IDisposable
        {
            readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            static readonly IPEndPoint server = new IPEndPoint(IPAddress.Loopback, 8000);

            public void Send(int infoClass, string text)
            {
                byte[] data = new Msg(infoClass, Encoding.UTF8.GetBytes(text)).ToBytes();
                udp.Send(data, data.Length, server);
            }

            public void Login(string userId, string password)
            {
                Send(1, userId + "\t1\t" + Hasher.GetMD5Hash(TextEncoder.textToBytes(password)));
            }

            readonly System.Collections.Generic.List<Msg> backlog = new System.Collections.Generic.List<Msg>();

            /// <summary>
            /// The next message of the class, with its text, while the client's side goes on.
            /// </summary>
            public string Receive(int infoClass, int seconds = 10)
            {
                DateTime end = DateTime.Now.AddSeconds(seconds);
                while (true)
                {
                    Msg msg = backlog.FirstOrDefault(m => m.InfoClass == infoClass);
                    if (msg != null)
                    {
                        backlog.Remove(msg);
                        return Encoding.UTF8.GetString(msg.Content);
                    }
                    if (DateTime.Now > end)
                        throw new TimeoutException("no message " + infoClass);
                    Application.DoEvents();
                    if (udp.Available == 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        continue;
                    }
                    IPEndPoint from = null;
                    backlog.Add(Msg.FromBytes(udp.Receive(ref from)));
                }
            }

            public void Dispose()
            {
                Send(2, "");
                udp.Close();
            }
        }

        [Fact]
        public void TheClientLogsInAndShowsTheColleaguesByDepartment()
        {
            using (Client client = new Client())
            {
                client.WaitOnline();
                Assert.Equal(1, FormAccess.selfInfo.State);
                Assert.NotEqual("", FormAccess.serverVersion.LastLoginDate);
                Assert.False(client.Panel.timerLogin.Enabled);
                TestEnv.Pump(() => client.Node("王经理") != null);
                Assert.Equal("王经理(离线)", client.Node("王经理").Text);
                Assert.Equal(0, client.Node("王经理").ImageIndex);
                Assert.Equal(1, client.Node("李客服").ImageIndex);
                Assert.Equal("售前组 [1/1]", client.Node("售前组").Text);
                Assert.Same(client.Node("客服部"), client.Node("售前组").Parent);
                Assert.Equal(new[] { "客服部", "售前组" }, xmlDB.DepartmentTable.getDeps().Cast<exDepartment>().Select(d => d.depName).ToArray());
                Assert.Equal(2, xmlDB.userTable.getUsers().Count);

                using (Peer admin = new Peer())
                {
                    admin.Login("2", "admin123");
                    admin.Receive(7);
                    TestEnv.Pump(() => client.Node("王经理").ImageIndex == 1);
                    Assert.Equal("王经理", client.Node("王经理").Text);
                    Assert.Equal("客服部 [1/1]", client.Node("客服部").Text);
                }
                TestEnv.Pump(() => client.Node("王经理").ImageIndex == 0);
                Assert.Equal("客服部 [0/1]", client.Node("客服部").Text);
            }
        }

        /// <summary>
        /// The agent's client and the manager's are both logged in, and the client knows it.
        /// </summary>
        static void BothOnline(Client client, Peer admin)
        {
            client.WaitOnline();
            admin.Login("2", "admin123");
            admin.Receive(7);
            TestEnv.Pump(() => FormAccess.users.find("2") != null && FormAccess.users.find("2").State == 1);
        }

        [Fact]
        public void ColleaguesChatThroughTheServer()
        {
            using (Client client = new Client())
            using (Peer admin = new Peer())
            {
                BothOnline(client, admin);

                FormSendMsg chat = client.Users.openChat(FormAccess.users.find("2"));
                Assert.StartsWith("与 王经理(2) 对话", chat.Text);
                chat.Controls["textInput"].Text = "下午开会";
                ((Button)chat.Controls["btnSend"]).PerformClick();
                Assert.Equal("2\t3\t下午开会", admin.Receive(10));

                admin.Send(10, "3\t2\t好的\n三点");
                TestEnv.Pump(() => chat.Controls["textHistory"].Text.Contains("好的\n三点"));
                Assert.Contains("李客服", chat.Controls["textHistory"].Text);
            }
        }

        [Fact]
        public void GoingOfflineTellsTheServerAndEveryColleague()
        {
            using (Client client = new Client())
            using (Peer admin = new Peer())
            {
                BothOnline(client, admin);

                TestEnv.Call(client.Panel, "btnOffline_Click", null, EventArgs.Empty);
                Assert.StartsWith("3\t0\t", admin.Receive(8));
                admin.Receive(12);
            }
        }

        [Fact]
        public void AWrongRememberedPasswordIsReported()
        {
            using (Client client = new Client("wrong"))
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                bool reported = false;
                client.Users.PasswordError += delegate { reported = true; };
                TestEnv.Pump(() => reported && dialogs.Texts.Count > 0);
                Assert.Equal("密码错误，请重新登录！", dialogs.Texts[0]);
                Assert.Equal(0, FormAccess.selfInfo.State);
            }
        }

        [Fact]
        public void LoggingInElsewhereForcesTheFirstClientOffline()
        {
            using (Client client = new Client())
            using (Peer second = new Peer())
            {
                client.WaitOnline();
                bool told = false;
                client.Users.UserElseLogin += delegate { told = true; };
                second.Login("3", "agent123");
                second.Receive(3);
                TestEnv.Pump(() => told && FormAccess.selfInfo.State == 0);
                Assert.Equal("当前用户 李客服(3) 已经在别处登录，您已被迫离线。", client.Main.notifyIcon1.BalloonTipText);
                // It does not log in again and push the other client out.
                client.Users.Login();
                Assert.Throws<TimeoutException>(() => second.Receive(5, 2));
            }
        }

        [Fact]
        public void LoginRetriesStepThePortAndThenGiveUp()
        {
            using (Client client = new Client())
            {
                client.Panel.timerLogin.Enabled = false;
                int port = FormAccess.ServerPort;
                FormAccess.ServerPort = 1;
                client.Panel.timerLogin.Enabled = true;
                int[] seen = new int[108];
                for (int tick = 1; tick <= 107; tick++)
                {
                    TestEnv.Call(client.Panel, "timerLogin_Tick", client.Panel.timerLogin, EventArgs.Empty);
                    seen[tick] = FormAccess.ServerPort;
                }
                Assert.Equal(1, seen[104]);
                Assert.Equal(2, seen[105]);
                Assert.Equal(3, seen[106]);
                Assert.Equal(port, seen[107]);
                Assert.False(client.Panel.timerLogin.Enabled);
            }
        }

        [Fact]
        public void ChangedSettingsAreSaved()
        {
            using (Client client = new Client())
            {
                FormAccess.settings.SendMsgFormSize = new Size(420, 360);
                FormAccess.settings.Reload();
                Assert.Equal(new Size(420, 360), FormAccess.settings.SendMsgFormSize);
                FormAccess.settings.SendMsgFormSize = new Size(360, 320);
            }
        }

        [Fact]
        public void LocalTablesRoundTripAndResetWhenBroken()
        {
            TestEnv.InitProgram();
            string login = Path.Combine(TestEnv.StartupPath, "login.data");
            File.WriteAllText(login, "not xml");
            Assert.Empty(xmlDB.loginTable.getLoginedUsers());
            xmlDB.loginTable.addLoginedUser("Tester", "pw-1", true);
            Assert.DoesNotContain("pw-1", File.ReadAllText(login));
            Assert.DoesNotContain("Tester", File.ReadAllText(login));
            loginedUser remembered = xmlDB.loginTable.getLoginedUsers().find("TESTER");
            Assert.Equal("pw-1", remembered.password);
            Assert.True(remembered.autoLogin);
            Assert.Equal(Hasher.GetMD5Hash(TextEncoder.textToBytes("pw-1")), remembered.md5);
            xmlDB.loginTable.CancelUserAutoLogion("Tester");
            Assert.False(xmlDB.loginTable.getLoginedUsers().find("tester").autoLogin);

            File.WriteAllText(Path.Combine(TestEnv.StartupPath, "departments.data"), "<broken");
            Assert.Empty(xmlDB.DepartmentTable.getDeps());
            exDepartmentCollections deps = new exDepartmentCollections();
            deps.add(new exDepartment { depId = 5, depName = "售后", superiorId = 0, OrderID = 2 });
            xmlDB.DepartmentTable.depsSaveToXmlDB(deps);
            Assert.Equal("售后", xmlDB.DepartmentTable.getDeps().findDep(5).depName);

            xmlDB.userTable.getUsers();
            exUserCollention users = new exUserCollention();
            exUser user = new exUser();
            user.UserID = "Abc";
            user.userName = "张工";
            user.depId = 5;
            users.add(user);
            xmlDB.userTable.usersSaveToXmlDB(users);
            Assert.Equal("张工", xmlDB.userTable.getUsers().find("aBC").userName);

            xmlDB.customGroupTable.getCustomGroups("3");
            exCustomGroupCollections groups = new exCustomGroupCollections();
            groups.add(new exCustomGroup { groupID = "g1", groupName = "值班", users = "2,3", createUserID = "3" });
            xmlDB.customGroupTable.customGroupsSaveToXmlDB(groups, "3");
            Assert.Equal("2,3", xmlDB.customGroupTable.getCustomGroups("3").findGroup("g1").users);
            Assert.Null(xmlDB.customGroupTable.getCustomGroups("2").findGroup("g1"));
        }

        [Fact]
        public void AColleaguesStateMovesTheDepartmentsOnlineCount()
        {
            exDepartment dep = new exDepartment { depName = "售前组" };
            exUser user = new exUser();
            user.userName = "李客服";
            user.parentDep = dep;
            Assert.Equal("售前组 [0/1]", dep.Node.Text);
            user.State = 1;
            Assert.Equal(1, dep.onLineUserCount);
            Assert.Equal(1, user.Node.ImageIndex);
            user.State = 5;
            Assert.Equal(1, dep.onLineUserCount);
            user.State = 0;
            Assert.Equal(0, dep.onLineUserCount);
            Assert.Equal("李客服(离线)", user.Node.Text);
        }
    }
}
