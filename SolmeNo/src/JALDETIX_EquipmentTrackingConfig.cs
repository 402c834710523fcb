/*
 * Describes one tracking configuration; the constructor sets the ID to Basic.IDNull instead of the
 * int default of zero.
 */
using DG.DB.Utils;
namespace SolmeNo
{
    public class ESN_EquipmentTrackingConfig
    {
        public int ShTrackingConfigID {get;set;}
        public string TrackingConfigName {get;set;}
        public string Description {get;set;}
        public bool Active {get;set;}
        
        public ESN_EquipmentTrackingConfig()
        {
            ShTrackingConfigID = Basic.IDNull;
        }
    }
}
