using Ellanor.Live.BLL;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 客服及其权限
    /// </summary>
    internal class ServicerClass : Ellanor.Live.DAL.Servicer
    {
        public ServicerClass(int id)
            : base(id)
        {
        }

        /// <summary>
        /// 是否有某项权限，管理员有全部权限
        /// </summary>
        public bool checkPopedom(ServicerPopedom popedom)
        {
            return isManager || (this.popedom & (int)popedom) == (int)popedom;
        }

        protected override string GetConnString()
        {
            return new conClass().sqlConstr();
        }
    }
}
