namespace SOLTAVEL.ServicerTalk.Properties
{
    /// <summary>
    /// 客服即时通讯的用户设置，改动后由Program保存
    /// </summary>
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// 与同事对话窗口的大小
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("360, 320")]
        public global::System.Drawing.Size SendMsgFormSize
        {
            get { return ((global::System.Drawing.Size)(this["SendMsgFormSize"])); }
            set { this["SendMsgFormSize"] = value; }
        }
    }
}
