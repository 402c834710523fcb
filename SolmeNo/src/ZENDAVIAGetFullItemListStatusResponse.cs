/*
 * Response holding a success flag, a message and a file name.
 */
using System;

namespace SolmeNo {
    public class ZENDAVIAGetFullItemListStatusResponse {
        public Boolean IsSuccess;
        public string ResponseMessage;
        public string Filename;
    }
}
