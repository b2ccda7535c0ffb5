using System.Windows.Forms;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 双缓冲的列表，刷新时不闪烁
    /// </summary>
    public class ListViewDouble : ListView
    {
        public ListViewDouble()
        {
            this.DoubleBuffered = true;
        }
    }

    /// <summary>
    /// 访客列表的一行，记下它属于哪位客服的列表
    /// </summary>
    public class NewListItem : ListViewItem
    {
        private string flagLayout;
        public string FlagLayout
        {
            get { return flagLayout; }
            set { flagLayout = value; }
        }
    }
}
