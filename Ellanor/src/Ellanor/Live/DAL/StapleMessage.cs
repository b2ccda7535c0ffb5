using System;
using System.Data;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 公司的常用语
    /// </summary>
    public class StapleMessage : DBObject
    {
        protected Int32 id;
        protected Int32 companyId;
        protected String title;
        protected String msg;

        public StapleMessage(Int32 id)
        {
            this.id = id;
        }
        public StapleMessage(Int32 companyId, String title, String msg)
        {
            this.companyId = companyId;
            this.title = title;
            this.msg = msg;
        }

        private static BrineDor.LiveServicesStapleMessage.StapleMessage Service()
        {
            BrineDor.LiveServicesStapleMessage.StapleMessage webservice = new BrineDor.LiveServicesStapleMessage.StapleMessage();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            return webservice;
        }

        private BrineDor.LiveServicesStapleMessage.StapleMessage1 ToData()
        {
            BrineDor.LiveServicesStapleMessage.StapleMessage1 data = new BrineDor.LiveServicesStapleMessage.StapleMessage1();
            data.id = this.id;
            data.companyId = this.companyId;
            data.title = this.title;
            data.msg = this.msg;
            return data;
        }

        /// <summary>
        /// 公司的常用语列表，列为id、title、msg
        /// </summary>
        public static DataTable GetList(Int32 companyId)
        {
            return Service().GetList(companyId).Tables[0];
        }

        public virtual void LoadDetails()
        {
            BrineDor.LiveServicesStapleMessage.StapleMessage1 data = Service().LoadDetails(ToData());
            this.companyId = data.companyId;
            this.title = data.title;
            this.msg = data.msg;
        }

        public virtual Boolean Create()
        {
            return Service().Create(ToData());
        }

        public virtual Boolean Update()
        {
            return Service().Update(ToData());
        }

        public virtual Boolean Delete()
        {
            return Service().Delete(ToData());
        }
    }
}
