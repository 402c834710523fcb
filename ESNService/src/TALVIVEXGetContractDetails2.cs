using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Class: TALVIVEXGetContractDetails2
    /// Description: This serialized class will be passed back to the web service containing the contract details.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetContractDetails2 : List<talviVexGetContractDetails2>
    {
    }
}
