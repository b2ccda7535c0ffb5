using System;
using System.Collections;
using System.Windows.Forms;

namespace SOLTAVEL.ServicerTalk.Class
{
    /// <summary>
    /// 部门，在同事树上显示为"部门名 [在线人数/人数]"
    /// </summary>
    public class exDepartment
    {
        public int depId;
        public int superiorId;
        public int OrderID;
        private string _depName = "";
        private int userCount;
        private int onLine;
        private TreeNode node = new TreeNode();

        public exDepartment()
        {
            node.ImageIndex = 2;
            node.SelectedImageIndex = 2;
        }

        public string depName
        {
            get { return _depName; }
            set { _depName = value; showCount(); }
        }

        public int UserCount
        {
            get { return userCount; }
            set { userCount = value; showCount(); }
        }

        public int onLineUserCount
        {
            get { return onLine; }
            set { onLine = value; showCount(); }
        }

        public TreeNode Node
        {
            get { return node; }
        }

        private void showCount()
        {
            node.Text = _depName + " [" + onLine + "/" + userCount + "]";
        }
    }

    public class exDepartmentCollections : CollectionBase
    {
        public void add(exDepartment dep)
        {
            this.InnerList.Add(dep);
        }

        public exDepartment findDep(int depId)
        {
            foreach (exDepartment dep in this)
            {
                if (dep.depId == depId)
                    return dep;
            }
            return null;
        }
    }

    /// <summary>
    /// 用户自建的群
    /// </summary>
    public class exCustomGroup
    {
        public string groupID = "";
        public string groupName = "";
        public string notice = "";
        public string users = "";
        public string createUserID = "";
        public string createDateTime = "";
    }

    public class exCustomGroupCollections : CollectionBase
    {
        public void add(exCustomGroup group)
        {
            this.InnerList.Add(group);
        }

        public exCustomGroup findGroup(string groupID)
        {
            foreach (exCustomGroup group in this)
            {
                if (group.groupID == groupID)
                    return group;
            }
            return null;
        }
    }
}
