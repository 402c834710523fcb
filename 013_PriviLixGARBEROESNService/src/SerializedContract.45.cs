using PriviLix.GARBERO.DAL.BLL;
using log4net;
using System.ServiceModel.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using QuaroVik;
using shDBI;
using shDBU;
using SolmeNo;
using shDAL;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
    }
}
