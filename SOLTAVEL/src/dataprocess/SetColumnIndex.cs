using System.Data;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 访客列表的列：param为在线访客表的列名，colText为列标题，colWidth为列宽
    /// </summary>
    internal class SetColumnIndex
    {
        public static DataTable getInitDT()
        {
            DataTable dt = new DataTable("column");
            dt.Columns.Add("param", typeof(string));
            dt.Columns.Add("colText", typeof(string));
            dt.Columns.Add("colWidth", typeof(int));
            dt.Rows.Add("callerId", "访客ID", 60);
            dt.Rows.Add("callerName", "访客名称", 80);
            dt.Rows.Add("callcount", "访问次数", 60);
            dt.Rows.Add("region", "地区", 80);
            dt.Rows.Add("calltime", "进入时间", 130);
            dt.Rows.Add("servicername", "客服", 70);
            dt.Rows.Add("currentpagetitle", "当前页面", 150);
            dt.Rows.Add("callersource", "来源", 50);
            dt.Rows.Add("lang", "语言", 60);
            return dt;
        }
    }
}
