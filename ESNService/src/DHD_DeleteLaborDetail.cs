/*
 * Carries the integer id of a labor detail and a list of key/value pairs, both as data-contract
 * members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
   public class DHD_DeleteLaborDetail
    { 
    [DataMember]
    public int LaborDetailID;

    [DataMember]
    public List<KeyValuePair<string, string>> aAdditionalParameters;

    }
}
