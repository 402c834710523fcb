/*
 * Result of ESN_Item.AddOrUpdateItem: a success flag and either a resource message or the
 * exception's message.
 */
using System;

namespace SolmeNo {
    public class AddOrUpdateItemResponse {
        public Boolean IsSuccess;
        public String ResponseMessage;
    }
}
