using System.Windows.Forms;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 程序的文件位置
    /// </summary>
    internal class GetFilePathClass
    {
        /// <summary>
        /// 程序所在的目录
        /// </summary>
        public static string getfilepath()
        {
            return Application.StartupPath;
        }

        /// <summary>
        /// 对话记录目录的网页路径(用"/"分隔，接在"File:///"之后)
        /// </summary>
        public string getfilewebpath()
        {
            return (getfilepath() + "/chat").Replace("\\", "/").TrimStart('/');
        }
    }
}
