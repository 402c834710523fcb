using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The internal service contract that InternalContract implements. It has no operations yet,
    /// so nothing hosts it.
    /// </summary>
    [ServiceContract]
    public interface IInternalContract
    {
    }
}
