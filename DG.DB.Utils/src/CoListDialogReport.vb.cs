/*
 * Holds one report offered by a list dialog: its name, description, single parameter name and
 * type, and display name. GetGUILinkName returns the display name.
 */
using DG.DB;
namespace DG
{
	namespace DB
	{
		namespace Utils
		{
			namespace ControlBL
			{
				public class CoListDialogReport
				{
					public int ListDialogReportID;
					public string DialogType = string.Empty;
					public string ReportName = string.Empty;
					public string Description = string.Empty;
					public string ReportParamName = string.Empty;
					public int ReportParamTypeID;
					public string ReportDisplayName = string.Empty;

					public string GetGUILinkName {
						get { return ReportDisplayName; }
					}
				}
			}
		}
	}
}
