using System;
using System.Web;

namespace Ellanor.Functions
{
	/// <summary>
	/// 字符串处理类
	/// </summary>
	public class StringAction
	{
		private StringAction()
		{
		}

		/// <summary>
		/// 把输入的文本转换成HTML：编码HTML字符，换行转成&lt;br&gt;，连续空格和制表符保留宽度
		/// </summary>
		/// <param name="text">输入的文本</param>
		public static string TextToHtml(string text)
		{
			if(text==null)
				return "";
			string html=HttpUtility.HtmlEncode(text);
			html=html.Replace("\r\n","\n").Replace("\r","\n").Replace("\n","<br>");
			html=html.Replace("\t","&nbsp;&nbsp;&nbsp;&nbsp;");
			html=html.Replace("  ","&nbsp; ");
			return html;
		}
	}
}
