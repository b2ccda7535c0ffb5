using System.Web;
using System.Web.UI;
using System.Xml;

namespace Ellanor.Functions
{
	/// <summary>
	/// 用于控制客户端脚本
	/// 修改日期2005-09-17
	/// </summary>
	public class Client
	{
		/// <summary>
		/// 默认构造
		/// </summary>
		private Client()
		{
		}

		#region 属性
		/// <summary>
		/// this.Page相同功能
		/// </summary>
		protected static System.Web.UI.Page Page
		{
			get
			{
				// Works only during a request whose handler is a Page. Any other handler makes the
				// cast throw, and outside a request HttpContext.Current is null.
				return  (System.Web.UI.Page)HttpContext.Current.Handler;
			}
		}
		#endregion

		#region 公共方法
		/// <summary>
		/// 提示消息
		/// </summary>
		/// <param name="message">消息</param>
		public static void Alert(string message)
		{
			// The message is encoded so quotes or line breaks in it cannot end the JavaScript
			// string literal.
			Output("alert('"+HttpUtility.JavaScriptStringEncode(message)+"');");
		}

		/// <summary>
		/// 确认按钮
		/// </summary>
		/// <param name="message">提示消息</param>
		/// <param name="scriptOfTrue">选择确认后执行代码</param>
		/// <param name="scriptOfFalse">选择否定后执行代码</param>
		public static void Confirm(string message,string scriptOfTrue,string scriptOfFalse)
		{
			// Only the message is encoded; scriptOfTrue and scriptOfFalse are inserted as script.
			// The doubled braces are literal braces for string.Format.
			Output(string.Format(@"if(confirm('{0}')){{{1}}}else{{{2}}}",HttpUtility.JavaScriptStringEncode(message),scriptOfTrue,scriptOfFalse));
		}

		/// <summary>
		/// 打开指定大小窗口并定位URL
		/// </summary>
		/// <param name="url">目标URL</param>
		/// <param name="width">宽度</param>
		/// <param name="height">高度</param>
		public static void Open(string url,int width,int height)
		{
			open(url,"_blank",width,height,new ClientOpenParam());
		}
		/// <summary>
		/// 打开指定大小窗口并定位URL
		/// </summary>
		/// <param name="url">目标URL</param>
		/// <param name="target">标题名</param>
		/// <param name="width">宽度</param>
		/// <param name="height">高度</param>
		public static void Open(string url,string target,int width,int height)
		{
			open(url,target,width,height,new ClientOpenParam());
		}
		/// <summary>
		/// 打开指定大小窗口并定位URL
		/// </summary>
		/// <param name="url">目标URL</param>
		/// <param name="width">宽度</param>
		/// <param name="height">高度</param>
		/// <param name="param">参数</param>
		public static void Open(string url,string target,int width,int height,ClientOpenParam param)
		{
			open(url,target,width,height,param);
		}
		/// <summary>
		/// 打开指定大小窗口并定位URL
		/// </summary>
		/// <param name="url">目标URL</param>
		/// <param name="target">标题名</param>
		/// <param name="width">宽度</param>
		/// <param name="height">高度</param>
		/// <param name="param">参数,菜单栏,工具栏...的相关设置</param>
		protected static void open(string url,string target,int width,int height,ClientOpenParam param)
		{
			// OutputValue starts with a comma, so it joins straight after the height entry.
			Output(string.Format(@"window.open('{0}','{1}','width={2},height={3}{4}');",url,target,width,height,param.OutputValue()));
		}

		/// <summary>
		/// 关闭窗口
		/// </summary>
		public static void Close()
		{
			Output("window.close();");
		}

		/// <summary>
		/// 定位URL
		/// </summary>
		/// <param name="url">目标URL</param>
		public static void TurnTo(string url)
		{
			Output("location.href='"+url+"';");
		}
		
		/// <summary>
		/// 定位URL到指定winodow
		/// </summary>
		/// <param name="url">目标URL</param>
		/// <param name="target">窗口名</param>
		public static void TurnTo(string url,string target)
		{
			Output(target+".location.href='"+url+"';");
		}
		
		/// <summary>
		/// 返回前一页
		/// </summary>
		public static void Return()
		{
			Output("history.go(-1);");
		}

		/// <summary>
		/// 控制浏览器历史，返回或者刷新相应位置
		/// </summary>
		/// <param name="position">返回或者刷新的所在相对位置,负数为返回，正数为刷新</param>
		public static void Return(int position)
		{
			Output("history.go("+position.ToString()+");");
		}

		/// <summary>
		/// 执行JS代码
		/// </summary>
		/// <param name="scriptStr">脚本</param>
		public static void Eval(string scriptStr)
		{
			// Unlike Output, this registers the script to be rendered with the page instead of
			// writing it at once.
			RegisterScript(scriptStr);
		}

		/// <summary>
		/// 将光标移动到某个控件上
		/// </summary>
		/// <param name="elemId">控件ID</param>
		public static void Foucs(string elemId)
		{
			RegisterScript(string.Format("if(document.getElementById('{0}')!=null){{document.getElementById('{0}').focus()}}",elemId));
		}

		/// <summary>
		/// 在页面开头执行JS代码
		/// </summary>
		/// <param name="scriptStr">脚本</param>
		public static void EvalOnStart(string scriptStr)
		{
			// Writes at the current response position and flushes, so the script reaches the
			// client before the page markup is rendered.
			HttpContext.Current.Response.Write(ScriptBegin+scriptStr+ScriptEnd);
			HttpContext.Current.Response.Flush();
		}

		/// <summary>
		/// 向客户端输出内置JS
		/// </summary>
		/// <param name="scriptStr">代码字符串</param>
		protected static void Output(string scriptStr)
		{
			// Flushing sends the headers, so after this call the headers of this response can no
			// longer be changed.
			HttpContext.Current.Response.Write(ScriptBegin+scriptStr+ScriptEnd);
			HttpContext.Current.Response.Flush();
		}

		/// <summary>
		/// 注册客户端JS代码
		/// </summary>
		protected static void RegisterScript(string scriptStr)
		{
			// A startup script whose key is already registered is ignored. So "1" is appended
			// until the key is free: "output", "output1", "output11" and so on.
			string key="output";
			while(true)
			{
				//防止key重复
				if(!Page.IsStartupScriptRegistered(key))
				{
					Page.RegisterStartupScript(key,ScriptBegin+scriptStr+ScriptEnd);
					break;
				}
				key+="1";
			}
		}

		/// <summary>
		/// 向客户端输入文本（清除现有内容）
		/// </summary>
		public static void ResponseText(string text)
		{
			HttpResponse res=HttpContext.Current.Response;
			// Clear drops anything already buffered, and End stops the rest of the page from
			// running, so the response holds only this text.
			res.Clear();
			res.Write(text);
			res.Flush();
			res.End();
		}

		/// <summary>
		/// 向客户端输出Xml（清除现有内容）
		/// </summary>
		public static void ResponseXml(System.Xml.XmlDocument doc)
		{
			ResponseXml(doc,DEFAULT_ENCODEING);
		}
		public static void ResponseXml(System.Xml.XmlDocument doc,string encodingName)
		{
			ResponseXml(doc.OuterXml,encodingName);
		}
		public static void ResponseXml(System.Xml.XmlDocument doc,string encodingName,string xslFileName)
		{
			ResponseXml(doc.OuterXml,encodingName,xslFileName);
		}
		public static void ResponseXml(string doc)
		{
			ResponseXml(doc,DEFAULT_ENCODEING);
		}
		public static void ResponseXml(string doc,string encodingName)
		{
			// Without an encoding argument, the declaration names gb2312.
			ResponseText("<?xml version=\"1.0\" encoding=\""+encodingName+"\"?>"+doc);
		}
		public static void ResponseXml(string doc,string encodingName,string xslFileName)
		{
			// The stylesheet instruction must follow the declaration and come before the document
			// element.
			ResponseText("<?xml version=\"1.0\" encoding=\""+encodingName+"\"?><?xml-stylesheet type='text/xsl' href='"+xslFileName+"'?>"+doc);
		}
		#endregion

		/// <summary>
		/// 默认编码
		/// </summary>
		private const string DEFAULT_ENCODEING="gb2312";
		/// <summary>
		/// 脚本开始
		/// </summary>
		private const string ScriptBegin="<SCRIPT LANGUAGE=\"JAVASCRIPT\">";
		/// <summary>
		/// 脚本结束
		/// </summary>
		private const string ScriptEnd="</SCRIPT>";
	}

}
