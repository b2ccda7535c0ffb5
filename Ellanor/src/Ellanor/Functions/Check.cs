/*
 * Static helpers for web form input: compare a submitted captcha code with the value kept in the
 * session, test account names and email strings against regular expressions, check whether a file
 * name has a web image extension, and build a script tag that writes the captcha image. All
 * members are static and the constructor is private, so the class is used only through its type
 * name.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;

namespace Ellanor.Functions
{
    /// <summary>
    /// 常用检验
    /// </summary>
    public class Check
    {
        private Check()
        { }
        /// <summary>
        /// 匹配验证码
        /// </summary> 
        /// <param name="code">被匹配的字符串</param>
        /// <param name="SessionName">Session的名称</param>
        public static bool CheckCodeValidate(string code, string SessionName)
        {
            // The code is upper-cased before the compare, so a match needs the session value
            // stored upper-case: "ab12" becomes "AB12" and matches only a stored "AB12". A null
            // code throws here, before the session is read.
            code = code.ToUpper();

            // A missing session entry, such as an expired session, returns false instead of
            // failing on ToString below.
            if (System.Web.HttpContext.Current.Session[SessionName] == null)
            {
                return false;
            }

            string s = System.Web.HttpContext.Current.Session[SessionName].ToString();
            if (code == s) return true;
            return false;
        }
        /// <summary>
        /// 匹配字母、数字、下划线
        /// </summary>
        public static bool CheckAccount(string str)
        {
            // The whole string must be one or more ASCII letters, digits or underscores, so
            // "user_1" passes while "user-1" and the empty string fail.
            Regex r = new Regex("^[A-Za-z0-9_]+$");
            if (r.IsMatch(str)) return true;
            return false;
        }
        /// <summary>
        /// 获取验证码图片Java脚本
        /// </summary>
        /// <param name="imageUrl">Url</param>
        public static string GetCheckCodeImage(string imageUrl)
        {
            // Uses a default size of 50 by 25.
            return GetCheckCodeImage(imageUrl, 50, 25); 
        }

        /// <summary>
        /// 获取验证码图片Java脚本
        /// </summary>
        /// <param name="imageUrl">Url</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        public static string GetCheckCodeImage(string imageUrl, int width, int height)
        {
            // Placeholders are filled by plain text replacement. The script adds a random number
            // from 0 to 10000 as the c query value, so each page load asks for a different URL and
            // the browser does not reuse a cached image.
            string script = "<SCRIPT LANGUAGE=\"JavaScript\"><!--\t\nvar numkey = Math.random(); numkey = Math.round(numkey*10000);document.write(\"<img id='MN_CheckCodeImg' src='#url#?c=\"+ numkey +\"' width='#width#' height='#height#' align='absmiddle'>\");\t\n//--></SCRIPT>";
            script = script.Replace("#url#", imageUrl);
            script = script.Replace("#width#", width.ToString());
            script = script.Replace("#height#", height.ToString());
            return script;
        }
        /// <summary>
        /// 判断是否为Web可见的图片格式
        /// </summary>
        /// <param name="fileName">文件名</param>
        public static bool IsPictureExtension(string fileName)
        {
            string fileExtension = Path.GetExtension(fileName);
            if (fileExtension == null || fileExtension == string.Empty)
                return false;
            string AllowedExtensions = "|.gif|.jpg|.jpeg|.bmp|";
            fileExtension = fileExtension.ToLower();
            // Wrapping the extension in pipes matches only whole entries: ".JPG" lowers to ".jpg"
            // and finds "|.jpg|", but ".jp" looks for "|.jp|" and fails.
            if (AllowedExtensions.IndexOf("|" + fileExtension + "|") > -1)
                return true;
            else
                return false;
        }



        /// <summary>
        ///  是否为Email
        /// </summary>
        /// <param name="mailAddress">邮箱地址</param>
        public static bool IsEmail(string mailAddress)
        {
            Regex regex = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
            return regex.IsMatch(mailAddress);
        }
    }
}
