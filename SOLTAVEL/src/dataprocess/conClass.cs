namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 数据连接。数据都经由聊天服务的Web服务存取，连接串就是服务的地址。
    /// </summary>
    internal class conClass
    {
        public string sqlConstr()
        {
            return "http://chat.example";
        }
    }
}
