/*
 * These tests turn filter XML rows into SQL WHERE text with CoListDialogFilterSet, turn legacy
 * WHERE text back into rows with LegacyWhereConversion, and convert filters between XML and JSON
 * and old column strings with CoListDialog. SetWithColumns puts filter columns straight into a
 * set, and Row builds one row. A row's logic value joins it to the next row, and a row holding
 * only a logic value closes a group and starts the next one. One test adds to the static macro
 * list and clears it in finally, because every later filter set would see the added macro.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using DG.DB.Utils.ControlBL;
using DG.Exceptions;
using Xunit;

namespace Backend.Tests.DG.DB.Utils
{
    public class ListDialogFilterTests
    {
        // The filter columns normally come from ListDialogFilterColumns_Load; here they are given by hand.
        private static CoListDialogFilterSet SetWithColumns(params string[] keyAliasType)
        {
            // keyAliasType is read in triples of column key, SQL alias and filter data type, so
            // its length must be a multiple of three.
            List<CoListDialogFilterColumn> cols = new List<CoListDialogFilterColumn>();
            for (int i = 0; i < keyAliasType.Length; i += 3)
                cols.Add(new CoListDialogFilterColumn { ColumnKey = keyAliasType[i], SQLAlias = keyAliasType[i + 1], FilterDataType = keyAliasType[i + 2] });
            CoListDialogFilterSet set = new CoListDialogFilterSet();
            // The list is written into the private field by reflection, so no database load is
            // needed.
            typeof(CoListDialogFilterSet).GetField("_objFilterColumns", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(set, cols);
            return set;
        }

        /// <summary>
        /// Field value and alias both get alias. The to attribute is left out when to is null, as
        /// for relations that take one value.
        /// </summary>
        private static string Row(string alias, string rel, string type, string from, string to, string logic)
        {
            return "<row><field value=\"" + alias + "\" alias=\"" + alias + "\"/><relation value=\"" + rel + "\" datatype=\"" + type + "\"/>"
                + "<values from=\"" + from + "\"" + (to == null ? "" : " to=\"" + to + "\"") + "/><logic value=\"" + logic + "\"/></row>";
        }

        [Fact]
        public void FilterXmlBecomesWhereTextWithQuotedLikeAndGroups()
        {
            string xml = "<filter complex=\"false\">" + Row("c.Name", "BEGINSWITH", "STRING", "O'B_", null, "AND")
                + Row("c.Balance", "GREATER", "MONEY", "100", null, "") + "<row><logic value=\"OR\"/></row>"
                + Row("c.City", "NOTEQUAL", "STRING", "", null, "") + "</filter>";
            string where = new CoListDialogFilterSet().CreateWhereStatementFromXML(xml);
            // BEGINSWITH on O'B_ doubles the quote, puts the underscore in brackets so LIKE takes
            // it literally, and adds %. GREATER on MONEY stays unquoted. NOTEQUAL against an empty
            // value becomes IS NOT NULL OR <> ''. The logic-only OR row closes the first group and
            // opens the second.
            Assert.Equal(" WHERE (( (c.Name LIKE 'O''B[_]%')  AND c.Balance > 100 ) OR ( (c.City IS NOT NULL OR c.City <> '') ))", where);
        }

        [Fact]
        public void DialogColumnsGiveTheAliasAndTellWhenTheExtendedFromIsNeeded()
        {
            CoListDialogFilterSet set = SetWithColumns("Customer", "c.Name", "STRING");
            // Setting UseExtendedFrom on the matched column is what must make bFromEx come back
            // true.
            set.FilterColumns[0].UseExtendedFrom = true;
            bool bFromEx;
            // With a dialog type given, the field value Customer is matched to its column and
            // written as that column's alias, c.Name.
            string where = set.CreateWhereStatementFromXML("<filter complex=\"false\" dialogtype=\"Customers\">"
                + Row("Customer", "CONTAINS", "STRING", "x", null, "") + "</filter>", out bFromEx);
            Assert.Equal(" WHERE ( (c.Name LIKE '%x%') )", where);
            Assert.True(bFromEx);
            // Without a dialog type, a field with no alias can't be placed.
            Assert.Throws<ApplicationException>(() => new CoListDialogFilterSet().CreateWhereStatementFromXML(
                "<filter complex=\"false\"><row><field value=\"x\"/><relation value=\"EQUAL\" datatype=\"STRING\"/><values from=\"1\"/><logic value=\"\"/></row></filter>"));
        }

        [Fact]
        public void DateRangesCoverWholeDaysAndMacrosResolve()
        {
            // RANGEONLY restricts the macro to RANGE relations, as the two GetCompatibleMacros
            // checks confirm; its value is a literal DATE.
            CoListDialogFilterSet.StaticAppFilterMacros.Add(new CoListDialogFilterSet.FilterMacroType("TestYearStart", CoListDialogFilterSet.enmColumnType.DATE,
                CoListDialogFilterSet.enmFilterMacroRestriction.RANGEONLY, "2024-01-01", CoListDialogFilterSet.enmColumnType.DATE, CoListDialogFilterSet.enmFilterMacroValueSource.LITERAL));
            try
            {
                CoListDialogFilterSet set = new CoListDialogFilterSet();
                // DisplayKey is the text placed in a row's value in place of a literal; IsMacro
                // recognises it.
                string macro = set.FilterMacros["TestYearStart"].DisplayKey;
                Assert.True(set.IsMacro(macro));
                Assert.Contains(set.FilterMacros["TestYearStart"], set.GetCompatibleMacros(CoListDialogFilterSet.enmColumnType.DATE, CoListDialogFilterSet.enmRelationType.RANGE));
                Assert.DoesNotContain(set.FilterMacros["TestYearStart"], set.GetCompatibleMacros(CoListDialogFilterSet.enmColumnType.DATE, CoListDialogFilterSet.enmRelationType.EQUAL));

                string where = set.CreateWhereStatementFromXML("<filter complex=\"false\">" + Row("d", "RANGE", "DATE", macro, "2024-01-31", "") + "</filter>");
                // The macro resolves to its literal. The range then covers whole days: the start
                // gets midnight, the end gets 11:59:59 PM, and the column is cast to DATE.
                Assert.Equal(" WHERE (CAST(d AS DATE) BETWEEN '01 Jan 2024 12:00:00 AM' AND '31 Jan 2024 11:59:59 PM' )", where);

                // CurrentUserID is present without being added here, and it resolves to the
                // AppUserName value set just before.
                global::DG.Environment.Common.AppUserName = "jdoe";
                where = set.CreateWhereStatementFromXML("<filter complex=\"false\">" + Row("u", "EQUAL", "STRING", set.FilterMacros["CurrentUserID"].DisplayKey, null, "") + "</filter>");
                Assert.Equal(" WHERE ( (u = 'jdoe') )", where);

                // An unknown macro key throws ApplicationException. A STRING range with an empty
                // to value throws InformationalException instead.
                Assert.Throws<ApplicationException>(() => set.CreateWhereStatementFromXML("<filter complex=\"false\">" + Row("d", "RANGE", "DATE", "?{Nope}", "2024-01-31", "") + "</filter>"));
                Assert.Throws<InformationalException>(() => set.CreateWhereStatementFromXML("<filter complex=\"false\">" + Row("s", "RANGE", "STRING", "a", "", "") + "</filter>"));
            }
            finally
            {
                // Clear empties the whole static list, not just the macro added here.
                CoListDialogFilterSet.StaticAppFilterMacros.Clear();
            }
        }

        [Fact]
        public void ComplexFilterIsItsOwnWhereText()
        {
            // A complex filter skips the rows: its where value comes back as it is, with no WHERE
            // keyword added.
            Assert.Equal("a = 1", new CoListDialogFilterSet().CreateWhereStatementFromXML("<filter complex=\"true\"><where value=\"a = 1\"/></filter>"));
        }

        [Fact]
        public void LegacyWhereBecomesFilterRows()
        {
            CoListDialogFilterSet set = SetWithColumns("Name", "C.NAME", "STRING", "Balance", "C.BALANCE", "MONEY");
            // LIKE 'acme%' becomes a BEGINSWITH row with the value upper-cased. BETWEEN becomes a
            // RANGE row with from and to. Each alias is matched back to its column key, and the
            // last argument becomes the filter's name.
            XmlDocument doc = LegacyWhereConversion.GetFilterStateFromQuery(set, "WHERE ((C.NAME LIKE 'acme%') AND (C.BALANCE BETWEEN 10 AND 20))", false, "Big");
            Assert.Equal("<filter complex=\"false\" name=\"Big\">"
                + "<row><field value=\"Name\" alias=\"C.NAME\" /><relation value=\"BEGINSWITH\" datatype=\"STRING\" /><values from=\"ACME\" /><logic value=\"AND\" /></row>"
                + "<row><field value=\"Balance\" alias=\"C.BALANCE\" /><relation value=\"RANGE\" datatype=\"MONEY\" /><values from=\"10\" to=\"20\" /><logic value=\"\" /></row>"
                + "</filter>", doc.OuterXml);
            // The rows it gives make the same WHERE again.
            Assert.Equal(" WHERE ( (C.NAME LIKE 'ACME%')  AND C.BALANCE BETWEEN 10 AND 20 )", new CoListDialogFilterSet().CreateWhereStatementFromXML(doc.OuterXml));
        }

        [Fact]
        public void LegacyWhereLinksLeaveTheValuesWhole()
        {
            CoListDialogFilterSet set = SetWithColumns("Name", "C.NAME", "STRING", "Balance", "C.BALANCE", "MONEY");
            string row = "<row><field value=\"{0}\" alias=\"{1}\" /><relation value=\"{2}\" datatype=\"{3}\" /><values from=\"{4}\" /><logic value=\"{5}\" /></row>";
            // Each parenthesised term becomes one row. The AND between them becomes the first
            // row's logic, and the last row's logic is empty.
            Assert.Equal("<filter complex=\"false\">" + string.Format(row, "Name", "C.NAME", "EQUAL", "STRING", "SANDY", "AND")
                + string.Format(row, "Balance", "C.BALANCE", "GREATER", "MONEY", "1", "") + "</filter>",
                LegacyWhereConversion.GetFilterStateFromQuery(set, "WHERE ((C.NAME = 'Sandy') AND (C.BALANCE > 1))").OuterXml);
            // Top-level ORs become OR on every row but the last, with no logic-only rows between
            // them. A value that begins with the letters OR is kept whole and not read as a link.
            Assert.Equal("<filter complex=\"false\">" + string.Format(row, "Name", "C.NAME", "EQUAL", "STRING", "SANDY", "OR")
                + string.Format(row, "Balance", "C.BALANCE", "GREATER", "MONEY", "1", "OR") + string.Format(row, "Name", "C.NAME", "EQUAL", "STRING", "ORR", "") + "</filter>",
                LegacyWhereConversion.GetFilterStateFromQuery(set, "WHERE ((C.NAME = 'Sandy')) OR ((C.BALANCE > 1)) OR ((C.NAME = 'Orr'))").OuterXml);
        }

        [Fact]
        public void LegacyComplexOrShortWhereKeepsNoRows()
        {
            CoListDialogFilterSet set = SetWithColumns("Name", "C.NAME", "STRING");
            // With the complex flag true, the whole text is kept as the where value and no rows
            // are made.
            Assert.Equal("<filter complex=\"true\"><where value=\"x = 1\" /></filter>", LegacyWhereConversion.GetFilterStateFromQuery(set, "x = 1", true).OuterXml);
            // Text too short to hold WHERE gives an empty non-complex filter.
            Assert.Equal("<filter complex=\"false\" />", LegacyWhereConversion.GetFilterStateFromQuery(set, "WHE").OuterXml);
            // A failure names the WHERE text it was reading.
            Exception e = Assert.ThrowsAny<Exception>(() => LegacyWhereConversion.GetFilterStateFromQuery(SetWithColumns(), "WHERE ((C.NAME = 'x'))"));
            // With no columns set up the conversion fails. The message carries the text after
            // WHERE, including its leading space.
            Assert.StartsWith("Failed to process SQL WHERE:  ((C.NAME = 'x'))", e.Message);
        }

        [Fact]
        public void FilterXmlAndJsonConvertBothWays()
        {
            string xml = "<filter complex=\"false\" name=\"A &quot;b&quot;\">" + Row("n", "EQUAL", "STRING", "1", null, "AND") + Row("m", "RANGE", "INTEGER", "1", "5", "")
                + "<row><logic value=\"OR\" /></row></filter>";
            // The JSON carries both from and to, with to empty where the XML had none. The quotes
            // in the name are escaped with backslashes.
            string json = CoListDialog.XMLFilterToJSON(xml);
            Assert.Equal("{\"name\":\"A \\\"b\\\"\",\"complex\":false,\"rows\":[{\"field\":{\"value\":\"n\",\"alias\":\"n\"},\"relation\":{\"value\":\"EQUAL\",\"datatype\":\"STRING\"},"
                + "\"values\":{\"from\":\"1\",\"to\":\"\"},\"logic\":{\"value\":\"AND\"}},{\"field\":{\"value\":\"m\",\"alias\":\"m\"},\"relation\":{\"value\":\"RANGE\",\"datatype\":\"INTEGER\"},"
                + "\"values\":{\"from\":\"1\",\"to\":\"5\"},\"logic\":{\"value\":\"\"}},{\"logic\":{\"value\":\"OR\"}}]}", json);
            XmlDocument back = CoListDialog.JSONFilterToXMLDoc(json);
            XmlDocument orig = new XmlDocument();
            orig.LoadXml(xml);
            // The empty to values don't come back as attributes, so the rebuilt XML equals the
            // original.
            Assert.Equal(orig.OuterXml, back.OuterXml);

            XmlDocument complex = CoListDialog.JSONFilterToXMLDoc(CoListDialog.XMLFilterToJSON("<filter complex=\"true\"><where value=\"a &lt; 1\"/></filter>"));
            Assert.Equal("<filter complex=\"true\"><where value=\"a &lt; 1\" /></filter>", complex.OuterXml);
            // Malformed XML, and a filter element with no complex attribute, both give an empty
            // string instead of JSON.
            Assert.Equal("", CoListDialog.XMLFilterToJSON("<filter"));
            Assert.Equal("", CoListDialog.XMLFilterToJSON("<filter/>"));
        }

        [Fact]
        public void OldColumnStringsGainFormatHintsAndFeedTheColumnSettings()
        {
            // Each name and justification pair gets a third value of 0, so Name,1 becomes
            // Name,1,0.
            Assert.Equal("Name,1,0,Balance,2,0", CoListDialog.ConvertColumnString("Name,1,Balance,2"));
            Assert.Equal("", CoListDialog.ConvertColumnString(""));
            // A justification that isn't a number throws FormatException.
            Assert.Throws<FormatException>(() => CoListDialog.ConvertColumnString("Name,left"));

            CoListDialog dlg = new CoListDialog();
            // The column string names Name twice, and the second becomes Name1, so the setting
            // keys stay unique.
            dlg.InitQueryValues("SELECT c.ID, c.Name, c.Balance, c.Name2 ", " FROM Customers c ", "", "Name,1,Balance,2,Name,0", "", "");
            Assert.Equal(new[] { "Name", "Balance", "Name1" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<string>(dlg.ColumnSettings.Keys)));
            Assert.Equal(2, ((ColumnInfo)dlg.ColumnSettings["Balance"]).ColumnJustification);
            // ColumnDataField gives the SELECT expression behind a column name.
            Assert.Equal("c.Balance", dlg.ColumnDataField("Balance"));
            // The first SELECT column, c.ID, is taken as the ID field.
            Assert.Equal("c.ID", dlg.IDDataField);
            // A plain SELECT with a FROM is not a procedure type.
            Assert.False(dlg.IsProcType);
        }
    }
}
