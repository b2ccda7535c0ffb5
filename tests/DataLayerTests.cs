using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using Ellanor.Live.DAL;
using Ellanor.Live.QuasaTia;
using Xunit;

namespace Soltavel.Tests
{
    /// <summary>
    /// The data layer against the chat service stand-in, with the visitor played through its
    /// Visitor/ pages. Servicer 2 (admin) is the manager, 3 (agent) the other servicer.
    /// </summary>
    public class DataLayerTests
    {
        class Poll : Message { }

        static DataRow Row(int servicerId, int callerId)
        {
            return new CustomerCompanyBase(1).GetOnlineListByCompany(servicerId).Select("callerId=" + callerId).SingleOrDefault();
        }

        [Fact]
        public void SignInGivesTheServicerAndRefusesAWrongPassword()
        {
            TestEnv.Init();
            string session, companyName;
            Assert.Equal(3, LoginClass.Login("demo", "agent", "agent123", out session, out companyName));
            Assert.False(string.IsNullOrEmpty(session));
            Assert.Equal("示例公司", companyName);

            Servicer me = new Servicer(3);
            me.LoadDetails();
            Assert.Equal("李客服", me.Name);
            Assert.False(me.IsManager);
            Assert.Equal(1, me.Popedom & 1);

            Assert.Equal(0, LoginClass.Login("demo", "agent", "wrong", out session, out companyName));
            Assert.Equal(0, LoginClass.Login("other", "agent", "agent123", out session, out companyName));
        }

        [Fact]
        public void CallsWithoutSignInAreRefused()
        {
            TestEnv.Init();
            LoginClass.CookiesCon = new CookieContainer();
            SoapException ex = Assert.Throws<SoapException>(() => new CustomerCompanyBase(1).GetOnlineListByCompany(3));
            Assert.Contains("未登录", ex.Message);

            DateTime newTime;
            UploadFile[] files;
            bool more;
            DataSet all;
            new Poll().GetListByServicer(3, DateTime.Now, "no-session", out newTime, out files, out more, out all);
            Assert.False(more);
        }

        [Fact]
        public void OnlineListShowsArrivalsInvitesAndDepartures()
        {
            string session;
            int me = TestEnv.SignIn("agent", out session);
            int caller = TestEnv.Arrive("张三");
            DataRow row = Row(me, caller);
            Assert.Equal(1, (int)row["status"]);
            Assert.Equal("张三", row["callerName"]);
            Assert.Equal("产品页", row["currentpagetitle"]);
            foreach (string column in new[] { "onlineid", "servicerId", "servicername", "DialogId", "visitannalid", "callcount", "region", "calltime", "callersource", "lang" })
                Assert.True(row.Table.Columns.Contains(column), column);

            new DialogInvite(1, caller, me, false).Create();
            Assert.Equal(5, (int)Row(me, caller)["status"]);
            TestEnv.Visitor("Accept?callerId=" + caller);
            Assert.Equal(4, (int)Row(me, caller)["status"]);

            int forced = TestEnv.Arrive("李四");
            new DialogInvite(1, forced, me, true).Create();
            Assert.Equal(4, (int)Row(me, forced)["status"]);

            TestEnv.Visitor("Leave?callerId=" + forced);
            Assert.Null(Row(me, forced));
            Assert.Throws<SoapException>(() => new DialogInvite(1, forced, me, false).Create());
        }

        [Fact]
        public void DialogsAreAcceptedTransferredAndEnded()
        {
            string adminSession, agentSession;
            int admin = TestEnv.SignIn("admin", out adminSession);
            CookieContainer adminCookies = LoginClass.CookiesCon;
            int agent = TestEnv.SignIn("agent", out agentSession);
            CookieContainer agentCookies = LoginClass.CookiesCon;

            int caller = TestEnv.Arrive("王五");
            int dialogId = int.Parse(TestEnv.Visitor("Request?callerId=" + caller));
            Assert.Equal(2, (int)Row(agent, caller)["status"]);
            Assert.Equal(dialogId, (int)Row(agent, caller)["DialogId"]);

            Assert.True(new Dialog(dialogId).TakeOver(agent));
            Assert.False(new Dialog(dialogId).TakeOver(admin));
            Assert.Equal(4, (int)Row(agent, caller)["status"]);
            Assert.Equal(3, (int)Row(admin, caller)["status"]);
            Assert.Equal("李客服", Row(admin, caller)["servicername"]);

            DateTime since = DateTime.Now;
            Assert.True(new DialogTransInvite(dialogId, agent, admin).Create());
            LoginClass.CookiesCon = adminCookies;
            Assert.False(new Dialog(dialogId).Transform(agent));
            DateTime newTime;
            UploadFile[] files;
            bool more;
            DataSet all;
            new Poll().GetListByServicer(admin, since, adminSession, out newTime, out files, out more, out all);
            Assert.True(more);
            Assert.Equal(dialogId, (int)all.Tables[2].Rows.Cast<DataRow>().Last()["dialogid"]);

            Dialog dialog = new Dialog(dialogId);
            Assert.True(dialog.Transform(admin));
            Assert.Equal(4, (int)Row(admin, caller)["status"]);
            Assert.Equal(3, (int)Row(agent, caller)["status"]);

            Assert.True(dialog.End());
            Assert.Equal(1, (int)Row(admin, caller)["status"]);
            Assert.False(dialog.End());
            LoginClass.CookiesCon = agentCookies;
        }

        [Fact]
        public void MessagesFilesAndOrdersReachTheServicerOnce()
        {
            string session;
            int me = TestEnv.SignIn("agent", out session);
            int caller = TestEnv.Arrive("赵六");
            int dialogId = int.Parse(TestEnv.Visitor("Request?callerId=" + caller));

            // Said while the dialog waits: not his yet, then his on the first poll after he takes it.
            DateTime newTime;
            UploadFile[] files;
            bool more;
            DataSet all;
            TestEnv.Visitor("Say?callerId=" + caller + "&text=" + Uri.EscapeDataString("有人吗"));
            DataTable table = new Poll().GetListByServicer(me, DateTime.Now.AddSeconds(-1), session, out newTime, out files, out more, out all);
            Assert.Empty(table.Select("dialogid=" + dialogId));
            new Dialog(dialogId).TakeOver(me);

            TestEnv.Visitor("Say?callerId=" + caller + "&text=" + Uri.EscapeDataString("你好，在吗？"));
            using (WebClient web = new WebClient())
                web.UploadData("http://chat.example/Visitor/SendFile?callerId=" + caller + "&name=order.txt", new byte[] { 1, 2, 3 });
            TestEnv.Visitor("Order?company=demo&title=" + Uri.EscapeDataString("新订单") + "&content=A100");

            table = new Poll().GetListByServicer(me, newTime, session, out newTime, out files, out more, out all);
            Assert.True(more);
            Assert.Equal(new[] { "有人吗", "你好，在吗？" }, table.Select("dialogid=" + dialogId).Select(m => (string)m["content"]));
            UploadFile file = files.Single(f => f.DialogId == dialogId);
            Assert.Equal("order.txt", file.FileName);
            Assert.Equal(3, file.FileLength);
            Assert.Contains(all.Tables[3].Rows.Cast<DataRow>(), o => (string)o["content"] == "A100");

            table = new Poll().GetListByServicer(me, newTime, session, out newTime, out files, out more, out all);
            Assert.Empty(table.Select("dialogid=" + dialogId));
            Assert.Empty(files);

            new Message(dialogId, "您好，请讲", true).Send();
            Assert.Contains("您好，请讲", TestEnv.Visitor("Read?callerId=" + caller));
            using (WebClient web = new WebClient())
                Assert.Equal(new byte[] { 1, 2, 3 }, web.DownloadData("http://chat.example/UploadServer?id=" + file.Id));
        }

        [Fact]
        public void MessagesToAnUnknownOrEndedDialogAreRefused()
        {
            string session;
            TestEnv.SignIn("agent", out session);
            Assert.Throws<SoapException>(() => new Message(999999, "x", true).Send());
            Assert.Throws<SoapException>(() => new Dialog(999999).LoadDetailsCurrent());

            int caller = TestEnv.Arrive("孙七");
            int dialogId = int.Parse(TestEnv.Visitor("Request?callerId=" + caller));
            new Dialog(dialogId).End();
            Assert.Throws<SoapException>(() => new Message(dialogId, "x", true).Send());
        }

        [Fact]
        public void StockPhrasesAreCreatedChangedAndDeleted()
        {
            string session;
            TestEnv.SignIn("agent", out session);
            string title = "测试" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Assert.True(new StapleMessage(1, title, "内容一").Create());
            DataRow row = StapleMessage.GetList(1).Select("title='" + title + "'").Single();

            StapleMessage phrase = new StapleMessage((int)row["id"]);
            phrase.LoadDetails();
            Assert.True(new TestPhrase((int)row["id"], title, "内容二").Update());
            Assert.Equal("内容二", StapleMessage.GetList(1).Select("id=" + row["id"]).Single()["msg"]);

            Assert.True(new StapleMessage((int)row["id"]).Delete());
            Assert.Empty(StapleMessage.GetList(1).Select("id=" + row["id"]));
            Assert.False(new StapleMessage((int)row["id"]).Delete());
        }

        class TestPhrase : StapleMessage
        {
            public TestPhrase(int id, string title, string msg) : base(id)
            {
                LoadDetails();
                this.title = title;
                this.msg = msg;
            }
        }

        [Fact]
        public void CardsAndTracksArePagedFilteredAndSorted()
        {
            string session;
            TestEnv.SignIn("agent", out session);
            int caller = TestEnv.Arrive("周八");
            TestEnv.Visitor("Browse?callerId=" + caller + "&page=" + Uri.EscapeDataString("价格页"));
            TestEnv.Visitor("Card?callerId=" + caller + "&name=" + Uri.EscapeDataString("周八") + "&tel=13800000000");

            int pages;
            DataTable cards = new CallingCard(0).GetList(1, 1, "callerId=" + caller, "", out pages);
            Assert.Equal(1, pages);
            CallingCard card = new CallingCard((int)cards.Rows[0]["id"]);
            card.LoadDetails();
            Assert.Equal("周八", card.Name);
            Assert.Equal("13800000000", card.Tel);
            Assert.Throws<SoapException>(() => new CallingCard(999999).LoadDetails());

            DataTable tracks = new VisitTrack().GetList(1, 10000, "companyId=1 and callerId=" + caller, "id desc", out pages);
            Assert.Equal(new[] { "价格页", "产品页" }, tracks.Rows.Cast<DataRow>().Select(r => (string)r["pageTitle"]).ToArray());
            Assert.Equal(1, new VisitTrack().GetList(2, 1, "callerId=" + caller, "id", out pages).Rows.Count);
            Assert.Equal(2, pages);
        }

        [Fact]
        public void ServicerGroupsAreCreatedListedAndChanged()
        {
            string session;
            TestEnv.SignIn("admin", out session);
            BrineDor.LiveServicesServicerGroup.ServicerGroup service = new BrineDor.LiveServicesServicerGroup.ServicerGroup();
            service.CookieContainer = LoginClass.CookiesCon;
            string name = "组" + Guid.NewGuid().ToString("N").Substring(0, 6);
            BrineDor.LiveServicesServicerGroup.ServicerGroup1 group = new BrineDor.LiveServicesServicerGroup.ServicerGroup1();
            group.companyId = 1;
            group.name = name;
            group.description = "售后";
            Assert.True(service.Create(group));

            int count;
            DataTable list = service.GetList(1, 10, "name='" + name + "'", "id desc", out count).Tables[0];
            Assert.Equal(1, count);
            group.id = (int)list.Rows[0]["id"];
            group.description = "售后服务";
            Assert.True(service.Update(group));
            Assert.Equal("售后服务", service.LoadDetails(group).description);
        }
    }
}
