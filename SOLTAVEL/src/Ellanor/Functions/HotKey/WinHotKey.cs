/*
 * Registers and releases one system-wide hotkey for a window through user32 calls. HotKeySettings
 * saves the requested modifiers and key, folds the four booleans into a KeyModifiers bit mask, and
 * passes it with the window handle and the fixed id 100 to RegisterHotKey. UnSetHotKey releases
 * that id, so it must get the same handle that was registered.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;  // 用其中的DllImport属性

namespace Ellanor.Functions.HotKey
{
    /// <summary>
    /// （1）按下快捷键时（即按键按下时），会向所在线程发送一个WM_HOTKEY消息（接收进程对消息的处理就是抓住此消息），也就是说要在程序的主线程中加一个WM_HOTKEY的消息处理函数
    /// 
    /// （2）注册快捷键（程序初使化时，就要把快捷键注册好）[DllImport("User32.dll")]  
    ///  public extern static int RegisterHotKey(int hWnd,int id,uint fsModifiers,Keys vk);    FSModifiers:你所提供的修饰键，它可以是下列数值的组合： 0x0001：ALT 0x0002：CTRL 0x0004:SHIFT 0x0008：Windows 0x4000：防止当热键重复按下时重复触发该事件  vk:定义快捷键的虚拟按键码，大小写字符等同
    /// 返回值：成功：非零值 失败：0 
    /// 
    /// （3）取消注册快捷键（注册快捷键的方法，程序关闭时，记得取消已注册的快捷键）[DllImport("User32.dll")]  
    ///  public extern static bool UnregisterHotKey(int hWnd,int id)
    /// 返回值：成功：true失败：false
    /// </summary>
    #region 快捷键相关
    public class WinHotKey   // 快捷键的类
    {
        [Flags]
        public enum KeyModifiers     // Flags特性表示可以一次设置下面的几个值
        {
            None = 0,     // 枚举值从“0”开始增加，也可以手动设置值，显式设置的会覆盖的枚举成员的值
            /// <summary>
            /// Each member is a separate bit matching RegisterHotKey's modifier values, so the enum
            /// is passed to the API as its plain integer.
            /// </summary>
            Alt = 1,
            Control = 2,
            Shift = 4,
            Windows = 8
        }

        /// <summary>
        /// SetLastError keeps the Win32 error code after a false return, readable through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);     // 让快捷键注册生效

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);    // 让注册的快捷键失效
    }

    public class HotKeySettings   // 快捷键的设置类
    {
        bool key_Ctrl = false;       // 我们想设置的快捷键其实是类似Ctrl+Shift+Alt+Windows+“键值”这样的组合，不一定是要全部用到，所以先不设置
        bool key_Shift = false;
        bool key_Alt = false;
        bool key_Windows = false;
        Keys key_other;

        //设置热键
        public void SetHotKey(bool bCtrl, bool bShift, bool bAlt, bool bWindows, Keys nowKey, IntPtr Handle) //传递所有要设置的键
        {
            try
            {
                key_Alt = bAlt;    // 进行快捷键类私有成员的赋值
                key_Ctrl = bCtrl;
                key_Shift = bShift;
                key_Windows = bWindows;
                key_other = nowKey;

                WinHotKey.KeyModifiers nowMod = WinHotKey.KeyModifiers.None;   // 初始化没有键被按下

                // Example: bCtrl and bShift true give Control|Shift = 2|4 = 6.
                if (key_Ctrl) nowMod |= WinHotKey.KeyModifiers.Control;    // |=表示或赋值运算，即nowMod |= WinHotKey.KeyModifiers.Control就相当于说nowMod = nowMod | WinHotKey.KeyModifiers.Control
                if (key_Alt) nowMod |= WinHotKey.KeyModifiers.Alt;
                if (key_Shift) nowMod |= WinHotKey.KeyModifiers.Shift;
                if (key_Windows) nowMod |= WinHotKey.KeyModifiers.Windows;

                // Registration returns false if, for example, another registration already holds
                // the same key combination.
                if (!WinHotKey.RegisterHotKey(Handle, 100, nowMod, nowKey))     // 在主线程中注册快捷键，分配给这个键的id值为100
                    MessageBox.Show("快捷键定义错误！");
            }
            catch
            {
                // Exceptions get the same message as a refused registration, so the user cannot
                // tell the two apart.
                MessageBox.Show("快捷键定义错误！");
            }
        }

        //注销热键
        public void UnSetHotKey(IntPtr Handle)
        {
            // The result is ignored, so calling this when nothing is registered does nothing
            // visible.
            WinHotKey.UnregisterHotKey(Handle, 100);  // 取消热键注册
        }
    }
    #endregion

}
