/*
 * Holds a stock position: a quantity, a price, a unit of measure, a status pair and extra
 * key/value pairs.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class tvStockPosition
	{
		/// <summary>
		/// Quantity and price start as null, so "no value given" differs from 0; reading .Value
		/// before either is set throws InvalidOperationException.
		/// </summary>
		private decimal? _quantity;
		private decimal? _price;
		private string _UOM = string.Empty;
		private string _status = string.Empty;
		private string _statusDescription = string.Empty;
		private List<KeyValuePair<string, string>> _additionalParameters;

		public decimal? Quantity
		{
			get { return _quantity; }
			set { _quantity = value; }
		}
		
		public decimal? Price
		{
			get { return _price; }
			set { _price = value; }
		}
		
		public string UOM
		{
			get { return _UOM; }
			set { _UOM = value; }
		}
		
		public string Status
		{
			get { return _status; }
			set { _status = value; }
		}
		
		public string StatusDescription
		{
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}
		
		public List<KeyValuePair<string, string>> AdditionalParameters
		{
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
	}
}
