/*
 * Implements IInternalContract with no members of its own beyond a static log4net logger named
 * after this class.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Xml.Serialization;
using log4net;
using System.Reflection;

namespace PriviLix.GARBERO.ESNService
{
    public class InternalContract : IInternalContract
    {
        private static readonly ILog _oLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
