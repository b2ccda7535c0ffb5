using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MSTLibrary;
using SOLTAVEL.dataprocess;
using SOLTAVEL.ServicerTalk.Class;
using SOLTAVEL.ServicerTalk.db;
using SOLTAVEL.ServicerTalk.Forms;

namespace SOLTAVEL.ServicerTalk.Controls
{
    /// <summary>
    /// 同事列表：登录即时通讯服务器，收发报文(见MSTLibrary.Msg)，按部门显示同事和在线状态，
    /// 双击同事打开对话窗口
    /// </summary>
    public class UsersOpt : UserControl
    {
        public delegate void passwordError(object sender);
        public delegate void userElseLogin(object sender);
        public event passwordError PasswordError;
        public event userElseLogin UserElseLogin;

        private IContainer components = null;
        public ImageList imageList1;
        public TreeView TreeUsers;
        private SynchronizationContext ui;
        // 在别处登录后被迫离线，不再自动登录
        private bool elseLogin = false;

        public UsersOpt()
        {
            InitializeComponent();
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
            this.components = new Container();
            this.imageList1 = new ImageList(this.components);
            this.TreeUsers = new TreeView();
            this.SuspendLayout();
            // 离线、在线、部门三个图标(空白占位图)
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.Images.Add(new Bitmap(16, 16));
            this.imageList1.Images.Add(new Bitmap(16, 16));
            this.imageList1.Images.Add(new Bitmap(16, 16));
            this.TreeUsers.Dock = DockStyle.Fill;
            this.TreeUsers.ImageList = this.imageList1;
            this.TreeUsers.Name = "TreeUsers";
            this.TreeUsers.ShowNodeToolTips = true;
            this.TreeUsers.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.TreeUsers_NodeMouseDoubleClick);
            this.Controls.Add(this.TreeUsers);
            this.Name = "UsersOpt";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 打开本机的UDP端口，在后台线程接收报文，交给界面线程处理
        /// </summary>
        public void BeginListen()
        {
            ui = SynchronizationContext.Current;
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
            FormAccess.udp = udp;
            Thread listen = new Thread(delegate ()
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] data;
                    try
                    {
                        data = udp.Receive(ref from);
                    }
                    catch (SocketException)
                    {
                        continue;
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                    Msg msg = Msg.FromBytes(data);
                    IPEndPoint sender = from;
                    if (ui != null)
                        ui.Post(delegate { receive(msg, sender); }, null);
                    else
                        receive(msg, sender);
                }
            });
            listen.IsBackground = true;
            listen.Start();
        }

        /// <summary>
        /// 准备登录：设定自己，loadCache时先从本地缓存显示部门和同事(都为离线)
        /// </summary>
        public void readyLogin(bool loadCache)
        {
            FormAccess.selfInfo.UserID = FormAccess.fLogin.textUserID;
            FormAccess.selfInfo.userName = ShareValues.UserName;
            if (loadCache)
            {
                FormAccess.deps = xmlDB.DepartmentTable.getDeps();
                FormAccess.users = xmlDB.userTable.getUsers();
                showTree();
            }
        }

        /// <summary>
        /// 向服务器登录：用户ID、公司ID和记住的密码MD5
        /// </summary>
        public void Login()
        {
            if (elseLogin)
                return;
            loginedUser me = xmlDB.loginTable.getLoginedUsers().find(ShareValues.Account ?? "");
            string text = FormAccess.fLogin.textUserID + "\t" + FormAccess.fLogin.textCompanyId + "\t" + (me == null ? "" : me.md5);
            FormAccess.sendMsgToServer(new Msg(1, Encoding.UTF8.GetBytes(text)));
        }

        private void receive(Msg msg, IPEndPoint from)
        {
            string all = Encoding.UTF8.GetString(msg.Content);
            string[] lines = all.Split('\n');
            string[] f = lines[0].Split('\t');
            exUser user;
            switch (msg.InfoClass)
            {
                case 3:
                    FormAccess.serverVersion.LastLoginIP = IPAddress.Parse(f[0]);
                    FormAccess.serverVersion.LastLoginDate = f[1];
                    FormAccess.selfInfo.State = 1;
                    break;
                case 4:
                    if (PasswordError != null) PasswordError(this);
                    break;
                case 5:
                    elseLogin = true;
                    if (UserElseLogin != null) UserElseLogin(this);
                    FormAccess.selfInfo.State = 0;
                    break;
                case 6:
                    exDepartmentCollections deps = new exDepartmentCollections();
                    foreach (string line in lines)
                    {
                        string[] d = line.Split('\t');
                        if (d.Length < 4) continue;
                        exDepartment dep = new exDepartment();
                        dep.depId = int.Parse(d[0]);
                        dep.depName = d[1];
                        dep.superiorId = int.Parse(d[2]);
                        dep.OrderID = int.Parse(d[3]);
                        deps.add(dep);
                    }
                    FormAccess.deps = deps;
                    xmlDB.DepartmentTable.depsSaveToXmlDB(deps);
                    break;
                case 7:
                    exUserCollention users = new exUserCollention();
                    foreach (string line in lines)
                    {
                        string[] u = line.Split('\t');
                        if (u.Length < 7) continue;
                        exUser one = new exUser();
                        one.UserID = u[0];
                        one.userName = u[1];
                        one.depId = int.Parse(u[2]);
                        one.orderID = int.Parse(u[3]);
                        users.add(one);
                    }
                    FormAccess.users = users;
                    xmlDB.userTable.usersSaveToXmlDB(users);
                    showTree();
                    // 状态在部门树建好之后设定，部门的在线人数随之增加
                    foreach (string line in lines)
                    {
                        string[] u = line.Split('\t');
                        if (u.Length >= 7)
                            setState(users.find(u[0]), u[5], u[6], int.Parse(u[4]));
                    }
                    break;
                case 8:
                    setState(FormAccess.users.find(f[0]), f[2], f[3], int.Parse(f[1]));
                    break;
                case 10:
                    user = FormAccess.users.find(f[1]);
                    if (user != null)
                        openChat(user).AddMessage(user.userName, all.Substring(all.IndexOf('\t', all.IndexOf('\t') + 1) + 1));
                    break;
                case 12:
                    foreach (exUser u in FormAccess.users)
                    {
                        if (u.IP.Equals(from.Address) && u.Port == from.Port)
                            u.State = 0;
                    }
                    break;
            }
        }

        private static void setState(exUser user, string ip, string port, int state)
        {
            if (user == null)
                return;
            user.IP = IPAddress.Parse(ip);
            user.Port = int.Parse(port);
            user.State = state;
        }

        /// <summary>
        /// 按部门(上下级)排出同事，没有部门的同事放在最上层
        /// </summary>
        private void showTree()
        {
            TreeUsers.BeginUpdate();
            TreeUsers.Nodes.Clear();
            foreach (exDepartment dep in FormAccess.deps)
            {
                dep.Node.Nodes.Clear();
                exDepartment superior = FormAccess.deps.findDep(dep.superiorId);
                if (superior == null || superior == dep)
                    TreeUsers.Nodes.Add(dep.Node);
            }
            foreach (exDepartment dep in FormAccess.deps)
            {
                exDepartment superior = FormAccess.deps.findDep(dep.superiorId);
                if (superior != null && superior != dep)
                    superior.Node.Nodes.Add(dep.Node);
            }
            foreach (exUser user in FormAccess.users)
            {
                exDepartment dep = FormAccess.deps.findDep(user.depId);
                if (dep != null)
                {
                    user.parentDep = dep;
                    dep.Node.Nodes.Add(user.Node);
                }
                else
                {
                    TreeUsers.Nodes.Add(user.Node);
                }
            }
            TreeUsers.ExpandAll();
            TreeUsers.EndUpdate();
        }

        private void TreeUsers_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            exUser user = FormAccess.users.find(e.Node.Name);
            if (user != null && user.UserID != FormAccess.selfInfo.UserID)
                openChat(user);
        }

        /// <summary>
        /// 与同事的对话窗口，没有就新开
        /// </summary>
        public FormSendMsg openChat(exUser user)
        {
            if (user.fSendMsg == null || user.fSendMsg.IsDisposed)
                user.fSendMsg = new FormSendMsg(user);
            user.fSendMsg.Show();
            return user.fSendMsg;
        }
    }
}
