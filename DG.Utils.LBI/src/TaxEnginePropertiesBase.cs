/*
 * Subclasses store values through GetValue and SetValue. The typed getters cast GetValue's result,
 * so a value of another type throws, and a null read as bool or int throws too.
 */
namespace DG.Utils.LBI
{
	public abstract class TaxEnginePropertiesBase : ITaxEngineProperties
	{
		// public abstract function
		public abstract void SetValue(string sName, object value);
		public abstract object GetValue(string sName);

		// public virtual functions
		public virtual bool GetBoolValue(string sName){ return (bool)GetValue(sName); }
		public virtual string GetStringValue(string sName) { return (string)GetValue(sName); }
		public virtual int GetIntValue(string sName) { return (int)GetValue(sName); }
	}
}
