// Stand-in for the agents' IM server, which can't be had. It speaks the UDP protocol that
// MSTLibrary.Msg and SOLTAVEL.ServicerTalk.Controls.UsersOpt define: it checks a user's
// credentials (the MD5 of the password), keeps who is online at which address, sends the
// company's departments and users to a user who logs in, tells a user who logs in again elsewhere,
// passes state changes on to the colleagues and relays their messages. Its users and departments
// start from seed.txt.
//
//   mono stubs/imserver/bin/Debug/net48/IMServer.exe [port]      default port 8000
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MSTLibrary;
using MSTLibrary.Security;

namespace IMServer
{
    class User
    {
        public string Id, Name, Password;
        public int CompanyId, DepId, Order, State;
        public IPEndPoint Online;
        public IPAddress LastIP;
        public string LastDate;
    }

    class Program
    {
        static readonly List<string[]> deps = new List<string[]>();
        static readonly List<User> users = new List<User>();
        static UdpClient udp;

        static void Main(string[] args)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.txt"), Encoding.UTF8))
            {
                string[] f = line.Split('\t');
                if (f[0] == "dep")
                    deps.Add(f);
                else if (f[0] == "user")
                    users.Add(new User { Id = f[1], CompanyId = int.Parse(f[2]), Name = f[3], DepId = int.Parse(f[4]), Order = int.Parse(f[5]), Password = f[6] });
            }
            int port = args.Length > 0 ? int.Parse(args[0]) : 8000;
            udp = new UdpClient(new IPEndPoint(IPAddress.Any, port));
            Console.WriteLine("IM server stand-in listening on udp port " + port);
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
                try
                {
                    Handle(Msg.FromBytes(data), from);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
            }
        }

        static void Send(int infoClass, string text, IPEndPoint to)
        {
            byte[] data = new Msg(infoClass, Encoding.UTF8.GetBytes(text)).ToBytes();
            udp.Send(data, data.Length, to);
        }

        static void Handle(Msg msg, IPEndPoint from)
        {
            string[] f = Encoding.UTF8.GetString(msg.Content).Split('\t');
            User user;
            switch (msg.InfoClass)
            {
                case 1:
                    user = users.Find(u => u.Id == f[0] && f.Length == 3 && u.CompanyId.ToString() == f[1]);
                    if (user == null || Hasher.GetMD5Hash(TextEncoder.textToBytes(user.Password)) != f[2])
                    {
                        Send(4, "", from);
                        return;
                    }
                    if (user.Online != null && !user.Online.Equals(from))
                        Send(5, "", user.Online);
                    string lastIP = (user.LastIP ?? from.Address).ToString();
                    string lastDate = user.LastDate ?? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    user.Online = from;
                    user.State = 1;
                    user.LastIP = from.Address;
                    user.LastDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Send(3, lastIP + "\t" + lastDate, from);
                    Send(6, string.Join("\n", deps.ConvertAll(d => string.Join("\t", d, 1, 4)).ToArray()), from);
                    List<string> list = new List<string>();
                    foreach (User u in users)
                    {
                        if (u.CompanyId == user.CompanyId)
                            list.Add(u.Id + "\t" + u.Name + "\t" + u.DepId + "\t" + u.Order + "\t" + u.State + "\t" + Address(u));
                    }
                    Send(7, string.Join("\n", list.ToArray()), from);
                    Tell(user);
                    break;
                case 2:
                    user = users.Find(u => from.Equals(u.Online));
                    if (user == null)
                        return;
                    user.State = 0;
                    Tell(user);
                    user.Online = null;
                    break;
                case 10:
                    user = users.Find(u => u.Id == f[0]);
                    User sender = users.Find(u => from.Equals(u.Online));
                    if (user != null && user.Online != null && sender != null && sender.Id == f[1])
                        udp.Send(msg.ToBytes(), msg.ToBytes().Length, user.Online);
                    break;
            }
        }

        static string Address(User u)
        {
            return u.Online == null ? "127.0.0.1\t0" : u.Online.Address + "\t" + u.Online.Port;
        }

        /// <summary>
        /// Tells the user's online colleagues his new state.
        /// </summary>
        static void Tell(User user)
        {
            foreach (User u in users)
            {
                if (u != user && u.CompanyId == user.CompanyId && u.Online != null)
                    Send(8, user.Id + "\t" + user.State + "\t" + Address(user), u.Online);
            }
        }
    }
}
