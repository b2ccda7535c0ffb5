using Ellanor.Live.BLL;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 对话消息：客服发出的消息，和客服轮询新消息(GetListByServicer)
    /// </summary>
    internal class MessageClass : MessageBase
    {
        public MessageClass()
        {
        }

        public MessageClass(int dialogId, string content, bool isServicerSend)
            : base(dialogId, content, isServicerSend)
        {
        }

        protected override string GetConnString()
        {
            return new conClass().sqlConstr();
        }
    }
}
