using System;
using System.Collections;
using System.Net;

namespace MSTLibrary
{
    /// <summary>
    /// 即时通讯的一个用户：状态0为离线，其他为在线(1联机、2接听电话、3外出就餐、4暂时离开、5工作中)
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public delegate void userStateChangedEventHandler(object sender);
        public delegate void userNameChangedEventHandler(object sender);
        public delegate void userIdChangedEventHandler(object sender);

        [field: NonSerialized]
        public event userStateChangedEventHandler userStateChanged;
        [field: NonSerialized]
        public event userNameChangedEventHandler userNameChanged;
        [field: NonSerialized]
        public event userIdChangedEventHandler userIdChanged;

        private static readonly string[] stateNames = { "(离线)", "", "(接听电话)", "(外出就餐)", "(暂时离开)", "(工作中)" };

        private int state = 0;
        private string _userName = "";
        private string _userID = "";

        public IPAddress IP = IPAddress.Loopback;
        public int Port = 0;
        public int depId = 0;
        public int orderID = 0;

        public UserInfo()
        {
        }

        public int State
        {
            get { return state; }
            set
            {
                if (state == value) return;
                state = value;
                if (userStateChanged != null) userStateChanged(this);
            }
        }

        public string userName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                if (userNameChanged != null) userNameChanged(this);
            }
        }

        public string UserID
        {
            get { return _userID; }
            set
            {
                _userID = value;
                if (userIdChanged != null) userIdChanged(this);
            }
        }

        /// <summary>
        /// 显示在名字后面的状态说明
        /// </summary>
        public string StateInfo
        {
            get { return state >= 0 && state < stateNames.Length ? stateNames[state] : ""; }
        }
    }

    /// <summary>
    /// 用户列表
    /// </summary>
    [Serializable]
    public class UserCollections : CollectionBase
    {
        public UserInfo find(string userId)
        {
            foreach (UserInfo u in this)
            {
                if (u.UserID == userId)
                    return u;
            }
            return null;
        }
    }
}
