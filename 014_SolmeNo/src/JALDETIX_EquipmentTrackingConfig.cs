using DG.DB.Utils;
namespace SolmeNo
{
    public class JALDETIX_EquipmentTrackingConfig
    {
        public int ShTrackingConfigID {get;set;}
        public string TrackingConfigName {get;set;}
        public string Description {get;set;}
        public bool Active {get;set;}
        
        public JALDETIX_EquipmentTrackingConfig()
        {
            ShTrackingConfigID = Basic.IDNull;
        }
    }
}
