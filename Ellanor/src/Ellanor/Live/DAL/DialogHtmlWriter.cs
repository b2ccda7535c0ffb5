/*
 * Writes a chat transcript to a file as one HTML page, one colored block per message. Open creates
 * the shared writer and must be called before any Send or Dialog method. Close writes the closing
 * tags, flushes and closes the stream. Caller, servicer and system lines differ only in color and
 * bold, and the system markers go through SendSysMsg.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.IO;
using System.Net;

namespace Ellanor.Live.DAL
{
    public class DialogHtmlWriter
    {
        //客户说话，红色提示字体字体颜色
        private const string CMSG_TIP_COLOR = "#ff0000";

        //系统提示对话颜色(黄色)
        private const string SYSMSG_COLOR = "#ffff00";

        //客服说话，蓝色提示字体颜色
        private const string SMSG_TIP_COLOR = "#0000ff";

        private String filePath;
        private StreamWriter writer;

        public DialogHtmlWriter(String filePath)
        {
            this.filePath = filePath;
        }

        public void Open()
        {
            // Passing false replaces any existing file at filePath instead of appending to it.
            writer = new StreamWriter(filePath, false, Encoding.UTF8);
            writer.Write("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=gb2312\"><title>对话记录</title></head><body>");
        }

        public void Close()
        {
            writer.Write("</body></html>");
            writer.Flush();
            writer.Close();
        }

        public void SendMsgByCaller(String callerName, String msg, DateTime sendTime)
        {
            // The timestamp is written with DateTime's default culture-dependent ToString, while
            // the name and text are HTML-encoded.
            String content = "<font color=\'" + CMSG_TIP_COLOR + "\' size=\'2\'>" + sendTime + " " + WebUtility.HtmlEncode(callerName) + "说:</font><br><font size=\'3\'>" + WebUtility.HtmlEncode(msg) + "</font><br>";
            writer.Write(content);
        }

        public void SendMsgByServicer(String servicerName, String msg, DateTime sendTime)
        {
            String content = "<font color=\'" + SMSG_TIP_COLOR + "\' size=\'2\'>" + sendTime + " " + WebUtility.HtmlEncode(servicerName) + "说:</font><br><font size=\'3\'>" + WebUtility.HtmlEncode(msg) + "</font><br>";
            writer.Write(content);
        }

        public void SendSysMsg(String msg)
        {
            String content = "<font color=\'" + SYSMSG_COLOR + "\' size=\'2\'><b>" + WebUtility.HtmlEncode(msg) + "</b></font><br>";
            writer.Write(content);
        }

        public void DialogBegin()
        {
            SendSysMsg("对话开始");
        }

        public void DialogEnd()
        {
            SendSysMsg("对话结束");
        }

        public void DialogTransform(String inputerName)
        {
            // The name is joined before encoding, so SendSysMsg escapes it together with the fixed
            // text.
            SendSysMsg("当前对话被转接给客服" + inputerName);
        }
    }
}
