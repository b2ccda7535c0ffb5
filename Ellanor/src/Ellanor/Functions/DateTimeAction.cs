/*
 * Formats time values as text: the span between two times in Chinese hour, minute and second
 * units, and a single time in a fixed layout for JavaScript.
 */
using System;

namespace Ellanor.Functions
{
	/// <summary>
	/// 时间间隔类
	/// </summary>
	public class DateTimeAction
	{
		private DateTimeAction()
		{
		}

		/// <summary>
		/// 计算中文时间，多少时多少分多少秒
		/// </summary>
		/// <param name="beginTime">开始时间</param>
		/// <param name="endTime">结束时间</param>
		public static string SpanToCn(DateTime beginTime,DateTime endTime)
		{
			TimeSpan span=endTime-beginTime;
			string str="";
			// For a 3725-second span this first gives 2分, then 1小时2分, then 1小时2分5秒. Spans under a
			// minute give only seconds.
			if(span.TotalMinutes>=1)
			{
				str+=((int)(span.TotalMinutes%60))+"分";
				if(span.TotalHours>=1)
					str=((int)span.TotalHours)+"小时"+str;
			}
			str+=((int)(span.TotalSeconds%60))+"秒";
			return str;
		}

		public static long GetJavaScriptSpan(DateTime time)
		{
			return 0;
		}

		/// <summary>
		/// 把一个时间转换成js格式下的字符串
		/// </summary>
		public static string JavaScriptFormat(DateTime time)
		{
			return time.ToString("yyyy\\/MM\\/dd HH:mm:ss fff");
		}
	}
}
