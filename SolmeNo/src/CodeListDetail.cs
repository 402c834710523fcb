/*
 * One code entry: its number, an active flag and a description, all in the wrapper types named in
 * XmlInclude.
 */
namespace SolmeNo
{
    using System.ComponentModel;
    using System.Web.Services;
    using System.Xml.Serialization;
    using SolmeNo.PIPTypes;

    [XmlInclude(typeof(eaCodeType)), XmlInclude(typeof(Bool_ex)), XmlInclude(typeof(String_ex))]
	public class CodeListDetail
	{
        public eaCodeType Number;
        public Bool_ex Active;
        public String_ex Description;
	}
}
