/*
 * Tests XMLTransformer. A DataSet, or null, is serialised and run through an XSLT file placed in
 * the app folder. A sheet that cannot be found fails with an ApplicationException saying why. The
 * date helpers format parsable input and give empty text for unparsable or null dates.
 */
using System;
using System.Data;
using System.IO;
using DG.Utils;
using Xunit;

namespace Backend.Tests.DG.Utils
{
    public class XMLTransformerTests
    {
        /// <summary>
        /// The sheet outputs plain text: "rows=" followed by the number of children of the root
        /// element's children, which here are the DataSet's row elements.
        /// </summary>
        private const string Xsl = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:output method='text'/>"
            + "<xsl:template match='/'>rows=<xsl:value-of select='count(/*/*)'/></xsl:template></xsl:stylesheet>";

        [Fact]
        public void DataSetGoesThroughTheSheetInstalledBesideTheApp()
        {
            // A unique file name keeps runs from colliding, and the file is deleted in finally.
            string id = "dgutils_test_" + Guid.NewGuid().ToString("N") + ".xslt";
            // The transformer builds the path with a backslash; writing under the same text finds it with or without MONO_IOMAP.
            string path = global::DG.Environment.Common.ExecutingAppPath + "\\" + id;
            File.WriteAllText(path, Xsl);
            try
            {
                DataSet ds = new DataSet("root");
                DataTable t = ds.Tables.Add("row");
                t.Columns.Add("a");
                t.Rows.Add("1");
                t.Rows.Add("2");
                // DataSet "root" with table "row" serialises as a root holding two row elements,
                // which gives rows=2. A null DataSet still transforms and counts 0.
                Assert.Equal("rows=2", new XMLTransformer().TransformDataSetFromResource(ds, id, null, null));
                Assert.Equal("rows=0", new XMLTransformer().TransformDataSetFromResource(null, id, null, null));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MissingSheetOrResourceAssemblyThrows()
        {
            XMLTransformer x = new XMLTransformer();
            // With no resource assembly the message says the assembly was not specified. With an
            // assembly given, the message names the resource it looked for, the sheet name
            // prefixed with DG.EA.BL.
            Exception e = Assert.Throws<ApplicationException>(() => x.TransformXMLFromResource("<a/>", "nosuch.xslt", null, null));
            Assert.Contains("Resource assembly not specified", e.Message);
            e = Assert.Throws<ApplicationException>(() => x.TransformXMLFromResource("<a/>", "nosuch.xslt", null, typeof(XMLTransformerTests).Assembly));
            Assert.Contains("DG.EA.BL.nosuch.xslt", e.Message);
        }

        [Fact]
        public void DatesFormatUnlessUnparsableOrNull()
        {
            Assert.Equal(new DateTime(2020, 5, 17).ToString("yyyy-MM-dd"), XMLTransformer.FormatDateTimeCustom("2020-05-17", "yyyy-MM-dd"));
            Assert.Equal("", XMLTransformer.FormatDateShort("not a date"));
            // DateNull written in round-trip form is read back as no date, so the result is empty.
            Assert.Equal("", XMLTransformer.FormatDateShort(global::DG.DB.Utils.Basic.DateNull.ToString("o")));
        }
    }
}
