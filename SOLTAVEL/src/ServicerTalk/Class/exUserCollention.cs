/*
 * Keeps exUser objects in the base list and adds a lookup by user ID.
 */
using System;
using System.Collections.Generic;
using MSTLibrary;


namespace SOLTAVEL.ServicerTalk.Class
{
    [Serializable]
    public class exUserCollention : UserCollections
    {
        public exUserCollention()
        {
        }
        public void add(exUser u)
        {
            this.InnerList.Add(u);
        }
        public void Romove(exUser u)
        {
            this.InnerList.Remove(u);
        }

        public new exUser find(string userId)
        {
            exUser result = null;
            // Each item is cast to exUser, so any other item type in the list throws.
            foreach (exUser u in this)
            {
                // Both IDs are lowercased, so the match ignores case. The first match is returned,
                // or null if there is none.
                if (u.UserID.ToLower() == userId.ToLower())
                {
                    result = u;
                    break;
                }
            }
            return result;
        }
   }
}
