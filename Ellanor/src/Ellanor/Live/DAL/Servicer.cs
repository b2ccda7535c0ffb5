using System;
using System.Data;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 客服(工作人员)
    /// </summary>
    public class Servicer : DBObject
    {
        protected Int32 id;
        protected Int32 companyId;
        protected String account;
        protected String name;
        protected Boolean isManager;
        protected Int32 popedom;

        public Servicer(Int32 id)
        {
            this.id = id;
        }

        private BrineDor.LiveServicesServicer.Servicer Service()
        {
            BrineDor.LiveServicesServicer.Servicer webservice = new BrineDor.LiveServicesServicer.Servicer();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            return webservice;
        }

        public virtual void LoadDetails()
        {
            BrineDor.LiveServicesServicer.Servicer1 servicer = new BrineDor.LiveServicesServicer.Servicer1();
            servicer.Id = this.id;
            servicer = Service().LoadDetails(servicer);
            this.companyId = servicer.CompanyId;
            this.account = servicer.Account;
            this.name = servicer.Name;
            this.isManager = servicer.IsManager;
            this.popedom = servicer.Popedom;
        }

        /// <summary>
        /// 公司在线的客服，列为id、account、name、nickname
        /// </summary>
        public DataTable GetOnlineList(Int32 companyId)
        {
            return Service().GetOnlineList(companyId).Tables[0];
        }

        public Int32 Id { get { return id; } }
        public Int32 CompanyId { get { return companyId; } }
        public String Account { get { return account; } }
        public String Name { get { return name; } }
        public Boolean IsManager { get { return isManager; } }
        public Int32 Popedom { get { return popedom; } }
    }
}
