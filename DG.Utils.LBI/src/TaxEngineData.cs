/*
 * The tax engine contract. It covers calculating, committing (in two overloads) and cancelling
 * tax, plus loading and saving properties. Verbs lists the keys that OnVerb accepts, and OnVerb
 * runs the command for a key with a payload and returns a string.
 */
namespace DG.Utils.LBI
{
	public interface ITaxEngine
	{
		bool TaxCalcDelayed { get; }
		bool TaxResultsShow { get; }
		int TaxCodeID { get; }

		object CalcTax(object oInvoice);
		void CommitTax(object oInvoice, bool bRollback);
		void CommitTax(object objSCARInvoice, string sTaxTempTransRefNumber, string sTaxCompanyCode, object cTaxTotalAmount, object cTaxTotalTax);
		void CancelTax(string sTempTransNumber, string CompanyCode);
		string TaxCompanyCode(object oInvoice);

		ITaxEngineProperties Properties { get; }
		void PropertiesLoad();
		void PropertiesSave(object props);
		string OnVerb( string sKey, object payload );
		string[] Verbs { get; }
	}

	public interface ITaxEngineProperties
	{
		bool GetBoolValue(string sName);
		string GetStringValue(string sName);
		int GetIntValue(string sName);
		object GetValue(string sName);
		void SetValue(string sName, object value);
	}
}
