using System.Windows.Forms;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 公司的常用语
    /// </summary>
    internal class GeneralClass : Ellanor.Live.DAL.StapleMessage
    {
        public GeneralClass(int id)
            : base(id)
        {
        }

        public GeneralClass(int companyId, string title, string message)
            : base(companyId, title, message)
        {
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Message
        {
            get { return msg; }
            set { msg = value; }
        }

        protected override string GetConnString()
        {
            return new conClass().sqlConstr();
        }
    }

    /// <summary>
    /// 常用语树的节点：CID为常用语ID，PID为上级节点ID，Content为常用语内容
    /// </summary>
    public class myTreeNode : TreeNode
    {
        private string cid;
        private string pid;
        private string nodeType;
        private string content;

        public string CID
        {
            get { return cid; }
            set { cid = value; }
        }
        public string PID
        {
            get { return pid; }
            set { pid = value; }
        }
        public string NodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
