/*
 * Ties the CallingCard record to the application's connection string and adds static helpers for
 * reading cards. GetList pages through the base list query and drops its page count.
 * GetDetailByCallerId uses that list to find a card id and then builds and loads an instance.
 * getModelByDataRow fills an instance straight from a row it is given, with no query of its own.
 * Every database call goes through GetConnString, which reads the string from conClass.
 */
using System;
using System.Data;

using Ellanor.Live.DAL;
using Ellanor.Live.BLL;

namespace SOLTAVEL.dataprocess
{
    internal class ClientCardClass : Ellanor.Live.DAL.CallingCard
    {
        public ClientCardClass(int id)
            : base(id)
        { }

        /// <summary>
        /// The base class calls this for its connection string, and each call creates a new
        /// conClass to produce it.
        /// </summary>
        protected override String GetConnString()
        {
            conClass sqlC = new conClass();
            return sqlC.sqlConstr();
        }

        #region 扩展方法

        /// <summary>
        /// 获取名片信息
        /// </summary>
        /// <param name="page"></param>
        /// <param name="pagesize"></param>
        /// <param name="filter"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public static DataTable GetList(int page, int pagesize, string filter, string sort)
        {
            // The base method reports the page count through this out value, and it is discarded
            // here.
            int publicPages;
            // The instance built with id 0 serves only to reach the instance GetList; its own
            // record is never loaded.
            DataTable resultDt = new ClientCardClass(0).GetList(page, pagesize, filter, sort, out publicPages);
            return resultDt;
        }

        /// <summary>
        /// 通过CallerId获取实例
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        public static ClientCardClass GetDetailByCallerId(int callerId)
        {
            // The filter is built by joining the callerId into text, and page 1 with size 1 means
            // only the first matching row is used.
            DataTable resultDt = ClientCardClass.GetList(1, 1, "callerId=" + callerId, "");
            // When no card matches, the result is null rather than an empty instance, so callers
            // must check for it.
            if (resultDt.Rows.Count == 0) return null;
            ClientCardClass result = new ClientCardClass((int)resultDt.Rows[0]["id"]);
            // Only the id is known at this point, and LoadDetails fills in the remaining fields
            // for that id.
            result.LoadDetails();
            return result;
        }

        public ClientCardClass(int callerId, int companyId, string name, string nickname, int sex, int sortId, string email, string qq, string msn,
         string tel, string handset, string skype, string website, string address, string remark, string country, string state, string city, int creatServicerid)
            : base(callerId, companyId, name, nickname, sex, sortId, email, qq, msn, tel, handset, skype, website, address, remark, country, state, city, creatServicerid)
        {

        }

        public static ClientCardClass getModelByDataRow(DataRow dr)
        {
            // Each direct cast throws InvalidCastException if a column holds DBNull or a different
            // type, so the row must carry every column listed here with non-null values.
            ClientCardClass model = new ClientCardClass((int)dr["id"]);            
            model.callerId = (int)dr["callerId"];
            model.companyId = (int)dr["companyId"];
            model.cityId = (int)dr["cityId"];
            model.sortId = (int)dr["sortId"];
            model.address = (string)dr["address"];
            model.email = (string)dr["email"];
            model.handset = (string)dr["handset"];
            model.msn = (string)dr["msn"];
            model.name = (string)dr["name"];
            model.nickname = (string)dr["nickname"];
            model.qq = (string)dr["qq"];
            model.remark = (string)dr["remark"];
            model.tel = (string)dr["tel"];
            model.website = (string)dr["website"];
            model.skype = (string)dr["skype"];
            model.sex = (int)dr["sex"];
            model.createServicerId = (int)dr["createServicerId"];
            model.createTime=(DateTime)dr["createTime"];
            model.lastServicerId = (int)dr["lastServicerId"];
            model.lastChangedTime=(DateTime)dr["lastChangedTime"];
            model.sortName = (string)dr["sortName"];
            model.country = (string)dr["country"];
            model.state = (string)dr["state"];
            model.city = (string)dr["city"];
                    
            return model;
        }


        #endregion
    }
}
