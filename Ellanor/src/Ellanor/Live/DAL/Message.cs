using System;
using System.Data;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 对话消息
    /// </summary>
    public class Message : DBObject
    {
        protected Int32 id;
        protected String content;
        protected DateTime sendTime;
        protected Boolean isServicerSend;
        protected Int32 dialogId;

        protected Message()
        {
        }
        public Message(Int32 dialogId, String content, Boolean isServicerSend)
        {
            this.dialogId = dialogId;
            this.content = content;
            this.isServicerSend = isServicerSend;
            this.sendTime = DateTime.Now;
        }

        public virtual void Send()
        {
            BrineDor.LiveServicesMessage.Message1 message = new BrineDor.LiveServicesMessage.Message1();
            message.dialogId = this.dialogId;
            message.content = this.content;
            message.sendTime = this.sendTime;
            message.isServicerSend = this.isServicerSend;

            BrineDor.LiveServicesMessage.Message webservice = new BrineDor.LiveServicesMessage.Message();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            webservice.Send(message);
        }

        /// <summary>
        /// 取得客服在preTime之后的新消息(表0)、上传文件、转移请求(表2)和订单提醒(表3)。
        /// more为false表示会话已失效，需要重新登录。
        /// </summary>
        public DataTable GetListByServicer(Int32 servicerId, DateTime preTime, String session, out DateTime newTime, out UploadFile[] files, out Boolean more, out DataSet allInfo)
        {
            BrineDor.LiveServicesMessage.Message webservice = new BrineDor.LiveServicesMessage.Message();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            BrineDor.LiveServicesMessage.UploadFile[] uploadFiles;
            allInfo = webservice.GetListByServicer(servicerId, preTime, session, out newTime, out uploadFiles, out more);

            files = new UploadFile[uploadFiles == null ? 0 : uploadFiles.Length];
            for (int i = 0; i < files.Length; i++)
            {
                files[i] = new UploadFile(uploadFiles[i].id, uploadFiles[i].dialogId, uploadFiles[i].fileName, uploadFiles[i].fileLength);
            }
            if (allInfo == null)
                allInfo = new DataSet();
            if (allInfo.Tables.Count == 0)
                allInfo.Tables.Add(new DataTable());
            return allInfo.Tables[0];
        }
    }

    /// <summary>
    /// 访客上传的文件
    /// </summary>
    public class UploadFile
    {
        private Int64 id;
        private Int32 dialogId;
        private String fileName;
        private Int32 fileLength;

        public UploadFile(Int64 id, Int32 dialogId, String fileName, Int32 fileLength)
        {
            this.id = id;
            this.dialogId = dialogId;
            this.fileName = fileName;
            this.fileLength = fileLength;
        }

        public Int64 Id { get { return id; } }
        public Int32 DialogId { get { return dialogId; } }
        public String FileName { get { return fileName; } }
        public Int32 FileLength { get { return fileLength; } }
    }
}
