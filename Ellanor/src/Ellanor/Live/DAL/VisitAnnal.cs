using System;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 访问记录
    /// </summary>
    public class VisitAnnal : DBObject
    {
        protected Int32 id;

        public VisitAnnal(Int32 id)
        {
            this.id = id;
        }
    }
}
