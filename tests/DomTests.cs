using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Ellanor.Live.BLL;
using Xunit;

namespace Soltavel.Tests
{
    /// <summary>
    /// The chat transcript built by DomHelp in a real WebBrowser, on the browser engine stand-in.
    /// </summary>
    public class DomTests
    {
        static string Transcript(string content)
        {
            string dir = Path.Combine(Path.GetTempPath(), "Chat-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "1001.html");
            File.WriteAllText(file, content, Encoding.UTF8);
            return file;
        }

        [Fact]
        public void DomHelpWritesTheDialogIntoTheTranscriptFile()
        {
            TestEnv.UseWinForms();
            string file = Transcript("<html><head></head><body><font id='old'>旧的记录</font></body></html>");
            using (WebBrowser browser = new WebBrowser())
            {
                DomHelp help = new DomHelp(browser, "http://chat.example");
                TestEnv.Load(browser, "File:///" + file);

                int loads = 0;
                browser.DocumentCompleted += delegate { loads++; };
                DateTime time = new DateTime(2026, 12, 14, 9, 30, 0);
                help.BeginDialog("张三", time);
                // A servicer's message reloads the page from the file, as does a file notice.
                string sent = help.SendMsgByServicer("李客服", "价格 <100>\r\n好", time, new Font("SimSun", 12, FontStyle.Bold), Color.FromArgb(255, 0, 0));
                TestEnv.Pump(() => loads == 1);
                help.SendMsgByCaller("张三", "请问有货吗", time);
                help.SendFileByCaller("张三", 7, "清单.xls", 2048);
                TestEnv.Pump(() => loads == 2);

                Assert.StartsWith("<font", sent);
                Assert.Contains("color=\"#FF0000\"", sent);
                Assert.Contains("<b>价格 &lt;100&gt;<br>好</b>", sent);

                string html = File.ReadAllText(file, Encoding.UTF8);
                Assert.StartsWith("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body", html);
                Assert.EndsWith("</body></html>", html);
                int old = html.IndexOf("旧的记录");
                int begin = html.IndexOf("与访客 张三 的对话开始于" + time);
                int reply = html.IndexOf(sent);
                int question = html.IndexOf("请问有货吗");
                int notice = html.IndexOf("访客张三给您传送了一个文件<a target=\"_blank\" href=\"http://chat.example/UploadServer?id=7\">&quot;清单.xls&quot;</a>");
                Assert.True(old >= 0 && begin > old && reply > begin && question > reply && notice > question, html);
                Assert.Contains("李客服 于 " + time.ToString("G") + " 说:", html);
                Assert.Contains("id=\"FileCancelBtn_7\"", html);

                // What a visitor types, his name and his file's name show as text.
                help.SendMsgByCaller("<i>王</i>", "<script>alert(1)</script>\r\n谢谢", time);
                help.EndDialog("<i>王</i>", time);
                help.SendFileByCaller("<i>王</i>", 9, "<b>.txt", 10);
                TestEnv.Pump(() => loads == 3);
                html = File.ReadAllText(file, Encoding.UTF8);
                Assert.Contains("&lt;script&gt;alert(1)&lt;/script&gt;<br>谢谢", html);
                Assert.Contains("访客&lt;i&gt;王&lt;/i&gt;给您传送了一个文件", html);
                Assert.Contains("&quot;&lt;b&gt;.txt&quot;", html);
                Assert.Contains("与访客 &lt;i&gt;王&lt;/i&gt; 的对话结束于", html);
                Assert.DoesNotContain("<script>", html);
                Assert.DoesNotContain("<i>", html);
            }
        }

        [Fact]
        public void APageWithoutAPathTakesTheDialog()
        {
            TestEnv.UseWinForms();
            using (WebBrowser browser = new WebBrowser())
            {
                DomHelp help = new DomHelp(browser, "http://chat.example");
                TestEnv.Load(browser, "about:blank");
                help.SendMsgByCaller("张三", "在吗", DateTime.Now, 123456);
                Assert.Contains("在吗", browser.Document.Body.InnerHtml);
            }
        }

        [Fact]
        public void CancellingAVisitorsFileMarksItCancelled()
        {
            TestEnv.UseWinForms();
            string file = Transcript("<html><body></body></html>");
            using (WebBrowser browser = new WebBrowser())
            {
                DomHelp help = new DomHelp(browser, "http://chat.example");
                TestEnv.Load(browser, "File:///" + file);
                bool reloaded = false;
                browser.DocumentCompleted += delegate { reloaded = true; };
                help.SendFileByCaller("张三", 8, "合同.doc", 100);
                // The notice reloads the page; the reload binds the cancel link.
                TestEnv.Pump(() => reloaded);

                reloaded = false;
                browser.Document.GetElementById("FileCancelBtn_8").RaiseEvent("onclick");
                TestEnv.Pump(() => reloaded);

                Assert.Null(browser.Document.GetElementById("FileCancelBtn_8"));
                string html = File.ReadAllText(file, Encoding.UTF8);
                Assert.Contains("访客张三给您传送了一个文件&quot;合同.doc&quot;,该文件已被您取消.", html);
                Assert.DoesNotContain("FileCancelBtn_8", html);
            }
        }

        [Fact]
        public void DomEventsKeepsOnePoolPerDocument()
        {
            string path = "/tmp/Chat/" + Guid.NewGuid().ToString("N") + ".html";
            DomEvents first = DomEvents.GetCurrent(null, path);
            Assert.Same(first, DomEvents.GetCurrent(null, path));
            Assert.Same(first, DomEvents.GetCurrent(null, path.ToUpper()));
            Assert.NotSame(first, DomEvents.GetCurrent(null, path + ".other"));

            first.Insert("a", EventType.Click, delegate { });
            first.Insert("b", EventType.Click, delegate { });
            first.CancelEvent("a", "click");
            Assert.Equal(1, first.Count);
            Assert.Equal("b", first.Pop(0).ElementId);

            DomEvents.Remove(path);
            Assert.NotSame(first, DomEvents.GetCurrent(null, path));
        }
    }
}
