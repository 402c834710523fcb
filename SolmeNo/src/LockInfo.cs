/*
 * Describes a lock on a checked-out record and builds the text shown to users about it. Callers
 * set the fields, including iLocked, UserName and CheckOutDate, then call UpdateLockMessage to
 * rebuild LockMessage; later field changes leave the message stale until it is called again.
 */
using System;

namespace SolmeNo
{
    public class LockInfo
    {
        public int Module;
        public int RecordID;
        public string CompanyID;
        public string UserName;
        public DateTime CheckOutDate;
        public int iLocked;
        public string LockMessage;

        public LockInfo()
        {
        }

        public LockInfo(int iModule, int iRecordID, string sCompanyID)
        {
            Module = iModule;
            RecordID = iRecordID;
            CompanyID = sCompanyID;
        }

        public void UpdateLockMessage()
        {
            // Any positive iLocked counts as locked; zero or negative clears the message.
            if (iLocked > 0)
            {
                string sEntity = "";
                // Module codes 1 to 7 pick the noun; any other value, including the default 0,
                // yields "entity".
                switch (Module)
                {
                    case (1):
                        sEntity = "sales order";
                        break;
                    case (2):
                        sEntity = "purchase order";
                        break;
                    case (3):
                        sEntity = "work order";
                        break;
                    case (4):
                        sEntity = "contract";
                        break;
                    case (5):
                        sEntity = "item";
                        break;
                    case (6):
                        sEntity = "equipment";
                        break;
                    case (7):
                        sEntity = "transfer order";
                        break;
                    default:
                        sEntity = "entity";
                        break;
                }
                // Lines are joined with CRLF and the date uses the current culture's default
                // format.
                LockMessage = "The " + sEntity + " is currently in use in e-automate\r\nUser: " + UserName + "\r\nSince: " + CheckOutDate.ToString();
            }
            else
                LockMessage = "";
        }
    }
}
