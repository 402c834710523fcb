using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

using DG.Utils;
using System.Reflection;
using DG.Environment;
using System.Xml.XPath;
using System.Data;

using System.Globalization;

namespace DG.Utils
{
	/// <summary>
	/// Applies XSL transforms to XML and datasets.
	/// </summary>
	public class XMLTransformer
	{
		/// <summary>
		/// Gets a dataset into xml and then through a specified tranform
		/// </summary>
		/// <param name="sResourceID"></param>
		/// <param name="ResourceAssembly"></param>
		/// <returns></returns>
		public string TransformDataSetFromResource(DataSet ds, string sResourceID, XsltArgumentList args, Assembly ResourceAssembly)
		{
			string sXML;

			// Only the first table's row count is checked. A null dataset or an empty first table
			// becomes an empty root, so the stylesheet still runs.
			if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				sXML = ds.GetXml();
			}
			else
			{
				sXML = "<?xml version='1.0'?><" + "root></root>";
			}
			return TransformXMLFromResource(sXML, sResourceID, args, ResourceAssembly);
		}
		/// <summary>
		/// Change an XML string by applying a standard transform
		/// </summary>
		/// <param name="sResourceID"></param>
		/// <param name="ResourceAssembly"></param>
		/// <returns></returns>
		public string TransformXMLFromResource(string sXML, string sResourceID, XsltArgumentList args, Assembly ResourceAssembly)
		{
			string sXSL = LoadXMLResource(sResourceID, ResourceAssembly);

			return PrivateTransform(sXML, sXSL, args);
		}

		/// <summary>
		/// A wrapper functioning to fill our resource file
		/// </summary>
		/// <param name="sResourceID"></param>
		/// <param name="ResourceAssembly"></param>
		/// <returns></returns>
		private string LoadXMLResource(string sResourceID, Assembly ResourceAssembly)
		{
			string retval = "";
			// A sheet on disk in the application folder takes precedence over the embedded
			// resource with the same ID.
			if(!LoadXMLFile(sResourceID, out retval))
			{
				retval = UnpackEmbeddedResourceToString(sResourceID, ResourceAssembly);
			}
			return retval;
		}

		/// <summary>
		/// Looks in the application directory (with "xsl." mapped to the xsl folder) for installed xsl sheets matching
		/// the sResourceID designations
		/// sResourceID - The name of the class (more or less)
		/// sXSL - the output of the file
		/// sResourceID mustconform to the typical standard eg. residential.residential
		/// That means that your XSL sheet must be saved with classname.xml  eg residential.xml
		/// </summary>
		/// <param name="sResourceID"></param>
		/// <param name="sXSL"></param>
		/// <returns></returns>
		private bool LoadXMLFile(string sResourceID, out string sXSL)
		{
			sXSL = ""; // default end-state for failed reads.
			// Every "xsl." in the ID becomes the xsl subfolder. Example: "xsl.report.xslt" maps to
			// "<app path>\xsl\report.xslt".
			string sXSLHome = Environment.Common.ExecutingAppPath + "\\" +(sResourceID.Replace("xsl.","xsl\\"));
			// try to find the xsl file in a subfolder
			if(!File.Exists(sXSLHome))
			{
				return false;
			}
			sXSL = File.ReadAllText(sXSLHome);
			
			return true;
		}

		/// <summary>
		/// Opens our embedded resource stream and reads it into a string.
		/// </summary>
		/// <param name="sXMLResourceName"></param>
		/// <returns></returns>
		private string UnpackEmbeddedResourceToString(string sXMLResourceName, Assembly ResourceAssembly)
		{
			if (ResourceAssembly == null)
			{
				throw new ApplicationException("Resource assembly not specified, unable to load resources...");
			}			

			// Embedded names are looked up under this fixed prefix, so the ID must be given
			// relative to it.
			sXMLResourceName = "DG.EA.BL." + sXMLResourceName;
			Stream xmlstream = ResourceAssembly.GetManifestResourceStream(sXMLResourceName);
			if (xmlstream == null)
			{
				throw new ApplicationException("Resource " + sXMLResourceName + " was not loaded");
			}
			using (StreamReader sr = new StreamReader(xmlstream, Encoding.ASCII))
			{
				return sr.ReadToEnd();
			}
		}


		/// <summary>
		/// Converts and XML string through our specified transformation
		/// </summary>
		/// <param name="sXMLDoc"></param>
		/// <param name="sXSLDoc"></param>
		/// <returns></returns>
		private string PrivateTransform(string sXMLDoc, string sXSLDoc, XsltArgumentList args)
		{	
			XmlTextReader reader = new XmlTextReader(new StringReader(sXMLDoc));
			// DTDs are prohibited and resolvers are null for both readers, so neither the data nor
			// the stylesheet loads external documents.
			reader.DtdProcessing = DtdProcessing.Prohibit;
			reader.XmlResolver = null;
			XmlTextReader readerStyle = new XmlTextReader(new StringReader(sXSLDoc));			
			readerStyle.DtdProcessing = DtdProcessing.Prohibit;
			readerStyle.XmlResolver = null;
			
			XslCompiledTransform xForm = new XslCompiledTransform();			     
			// The stylesheet is compiled on every call, and nothing is cached.
			xForm.Load(readerStyle);

			StringBuilder strOut = new StringBuilder();

			
			xForm.Transform(reader, args, new StringWriter(strOut));
			
			return strOut.ToString();
		}

		/// <summary>
		/// Transform any string into a short format date
		/// </summary>
		/// <param name="sDate"></param>
		/// <returns></returns>
		public static string FormatDateShort(string sDate)
		{
			return FormatDateTimeCustom(sDate, "d");
		}

		/// <summary>
		/// Transform any string into a format date with custom format
		/// </summary>
		/// <param name="sDate"></param>
		/// <returns></returns>
		public static string FormatDateTimeCustom(string sDate, string sFormat)
		{
			DateTime dtOut = DateTime.Now;
			// Unparsable text or a null-date value gives "". Formatting uses the current culture.
			if (DateTime.TryParse(sDate, out dtOut) && !DG.DB.Utils.Basic.IsDateNull(dtOut))
			{
				return dtOut.ToString(sFormat, CultureInfo.CurrentCulture.DateTimeFormat);
			}
			return "";
		}
		
	}
}
