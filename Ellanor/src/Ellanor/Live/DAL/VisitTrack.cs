using System;
using System.Data;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 访客的访问轨迹
    /// </summary>
    public class VisitTrack : DBObject
    {
        /// <summary>
        /// 分页取得访问轨迹，filter和sort为DataTable的筛选和排序表达式，pages为总页数
        /// </summary>
        public DataTable GetList(Int32 page, Int32 pagesize, String filter, String sort, out Int32 pages)
        {
            BrineDor.LiveServicesVisitTrack.VisitTrack webservice = new BrineDor.LiveServicesVisitTrack.VisitTrack();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            Int32 itemCount;
            DataSet ds = webservice.GetList(page, pagesize, filter, sort, out itemCount);
            pages = pagesize > 0 ? (itemCount + pagesize - 1) / pagesize : 0;
            return ds.Tables[0];
        }
    }
}
