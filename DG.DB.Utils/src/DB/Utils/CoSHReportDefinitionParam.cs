/*
 * Carries one report definition parameter as plain public fields: the link IDs, the default's name
 * and type, and the value. CoSHReportDefinition fills these objects in LoadDetails and reads them
 * in Save.
 */
namespace DG.DB.Utils
{
    /// <summary>
    /// ReportDefinition Parameter.
    /// </summary>
    public class CoSHReportDefinitionParam : DG.Utils.ICoCollectable
    {
        //Member Variables
        public int ReportDefinitionParamID = Basic.IDNull;
        public int ReportDefintionID = Basic.IDNull;
        public int ReportDefinitionParamDefaultID = Basic.IDNull;
        public string ReportDefinitionParamDefault = "";
        public string ParamName = "";
        public int ParamTypeID = Basic.IDNull;
        public string ParamTypeValue = "";

        public CoSHReportDefinitionParam()
        {
            ResetValues();
        }
        /// <summary>
        /// Puts every field back to IDNull or an empty string. The constructor calls it, so a new
        /// object starts in this state.
        /// </summary>
        public void ResetValues()
        {
            ReportDefinitionParamID = Basic.IDNull;
            ReportDefintionID = Basic.IDNull;
            ReportDefinitionParamDefaultID = Basic.IDNull;
            ReportDefinitionParamDefault = "";
            ParamName = "";
            ParamTypeID = Basic.IDNull;
            ParamTypeValue = "";
        }

    }
}
