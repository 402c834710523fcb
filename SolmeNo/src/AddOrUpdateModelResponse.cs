/*
 * Result of ESN_Model.AddOrUpdateModel: a success flag and either a resource message or the
 * exception's message.
 */
using System;

namespace SolmeNo {
    public class AddOrUpdateModelResponse {
        public Boolean IsSuccess;
        public String ResponseMessage;
    }
}
