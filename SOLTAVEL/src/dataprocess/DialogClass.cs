namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 对话：接受、转移、结束
    /// </summary>
    internal class DialogClass : Ellanor.Live.DAL.Dialog
    {
        public DialogClass(int id)
            : base(id)
        {
        }

        /// <summary>
        /// 对话的访客ID，LoadDetailsCurrent之后有值
        /// </summary>
        public int callid
        {
            get { return callerId; }
        }

        protected override string GetConnString()
        {
            return new conClass().sqlConstr();
        }
    }
}
