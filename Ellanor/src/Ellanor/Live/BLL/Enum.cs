namespace Ellanor.Live.BLL
{
    /// <summary>
    /// 对话来源分类
    /// </summary>
    public enum DialogSourceType
    {
        /// <summary>
        /// These numbers differ from the web service's DialogSourceType, where CD is declared
        /// first. Convert between the two by name, not by number.
        /// </summary>
        Website = 1,
        CD = 2
    }

    /// <summary>
    /// (公司VIP级别)公司级别类型:0免费公司，1普通公司，2为VIP公司
    /// </summary>
    public enum CompanyLevel : byte
    {
        tryMemeber = 0,//免费
        commonMember = 1,//普通
        vipMember = 2//VIP
    }


    /// <summary>
    /// (邀请状态)邀请状态
    /// </summary>
    public enum InfoStatus
    {
        NoAccept = 1,//邀请：未接收
        Accepted = 2,//邀请：已接收
        NoStop = 3,//对话：未中止
        Stoped = 4,//对话：已中止
        NoRecommend = 5,//是否推荐为常用对象：
        Recommend = 6,
        NoNew = 7,//是否为新访客：
        New = 8,
        Matured = 101,//是否成交过：
        Natural = 102,
        TryoutApplying = 201,//申请试用
        Tryout = 202,//试用
        CommomApplying = 203,//申请普通
        Commom = 204,//普通
        VipApplying = 205,//申请VIP
        Vip = 206//VIP
    }

    /// <summary>
    /// Client(工作人员)对话窗口状态枚举值
    /// 1 ::::::::: 寻找对象中
    /// 2 ::::::::: 访客正在排队等待...
    /// 3 ::::::::: 正在与访客 XXXX 对话
    /// 4 ::::::::: 正在与工作人员 XXXX 对话
    /// 5 ::::::::: 正在等待对方接受您的邀请...
    /// </summary>
    public enum DialogStatus
    {
        Looking = 1,
        Waiting = 2,
        TalkingWithOther = 3,
        TalkingWithMe = 4,
        WaitingForOther = 5
    }

    /// <summary>
    /// 权限种类
    /// </summary>
    public enum ServicerPopedom
    {
        /// <summary>
        /// Each right is a single bit, so rights combine with |. For example, DialogAccept |
        /// SeeAnalyse is 5. Without [Flags], ToString on a combination prints the number.
        /// </summary>
        DialogAccept = 1,//对话接受权
        ServicerClose = 1 << 1,//屏蔽其他工作人员对话框的权限
        SeeAnalyse = 1 << 2,//分析工具
        ChangeCommonWord = 1 << 3,//常用语工具
        SeeCorInfo = 1 << 4,//相关信息工具
        SeeServicerList = 1 << 5,//看工作人员
        ChangeSelfInfo = 1 << 6,//修改个人信息权
        SeeHtmlCode = 1 << 7,//HTML代码权
        SeeStyleSettings = 1 << 8,//看客户端设置界面权限
        ChangeStyleSettings = 1 << 9,//改客户端设置界面权限
        SeeLeaveWord = 1 << 10,//看留言
        AnswerLeaveWord = 1 << 11,//回复留言
        SeeCallingCard = 1 << 12,//名片夹看的权限
        ChangeCallingCard = 1 << 13,//名片夹改的权限
        ChangeCallingCardSort = 1 << 14,//改名片夹分类的权限
    }

    /// <summary>
    /// 邀请窗口风格枚举
    /// </summary>
    public enum InviteWinStyle
    {
        Default = 1
    }

    public enum Language
    {
        CHS = 1,
        CHC = 2,
        EN = 3
    }


    /// <summary>
    /// 性别
    /// </summary>
    public enum Sex
    {
        /// <summary>
        /// female is 0, the enum's default value, so an unset Sex reads as female.
        /// </summary>
        male = 1,
        female = 0
    }

    /// <summary>
    /// 事件类型，用于HTML文档事件处理
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// DomEvents.CancelEvent parses these names as strings, so renaming one breaks callers that
        /// pass the old name. BindEvent has a case for each value.
        /// </summary>
        Click = 1,
        DoubleClick = 2,
        Drag = 3,
        DragEnd = 4,
        DragLeave = 5,
        DragOver = 6,
        Focusing = 7,
        GotFocus = 8,
        KeyDown = 9,
        KeyPress = 10,
        KeyUp = 11,
        LosingFocus = 12,
        LostFocus = 13,
        MouseDown = 14,
        MouseEnter = 15,
        MouseLeave = 16,
        MouseMove = 17,
        MouseOver = 18,
        MouseUp = 19
    }
}

namespace Ellanor.Functions
{
    /// <summary>
    /// 分页风格枚举
    /// </summary>
    public enum PagingStyle
    {
        Default = 0
    }
}
