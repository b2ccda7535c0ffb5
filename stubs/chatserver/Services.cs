// Part of the chat service stand-in: the web services that the BrineDor proxies call, one class a
// service (WebServices/<Name>.asmx names it). Every call but the sign-in needs a signed-in
// session; every answer comes from State.
using System;
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;
using BrineDor.LiveServicesCallingCard;
using BrineDor.LiveServicesDialog;
using BrineDor.LiveServicesDialogInvite;
using BrineDor.LiveServicesDialogTransInvite;
using BrineDor.LiveServicesMessage;
using BrineDor.LiveServicesServicer;
using BrineDor.LiveServicesServicerGroup;
using BrineDor.LiveServicesStapleMessage;

namespace ChatServer
{
    public abstract class ServiceBase : WebService
    {
        /// <summary>
        /// The signed-in servicer's id; a call without sign-in is refused with a SOAP fault.
        /// </summary>
        protected int SignedIn()
        {
            object id = Session == null ? null : Session["servicerId"];
            if (id == null)
                throw new SoapException("未登录", SoapException.ClientFaultCode);
            return (int)id;
        }

        protected static DataRow Need(DataTable table, int id, string what)
        {
            DataRow row = State.Find(table, id);
            if (row == null)
                throw new SoapException(what + "不存在: " + id, SoapException.ClientFaultCode);
            return row;
        }

        protected static DataSet One(DataTable table)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        protected static string ServicerName(int servicerId)
        {
            DataRow s = State.Find(State.Servicer, servicerId);
            return s == null ? "" : (string)s["name"];
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class LoginService : ServiceBase
    {
        [WebMethod(EnableSession = true)]
        public int ServicerLogin(string company, string account, string password, out string sessionId, out string companyName)
        {
            sessionId = null;
            companyName = null;
            lock (State.Lock)
            {
                foreach (DataRow c in State.Company.Rows)
                {
                    if (!string.Equals((string)c["account"], company, StringComparison.OrdinalIgnoreCase))
                        continue;
                    foreach (DataRow s in State.Servicer.Select("companyId=" + c["id"]))
                    {
                        if (string.Equals((string)s["account"], account, StringComparison.OrdinalIgnoreCase) && (string)s["password"] == password)
                        {
                            Session["servicerId"] = (int)s["id"];
                            s["lastSeen"] = DateTime.Now;
                            sessionId = Session.SessionID;
                            companyName = (string)c["name"];
                            return (int)s["id"];
                        }
                    }
                }
            }
            return 0;
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class CustomerCompanyService : ServiceBase
    {
        /// <summary>
        /// The company's visitors online, with their status as the asking servicer sees it: a
        /// dialog with him is 4, a dialog with another servicer 3.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public DataSet GetOnlineListByCompany(int companyId, int servicerId)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataTable list = State.Visitor.Clone();
                list.Columns.Remove("companyId");
                foreach (DataRow v in State.Visitor.Select("companyId=" + companyId, "onlineid"))
                {
                    DataRow row = list.NewRow();
                    foreach (DataColumn col in list.Columns)
                        row[col.ColumnName] = v[col.ColumnName];
                    if ((int)v["status"] == 4 && (int)v["servicerId"] != servicerId)
                        row["status"] = 3;
                    list.Rows.Add(row);
                }
                return One(list);
            }
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class CallingCardService : ServiceBase
    {
        [WebMethod(EnableSession = true)]
        public DataSet GetList(int page, int pagesize, string filter, string sort, out int itemCount)
        {
            SignedIn();
            lock (State.Lock)
                return State.Page(State.Card, page, pagesize, filter, sort, out itemCount);
        }

        [WebMethod(EnableSession = true)]
        public CallingCard1 LoadDetails(CallingCard1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow r = Need(State.Card, obj.id, "名片");
                foreach (System.Reflection.PropertyInfo p in typeof(CallingCard1).GetProperties())
                {
                    if (r[p.Name] != DBNull.Value)
                        p.SetValue(obj, r[p.Name], null);
                }
                return obj;
            }
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class DialogService : ServiceBase
    {
        [WebMethod(EnableSession = true)]
        public Dialog1 LoadDetailsCurrent(int id)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow d = Need(State.Dialog, id, "对话");
                Dialog1 dialog = new Dialog1();
                dialog.id = id;
                dialog.companyId = (int)d["companyId"];
                dialog.callerId = (int)d["callerId"];
                dialog.servicerId = (int)d["servicerId"];
                dialog.beginTime = (DateTime)d["beginTime"];
                if (d["endTime"] != DBNull.Value) dialog.endTime = (DateTime)d["endTime"];
                dialog.sourceType = (int)d["sourceType"] == 2 ? DialogSourceType.CD : DialogSourceType.Website;
                return dialog;
            }
        }

        /// <summary>
        /// Accepts a waiting visitor's dialog; false when another servicer has it already.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public bool TakeOver(int id, int servicerId)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow d = Need(State.Dialog, id, "对话");
                if ((bool)d["isStop"] || ((int)d["servicerId"] != 0 && (int)d["servicerId"] != servicerId))
                    return false;
                Assign(d, servicerId);
                return true;
            }
        }

        /// <summary>
        /// Takes over a dialog that its servicer asked this one to take.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public bool Transform(int id, int servicerId)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow d = Need(State.Dialog, id, "对话");
                DataRow[] asked = State.TransInvite.Select("dialogId=" + id + " and toServicerId=" + servicerId + " and done=false");
                if ((bool)d["isStop"] || asked.Length == 0)
                    return false;
                foreach (DataRow t in asked) t["done"] = true;
                Assign(d, servicerId);
                return true;
            }
        }

        [WebMethod(EnableSession = true)]
        public bool End(int id)
        {
            SignedIn();
            lock (State.Lock)
            {
                return EndDialog(Need(State.Dialog, id, "对话"));
            }
        }

        internal static void Assign(DataRow dialog, int servicerId)
        {
            if ((int)dialog["servicerId"] == 0)
                dialog["takenTime"] = State.Stamp();
            dialog["servicerId"] = servicerId;
            DataRow v = State.VisitorByCaller((int)dialog["callerId"]);
            if (v != null && (int)v["DialogId"] == (int)dialog["id"])
            {
                v["status"] = 4;
                v["servicerId"] = servicerId;
                v["servicername"] = ServicerName(servicerId);
            }
        }

        internal static bool EndDialog(DataRow dialog)
        {
            if ((bool)dialog["isStop"])
                return false;
            dialog["isStop"] = true;
            dialog["endTime"] = State.Stamp();
            DataRow v = State.VisitorByCaller((int)dialog["callerId"]);
            if (v != null && (int)v["DialogId"] == (int)dialog["id"])
            {
                v["status"] = 1;
                v["servicerId"] = 0;
                v["servicername"] = "";
            }
            return true;
        }

        internal static DataRow Begin(DataRow visitor, int servicerId)
        {
            DataRow d = State.Add(State.Dialog, "companyId", visitor["companyId"], "callerId", visitor["callerId"], "servicerId", servicerId,
                "beginTime", State.Stamp(), "isStop", false, "sourceType", visitor["callersource"]);
            visitor["DialogId"] = d["id"];
            visitor["status"] = 2;
            if (servicerId != 0)
                Assign(d, servicerId);
            return d;
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class DialogInviteService : ServiceBase
    {
        /// <summary>
        /// Invites a browsing visitor; a forced invite opens the dialog with the servicer at once.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public bool Create(DialogInvite1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow v = State.VisitorByCaller(obj.callerId);
                if (v == null || (int)v["companyId"] != obj.companyId)
                    throw new SoapException("访客不在线: " + obj.callerId, SoapException.ClientFaultCode);
                if ((int)v["status"] != 1 && (int)v["status"] != 5)
                    return false;
                State.Add(State.Invite, "companyId", obj.companyId, "callerId", obj.callerId, "servicerId", obj.servicerId, "isCoerce", obj.isCoerce);
                if (obj.isCoerce)
                {
                    DialogService.Begin(v, obj.servicerId);
                }
                else
                {
                    v["status"] = 5;
                    v["servicerId"] = obj.servicerId;
                    v["servicername"] = ServicerName(obj.servicerId);
                }
                return true;
            }
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class DialogTransInviteService : ServiceBase
    {
        /// <summary>
        /// Asks another servicer of the company to take over one's dialog.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public bool Create(DialogTransInvite1 obj)
        {
            int me = SignedIn();
            lock (State.Lock)
            {
                DataRow d = Need(State.Dialog, obj.dialogId, "对话");
                DataRow to = Need(State.Servicer, obj.toServicerId, "客服");
                if ((bool)d["isStop"] || (int)d["servicerId"] != me || (int)to["companyId"] != (int)d["companyId"] || obj.toServicerId == me)
                    return false;
                State.Add(State.TransInvite, "dialogId", obj.dialogId, "servicerId", me, "toServicerId", obj.toServicerId, "time", State.Stamp(), "done", false);
                return true;
            }
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class MessageService : ServiceBase
    {
        [WebMethod(EnableSession = true)]
        public bool Send(Message1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow d = Need(State.Dialog, obj.dialogId, "对话");
                if ((bool)d["isStop"])
                    throw new SoapException("对话已结束: " + obj.dialogId, SoapException.ClientFaultCode);
                State.Add(State.Message, "dialogId", obj.dialogId, "content", obj.content, "sendTime", State.Stamp(), "isServicerSend", true);
                return true;
            }
        }

        /// <summary>
        /// What reached the servicer after preTime: visitors' messages in his dialogs (table 0),
        /// their files (table 1 and files), transfer requests to him (table 2) and the company's
        /// order notices (table 3). A session that is not this servicer's signed-in one gives more
        /// false, which tells the program to sign in again.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public DataSet GetListByServicer(int servicerId, DateTime preTime, string session, out DateTime newTime, out UploadFile[] files, out bool more)
        {
            object signed = Session["servicerId"];
            lock (State.Lock)
            {
                newTime = State.Stamp();
                DataRow servicer = State.Find(State.Servicer, servicerId);
                more = signed != null && (int)signed == servicerId && session == Session.SessionID && servicer != null;
                DataSet ds = new DataSet("news");
                DataTable messages = ds.Tables.Add("message");
                messages.Columns.Add("id", typeof(int));
                messages.Columns.Add("dialogid", typeof(int));
                messages.Columns.Add("content", typeof(string));
                messages.Columns.Add("sendTime", typeof(DateTime));
                DataTable fileTable = State.File.Clone();
                ds.Tables.Add(fileTable);
                DataTable trans = ds.Tables.Add("transInvite");
                trans.Columns.Add("id", typeof(int));
                trans.Columns.Add("dialogid", typeof(int));
                trans.Columns.Add("servicerId", typeof(int));
                trans.Columns.Add("servicername", typeof(string));
                DataTable orders = State.Order.Clone();
                ds.Tables.Add(orders);
                files = new UploadFile[0];
                if (!more)
                    return ds;

                servicer["lastSeen"] = DateTime.Now;
                string since = "#" + preTime.ToString("yyyy-MM-dd HH:mm:ss.fffffff", System.Globalization.CultureInfo.InvariantCulture) + "#";
                string mine = "servicerId=" + servicerId + " and isStop=false";
                foreach (DataRow d in State.Dialog.Select(mine))
                {
                    // The first poll after a servicer took a waiting dialog over gives him all that
                    // the visitor said and sent while it waited; later polls only what is newer.
                    bool taken = d["takenTime"] is DateTime && (DateTime)d["takenTime"] > preTime;
                    foreach (DataRow m in State.Message.Select("dialogId=" + d["id"] + " and isServicerSend=false" + (taken ? "" : " and sendTime>" + since), "id"))
                        messages.Rows.Add(m["id"], m["dialogId"], m["content"], m["sendTime"]);
                    foreach (DataRow f in State.File.Select("dialogId=" + d["id"] + " and fromCaller=true" + (taken ? "" : " and time>" + since), "id"))
                        fileTable.ImportRow(f);
                }
                files = new UploadFile[fileTable.Rows.Count];
                for (int i = 0; i < files.Length; i++)
                {
                    DataRow f = fileTable.Rows[i];
                    files[i] = new UploadFile();
                    files[i].id = (int)f["id"];
                    files[i].dialogId = (int)f["dialogId"];
                    files[i].fileName = (string)f["fileName"];
                    files[i].fileLength = (int)f["fileLength"];
                }
                foreach (DataRow t in State.TransInvite.Select("toServicerId=" + servicerId + " and done=false and time>" + since, "id"))
                    trans.Rows.Add(t["id"], t["dialogId"], t["servicerId"], ServicerName((int)t["servicerId"]));
                foreach (DataRow o in State.Order.Select("companyId=" + servicer["companyId"] + " and time>" + since, "id"))
                    orders.ImportRow(o);
                return ds;
            }
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class ServicerService : ServiceBase
    {
        [WebMethod(EnableSession = true)]
        public Servicer1 LoadDetails(Servicer1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow s = Need(State.Servicer, obj.Id, "客服");
                obj.Account = (string)s["account"];
                obj.Name = (string)s["name"];
                obj.Nickname = (string)s["nickname"];
                obj.Email = (string)s["email"];
                obj.IsManager = (bool)s["isManager"];
                obj.Popedom = (int)s["popedom"];
                obj.CompanyId = (int)s["companyId"];
                return obj;
            }
        }

        /// <summary>
        /// The company's servicers whose client has polled in the last 30 seconds.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public DataSet GetOnlineList(int companyId)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataTable list = new DataTable("servicer");
                list.Columns.Add("id", typeof(int));
                list.Columns.Add("account", typeof(string));
                list.Columns.Add("name", typeof(string));
                list.Columns.Add("nickname", typeof(string));
                foreach (DataRow s in State.Servicer.Select("companyId=" + companyId, "id"))
                {
                    if (s["lastSeen"] != DBNull.Value && ((DateTime)s["lastSeen"]).AddSeconds(30) > DateTime.Now)
                        list.Rows.Add(s["id"], s["account"], s["name"], s["nickname"]);
                }
                return One(list);
            }
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class ServicerGroupService : ServiceBase
    {
        [WebMethod(EnableSession = true)]
        public ServicerGroup1 LoadDetails(ServicerGroup1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow g = Need(State.Group, obj.id, "客服组");
                obj.companyId = (int)g["companyId"];
                obj.name = (string)g["name"];
                obj.description = (string)g["description"];
                obj.codeId = (int)g["codeId"];
                return obj;
            }
        }

        [WebMethod(EnableSession = true)]
        public bool Update(ServicerGroup1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow g = State.Find(State.Group, obj.id);
                if (g == null)
                    return false;
                g["name"] = obj.name;
                g["description"] = obj.description;
                g["codeId"] = obj.codeId;
                return true;
            }
        }

        [WebMethod(EnableSession = true)]
        public bool Create(ServicerGroup1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                State.Add(State.Group, "companyId", obj.companyId, "name", obj.name, "description", obj.description, "codeId", obj.codeId);
                return true;
            }
        }

        [WebMethod(EnableSession = true)]
        public DataSet GetList(int page, int pagesize, string filter, string sort, out int itemCount)
        {
            SignedIn();
            lock (State.Lock)
                return State.Page(State.Group, page, pagesize, filter, sort, out itemCount);
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class StapleMessageService : ServiceBase
    {
        [WebMethod(EnableSession = true)]
        public DataSet GetList(int companyId)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataTable list = new DataTable("staple");
                list.Columns.Add("id", typeof(int));
                list.Columns.Add("title", typeof(string));
                list.Columns.Add("msg", typeof(string));
                foreach (DataRow s in State.Staple.Select("companyId=" + companyId, "id"))
                    list.Rows.Add(s["id"], s["title"], s["msg"]);
                return One(list);
            }
        }

        [WebMethod(EnableSession = true)]
        public StapleMessage1 LoadDetails(StapleMessage1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow s = Need(State.Staple, obj.id, "常用语");
                obj.companyId = (int)s["companyId"];
                obj.title = (string)s["title"];
                obj.msg = (string)s["msg"];
                return obj;
            }
        }

        [WebMethod(EnableSession = true)]
        public bool Create(StapleMessage1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                State.Add(State.Staple, "companyId", obj.companyId, "title", obj.title, "msg", obj.msg);
                return true;
            }
        }

        [WebMethod(EnableSession = true)]
        public bool Update(StapleMessage1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow s = State.Find(State.Staple, obj.id);
                if (s == null)
                    return false;
                s["title"] = obj.title;
                s["msg"] = obj.msg;
                return true;
            }
        }

        [WebMethod(EnableSession = true)]
        public bool Delete(StapleMessage1 obj)
        {
            SignedIn();
            lock (State.Lock)
            {
                DataRow s = State.Find(State.Staple, obj.id);
                if (s == null)
                    return false;
                State.Staple.Rows.Remove(s);
                return true;
            }
        }
    }

    [WebService(Namespace = "http://tempuri.org/")]
    public class VisitTrackService : ServiceBase
    {
        [WebMethod(EnableSession = true)]
        public DataSet GetList(int page, int pagesize, string filter, string sort, out int itemCount)
        {
            SignedIn();
            lock (State.Lock)
                return State.Page(State.Track, page, pagesize, filter, sort, out itemCount);
        }
    }
}
