/*
 * Wraps a chat user so that its tree-view node, chat window title and department counts follow the
 * user's data. The constructor hooks the state, name and ID change events to handlers that rewrite
 * the node's text, tooltip, name and icon. The state handler also moves the parent department's
 * online count, using the node's icon as the record of the previous state.
 */
using System;
using MSTLibrary;
using System.Windows.Forms;
using SOLTAVEL.ServicerTalk.Forms;

namespace SOLTAVEL.ServicerTalk.Class
{
    [Serializable]
    public class exUser : UserInfo
    {
        public exUser():base()
        {
            this.InitEvent();
        }
        
        public void InitEvent()
        {
            this.userStateChanged += new UserInfo.userStateChangedEventHandler(exUser_UserStateChanged);
            this.userNameChanged += new UserInfo.userNameChangedEventHandler(exUser_userNameChanged);
            this.userIdChanged += new UserInfo.userIdChangedEventHandler(exUser_userIdChanged);
            // Icon index 0 marks the user as offline, so the first change to a nonzero state adds
            // one to the department's online count.
            this.Node.SelectedImageIndex = 0;
            this.Node.ImageIndex = 0;
        }

        //发送信息窗口  
        [NonSerialized]
        private FormSendMsg _fSendMsg;
        public FormSendMsg fSendMsg
        {
            get
            {
                return this._fSendMsg;
            }
            set
            {
                this._fSendMsg = value;
                // The title is built once from the name, ID and IP at the time of assignment and
                // is not refreshed when they change later. The value must not be null.
                this._fSendMsg.Tag = base.UserID;
                this._fSendMsg.Text = "与 " + base.userName + "(" + base.UserID + ") 对话 ★★★ 对方IP：" + base.IP.ToString();
            }
        }

        //父级部门
        [NonSerialized]
        private exDepartment _parentDep = null;
        public exDepartment parentDep
        {
            get
            {
                return this._parentDep;
            }
            set
            {
                this._parentDep = value;
                // Each assignment adds one to the new department's UserCount and leaves the
                // previous department's count as it was. The value must not be null.
                this._parentDep.UserCount++;
            }
        }

        //TreeNode
        [NonSerialized]
        private TreeNode node = new TreeNode();
        public TreeNode Node
        {
            get
            {
                return this.node;
            }
            set
            {
                this.node = value;
            }
        }




        #region 事件处理
        /// <summary>
        /// State 0 is offline and any other value counts as online. Going online or offline moves
        /// the department's online count by exactly one; a change between online states keeps it.
        /// </summary>
        void exUser_UserStateChanged(Object sender)
        {
            this.Node.Text = this.userName + base.StateInfo;
            
            //更新部门TreeNode中显示的在线人员
            if (this.State == 0)
            {
                this.Node.SelectedImageIndex = 0;
                this.Node.ImageIndex = 0;
                if (this.parentDep != null)
                {
                    this.parentDep.onLineUserCount--;
                }
            }
            else
            {
                // The node's icon still tells whether the user was offline before this change.
                bool wasOffline = this.Node.ImageIndex == 0;
                this.Node.SelectedImageIndex = 1;
                this.Node.ImageIndex = 1;
                if (this.parentDep != null && wasOffline)
                {
                    this.parentDep.onLineUserCount++;
                }
            }
        }

        void exUser_userNameChanged(Object sender)
        {
            this.Node.Text = this.userName + base.StateInfo;
            this.node.ToolTipText = this.userName;
            this.Node.Tag = "1";
        }

        void exUser_userIdChanged(Object sender)
        {
            // TreeNodeCollection key lookups match on Name, so the node can be found by the user
            // ID.
            this.Node.Name = this.UserID;
        }
        #endregion

    }
}
