/*
 * These tests check the SQL text builders against exact strings. SQLString binds values to [@Name]
 * placeholders and writes them as SQL literals, with a space added at each end. SQLStatement
 * builds INSERT, UPDATE and DELETE text from the columns added and its own Where SQLString.
 * SQLSearcher wraps a base query with search clauses built from the search text, the listed
 * columns and a match type.
 */
using System;
using DG.DB;
using Xunit;

namespace Backend.Tests.DG.DB
{
    public class SQLStringTests
    {
        [Fact]
        public void ConstructorBindsArgumentsToPlaceholdersInOrder()
        {
            // Arguments bind by position to placeholders in the order they appear, A to D. The
            // true becomes 1.
            SQLString sq = new SQLString("SELECT * FROM t WHERE a=[@A] AND b=[@B] AND c=[@C] AND d=[@D]", "O'Brien", 0, true, DateTime.MinValue);
            // Strings are quoted, and zero numbers and minimum dates become NULL.
            Assert.Equal(" SELECT * FROM t WHERE a='O''Brien' AND b=NULL AND c=1 AND d=NULL ", sq.getSQLString());
        }

        [Fact]
        public void MoreArgumentsThanPlaceholdersThrows()
        {
            // Two arguments for a single placeholder throw ApplicationException.
            Assert.Throws<ApplicationException>(() => new SQLString("SELECT * FROM t WHERE a=[@A]", "x", 1));
        }

        [Fact]
        public void NullIsBareNullAndTheLastValueOfANameWins()
        {
            SQLString sq = new SQLString("UPDATE t SET a=[@A], d=[@D] WHERE b=[@B]");
            // A null string is written as bare NULL, without quotes. The date is written as day,
            // short month, year and 12-hour time with AM or PM.
            sq.addString("@A", null);
            sq.addDateTime("@D", new DateTime(2020, 3, 4, 13, 5, 6));
            sq.addInt("@B", 5);
            // Adding @B a second time replaces 5 with 6.
            sq.addInt("@B", 6);
            Assert.Equal(" UPDATE t SET a=NULL, d='04 Mar 2020 01:05:06 PM' WHERE b=6 ", sq.getSQLString());
            // ContainsParam expects the bracketed form of the name.
            Assert.True(sq.ContainsParam("[@B]"));
        }

        [Fact]
        public void AValueIsInsertedAsGivenEvenWhenItLooksLikeAPlaceholder()
        {
            SQLString sq = new SQLString("UPDATE t SET a=[@A] WHERE b=[@B]");
            // Inserted text is not scanned again, so the [@B] inside the value stays literal while
            // the real [@B] becomes 5.
            sq.addString("@A", "see [@B]");
            sq.addInt("@B", 5);
            Assert.Equal(" UPDATE t SET a='see [@B]' WHERE b=5 ", sq.getSQLString());
        }
    }

    public class SQLStatementTests
    {
        [Fact]
        public void BuildsInsertUpdateAndDeleteText()
        {
            SQLStatement st = new SQLStatement("Customers");
            st.addString("Name", "O'Hara");
            st.addInt("Age", 3);
            st.addBool("Active", true);
            // addZNString turns an empty string into NULL.
            st.addZNString("Note", "");
            // Columns keep the order they were added in, and the bool becomes 1.
            Assert.Equal("INSERT INTO Customers(Name,Age,Active,Note) VALUES ('O''Hara',3,1,NULL)", st.getInsertStatement());

            // After Reset only the Name column added next appears in the text.
            st.Reset("Customers");
            st.addString("Name", "x");
            // Where is its own SQLString, so it is bound with addInt. Its padding spaces give the
            // double space after WHERE and the trailing space.
            st.Where.Append("ID = [@ID]");
            st.Where.addInt("@ID", 7);
            Assert.Equal("UPDATE Customers SET Name='x' WHERE  ID = 7 ", st.getUpdateStatement());
            Assert.Equal("DELETE Customers WHERE  ID = 7 ", st.getDeleteStatement());
        }

        [Fact]
        public void UpdateAndDeleteWithoutWhereThrowUnlessAsked()
        {
            SQLStatement st = new SQLStatement("Customers");
            st.addString("Name", "x");
            // With no WHERE text, both statements throw. Passing true to getUpdateStatement allows
            // an update of every row, with no WHERE.
            Assert.Throws<ApplicationException>(() => st.getUpdateStatement());
            Assert.Throws<ApplicationException>(() => st.getDeleteStatement());
            Assert.Equal("UPDATE Customers SET Name='x'", st.getUpdateStatement(true));
        }
    }

    public class SQLSearcherTests
    {
        /// <summary>
        /// For ab o'c, PHRASE keeps the text whole, while ANY, ALL and ALL_CROSS split it at
        /// spaces. ALL needs every word in one column. ALL_CROSS needs each word in some column.
        /// Quotes are doubled in every case.
        /// </summary>
        [Theory]
        [InlineData(SQLSearcher.enPatternMatchType.PHRASE, "((Name LIKE '%ab o''c%' OR City LIKE '%ab o''c%')) ")]
        [InlineData(SQLSearcher.enPatternMatchType.ANY, "((Name LIKE '%ab%'  OR Name LIKE '%o''c%'  OR City LIKE '%ab%'  OR City LIKE '%o''c%' )) ")]
        [InlineData(SQLSearcher.enPatternMatchType.ALL, "((Name LIKE '%ab%'  AND Name LIKE '%o''c%' ) OR (City LIKE '%ab%'  AND City LIKE '%o''c%' )) ")]
        [InlineData(SQLSearcher.enPatternMatchType.ALL_CROSS, "((Name LIKE '%ab%'  OR City LIKE '%ab%' ) AND (Name LIKE '%o''c%'  OR City LIKE '%o''c%' )) ")]
        public void BuildsTheSearchWhereForEachMatchType(SQLSearcher.enPatternMatchType type, string expectedSearch)
        {
            SQLSearcher s = new SQLSearcher();
            s.Append("SELECT * FROM Customers");
            s.AddSearchColumnString("Name");
            s.AddSearchColumnString("City");
            Assert.Equal(" SELECT * FROM Customers  WHERE  " + expectedSearch, s.getSearchQuery("ab o'c", type));
        }

        [Fact]
        public void AnyIgnoresRepeatedSpaces()
        {
            SQLSearcher s = new SQLSearcher();
            s.Append("SELECT * FROM Customers");
            s.AddSearchColumnString("Name");
            // Leading, trailing and repeated spaces produce no empty search terms.
            Assert.Equal(" SELECT * FROM Customers  WHERE  ((Name LIKE '%ab%'  OR Name LIKE '%cd%' )) ", s.getSearchQuery(" ab  cd ", SQLSearcher.enPatternMatchType.ANY));
        }

        [Fact]
        public void BaseWhereAndOrderByWrapTheSearch()
        {
            SQLSearcher s = new SQLSearcher();
            s.Append("SELECT * FROM Customers");
            s.AddSearchColumnString("Name");
            // BaseWhere is bound, put in parentheses and joined to the search with AND. OrderBy
            // comes after the search.
            s.BaseWhere.Append("Active = [@A]");
            s.BaseWhere.addBool("@A", true);
            s.OrderBy.Append("Name");
            Assert.Equal(" SELECT * FROM Customers  WHERE  ( Active = 1 ) AND  ((Name LIKE '%ab%'))  ORDER BY  Name ", s.getSearchQuery("ab", SQLSearcher.enPatternMatchType.PHRASE));
        }
    }
}
