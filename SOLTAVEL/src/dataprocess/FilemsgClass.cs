using System.Collections;
using Ellanor.Live.DAL;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 访客传来的文件通知：每次轮询保存最新的一批，访客列表和对话窗口再取出显示
    /// </summary>
    internal class FilemsgClass
    {
        private static ArrayList filearr = new ArrayList();

        public void SaveFileMsg(UploadFile[] files)
        {
            ArrayList latest = new ArrayList();
            latest.AddRange(files);
            filearr = latest;
        }

        public static ArrayList getfilearr()
        {
            return filearr;
        }
    }
}
