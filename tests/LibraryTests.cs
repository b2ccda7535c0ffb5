using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Xml;
using Ellanor.Functions;
using Ellanor.Live.DAL;
using Microsoft.Win32;
using Xunit;

namespace Soltavel.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void UrlParameterReadsNamesAndValuesIgnoringCase()
        {
            UrlParameter p = new UrlParameter("http://chat.example/a/b.aspx?id=5&Name=张三&flag");
            Assert.Equal(3, p.Count);
            Assert.Equal("5", p["ID"]);
            Assert.Equal("张三", p["name"]);
            Assert.Equal("", p["flag"]);
            Assert.Null(p["missing"]);
            Assert.Equal(new[] { "ID", "NAME", "FLAG" }, p.GetNames());
            Assert.Null(p[3]);
        }

        [Fact]
        public void UrlParameterWithoutQueryHasNoParameters()
        {
            Assert.Equal(0, new UrlParameter("http://chat.example/a/b.aspx").Count);
            Assert.Empty(new UrlParameter("http://chat.example/a/b.aspx?").GetNames());
        }

        [Fact]
        public void SecurityHashesAndDesRoundTrips()
        {
            byte[] md5 = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.Unicode.GetBytes("密码abc"));
            Assert.Equal(BitConverter.ToString(md5), Security.Encrypt("密码abc"));

            string enc = Security.DESEncrypt("客服 servicer", "key");
            Assert.NotEqual("客服 servicer", enc);
            // A short key is padded with zeros and a long one cut to 16 characters.
            Assert.Equal("客服 servicer", Security.DESDecrypt(enc, "key0000000000000"));
            Assert.Equal("x", Security.DESDecrypt(Security.DESEncrypt("x", "1234567890abcdefXYZ"), "1234567890abcdef"));

            // One byte a character while each fits in one; Chinese text gives its UTF-8 bytes.
            Assert.Equal(new byte[] { 0x6B, 0xE9 }, Security.StringToBytes("k\u00E9"));
            Assert.Equal(Encoding.UTF8.GetBytes("密码"), Security.StringToBytes("密码"));
        }

        [Fact]
        public void SpanToCnCountsHoursMinutesAndSeconds()
        {
            DateTime t = new DateTime(2026, 1, 1, 8, 0, 0);
            Assert.Equal("1小时2分5秒", DateTimeAction.SpanToCn(t, t.AddSeconds(3725)));
            Assert.Equal("45秒", DateTimeAction.SpanToCn(t, t.AddSeconds(45)));
            Assert.Equal("1分0秒", DateTimeAction.SpanToCn(t, t.AddSeconds(60)));
            Assert.Equal("1小时0分0秒", DateTimeAction.SpanToCn(t, t.AddHours(1)));
        }

        [Fact]
        public void JavaScriptFormatWritesTheDateWithSlashes()
        {
            Assert.Equal("2026/01/02 08:05:09 007", DateTimeAction.JavaScriptFormat(new DateTime(2026, 1, 2, 8, 5, 9, 7)));
        }

        [Fact]
        public void ChecksMatchTheirPatterns()
        {
            Assert.True(Check.CheckAccount("agent_01"));
            Assert.False(Check.CheckAccount("agent 01"));
            Assert.True(Check.IsEmail("a.b@chat.example"));
            Assert.False(Check.IsEmail("chat.example"));
            Assert.True(Check.IsPictureExtension("face.JPG"));
            Assert.False(Check.IsPictureExtension("face.png"));
            Assert.False(Check.IsPictureExtension("face"));
            Assert.Contains("src='/code.aspx?c=", Check.GetCheckCodeImage("/code.aspx"));
            Assert.Contains("width='50' height='25'", Check.GetCheckCodeImage("/code.aspx"));
        }

        [Fact]
        public void CheckCodeValidateComparesWithTheSession()
        {
            HttpContext saved = HttpContext.Current;
            try
            {
                HttpContext ctx = new HttpContext(new HttpRequest("", "http://chat.example/", ""), new HttpResponse(new StringWriter()));
                SessionStateItemCollection items = new SessionStateItemCollection();
                SessionStateUtility.AddHttpSessionStateToContext(ctx, new HttpSessionStateContainer("s1", items, new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
                HttpContext.Current = ctx;

                Assert.False(Check.CheckCodeValidate("ab12", "code"));
                items["code"] = "AB12";
                Assert.True(Check.CheckCodeValidate("ab12", "code"));
                Assert.False(Check.CheckCodeValidate("ab13", "code"));
            }
            finally
            {
                HttpContext.Current = saved;
            }
        }

        [Fact]
        public void ClientWritesPageScripts()
        {
            HttpContext saved = HttpContext.Current;
            StringWriter writer = new StringWriter();
            try
            {
                HttpContext.Current = new HttpContext(new HttpRequest("", "http://chat.example/", ""), new HttpResponse(writer));
                Client.Alert("保存成功");
                Client.Open("list.aspx", "win", 300, 200, new ClientOpenParam(true));
                Client.Open("card.aspx", 100, 50);
                Client.Confirm("删除?", "a()", "b()");
                Client.Alert("it's\r\nok");
            }
            finally
            {
                HttpContext.Current = saved;
            }
            string output = writer.ToString();
            Assert.Contains("<SCRIPT LANGUAGE=\"JAVASCRIPT\">alert('保存成功');</SCRIPT>", output);
            Assert.Contains("window.open('list.aspx','win','width=300,height=200,menubar=yes,directories=yes,location=yes,resizable=yes,scrollbars=yes,status=yes,toolbar=yes');", output);
            Assert.Contains("window.open('card.aspx','_blank','width=100,height=50,menubar=no,directories=no,location=no,resizable=no,scrollbars=no,status=no,toolbar=no');", output);
            Assert.Contains("if(confirm('删除?')){a()}else{b()}", output);
            Assert.Contains("alert('it\\u0027s\\r\\nok');", output);
        }

        [Fact]
        public void DialogHtmlWriterWritesAnEncodedTranscript()
        {
            string file = Path.Combine(Path.GetTempPath(), "transcript-" + Guid.NewGuid() + ".html");
            File.WriteAllText(file, "old content");
            try
            {
                DialogHtmlWriter writer = new DialogHtmlWriter(file);
                Assert.Throws<NullReferenceException>(() => writer.DialogBegin());
                writer.Open();
                writer.DialogBegin();
                writer.SendMsgByCaller("访客<1>", "a < b & c", new DateTime(2026, 1, 1));
                writer.SendMsgByServicer("客服", "你好", new DateTime(2026, 1, 1));
                writer.DialogTransform("<李四>");
                writer.Close();

                string html = File.ReadAllText(file, Encoding.UTF8);
                Assert.DoesNotContain("old content", html);
                Assert.StartsWith("<html>", html);
                Assert.EndsWith("</body></html>", html);
                // Markup typed in chat stays text; Mono also writes Chinese as character references.
                Assert.Contains("a &lt; b &amp; c", html);
                Assert.Contains("&lt;1&gt;", html);
                Assert.DoesNotContain("<李四>", html);
                string text = System.Net.WebUtility.HtmlDecode(html);
                Assert.Contains("<b>对话开始</b>", text);
                Assert.Contains("访客<1>说:", text);
                Assert.Contains("color='#0000ff' size='2'>" + new DateTime(2026, 1, 1) + " 客服说:", text);
                Assert.Contains("当前对话被转接给客服<李四>", text);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ServiceUrlsComeFromServiceUrlData()
        {
            TestEnv.Init();
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(TestEnv.StartupPath, "ServiceUrl.data"));
            string expected = BrineDor.Properties.Config.GetServiceUrl(doc.GetElementsByTagName("setting"), "BrineDor_LiveServicesServicerGroup_ServicerGroup");
            Assert.StartsWith("http://chat.example/", expected);
            Assert.Equal(expected, new BrineDor.LiveServicesServicerGroup.ServicerGroup().Url);
        }

        [Fact]
        public void GetServiceUrlTakesTheFirstEntryAndNullForAMissingOne()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<settings><setting name='A'><value>http://one/</value></setting><setting name='A'><value>http://two/</value></setting><setting name='B'/></settings>");
            XmlNodeList elems = doc.GetElementsByTagName("setting");
            Assert.Equal("http://one/", BrineDor.Properties.Config.GetServiceUrl(elems, "A"));
            Assert.Null(BrineDor.Properties.Config.GetServiceUrl(elems, "C"));
            Assert.Throws<NullReferenceException>(() => BrineDor.Properties.Config.GetServiceUrl(elems, "B"));
        }

        [Fact]
        public void InstallerWritesTheRunValueAndNeedsTargetdir()
        {
            const string runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
            // The Run key is always there on Windows; Mono's registry starts empty.
            Registry.LocalMachine.CreateSubKey(runKey).Close();

            FenleLio.Installer1 installer = new FenleLio.Installer1();
            installer.Context = new InstallContext(null, new[] { "targetdir=/opt/soltavel" });
            installer.Install(new Hashtable());
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(runKey))
            {
                Assert.Equal(@"/opt/soltavel\Soltavel.exe", rk.GetValue("Soltavel"));
            }

            FenleLio.Installer1 withoutDir = new FenleLio.Installer1();
            withoutDir.Context = new InstallContext(null, new string[0]);
            Assert.Throws<NullReferenceException>(() => withoutDir.Install(new Hashtable()));
        }
    }
}
