using System;
using System.Data;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 客户公司
    /// </summary>
    public class CustomerCompanyBase : DBObject
    {
        protected Int32 id;

        public CustomerCompanyBase()
        {
        }
        public CustomerCompanyBase(Int32 id)
        {
            this.id = id;
        }

        /// <summary>
        /// 公司的在线访客列表，状态按servicerId这位客服看到的给出
        /// </summary>
        public DataTable GetOnlineListByCompany(Int32 servicerId)
        {
            BrineDor.LiveServices.CustomerCompany webservice = new BrineDor.LiveServices.CustomerCompany();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            return webservice.GetOnlineListByCompany(this.id, servicerId).Tables[0];
        }
    }
}
