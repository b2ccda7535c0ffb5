// Part of the chat service stand-in: everything the service knows, in one DataSet kept in memory.
// seed.xml (beside bin/) holds the starting rows: the company, its servicers, stock phrases and
// servicer groups. Every answer of the services is computed from these tables.
using System;
using System.Data;
using System.IO;

namespace ChatServer
{
    public static class State
    {
        public static readonly object Lock = new object();
        public static readonly DataSet Db = new DataSet("chat");
        public static readonly string FileDir = Path.Combine(Path.GetTempPath(), "chatserver-files");

        public static DataTable Company, Servicer, Visitor, Dialog, Message, Staple, Card, Track, Group, Invite, TransInvite, File, Order;

        static DateTime lastStamp = DateTime.MinValue;

        public static void Load(string root)
        {
            Company = Table("company", "id", typeof(int), "account", typeof(string), "name", typeof(string));
            Servicer = Table("servicer", "id", typeof(int), "companyId", typeof(int), "account", typeof(string), "password", typeof(string),
                "name", typeof(string), "nickname", typeof(string), "email", typeof(string), "isManager", typeof(bool), "popedom", typeof(int),
                "lastSeen", typeof(DateTime));
            // The columns of the visitor list, as the program reads them, and who invited the visitor.
            Visitor = Table("visitor", "onlineid", typeof(int), "status", typeof(int), "servicerId", typeof(int), "servicername", typeof(string),
                "callerId", typeof(int), "callerName", typeof(string), "DialogId", typeof(int), "visitannalid", typeof(int),
                "callcount", typeof(int), "region", typeof(string), "calltime", typeof(DateTime), "currentpagetitle", typeof(string),
                "callersource", typeof(int), "lang", typeof(int), "companyId", typeof(int));
            Dialog = Table("dialog", "id", typeof(int), "companyId", typeof(int), "callerId", typeof(int), "servicerId", typeof(int),
                "beginTime", typeof(DateTime), "endTime", typeof(DateTime), "isStop", typeof(bool), "sourceType", typeof(int),
                "takenTime", typeof(DateTime));
            Message = Table("message", "id", typeof(int), "dialogId", typeof(int), "content", typeof(string), "sendTime", typeof(DateTime),
                "isServicerSend", typeof(bool));
            Staple = Table("staple", "id", typeof(int), "companyId", typeof(int), "title", typeof(string), "msg", typeof(string));
            Card = Table("card", "id", typeof(int), "callerId", typeof(int), "companyId", typeof(int), "cityId", typeof(int), "sortId", typeof(int),
                "name", typeof(string), "nickname", typeof(string), "sex", typeof(int), "email", typeof(string), "qq", typeof(string),
                "msn", typeof(string), "tel", typeof(string), "handset", typeof(string), "skype", typeof(string), "website", typeof(string),
                "address", typeof(string), "remark", typeof(string), "country", typeof(string), "state", typeof(string), "city", typeof(string),
                "sortName", typeof(string), "createServicerId", typeof(int), "createTime", typeof(DateTime), "lastServicerId", typeof(int),
                "lastChangedTime", typeof(DateTime));
            Track = Table("track", "id", typeof(int), "companyId", typeof(int), "url", typeof(string), "callCount", typeof(int),
                "callerId", typeof(int), "lastUpdateTime", typeof(DateTime), "pageTitle", typeof(string));
            Group = Table("servicerGroup", "id", typeof(int), "companyId", typeof(int), "name", typeof(string), "description", typeof(string),
                "codeId", typeof(int));
            Invite = Table("invite", "id", typeof(int), "companyId", typeof(int), "callerId", typeof(int), "servicerId", typeof(int),
                "isCoerce", typeof(bool));
            TransInvite = Table("transInvite", "id", typeof(int), "dialogId", typeof(int), "servicerId", typeof(int), "toServicerId", typeof(int),
                "time", typeof(DateTime), "done", typeof(bool));
            File = Table("file", "id", typeof(int), "dialogId", typeof(int), "fileName", typeof(string), "fileLength", typeof(int),
                "fromCaller", typeof(bool), "time", typeof(DateTime));
            Order = Table("order", "id", typeof(int), "companyId", typeof(int), "title", typeof(string), "content", typeof(string),
                "time", typeof(DateTime));

            Db.ReadXml(Path.Combine(root, "seed.xml"), XmlReadMode.IgnoreSchema);
            Db.AcceptChanges();
            Directory.CreateDirectory(FileDir);
        }

        static DataTable Table(string name, params object[] columns)
        {
            DataTable table = Db.Tables.Add(name);
            for (int i = 0; i < columns.Length; i += 2)
                table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            return table;
        }

        /// <summary>
        /// A time that no earlier call got, so that "newer than" never misses or repeats a row.
        /// </summary>
        public static DateTime Stamp()
        {
            DateTime now = DateTime.Now;
            if (now <= lastStamp) now = lastStamp.AddTicks(1);
            lastStamp = now;
            return now;
        }

        /// <summary>
        /// Adds a row whose first column is one more than the largest there.
        /// </summary>
        public static DataRow Add(DataTable table, params object[] values)
        {
            string key = table.Columns[0].ColumnName;
            object max = table.Compute("max(" + key + ")", "");
            DataRow row = table.NewRow();
            row[0] = max == DBNull.Value ? 1 : (int)max + 1;
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1] ?? DBNull.Value;
            table.Rows.Add(row);
            return row;
        }

        public static DataRow Find(DataTable table, object key)
        {
            DataRow[] rows = table.Select(table.Columns[0].ColumnName + "=" + Convert.ToInt32(key));
            return rows.Length == 0 ? null : rows[0];
        }

        public static DataRow VisitorByCaller(int callerId)
        {
            DataRow[] rows = Visitor.Select("callerId=" + callerId);
            return rows.Length == 0 ? null : rows[0];
        }

        /// <summary>
        /// One page of the rows that match a DataTable filter, in the given sort order.
        /// </summary>
        public static DataSet Page(DataTable table, int page, int pagesize, string filter, string sort, out int itemCount)
        {
            DataRow[] rows = table.Select(filter ?? "", sort ?? "");
            itemCount = rows.Length;
            DataTable result = table.Clone();
            int first = Math.Max(0, (page - 1) * pagesize);
            for (int i = first; i < rows.Length && i < first + pagesize; i++)
                result.ImportRow(rows[i]);
            DataSet ds = new DataSet();
            ds.Tables.Add(result);
            return ds;
        }
    }
}
