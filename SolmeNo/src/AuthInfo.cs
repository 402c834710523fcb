/*
 * Groups user, password, company, version and partner token values in one object.
 */
using System;

namespace SolmeNo
{
    public class AuthInfo
    {
        public string User;
        public string Password;
        public string CompanyID;
        public string Version;
        public string PartnerToken;
    }
}
