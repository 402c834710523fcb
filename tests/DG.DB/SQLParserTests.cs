/*
 * Drives SQLParser over whole SELECT statements and over fragments. Each test compares the text
 * that Reconstitute and PartialQuery rebuild from the parsed parts, or reads those parts by index.
 * Spacing in the expected strings is exact: the rebuilt text pads its clauses with single and
 * double spaces.
 */
using System;
using DG.DB.Parsing;
using Xunit;

namespace Backend.Tests.DG.DB
{
    public class SQLParserTests
    {
        [Fact]
        public void ParsesASelectAndRebuildsItWholeOrInParts()
        {
            SQLParser p = new SQLParser();
            p.Parse("SELECT a, b AS bb, SUM(c) total FROM t1 INNER JOIN t2 ON t1.id = t2.id WHERE a = 1 AND b LIKE 'x%' ORDER BY b DESC");

            // Rebuilding changes the query's text: fields are joined by bare commas, an implicit
            // alias gets AS, function arguments are spaced out, WHERE is wrapped in two pairs of
            // parentheses, and a DESC that was given is kept.
            Assert.Equal(" SELECT  a,b AS bb,SUM ( c ) AS total  FROM t1 INNER JOIN t2  ON  t1.id = t2.id   WHERE ( (a = 1 AND b LIKE 'x%'))  ORDER BY b DESC ", p.oQuery.Reconstitute());
            // QueryParts flags are combined with | to choose which clauses are rebuilt.
            Assert.Equal(" SELECT  a,b AS bb,SUM ( c ) AS total  FROM t1 INNER JOIN t2  ON  t1.id = t2.id  ", p.PartialQuery(QueryParts.Select | QueryParts.From));
            Assert.Equal(" WHERE ( (a = 1 AND b LIKE 'x%')) ", p.PartialQuery(QueryParts.Where));
            // The alias written without AS, as in SUM(c) total, becomes the name of the third
            // field.
            Assert.Equal("total", p.oQuery.selectPart.selectFields[2].name);
            Assert.Equal("t1", p.oQuery.fromPart.fromSources[0].value);

            p.Parse("SELECT a FROM t GROUP BY a ORDER BY a");
            // An ORDER BY with no direction is rebuilt with ASC.
            Assert.Equal(" SELECT  a  FROM t  GROUP BY a  ORDER BY a ASC ", p.oQuery.Reconstitute());
        }

        [Fact]
        public void PartialParseAcceptsASelectListOrAFromAlone()
        {
            // The list dialogs parse their SELECT list alone and read the fields by index.
            SQLParser p = new SQLParser();
            // The second argument true lets a fragment with no FROM or no SELECT parse.
            p.Parse("SELECT CustomerID, CustomerNumber, CustomerName", true);
            Assert.Equal(new[] { "CustomerID", "CustomerNumber", "CustomerName" }, p.oQuery.selectPart.selectFields.ConvertAll(f => f.value));

            p.Parse("FROM t", true);
            Assert.Equal(" FROM t ", p.oQuery.Reconstitute());
            // Without that flag, the same fragment fails because SELECT is required first.
            ApplicationException ex = Assert.Throws<ApplicationException>(() => p.Parse("FROM t"));
            Assert.Contains("Expected 'SELECT'", ex.Message);
        }

        [Fact]
        public void RejectsInvalidFieldsAndUnbalancedParentheses()
        {
            SQLParser p = new SQLParser();
            // A comparison joined by OR in the field list is rejected.
            Assert.Contains("Invalid Expression in field list", Assert.Throws<ApplicationException>(() => p.Parse("SELECT a = b OR c FROM t")).Message);
            Assert.Throws<ApplicationException>(() => p.Parse("SELECT a FROM t WHERE (a = 1"));
        }

        [Fact]
        public void DuplicateColumnNamesGetNumberedWhenAsked()
        {
            SQLParser p = new SQLParser();
            p.Parse("SELECT a, a FROM t GROUP BY a");
            // ToString(true) gives a repeated column name a number, so the second a becomes a1;
            // Reconstitute leaves both as a.
            Assert.Equal(" SELECT  a,a AS a1 ", p.oQuery.selectPart.ToString(true));
            Assert.Equal(" SELECT  a,a  FROM t  GROUP BY a ", p.oQuery.Reconstitute());
        }
    }
}
