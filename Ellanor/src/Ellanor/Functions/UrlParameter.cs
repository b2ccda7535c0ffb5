/*
 * Splits the query part of a URL into name and value pairs kept in a UrlItem array, which can be
 * read by position or by name. The constructor does all the parsing once. Names are stored
 * uppercased and values are kept raw with no URL decoding, and the name indexer uppercases its
 * argument, so lookups ignore case. GetCurrent applies the same parsing to the current request's
 * RawUrl.
 */
using System;
using System.Collections;
using System.Web;

namespace Ellanor.Functions
{
	/// <summary>
	/// 网址参数类。用于处理一个完整的Url地址,得到每个参数及其值
	/// 修改时间2005-09-17
	/// </summary>
	public class UrlParameter
	{
		/// <summary>
		/// 构造
		/// </summary>
		public UrlParameter(string url)
		{
			string strUrL="";			
			int intUrlLength=0;
			int indexFor;

			int IndexOfSplitChar;
			int i,p;
			ArrayList itemsNames;
			ArrayList itemsValues;
			string name,val,arg;
			int o;

			IndexOfSplitChar=url.IndexOf('?');
			indexFor=url.LastIndexOf('/');

			// Chooses where the query starts: just after the first '?'. If there is no '?' but a
			// '/' exists, it starts at the end, so nothing is parsed. With neither, the whole
			// string is treated as the query.
			if(IndexOfSplitChar>-1)
			{
				intUrlLength=IndexOfSplitChar+1;
			}
			else if (indexFor>-1)
			{
				intUrlLength=url.Length;
			}
			else
			{
				intUrlLength=0;
			}
			strUrL=url.Substring(intUrlLength);

			p=0;

			itemsNames=new ArrayList();
			itemsValues=new ArrayList();

			i = strUrL.IndexOf('&');	
			if(strUrL.Length==0)
			{
				this.items=new UrlItem[0];
			}
			else
			{
				// This loop runs at least once because the query is not empty. For example,
				// id=5&Name=a=b gives ID with 5 and NAME with a=b, split at the first '='. A
				// trailing '&' ends the loop without adding an empty pair.
				do
				{		
					if(i==-1)
					{
						arg = strUrL.Substring(p);
						p = strUrL.Length;
					}
					else
					{
						arg=strUrL.Substring(p,i-p);
						p = i + 1;
					}

					IndexOfSplitChar=arg.IndexOf('=');
					// A piece with no '=' becomes a name with an empty value.
					if(IndexOfSplitChar==-1)
					{
						name=arg.Substring(0);
						val="";
					}
					else
					{
						name=arg.Substring(0,IndexOfSplitChar);
						val=arg.Substring(IndexOfSplitChar+1);
					}

					itemsNames.Add(name.ToUpper());
					itemsValues.Add(val);
					
					//下一个
					i = strUrL.IndexOf('&',p);
				}while(p<strUrL.Length);

				this.items=new UrlItem[itemsNames.Count];
				for(o=0;o<items.Length;o++)
				{
					items[o]=new UrlItem((string)itemsNames[o],(string)itemsValues[o]);
				}
				// count is set only here. For an empty query it keeps its default of 0, which
				// matches the empty items array.
				count = items.Length;
			}
		}
		private UrlItem[] items;
		private int count;

		/// <summary>
		/// 获取Url中所有变量名，并返回一个字符串数组
		/// </summary>
		public string[] GetNames()
		{
			string[] strs=new string[items.Length];
			for (int i=0;i<strs.Length;i++)
			{
				strs[i]=items[i].Name;
			}
			return strs;
		}

		/// <summary>
		/// 获取Url中所有变量值，并返回一个字符串数组
		/// </summary>
		public string[] GetValues()
		{
			string[] strs=new string[items.Length];
			for (int i=0;i<strs.Length;i++)
			{
				strs[i]=items[i].Value;
			}
			return strs;
		}

		/// <summary>
		/// 获取当前页的RawUrl
		/// </summary>
		public static UrlParameter GetCurrent()
		{
			return new UrlParameter(HttpContext.Current.Request.RawUrl);
		}

		/// <summary>
		/// 获取Url参数数量
		/// </summary>
		public int Count
		{
			get
			{
				return this.count;
			}
		}

		/// <summary>
		/// 获取参数索引为i的参数值
		/// </summary>
		public string this[int i]
		{
			get
			{
				if (items.Length>i)
					return items[i].Value;
				else
					return null;
			}
		}

		/// <summary>
		/// 获取名为name的参数值
		/// </summary>
		public string this[string name]
		{
			get
			{
				name=name.ToUpper();
				// Returns the first match, so when a name is duplicated its later values cannot be
				// reached by name. Returns null when the name is absent.
				for(int i=0;i<items.Length;i++)
				{
					if (items[i].Name==name)
						return this.items[i].Value;
				}
				return null;
			}
		}
	}
	/// <summary>
	/// 用于UrlParameter的结构。包含一个Url参数的属性
	/// </summary>
	struct UrlItem
	{
		public string Name;
		public string Value;
		/// <summary>
		/// 构造
		/// </summary>
		/// <param name="name">参数名</param>
		/// <param name="val">参数值</param>
		public UrlItem(string name,string val)
		{
			Name=name;
			Value=val;
		}
	}
}
