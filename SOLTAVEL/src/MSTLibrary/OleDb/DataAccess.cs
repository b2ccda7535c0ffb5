namespace MSTLibrary.OleDb
{
    /// <summary>
    /// 聊天记录库的连接串，启动时设定
    /// </summary>
    public class DataAccess
    {
        public static string ConStr;
    }
}
