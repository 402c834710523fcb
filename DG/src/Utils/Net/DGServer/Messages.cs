/*
 * Lists the numeric request codes for DGServer messages: connection requests are 0 to 4 and query
 * requests are 5 to 21. Every member has an explicit value, so inserting or reordering members
 * cannot shift the existing codes.
 */
using DG.Utils.Net;

namespace DG.Utils.Net.DGServer
{
    public enum Messages
    {
        // connection requests
        HELLO = 0,
        KEYINSTALL = 1,
        CONNECT = 2,
        DISCONNECT = 3,
        HEARTBEAT = 4,

        // service (QUERY) requests
        SERVERIDENT = 5,
        COMPANY = 6,
        LICENSEKEY = 7,
        LOADKEY = 8,
        GETNUMBEROFCURRENTUSERS = 9,
        SQLSERVERTIME = 10,
        LOADKEYFROMSTRING = 11,
        TRACEMESSAGE = 12,
        CONTROLLEASE = 13,
        COMPANYLIST = 14,
        BRANCHLIST = 15,
        CHANGESQLPWD = 16,
        SETPORT = 17,
        GETPRODUCTLICENSES = 18,
        TESTEMAIL = 19,
        VALIDATESUBSCRIPTION = 20,
        TERMINATELEASE = 21,
    };
}
