using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Windows.Forms;
using MSTLibrary;
using SOLTAVEL.ServicerTalk.Forms;

namespace SOLTAVEL.ServicerTalk.Class
{
    /// <summary>
    /// 客服即时通讯的共用对象：服务器地址、自己、同事和部门、发送报文
    /// </summary>
    public class FormAccess
    {
        public static IPAddress ServerIP = IPAddress.Loopback;
        public static int ServerPort;
        public static ResourceManager resourceManager = SOLTAVEL.Properties.Resources.ResourceManager;
        public static SOLTAVEL.ServicerTalk.Properties.Settings settings = SOLTAVEL.ServicerTalk.Properties.Settings.Default;
        public static FormLogin fLogin = new FormLogin();
        public static FormServicerMain formMain;
        public static UserInfo selfInfo = new UserInfo();
        public static ServerVersion serverVersion = new ServerVersion();
        public static exUserCollention users = new exUserCollention();
        public static exDepartmentCollections deps = new exDepartmentCollections();
        internal static UdpClient udp;

        public static void showMessageBox(string text)
        {
            MessageBox.Show(text, "提示");
        }

        public static void sendMsgToServer(Msg msg)
        {
            send(msg, new IPEndPoint(ServerIP, ServerPort));
        }

        /// <summary>
        /// 直接发给所有在线的同事
        /// </summary>
        public static void sendMsgToAllUser(Msg msg)
        {
            foreach (exUser u in users)
            {
                if (u.State != 0 && u.UserID != selfInfo.UserID)
                    send(msg, new IPEndPoint(u.IP, u.Port));
            }
        }

        private static void send(Msg msg, IPEndPoint to)
        {
            if (udp == null)
                return;
            byte[] data = msg.ToBytes();
            udp.Send(data, data.Length, to);
        }
    }

    /// <summary>
    /// 服务器告知的上次登录
    /// </summary>
    public class ServerVersion
    {
        public IPAddress LastLoginIP = IPAddress.None;
        public string LastLoginDate = "";
    }

    /// <summary>
    /// 即时通讯的登录信息：用户ID(客服ID)和公司ID，登录成功后isLogin为true
    /// </summary>
    public class FormLogin
    {
        public string textUserID = "";
        public int textCompanyId;
        public bool isLogin = false;
    }
}
