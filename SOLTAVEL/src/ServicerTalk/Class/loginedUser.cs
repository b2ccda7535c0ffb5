/*
 * Holds one remembered login entry in public fields: user ID, password, an md5 string, the last
 * login date and an auto-login flag.
 */
namespace SOLTAVEL.ServicerTalk.Class
{
    using SOLTAVEL.dataprocess;
    using System.Management;

    public class loginedUser
    {
        public bool autoLogin = false;
        public string lastLoginDate = "";
        public string md5 = "";
        public string password = "";
        public string userID = "";

        public loginedUser()
        {
        }
    }
}
