using System;

namespace Ellanor.Live.BLL
{
	/// <summary>
	/// 消息基类
	/// </summary>
	public class MessageBase:DAL.Message
	{
		/// <summary>
		/// 构造
		/// </summary>
		/// <param name="dialogId">对话ID</param>
		/// <param name="content">消息内容</param>
		/// <param name="isServicerSend">客服发出</param>
		public MessageBase(int dialogId,string content,bool isServicerSend):base(dialogId,content,isServicerSend)
		{}
		/// <summary>
		/// 构造
		/// </summary>
		protected MessageBase()
		{}

		public override void Send()
		{
			base.Send ();
		}

		/// <summary>
		/// These are read-only views of the DAL.Message fields; nothing in this class changes them
		/// after construction.
		/// </summary>
		public int Id{get{return id;}}
		public string Content{get{return this.content;}}
		public DateTime SendTime{get{return this.sendTime;}}
		public bool IsServicerSend{get{return this.isServicerSend;}}
		public int DialogId{get{return this.dialogId;}}
	}
}
