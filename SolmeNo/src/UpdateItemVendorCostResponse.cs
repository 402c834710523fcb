/*
 * Result of UpdateItemVendorCost: a success flag and either a resource message or the exception's
 * message.
 */
using System;

namespace SolmeNo {
    public class UpdateItemVendorCostResponse {
        public Boolean IsSuccess;
        public String ResponseMessage;
    }
}
