using System;
using System.Windows.Forms;

namespace NetWorkStatus
{
    /// <summary>
    /// 系统环境信息，连接失败时记入日志
    /// </summary>
    internal class SystemInfo
    {
        public string systeminfo()
        {
            string info = "\r\n操作系统:" + Environment.OSVersion;
            info += "\r\n机器名:" + Environment.MachineName;
            info += "\r\n处理器数:" + Environment.ProcessorCount;
            info += "\r\n运行库版本:" + Environment.Version;
            info += "\r\n程序内存:" + (Environment.WorkingSet / 1024 / 1024) + "MB";
            info += "\r\n程序目录:" + Application.StartupPath;
            return info + "\r\n";
        }
    }
}
