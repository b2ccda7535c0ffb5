// Part of the chat service stand-in: the pages reached by plain HTTP. The program uploads a file
// to a visitor (UploadFileServer.aspx) and downloads a visitor's file (UploadServer); the Visitor/
// pages play the visitor's side for a try or a test: arrive, browse, ask for a dialog, accept an
// invite, say something, send a file, leave a card, read what the servicer sent, leave, and
// place an order notice. Answers are plain text.
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace ChatServer
{
    public static class Pages
    {
        public static bool Handle(HttpListenerContext context)
        {
            HttpListenerRequest req = context.Request;
            string path = req.Url.AbsolutePath.ToLowerInvariant();
            string answer;
            lock (State.Lock)
            {
                if (path == "/customerclient/chat/uploadfileserver.aspx")
                    answer = Upload(req);
                else if (path == "/uploadserver")
                {
                    Download(context);
                    return true;
                }
                else if (path.StartsWith("/visitor/"))
                    answer = Visitor(path.Substring("/visitor/".Length), req);
                else
                    return false;
            }
            byte[] data = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = answer.StartsWith("<") ? "text/xml; charset=utf-8" : "text/plain; charset=utf-8";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
            return true;
        }

        /// <summary>
        /// A file that the servicer sends into a dialog, as a multipart form post.
        /// </summary>
        static string Upload(HttpListenerRequest req)
        {
            int dialogId;
            DataRow d = int.TryParse(req.QueryString["dialogId"], out dialogId) ? State.Find(State.Dialog, dialogId) : null;
            if (d == null || (bool)d["isStop"])
                return "<error>对话不存在或已结束</error>";
            string name;
            byte[] content = MultipartFile(req, out name);
            if (content == null)
                return "<error>没有文件</error>";
            Store(dialogId, name, content, false);
            return "<success/>";
        }

        static void Download(HttpListenerContext context)
        {
            int id;
            DataRow f = int.TryParse(context.Request.QueryString["id"], out id) ? State.Find(State.File, id) : null;
            if (f == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            byte[] data = File.ReadAllBytes(Path.Combine(State.FileDir, id.ToString()));
            context.Response.ContentType = "application/octet-stream";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Uri.EscapeDataString((string)f["fileName"]) + "\"");
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }

        static DataRow Store(int dialogId, string name, byte[] content, bool fromCaller)
        {
            DataRow f = State.Add(State.File, "dialogId", dialogId, "fileName", name, "fileLength", content.Length, "fromCaller", fromCaller, "time", State.Stamp());
            File.WriteAllBytes(Path.Combine(State.FileDir, f["id"].ToString()), content);
            return f;
        }

        static byte[] MultipartFile(HttpListenerRequest req, out string name)
        {
            name = null;
            string type = req.ContentType ?? "";
            int b = type.IndexOf("boundary=");
            byte[] body = ReadAll(req.InputStream);
            if (b < 0)
                return null;
            Encoding raw = Encoding.GetEncoding("iso-8859-1");
            string text = raw.GetString(body);
            string boundary = "--" + type.Substring(b + 9).Trim('"');
            int start = text.IndexOf(boundary);
            int headEnd = start < 0 ? -1 : text.IndexOf("\r\n\r\n", start);
            int end = headEnd < 0 ? -1 : text.IndexOf("\r\n" + boundary, headEnd);
            if (end < 0)
                return null;
            string head = Encoding.UTF8.GetString(body, start, headEnd - start);
            int fn = head.IndexOf("filename=\"");
            name = fn < 0 ? "file" : Path.GetFileName(head.Substring(fn + 10, head.IndexOf('"', fn + 10) - fn - 10).Replace('\\', '/'));
            byte[] content = new byte[end - headEnd - 4];
            Array.Copy(body, headEnd + 4, content, 0, content.Length);
            return content;
        }

        static byte[] ReadAll(Stream s)
        {
            MemoryStream m = new MemoryStream();
            s.CopyTo(m);
            return m.ToArray();
        }

        static string Visitor(string page, HttpListenerRequest req)
        {
            if (page == "arrive")
                return Arrive(req);
            if (page == "order")
            {
                DataRow c = Company(req.QueryString["company"]);
                if (c == null)
                    return "error: 公司不存在";
                DataRow o = State.Add(State.Order, "companyId", c["id"], "title", req.QueryString["title"] ?? "新订单", "content", req.QueryString["content"] ?? "", "time", State.Stamp());
                return o["id"].ToString();
            }

            int callerId;
            int.TryParse(req.QueryString["callerId"], out callerId);
            DataRow v = State.VisitorByCaller(callerId);
            if (v == null)
                return "error: 访客不在线";
            DataRow d = State.Find(State.Dialog, v["DialogId"]);
            bool talking = d != null && !(bool)d["isStop"];
            switch (page)
            {
                case "browse":
                    v["currentpagetitle"] = req.QueryString["page"] ?? "";
                    Track(v, req.QueryString["url"]);
                    return "ok";
                case "request":
                    if (talking)
                        return d["id"].ToString();
                    return DialogService.Begin(v, 0)["id"].ToString();
                case "accept":
                    DataRow[] invites = State.Invite.Select("callerId=" + callerId, "id desc");
                    if ((int)v["status"] != 5 || invites.Length == 0)
                        return "error: 没有邀请";
                    return DialogService.Begin(v, (int)invites[0]["servicerId"])["id"].ToString();
                case "say":
                    if (!talking)
                        return "error: 没有对话";
                    return State.Add(State.Message, "dialogId", d["id"], "content", req.QueryString["text"] ?? "", "sendTime", State.Stamp(), "isServicerSend", false)["id"].ToString();
                case "sendfile":
                    if (!talking)
                        return "error: 没有对话";
                    return Store((int)d["id"], req.QueryString["name"] ?? "file", ReadAll(req.InputStream), true)["id"].ToString();
                case "read":
                    StringBuilder sb = new StringBuilder();
                    foreach (DataRow m in State.Message.Select("isServicerSend=true and dialogId in (" + DialogsOf(callerId) + ")", "id"))
                        sb.Append(m["content"]).Append('\n');
                    foreach (DataRow f in State.File.Select("fromCaller=false and dialogId in (" + DialogsOf(callerId) + ")", "id"))
                        sb.Append("文件:").Append(f["fileName"]).Append(" /UploadServer?id=").Append(f["id"]).Append('\n');
                    return sb.ToString();
                case "card":
                    DateTime now = State.Stamp();
                    return State.Add(State.Card, "callerId", callerId, "companyId", v["companyId"], "cityId", 0, "sortId", 0,
                        "name", req.QueryString["name"] ?? "", "nickname", req.QueryString["nickname"] ?? "", "sex", 1, "email", req.QueryString["email"] ?? "",
                        "qq", "", "msn", "", "tel", req.QueryString["tel"] ?? "", "handset", "", "skype", "", "website", "", "address", "",
                        "remark", req.QueryString["remark"] ?? "", "country", "中国", "state", "", "city", req.QueryString["city"] ?? "",
                        "sortName", "访客", "createServicerId", 0, "createTime", now, "lastServicerId", 0, "lastChangedTime", now)["id"].ToString();
                case "leave":
                    if (talking)
                        DialogService.EndDialog(d);
                    State.Visitor.Rows.Remove(v);
                    return "ok";
            }
            return "error: 未知页面";
        }

        static string DialogsOf(int callerId)
        {
            StringBuilder ids = new StringBuilder("0");
            foreach (DataRow d in State.Dialog.Select("callerId=" + callerId))
                ids.Append(',').Append(d["id"]);
            return ids.ToString();
        }

        /// <summary>
        /// A visitor comes to the company's site: a new visitor, or a returning one by callerId.
        /// </summary>
        static string Arrive(HttpListenerRequest req)
        {
            DataRow company = Company(req.QueryString["company"]);
            if (company == null)
                return "error: 公司不存在";
            int callerId;
            if (!int.TryParse(req.QueryString["callerId"], out callerId))
            {
                object max = State.Track.Compute("max(callerId)", "");
                callerId = max == DBNull.Value ? 1001 : (int)max + 1;
            }
            if (State.VisitorByCaller(callerId) != null)
                return callerId.ToString();
            object visits = State.Track.Compute("max(callCount)", "callerId=" + callerId);
            DataRow v = State.Add(State.Visitor, "status", 1, "servicerId", 0, "servicername", "", "callerId", callerId,
                "callerName", req.QueryString["name"] ?? "", "DialogId", 0, "visitannalid", 0,
                "callcount", visits == DBNull.Value ? 1 : (int)visits + 1, "region", req.QueryString["region"] ?? "本地",
                "calltime", State.Stamp(), "currentpagetitle", req.QueryString["page"] ?? "首页",
                "callersource", int.Parse(req.QueryString["source"] ?? "1"), "lang", int.Parse(req.QueryString["lang"] ?? "1"),
                "companyId", company["id"]);
            v["visitannalid"] = v["onlineid"];
            Track(v, req.QueryString["url"]);
            return callerId.ToString();
        }

        static DataRow Company(string account)
        {
            DataRow[] rows = State.Company.Select("account='" + (account ?? "").Replace("'", "''") + "'");
            return rows.Length == 0 ? null : rows[0];
        }

        static void Track(DataRow v, string url)
        {
            State.Add(State.Track, "companyId", v["companyId"], "url", url ?? "http://www.chat.example/", "callCount", v["callcount"],
                "callerId", v["callerId"], "lastUpdateTime", State.Stamp(), "pageTitle", v["currentpagetitle"]);
        }
    }
}
