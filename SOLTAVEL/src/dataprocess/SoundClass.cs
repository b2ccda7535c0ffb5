using System.IO;
using System.Media;
using System.Windows.Forms;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 提示声音：sound目录下以种类命名的wav文件(msg、wait、CALL、订单提醒)
    /// </summary>
    internal class SoundClass
    {
        public static void NotifySound(string kind)
        {
            if (!ShareValues.bPlaySound)
                return;
            string file = Application.StartupPath + "\\sound\\" + kind + ".wav";
            if (File.Exists(file))
                new SoundPlayer(file).Play();
        }
    }
}
