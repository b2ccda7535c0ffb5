using System;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 对话
    /// </summary>
    public class Dialog : DBObject
    {
        protected Int32 id;
        protected Int32 companyId;
        protected Int32 callerId;
        protected Int32 servicerId;
        protected DateTime beginTime;
        protected DateTime endTime;

        public Dialog(Int32 id)
        {
            this.id = id;
        }

        private BrineDor.LiveServicesDialog.Dialog Service()
        {
            BrineDor.LiveServicesDialog.Dialog webservice = new BrineDor.LiveServicesDialog.Dialog();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            return webservice;
        }

        /// <summary>
        /// 读取对话当前的详细信息
        /// </summary>
        public virtual void LoadDetailsCurrent()
        {
            BrineDor.LiveServicesDialog.Dialog1 dialog = Service().LoadDetailsCurrent(this.id);
            this.companyId = dialog.companyId;
            this.callerId = dialog.callerId;
            this.servicerId = dialog.servicerId;
            this.beginTime = dialog.beginTime;
            this.endTime = dialog.endTime;
        }

        /// <summary>
        /// 接受对话，对话已被其他客服接受时返回false
        /// </summary>
        public virtual Boolean TakeOver(Int32 servicerId)
        {
            return Service().TakeOver(this.id, servicerId);
        }

        /// <summary>
        /// 接受转移过来的对话
        /// </summary>
        public virtual Boolean Transform(Int32 servicerId)
        {
            return Service().Transform(this.id, servicerId);
        }

        /// <summary>
        /// 结束对话
        /// </summary>
        public virtual Boolean End()
        {
            return Service().End(this.id);
        }
    }
}
