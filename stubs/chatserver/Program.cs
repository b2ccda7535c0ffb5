// Stand-in for the company's chat service (the server behind every BrineDor proxy), which can't
// be had. It serves the .asmx web services under WebServices/ through Mono's own ASP.NET, hosted
// in-process and fed by an HttpListener, plus the plain HTTP pages that the program and a visitor
// reach (see Pages.cs). All state is kept in memory (State.cs), starting from seed.xml.
//
//   mono stubs/chatserver/bin/ChatServer.exe [prefix]      default prefix http://*:80/
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace ChatServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://*:80/";
            string root = Path.GetDirectoryName(Path.GetDirectoryName(typeof(Program).Assembly.Location));
            Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
            host.Run(prefix);
        }
    }

    /// <summary>
    /// Lives in the ASP.NET application's domain and hands each request to ASP.NET or to Pages.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Run(string prefix)
        {
            State.Load(HttpRuntime.AppDomainAppPath);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("chat service stand-in listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(Handle, context);
            }
        }

        static void Handle(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            // Mono's listener drops an idle kept-alive connection after 15 seconds, while Mono's
            // client may reuse it for up to 100: each answer closes its connection instead.
            context.Response.KeepAlive = false;
            try
            {
                if (!Pages.Handle(context))
                    HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { context.Response.StatusCode = 500; context.Response.Close(); } catch { }
            }
        }
    }
}
