using System;
using System.Net;

namespace Ellanor.Live.QuasaTia
{
    /// <summary>
    /// 客服登录。所有Web服务调用共用同一个Cookie容器，登录得到的会话由它带到之后的每个调用。
    /// </summary>
    public class LoginClass
    {
        private LoginClass()
        {
        }

        public static CookieContainer CookiesCon = new CookieContainer();

        /// <summary>
        /// 登录，成功返回客服ID并给出会话ID和公司名称，帐号或密码错误返回0
        /// </summary>
        public static Int32 Login(String company, String account, String password, out String session, out String companyName)
        {
            BrineDor.LiveServicesLogin.Login webservice = new BrineDor.LiveServicesLogin.Login();
            webservice.CookieContainer = CookiesCon;
            return webservice.ServicerLogin(company, account, password, out session, out companyName);
        }
    }
}
