using System;

namespace MSTLibrary
{
    /// <summary>
    /// 即时通讯的一个UDP报文：4字节的信息类别，其后是内容。
    /// 类别：1登录(用户ID\t公司ID\t密码MD5)、2离线、3登录成功(上次登录IP\t上次登录时间)、4密码错误、
    /// 5在别处登录、6部门列表、7用户列表、8用户状态(用户ID\t状态\tIP\t端口)、10消息(收信人\t发信人\t内容)、
    /// 12通知所有用户自己离线
    /// </summary>
    public class Msg
    {
        private int infoClass;
        private byte[] content;

        public Msg(int infoClass, byte[] content)
        {
            this.infoClass = infoClass;
            this.content = content ?? new byte[0];
        }

        public int InfoClass
        {
            get { return infoClass; }
            set { infoClass = value; }
        }

        public byte[] Content
        {
            get { return content; }
        }

        public byte[] ToBytes()
        {
            byte[] data = new byte[4 + content.Length];
            BitConverter.GetBytes(infoClass).CopyTo(data, 0);
            content.CopyTo(data, 4);
            return data;
        }

        public static Msg FromBytes(byte[] data)
        {
            byte[] content = new byte[data.Length - 4];
            Array.Copy(data, 4, content, 0, content.Length);
            return new Msg(BitConverter.ToInt32(data, 0), content);
        }
    }
}
