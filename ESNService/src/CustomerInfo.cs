/*
 * Carries a customer number, a last audit date and a list of key/value pairs, all marked as
 * data-contract members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
	[DataContract]
	public class CustomerInfo
	{
		[DataMember]
		public string customerNumber;
		[DataMember]
		public DateTime lastAuditDate;
		/// <summary>
		/// The field is private and has no accessor, but the data-contract serializer still reads
		/// and writes it because it carries DataMember.
		/// </summary>
		[DataMember]
		private List<KeyValuePair<string, string>> additionalParameters;
	}
}
