/*
 * Reads visit-track records with the application's connection string from conClass. The static
 * GetList returns one company's visits for a single caller, newest id first.
 */
using Ellanor.Live.BLL;
using Ellanor.Live.DAL;
using System.Data;

namespace SOLTAVEL.dataprocess
{
    internal class ClietnTrackClass : Ellanor.Live.DAL.VisitTrack
    {
        protected override string GetConnString()
        {
            conClass sqlC = new conClass();
            return sqlC.sqlConstr();
        }

        #region 扩充方法

        /// <summary>
        /// 取得访问记录
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="callerId"></param>
        /// <returns></returns>
        public static DataTable GetList(int companyId, int callerId)
        {
            int publicPages;

            // A single page of 10000 rows, sorted by id descending, caps the result, and the page
            // count is thrown away.
            DataTable resultDt = new ClietnTrackClass().GetList(1, 10000, "companyId=" + companyId + " and callerId=" + callerId, "id desc", out publicPages);
            return resultDt;
        }

        #endregion
    }
}
