using System;
using System.Data;

namespace SOLTAVEL.ServicerTalk.db
{
    /// <summary>
    /// 本地缓存的组织数据：登录记录、部门、用户、自建群
    /// </summary>
    public class DataSetOrganization : DataSet
    {
        public DataSetOrganization()
            : base("DataSetOrganization")
        {
            Table("LoginLog", "userID", typeof(string), "password", typeof(string), "md5", typeof(string), "lastLoginDate", typeof(DateTime), "autoLogin", typeof(bool));
            Table("Departments", "depId", typeof(int), "depName", typeof(string), "superiorId", typeof(int), "OrderID", typeof(int));
            Table("users", "UserID", typeof(string), "userName", typeof(string), "depId", typeof(int), "orderID", typeof(int));
            Table("customGroup", "groupID", typeof(string), "groupName", typeof(string), "notice", typeof(string), "users", typeof(string), "createUserID", typeof(string), "createDateTime", typeof(string));
        }

        private void Table(string name, params object[] columns)
        {
            DataTable table = Tables.Add(name);
            for (int i = 0; i < columns.Length; i += 2)
                table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
        }

        public DataTable LoginLog { get { return Tables["LoginLog"]; } }
        public DataTable Departments { get { return Tables["Departments"]; } }
        public DataTable users { get { return Tables["users"]; } }
        public DataTable customGroup { get { return Tables["customGroup"]; } }
    }
}
