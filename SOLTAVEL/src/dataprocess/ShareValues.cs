/*
 * Holds process-wide state shared by the whole application in static members: company and user
 * identity, session data, visit and message counters, UI flags and a reference to the main form.
 * The properties are plain get/set wrappers with no checks or locking, so any code can overwrite
 * any value at any time. Defaults such as id 1 and name "SERVER" stay in effect until other code
 * assigns real values. A few members are instance members instead, and they behave differently
 * depending on whether their backing field is static.
 */
using System;
using System.Windows.Forms;
namespace SOLTAVEL.dataprocess
{
    internal class ShareValues
    {
        private static string _newvalue;
        /// <summary>
        /// This property only stores and returns the value and raises no event of its own.
        /// </summary>
        public static string newvalue//为了执行数据交换事件所需
        {
            get { return _newvalue; }
            set
            {
                _newvalue = value;
            }
        }

        /// <summary>
        /// This value is kept apart from UserID, and changing one does not change the other.
        /// </summary>
        public static int intuserid = 1;//UseID固定值  
        private static int _CompanyID = 1;//企业ID
        /// <summary>
        /// Both ids start at 1 until login code sets them.
        /// </summary>
        private static int _UserID = 1;//UseID 不可能=1 因为1是系统用户
        private static string _username = "SERVER";//系统管理员
        public static bool bPlaySound = true;//播放声音
        public static bool bWriteErrLog = true;//写入错误日志

        /// <summary>
        /// The name is spelled CommpanyID and is backed by _CompanyID.
        /// </summary>
        public static int CommpanyID
        {
            get { return _CompanyID; }
            set
            {
                _CompanyID = value;
            }
        }
        public static int UserID
        {
            get { return _UserID; }
            set
            {   
                _UserID = value;
            }
        }
        /// <summary>
        /// Because _pretime is public, code can write it directly and bypass PreTime, and until it
        /// is set it holds DateTime.MinValue.
        /// </summary>
        public static DateTime _pretime; //前一鼠标时间
        public static DateTime PreTime
        {
            get { return _pretime; }
            set
            {
                _pretime = value;
            }
        }
        //对话框是否允许置顶
        private static bool _isallowdialog;
        public static bool IsAllowDialog
        {
            get { return _isallowdialog; }
            set
            {
                _isallowdialog = value;
            }
        }
        public static string UserName
        {
            get { return _username; }
            set
            {
                _username = value;
            }
        }

        //添加用户登录后返回 session  

        private static string _session;
        public static string Session
        {
            get { return _session; }
            set
            {
                _session = value;
            }
        }

        //登录账户

        private static string _account;
        public static string Account
        {
            get { return _account; }
            set
            {
                _account = value;
            }
        }

        //会话级别

        private static string _level;
        public static string Level
        {
            get { return _level; }
            set
            {
                _level = value;
            }
        }

        //记录加入窗体
        public static Mainfrm main;  

        //企业短域名

        private static string _weburl;
        /// <summary>
        /// WebUrl stores into _weburl, and the lowercase weburl property stores into a different
        /// field, _url, so setting one leaves the other unchanged.
        /// </summary>
        public static string WebUrl
        {
            get { return _weburl; }
            set
            {
                _weburl = value;
            }
        }

        //搜索选项

        private static int _filte;
        public static int Filte
        {
            get { return _filte; }
            set
            {
                _filte = value;
            }
        }

        //网站访问量

        private static int _visitwebcount;
        public static int VisitWebCount
        {
            get { return _visitwebcount; }
            set
            {
                _visitwebcount = value;
            }
        }

        //今日访问量

        private static int _todayvisitcount;
        /// <summary>
        /// Like the other counters, this one starts at 0 and is only ever changed by callers.
        /// </summary>
        public static int TodayVisitCount
        {
            get { return _todayvisitcount; }
            set
            {
                _todayvisitcount = value;
            }
        }

        //当前访问量

        private static int _currentvisitcount;
        public static int CurrentVisitCount
        {
            get { return _currentvisitcount; }
            set
            {
                _currentvisitcount = value;
            }
        }

        //会话时限

        public static string CompanyName;//当前企业名称
        private static DateTime _mature;
        /// <summary>
        /// Until it is assigned, Mature holds DateTime.MinValue.
        /// </summary>
        public static DateTime Mature
        {
            get { return _mature; }
            set
            {
                _mature = value;
            }
        }

        //是否管理员 2009/3/2

        private static bool _isManager;
        public static bool IsManager
        {
            get { return _isManager; }
            set
            {
                _isManager = value;
            }
        }

        //是否隐藏

        private static bool _isHide;
        public static bool IsHide
        {
            get { return _isHide; }
            set
            {
                _isHide = value;
            }
        }

        //是否在对话框

        private static bool _isDialog;
        public static bool IsDialog
        {
            get { return _isDialog; }
            set
            {
                _isDialog = value;
            }
        }

        //当前客户CSID
        static string _csid;
        /// <summary>
        /// Csid is an instance property over a static field, so a value set through any ShareValues
        /// instance is seen by every other instance.
        /// </summary>
        public string Csid
        {
            get { return _csid; }
            set { _csid = value; }
        }

        //当前登录用户DSID
        static string _dsid;
        /// <summary>
        /// Dsid is shared the same way as Csid.
        /// </summary>
        public string Dsid
        {
            get { return _dsid; }
            set { _dsid = value; }
        }

        //搜索选项
        private string _ssid;
        /// <summary>
        /// Ssid and Sstext use instance fields, so each ShareValues object keeps its own copy of
        /// these values.
        /// </summary>
        public string Ssid
        {
            get { return _ssid; }
            set { _ssid = value; }
        }
        private string _sstext;
        public string Sstext
        {
            get { return _sstext; }
            set { _sstext = value; }
        }

        /// <summary>
        /// These message counters are public fields that start at 0, with no property around them.
        /// </summary>
        public static int nearLeavewordCount=0;
        public static int totalLeavewordCount = 0;

        #region 2009/3/10 企业网址静态值
        static string _url;
        public static string weburl
        {
            get { return _url; }
            set { _url = value; }
        }
        #endregion
    }
}
