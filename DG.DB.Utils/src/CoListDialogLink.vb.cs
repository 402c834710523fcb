/*
 * Holds one link from a source list dialog to a destination dialog, with a filter column on each
 * side. Setting a filter column key stores it in localization-key form and clears the cached
 * localized name. SourceFilterColumn and DestFilterColumn then localize that key again on their
 * next read and keep the result. GetGUILinkName builds its label from the title and both localized
 * names.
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
				public class CoListDialogLink
				{
					public int ListDialogLinkID;
					public bool SourceUseExtendedFrom;
					public bool DestUseExtendedFrom;
					public int DestInterfaceObjectID;
					public string SourceDialogType = string.Empty;
					public string DestDialogType = string.Empty;
					public string DestDialogTitle = string.Empty;
					private string _sSourceFilterColumnKey = string.Empty;

					public string SourceFilterColumnKey {
						get { return _sSourceFilterColumnKey; }
						set {
							_sSourceFilterColumnKey = global::DG.Resources.Strings.ConvertStringToLocalizationKey(value);
							// Without this reset the getter would keep returning the name
							// localized from the previous key.
							_sSourceFilterColumn = null;
						}
					}
					public string SourceFilterColumnSQL = string.Empty;
					private string _sDestFilterColumnKey = string.Empty;

					public string DestFilterColumnKey {
						get { return _sDestFilterColumnKey; }
						set {
							_sDestFilterColumnKey = global::DG.Resources.Strings.ConvertStringToLocalizationKey(value);
							_sDestFilterColumn = null;
						}
					}
					public string DestFilterColumnSQL = string.Empty;
					public string DestSecuredObjectID = string.Empty;
					private string _sSourceFilterColumn;

					public string SourceFilterColumn {
						get {
							// A null cache means the key has not been localized since it was last
							// set. The first read fills the cache and later reads reuse it.
							if (_sSourceFilterColumn == null) {
								_sSourceFilterColumn = CoListDialogFilterColumn.LocalizeFilterColumnByKey(SourceFilterColumnKey);
							}
							return _sSourceFilterColumn;
						}
					}
					private string _sDestFilterColumn;

					public string DestFilterColumn {
						get {
							if (_sDestFilterColumn == null) {
								_sDestFilterColumn = CoListDialogFilterColumn.LocalizeFilterColumnByKey(DestFilterColumnKey);
							}
							return _sDestFilterColumn;
						}
					}

					public string GetGUILinkName {
						// For example, title "Orders" with columns "Customer" and "Cust ID" gives
						// "Orders :  Customer to Cust ID", with two spaces after the colon.
						get { return DestDialogTitle + " :  " + SourceFilterColumn + " to " + DestFilterColumn; }
					}
				}
			}
		}
	}
}
