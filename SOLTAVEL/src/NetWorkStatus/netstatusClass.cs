/*
 * Reports connectivity using the WinINet connected-state flags and, when a connection exists, two
 * ICMP pings. checknetstat fills info, netstat, internetstat and serverAccessible, so callers read
 * those fields only after calling it. button1_Click shows the same flag check in message boxes.
 * Ping sends one echo with a 1000 ms timeout, and each call blocks until it ends.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace NetWorkStatus
{
    internal class netstatusClass
    {
        [DllImport("winInet.dll")]
        private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);
        private const int INTERNET_CONNECTION_MODEM = 1;
        private const int INTERNET_CONNECTION_LAN = 2;
        public string info;

        public void button1_Click(object sender, System.EventArgs e)
        {

            int flag = 0;
            if (!InternetGetConnectedState(ref flag, 0))
                MessageBox.Show("未连网!");
            else
                if ((flag & INTERNET_CONNECTION_MODEM) != 0)
                    MessageBox.Show("采用调治解调器上网。");
                else if ((flag & INTERNET_CONNECTION_LAN) != 0)
                    MessageBox.Show("采用网卡上网。");
  
        }


        public bool netstat=false;
        public bool internetstat = false;
        public bool serverAccessible = false;
        public void checknetstat()
        {
            int flag = 0;
            if (!InternetGetConnectedState(ref flag, 0))
            {
                // On this path only info and netstat change. internetstat and serverAccessible
                // keep the values from the previous call.
                this.info = "未连网!";
                netstat = false;

            }
            else
            {
                // Cleared first so the appended lines start fresh. It stays empty before the
                // appends when neither connection bit is set.
                this.info = "";
                if ((flag & INTERNET_CONNECTION_MODEM) != 0)
                    this.info = "采用调治解调器上网。";
                 else if ((flag & INTERNET_CONNECTION_LAN) != 0)
                     this.info ="采用网卡上网。";
                netstat = true;
                System.Diagnostics.Stopwatch tick = new System.Diagnostics.Stopwatch();
                // The stopwatch spans both pings, so the reported time is their sum. It can exceed
                // two seconds when both time out or name lookup is slow.
                tick.Start();
                internetstat = Ping("www.baidu.com");
                serverAccessible = Ping("chat.server.example");
                tick.Stop();
                float timespend = (float)tick.Elapsed.TotalSeconds;
                if (internetstat)
                    this.info = this.info + "\r\n上网正常";

                // Both false gives the single "no external network" line. Otherwise the server
                // result is always reported. For example, internet reachable but server not gives
                // the "online" line followed by the "cannot reach server" line.
                if (!internetstat && !serverAccessible)
                {
                    this.info = this.info + "\r\n无法访问外部网络";
                }
                else
                {
                    if (!serverAccessible)
                        this.info = this.info + "\r\n无法访问服务器";
                    else this.info = this.info + "\r\n服务器访问正常";
                }

                this.info = this.info + "\r\n Ping耗时:" + timespend.ToString();
            }

        }

        /// <summary>
        /// Returns true only for an IPStatus.Success reply; a host name that cannot be resolved
        /// counts as unreachable.
        /// </summary>
        public bool Ping(string ip)
        {

            System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping();
            System.Net.NetworkInformation.PingOptions options = new System.Net.NetworkInformation.PingOptions();
            // The payload is the 10 ASCII bytes of data, sent unfragmented, with a 1000 ms wait
            // for a reply.
            options.DontFragment = true;
            string data = "Test Data!";
            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);
            int timeout = 1000;
            System.Net.NetworkInformation.PingReply reply;
            try
            {
                reply = p.Send(ip, timeout, buffer, options);
            }
            catch (System.Net.NetworkInformation.PingException)
            {
                return false;
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
            if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
            {
                return true;
            }
            else
                return false;
        }   
    }
}
