/*
 * Keeps loginedUser entries in a CollectionBase list and looks them up by user ID, ignoring case.
 */
namespace SOLTAVEL.ServicerTalk.Class
{
    using System;
    using System.Collections;

    public class loginedUserCollention : CollectionBase
    {
        public loginedUserCollention()
        {
        }

        public void add(loginedUser u)
        {
            base.InnerList.Add(u);
        }

        /// <summary>
        /// Walks the list in insertion order and returns the first entry whose userID matches
        /// ignoring case, or null if none does; a null argument or null userID throws.
        /// </summary>
        public loginedUser find(string userId)
        {
            loginedUser user = null;
            foreach (loginedUser u in this)
            {
                if (u.userID.ToLower() == userId.ToLower())
                {
                    user = u;
                    break;
                }
            }
            return user;
        }

        public void Romove(loginedUser u)
        {
            base.InnerList.Remove(u);
        }
    }
}
