/*
 * Runs a chat transcript shown in a WebBrowser whose document is a local HTML file. Each message,
 * system tip or file notice is appended to the live DOM; then the body is written back to the file
 * between a fixed head and tail, and the browser navigates to the same URL to reload it. On every
 * DocumentCompleted the loaded URL becomes a file path, the DomEvents instance for that path is
 * fetched, and stored click handlers (the file cancel buttons) are attached again, because the
 * reload creates new elements. Files sent by the servicer are uploaded asynchronously, and their
 * notice is updated from the server's XML reply. Methods that write need DocumentCompleted to have
 * run first, so that dom, filePath and events are set.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using Ellanor.Functions;
using System.Xml;
using System.IO;
using System.Web;

namespace Ellanor.Live.BLL
{
    public class DomHelp
    {
        private const string SYS_TIP_COLOR = "#FF8833";
        private const string SERVICER_TIP_COLOR = "#FF8833";
        private const string CALLER_TIP_COLOR = "#FF8833";
        /// <summary>
        /// Both URLs are static and each constructor overwrites them from its baseUrl, so all
        /// instances use the value from the last one constructed.
        /// </summary>
        private static string UPLOADFILE_URL = "http://chat.example/CustomerClient/Chat/UploadFileServer.aspx";
        private static string DOWNLOADFILE_URL = "http://chat.example/UploadServer";


        //文件头
        private static string topHtml = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body onLoad='scroll(0, 50000)' style='border:none'>";
        //文件尾
        private static string bottomHtml = "</body></html>";

        /// <summary>
        /// Null until the first DocumentCompleted. Insert calls before then throw.
        /// </summary>
        private DomEvents events;
        //当前WebBrowser的文档对象
        private HtmlDocument dom;
        //当前外部引用的WebBrowser
        private WebBrowser browser;
        /// <summary>
        /// Derived from the browser URL in browser_DocumentCompleted; SaveHtmlToFile overwrites
        /// this path.
        /// </summary>
        private String filePath;

        public DomHelp(WebBrowser browser,String baseUrl)
        {
            DomHelp.UPLOADFILE_URL = baseUrl + "/CustomerClient/Chat/UploadFileServer.aspx";
            DomHelp.DOWNLOADFILE_URL = baseUrl + "/UploadServer";

            this.browser = browser;
            this.browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
        }

        //当该browser的URL发生变化时，触发该事件
        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            dom = browser.Document;
            string url = dom.Url == null ? "" : dom.Url.ToString().ToUpper();
           
            if (dom.Url != null && dom.Url.IsFile)
            {
                url = dom.Url.LocalPath;
            }
            else if (url.IndexOf("FILE://") > 0)
            {
                int fileIndex = url.IndexOf("FILE://") + "FILE://".Length;
                url = url.Substring(fileIndex);
            }
            else
            {
                int blackslashIndex = url.LastIndexOf(":/");
                int htmlIndex = blackslashIndex > -1 ? url.LastIndexOf("/", blackslashIndex) : -1;
                if (htmlIndex > -1)
                {
                    url = url.Substring(htmlIndex+1);
                }
                
            }
            filePath = url.Replace('/', Path.DirectorySeparatorChar);
            // The reload produced a new HtmlDocument, so Dom is reassigned before the binding
            // pass; otherwise ids would be looked up in the old document.
            events = DomEvents.GetCurrent(browser.Document, filePath);
            events.Dom = dom;
            events.BindHtmlDomcument();
        }
       

        //输出系统提示
        private void sysTip(String msg)
        {
            // The file is saved before the line break is appended, so the saved copy lacks that
            // break until the next save.
            HtmlElement font = browser.Document.CreateElement("font");
            font.SetAttribute("color", SYS_TIP_COLOR);
            font.InnerHtml = msg;
            dom.Body.AppendChild(font);
            SaveHtmlToFile();
            newline();
        }

        //输出访客消息的抬头
        private void cMsgTip(String callerName, DateTime sendTime)
        {
            HtmlElement b = browser.Document.CreateElement("B");
            // Only callerName is HTML-encoded. The opening font tag is left for the browser parser
            // to close.
            b.InnerHtml = "<font size=3 color='" + CALLER_TIP_COLOR + "'>访客" + HttpUtility.HtmlEncode(callerName) + " 于 " + sendTime.ToString("G") + " 说:<br>";
            dom.Body.AppendChild(b);
        }
        //输出客服消息的抬头
        private void sMsgTip(String servicerName, DateTime sendTime)
        {
            HtmlElement b = browser.Document.CreateElement("B");
            // servicerName is inserted as raw HTML, unlike callerName in cMsgTip.
            b.InnerHtml = "<font size=3 color='" + SERVICER_TIP_COLOR + "'>" + servicerName + " 于 " + sendTime.ToString("G") + " 说:<br>";
            dom.Body.AppendChild(b);
        }
        //换行
        private void newline()
        {
            dom.Body.AppendChild(dom.CreateElement("br"));
        }
        //Color 转换成 html格式 #RRGGBB
        private String colorToHtmlFormat(Color color)
        {
            // Alpha is dropped and each channel is written as two hex digits: Color.FromArgb(0, 0,
            // 255) gives "#0000FF".
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
        //系统提示: "与访客【XXXX】的对话开始于XXXXXX"
        public void BeginDialog(String callerName, DateTime thisTime)
        {
            // sysTip already saves, so the file is written twice.
            sysTip("与访客 " + HttpUtility.HtmlEncode(callerName) + " 的对话开始于" + thisTime.ToString());
            SaveHtmlToFile();
        }
        //系统提示: "与访客【XXXX】的对话结束于XXXXXX"
        public void EndDialog(String callerName, DateTime thisTime)
        {
            sysTip("与访客 " + HttpUtility.HtmlEncode(callerName) + " 的对话结束于" + thisTime.ToString()+"<br>");
            SaveHtmlToFile();
        }
        //客服发言
        public String SendMsgByServicer(String servicerName, String msg, DateTime sendTime, Font font, Color color)
        {
            //客服发言抬头
            sMsgTip(servicerName, sendTime);

            //将输入的html字符串联成html代码
            msg = StringAction.TextToHtml(msg);
            // Each later tag wraps the earlier ones, so a bold underlined font gives
            // "<u><b>text</b></u>".
            if (font.Bold)
                msg = "<b>" + msg + "</b>";
            if (font.Strikeout)
                msg = "<s>" + msg + "</s>";
            if (font.Italic)
                msg = "<em>" + msg + "</em>";
            if (font.Underline)
                msg = "<u>" + msg + "</u>";

            //创建font元素
            HtmlElement fontElem = browser.Document.CreateElement("font");
            // font.Size is a float: 9 gives "3", and 10.5 gives "4.5".
            fontElem.SetAttribute("size", (font.Size - 6).ToString()); //将大小从point转换成pixel
            fontElem.SetAttribute("face", font.FontFamily.Name); //字体名称
            fontElem.SetAttribute("color", colorToHtmlFormat(color)); //字体颜色
            fontElem.InnerHtml = msg;
            dom.Body.AppendChild(fontElem);
            newline();
            SaveHtmlToFile();
            
            // The reload fires DocumentCompleted, which binds handlers again. The returned markup
            // holds only the message element, not the heading from sMsgTip.
            Refresh();
            return fontElem.OuterHtml;
        }
        //访客发言(未传送文件)
        public void SendMsgByCaller(String callerName, String msg, DateTime sendTime)
        {
            //访客发言抬头
            cMsgTip(callerName, sendTime);

            //创建font元素
            HtmlElement fontElem = browser.Document.CreateElement("font");
            fontElem.InnerHtml = StringAction.TextToHtml(msg);
            dom.Body.AppendChild(fontElem);
            newline();
            SaveHtmlToFile();
        }
        //访客发言(已传送文件,更新到Html代码里)
        public void SendMsgByCaller(String callerName, String msg, DateTime sendTime, Object notsavetofile)
        {
            //访客发言抬头
            cMsgTip(callerName, sendTime);

            //创建font元素
            HtmlElement fontElem = browser.Document.CreateElement("font");
            fontElem.InnerHtml = StringAction.TextToHtml(msg);
            dom.Body.AppendChild(fontElem);
            newline();
        }

        //访客传送文件
        public void SendFileByCaller(String callerName, long fileId, String fileName, int fileLength,bool bSave,bool bAddHtml)
        {
            // With bAddHtml false no notice is added, but the cancel record is still inserted and
            // the file is saved and reloaded, so an existing notice with that id gets its handler
            // on the next load.
            if (bAddHtml)
            {
                //创建文件传送的提示
                HtmlElement fileMsg = browser.Document.CreateElement("font");
                fileMsg.SetAttribute("size", "4");
                fileMsg.SetAttribute("id", "File_" + fileId);
                fileMsg.InnerHtml = "访客" + HttpUtility.HtmlEncode(callerName) + "给您传送了一个文件<a target='_blank' href='" + DOWNLOADFILE_URL + "?id=" + fileId + "'>&quot;" + HttpUtility.HtmlEncode(fileName) + "&quot;</a>，您可以";

                HtmlElement cancel = dom.CreateElement("font");
                cancel.SetAttribute("id", "FileCancelBtn_" + fileId);
                cancel.SetAttribute("style", "cursor:pointer");
                cancel.SetAttribute("color", "#0000ff");
                cancel.InnerHtml = "<u>取消</u>";

                fileMsg.AppendChild(cancel);
                dom.Body.AppendChild(fileMsg);
            }
            // This only records the handler. It takes effect after a reload runs
            // BindHtmlDomcument.
            events.Insert("FileCancelBtn_"+fileId, EventType.Click, new HtmlElementEventHandler(CancelFileBtn_Click));
            newline();
            if (bSave || !bAddHtml)
            {
                SaveHtmlToFile(); //保存Html文档
                Refresh();    
            }
        }
        /// <summary>
        /// Always adds the notice, saves and reloads, like the longer overload called with bSave
        /// and bAddHtml both true.
        /// </summary>
        public void SendFileByCaller(String callerName, long fileId, String fileName, int fileLength)
        {
            //创建文件传送的提示
            HtmlElement fileMsg = browser.Document.CreateElement("font");
            fileMsg.SetAttribute("size", "4");
            fileMsg.SetAttribute("id", "File_"+fileId);
            fileMsg.InnerHtml = "访客" + HttpUtility.HtmlEncode(callerName) + "给您传送了一个文件<a target='_blank' href='"+DOWNLOADFILE_URL+"?id="+fileId+"'>&quot;"+HttpUtility.HtmlEncode(fileName)+"&quot;</a>，您可以";

            HtmlElement cancel = dom.CreateElement("font");
            cancel.SetAttribute("id", "FileCancelBtn_"+fileId);
            cancel.SetAttribute("style", "cursor:pointer");
            cancel.SetAttribute("color", "#0000ff");
            cancel.InnerHtml = "<u>取消</u>";

            fileMsg.AppendChild(cancel);
            dom.Body.AppendChild(fileMsg);
            events.Insert("FileCancelBtn_" + fileId, EventType.Click, new HtmlElementEventHandler(CancelFileBtn_Click));
            newline();
            SaveHtmlToFile(); //保存Html文档
            Refresh();

        }
        

        private void CancelFileBtn_Click(object sender,HtmlElementEventArgs e)
        {
            HtmlElement s = (HtmlElement)sender;
            String id = s.GetAttribute("id");
            long fileid;
            // The id "FileCancelBtn_42" gives "42" after the first underscore, which points to the
            // notice "File_42".
            if (long.TryParse(id.Substring(id.IndexOf("_")+1),out fileid))
            {
                HtmlElement fileMsg = s.Document.GetElementById("File_" + fileid);
                if (fileMsg != null)
                {
                    //删掉取消按钮,添加取消了文字
                    string str = fileMsg.InnerHtml;
                    // The new text is the text before the first tag, plus the text between the
                    // first '>' and the next '<' (the link's text), plus the cancelled note. This
                    // drops the link element and the nested cancel button.
                    int begin = str.IndexOf(">") + 1;
                    int end = str.IndexOf("<", begin);

                    int first = str.IndexOf("<");
                    
                    fileMsg.InnerHtml = str.Substring(0, first) + str.Substring(begin, end - begin) + ",该文件已被您取消.";
                }
            }
            // Removing the record stops the handler from being bound again after the reload.
            events.CancelEvent(id, EventType.Click.ToString());
            SaveHtmlToFile(); //保存Html文档
            Refresh();
        }

        //在当前browser的文档中插入客服传输文件的html代码
        public void SendFileByServicer(int dialogId,String filePath)
        {
            Random rnd = new Random();
            // Next excludes its upper bound, so the value lies in 10000..99998. It names the
            // notice element and travels with the upload in the query string, so SendFileCompleted
            // can find the notice again.
            int temp = rnd.Next(10000, 99999);
            //创建文件传送的提示
            HtmlElement fileMsg = browser.Document.CreateElement("font");
            fileMsg.SetAttribute("id", "File_" + temp);
            fileMsg.SetAttribute("size", "3");
            fileMsg.SetAttribute("color", SYS_TIP_COLOR);
            fileMsg.InnerHtml = "正在传送文件<a target='_blank' href='" + filePath + "'>\"" + filePath + "\"</a> ...";
            dom.Body.AppendChild(fileMsg);

            SaveHtmlToFile(); //保存Html文档

            //异步传送文件
            WebClient client = new WebClient();
            client.QueryString.Add("dialogId", dialogId.ToString());
            client.QueryString.Add("temp", temp.ToString());

            client.UploadFileAsync(new Uri(UPLOADFILE_URL), "POST", filePath);
            client.UploadFileCompleted += new UploadFileCompletedEventHandler(SendFileCompleted);
            Refresh();
        }
        
        //提交一个文件传送的作业后触发
        private void SendFileCompleted(object sender,UploadFileCompletedEventArgs e)
        {
            WebClient client = (WebClient)sender;
            // The id suffix is read back from the client that raised the event, not from shared
            // state.
            String temp = client.QueryString["temp"];
            client.Dispose();

            HtmlElement fileMsg = dom.GetElementById("File_" + temp);
            // If no element has the id, a system message is written and the upload result is not
            // shown.
            if (fileMsg == null || temp == "")
            {
                SendSysMsg("传送文件结束后,元素ID丢失.当前目标URL:"+client.QueryString.ToString());
                return;
            }

            //传送过程中产生的一般异常
            if (e.Error != null)
            {
                // This return and the cancelled one skip SaveHtmlToFile and Refresh, so the
                // failure text is only in the live DOM until the next save.
                fileMsg.InnerHtml = fileMsg.InnerHtml + "<br>传送失败:"+e.Error.Message;
                return;
            }

            //传送过程中取消事件
            if (e.Cancelled)
            {
                fileMsg.InnerHtml += "<br>传送失败:该文件已被取消";
                return;
            }

            //分析服务器的XML返回数据包
            String NewXmlString = Encoding.UTF8.GetString(e.Result);
            XmlDocument srcDoc = new XmlDocument();
            // With a null resolver, LoadXml does not fetch external DTDs or entities named in the
            // reply.
            srcDoc.XmlResolver = null;
            srcDoc.LoadXml(NewXmlString);
            XmlNode node = srcDoc.DocumentElement;

            if (node.Name == "success")
            {
                fileMsg.InnerHtml += "<br>文件传送成功";
            }
            else
            {
                fileMsg.InnerHtml = fileMsg.InnerHtml + "<br>传送失败:" + node.InnerText;
            }
            newline();
            SaveHtmlToFile();
            Refresh();
        }
        //system发言
        public void SendSysMsg(String msg)
        {
            sysTip(msg);
        }

        //刷新当前的页面
        public void Refresh()
        {
            // Navigating to the current URL reloads the file just written and fires
            // DocumentCompleted again.
            browser.Navigate(browser.Url.ToString());
        }
        //覆盖式保存Html作为文件
        public void SaveHtmlToFile()
        {
            // Overwrites the file as UTF-8. Only the body's inner HTML is kept, between the fixed
            // head and tail.
            StreamWriter sw = new StreamWriter(filePath,false,Encoding.UTF8);
            sw.Write(topHtml + dom.Body.InnerHtml + bottomHtml);
            sw.Flush();
            sw.Close();
        }
        public void SaveHtmlToFile(String saveFilePath)
        {
            // Same output as the parameterless overload, but written to the given path; filePath
            // is left unchanged.
            StreamWriter sw = new StreamWriter(saveFilePath, false, Encoding.UTF8);
            sw.Write(topHtml + dom.Body.InnerHtml + bottomHtml);
            sw.Flush();
            sw.Close();
        }
    }


}
