/*
 * Names a list of gam_MeterReads entries as a single serializable type.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class GAM_MeterReads: List<gam_MeterReads>
    {
    }
}
