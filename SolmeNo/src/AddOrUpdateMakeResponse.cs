/*
 * Result of ESN_Make.AddOrUpdateMake: a success flag, with an empty message on success or the
 * exception's message.
 */
using System;

namespace SolmeNo {
    public class AddOrUpdateMakeResponse {
        public Boolean IsSuccess;
        public String ResponseMessage;
    }
}
