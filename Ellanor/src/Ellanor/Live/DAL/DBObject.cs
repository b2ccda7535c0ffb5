using System;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 数据对象基类。数据经由BrineDor的Web服务存取，连接串由客户端的子类提供。
    /// </summary>
    public abstract class DBObject
    {
        protected virtual String GetConnString()
        {
            return null;
        }
    }
}
