/*
 * Names a list of callStatus entries as a single serializable type.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
   public class CallStatus: List<callStatus>  
    {   
    }
}
