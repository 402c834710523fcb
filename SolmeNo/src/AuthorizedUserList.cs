/*
 * Keeps an in-memory list of user name and password pairs approved for one client, each valid for
 * iTimeOut seconds after it is added. AddAuthorizedUser records a pair with the current request's
 * host address and host name, and IsAuthorized accepts only an unexpired entry that matches all
 * four values. The list lives in ASP.NET application state, and every read or change goes through
 * _objLock.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace SolmeNo
{
    public static class AuthorizedUserList
    {
        /// <summary>
        /// Lifetime of an entry in seconds; 300 means an entry stops matching five minutes after it
        /// was added.
        /// </summary>
        private const int iTimeOut = 300;

        private class AuthorizedUser
        {
            public string UserName = "";
            public string Password = "";
            public string IPAddress = "";
            public string HostName = "";
            public DateTime ExpirationDate = DateTime.MinValue;
        }

        private static List<AuthorizedUser> _objAuthorizedUsers;

        private static readonly object _objLock = new object();

        /// <summary>
        /// Needs HttpContext.Current. On first use it takes the list from application state, or
        /// creates one and stores it there, then keeps it in the static field for later calls.
        /// </summary>
        private static List<AuthorizedUser> AuthorizedUsers
        {
            get
            {
                lock (_objLock)
                if (_objAuthorizedUsers == null)
                {
                    _objAuthorizedUsers = (List<AuthorizedUser>)HttpContext.Current.Application["PIPAuthListObject"];
                    if (_objAuthorizedUsers == null)
                    {
                        _objAuthorizedUsers = new List<AuthorizedUser>();
                        HttpContext.Current.Application.Add("PIPAuthListObject", _objAuthorizedUsers);
                    }
                }
                return _objAuthorizedUsers;
            }
        }

        public static void AddAuthorizedUser(string UserName, string Password)
        {
            AuthorizedUser objAuthUser = new AuthorizedUserList.AuthorizedUser();
            objAuthUser.UserName = UserName;
            objAuthUser.Password = Password;
            objAuthUser.IPAddress = HttpContext.Current.Request.UserHostAddress;
            objAuthUser.HostName = HttpContext.Current.Request.UserHostName;
            objAuthUser.ExpirationDate = DateTime.Now.AddSeconds(iTimeOut);
            lock (_objLock) AuthorizedUsers.Add(objAuthUser);
            // Each add also removes every entry whose expiration has already passed, so the list
            // does not grow with stale pairs.
            AuthorizedUserList.CleanUp();
        }

        public static bool IsAuthorized(string UserName, string Password)
        {
            bool blnValid = false;
            lock (_objLock)
            {
            AuthorizedUser objAuthUserFound = AuthorizedUsers.Find(delegate(AuthorizedUser auToFind)
            {
                // The entry must match the current request's host address and host name as well as
                // the credentials, so a pair added from one client does not authorize another.
                return auToFind.UserName == UserName && auToFind.Password == Password && auToFind.IPAddress == HttpContext.Current.Request.UserHostAddress && auToFind.HostName == HttpContext.Current.Request.UserHostName;
            });
            if (objAuthUserFound != null)
            {
                if (objAuthUserFound.ExpirationDate > DateTime.Now)
                {
                    blnValid = true;
                }
                else
                {
                    // An expired match is removed here, and the call returns false.
                    AuthorizedUsers.Remove(objAuthUserFound);
                }
            }
            }

            return blnValid;
        }

        public static void CleanUp()
        {
            lock (_objLock) AuthorizedUsers.RemoveAll(delegate(AuthorizedUser auToRemove) { return auToRemove.ExpirationDate < DateTime.Now; });
        }
    }
}
