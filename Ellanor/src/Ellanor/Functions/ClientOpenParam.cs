/*
 * Holds the seven window-feature flags that Client passes to window.open, and turns them into the
 * feature string that follows width and height. All flags start false, and each constructor or
 * property setter only changes which flags are on. Client.open calls OutputValue and places its
 * result directly after the height value, so the string must start with a comma.
 */
namespace Ellanor.Functions
{
	/// <summary>
	/// Client类生成JS标准window.open方法所需参数。
	/// Client.Open方法的可选参数。
	/// 修改日期2005-09-17
	/// </summary>
	public class ClientOpenParam
	{
		/// <summary>
		/// 构造
		/// </summary>
		public ClientOpenParam()
		{
		}

		/// <summary>
		/// 构造
		/// <param name="isAllYes">如果为True,则所有属性皆为True;否则所有属性皆为False</param>
		/// </summary>
		public ClientOpenParam(bool isAllYes)
		{
			//全部
			if (isAllYes)
			{
				// Location is set through its property here, but this writes the same field that
				// the other lines assign directly.
				directories=true;
				Location=true;
				menubar=true;
				resizable=true;
				scrollbars=true;
				status=true;
				toolbar=true;
			}
			else
			{
				directories=false;
				Location=false;
				menubar=false;
				resizable=false;
				scrollbars=false;
				status=false;
				toolbar=false;
			}
		}

		/// <summary>
		/// 构造
		/// </summary>
		/// <param name="menubar">菜单</param>
		/// <param name="toolbar">工具栏</param>
		/// <param name="location">定位条</param>
		/// <param name="directories">链接栏</param>
		/// <param name="status">状态栏</param>
		/// <param name="scrollbars">滚动条</param>
		/// <param name="resizable">可调大小</param>
		public ClientOpenParam(bool menubar, bool toolbar, bool location, bool directories, bool status, bool scrollbars, bool resizable)
		{
			this.menubar=menubar;
			this.toolbar=toolbar;
			this.location=location;
			this.directories=directories;
			this.status=status;
			this.scrollbars=scrollbars;
			this.resizable=resizable;
		}
		/// <summary>
		/// All seven flags default to false. As a result, the parameterless constructor used by
		/// Client.Open's shorter overloads produces a window with every listed feature turned off.
		/// </summary>
		protected bool menubar=false;
		protected bool toolbar=false;
		protected bool location=false;
		protected bool directories=false;
		protected bool status=false;
		protected bool scrollbars=false;
		protected bool resizable=false;

		public bool Menubar
		{
			get
			{
				return this.menubar;
			}
			set
			{
				this.menubar=value;
			}
		}
		public bool Toolbar
		{
			get
			{
				return this.toolbar;
			}
			set
			{
				this.toolbar=value;
			}
		}
		public bool Location
		{
			get
			{
				return this.location;
			}
			set
			{
				this.location=value;
			}
		}
		public bool Directories
		{
			get
			{
				return this.directories;
			}
			set
			{
				this.directories=value;
			}
		}
		public bool Status
		{
			get
			{
				return this.status;
			}
			set
			{
				this.status=value;
			}
		}

		public bool Scrollbars
		{
			get
			{
				return this.scrollbars;
			}
			set
			{
				this.scrollbars=value;
			}
		}

		public bool Resizable
		{
			get
			{
				return this.resizable;
			}
			set
			{
				this.resizable=value;
			}
		}

		/// <summary>
		/// 输出为JS需要的格式
		/// </summary>
		public string OutputValue()
		{//menubar=yes,toolbar=yes,location=yes,directories=yes,status=yes,scrollbars=yes,resizable=yes
			// Every flag always emits an entry, each prefixed with a comma. With all flags false
			// the result is
			// ,menubar=no,directories=no,location=no,resizable=no,scrollbars=no,status=no,toolbar=no.
			// This order differs from the order of the constructor's parameters.
			string ret="";
			if(menubar)
				ret+=",menubar=yes";
			else
				ret+=",menubar=no";
			if(directories)
				ret+=",directories=yes";
			else
				ret+=",directories=no";
			if(location)
				ret+=",location=yes";
			else
				ret+=",location=no";
			if(resizable)
				ret+=",resizable=yes";
			else
				ret+=",resizable=no";
			if(scrollbars)
				ret+=",scrollbars=yes";
			else
				ret+=",scrollbars=no";
			if(status)
				ret+=",status=yes";
			else
				ret+=",status=no";
			if(toolbar)
				ret+=",toolbar=yes";
			else
				ret+=",toolbar=no";

			return ret;
		}
	}
}
