/*
 * Named serializable list type whose elements are talviVexIsFeatureEnabled entries.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXIsFeatureEnabled : System.Collections.Generic.List<talviVexIsFeatureEnabled> { }
}
