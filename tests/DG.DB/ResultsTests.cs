/*
 * Hands Results an in-memory DataSet through its internal field, so the row, result-set and null
 * readers of Results and the attribute mapping of Persistance run with no database. The one
 * fixture is shared by both test classes: Build makes three result sets, and each test starts
 * again from a fresh copy. The tests walk rows and sets, compare the NZ readers with the plain
 * ones on a row of nulls, map rows to objects through SQLField attributes, reset objects with
 * Persistance.Clear and check the error for a column that is missing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DG.DB;
using DG.DB.Attributes;
using Xunit;

namespace Backend.Tests.DG.DB
{
    public class ResultsTests
    {
        // Three result sets as a batch of selects returns them: two rows, none, one.
        internal static Results Build()
        {
            DataSet ds = new DataSet();
            DataTable t = ds.Tables.Add();
            t.Columns.Add("ID", typeof(int));
            t.Columns.Add("Name", typeof(string));
            // Columns are read both by name and by zero-based position: Amount is index 2, which
            // is why FieldValueDouble(2) gives 2.5.
            t.Columns.Add("Amount", typeof(decimal));
            t.Columns.Add("Since", typeof(DateTime));
            t.Columns.Add("Active", typeof(bool));
            t.Columns.Add("Visits", typeof(short));
            t.Rows.Add(1, "Ann", 2.5m, new DateTime(2020, 1, 2), true, (short)4);
            // Every column but ID is null in this row, so the null-reader tests and the mapping of
            // list[1] read type defaults from it.
            t.Rows.Add(2, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
            // The second set has a column but no rows; the third set has one row holding 9.
            ds.Tables.Add().Columns.Add("X", typeof(int));
            ds.Tables.Add().Columns.Add("Y", typeof(int));
            ds.Tables[2].Rows.Add(9);
            Results rs = new Results();
            // Setting the DataSet directly stands in for running a batch of selects.
            rs._InternalRs = ds;
            return rs;
        }

        [Fact]
        public void WalksRowsAndResultSets()
        {
            Results rs = Build();
            Assert.Equal(2, rs.RecordCount());
            Assert.Equal("Ann", rs.FieldValueString("Name"));
            Assert.Equal(2.5, rs.FieldValueDouble(2));
            rs.MoveNext();
            Assert.Equal(2, rs.FieldValueInt("ID"));
            // The second MoveNext leaves the cursor past the last of the two rows.
            rs.MoveNext();
            Assert.False(rs.HasMoreRecords());
            // This is true although the very next set is empty, because the third set still has a
            // row.
            Assert.True(rs.DoAnyRemainingResultsHaveRecords());
            // The return value of NextResults tells whether the set it moved to has rows: false
            // here, true on the next call for the third set.
            Assert.False(rs.NextResults());   // the second set is empty
            Assert.True(rs.NextResults());
            Assert.Equal(9, rs.FieldValueInt("Y"));
            Assert.False(rs.HasMoreResults());
        }

        [Fact]
        public void NZReadersGiveTypeDefaultsForNullWherePlainReadersThrow()
        {
            Results rs = Build();
            // MoveTo is zero-based: index 1 is the row of nulls.
            rs.MoveTo(1);
            Assert.True(rs.FieldValueIsNull("Name"));
            Assert.Equal("", rs.NZFieldValueString("Name"));
            Assert.Equal(0.0, rs.NZFieldValueDouble("Amount"));
            Assert.Equal(DateTime.MinValue, rs.NZFieldValueDateTime("Since"));
            Assert.False(rs.NZFieldValueBool("Active"));
            // Visits is a short column, so the ForceInt form is the one used to read it as an int.
            Assert.Equal(0, rs.NZFieldValueForceInt("Visits"));
            Assert.Throws<InvalidCastException>(() => rs.FieldValueDateTime("Since"));
        }
    }

    public class PersistanceTests
    {
        public class Customer
        {
            [SQLField("ID", false, true)] public int ID;
            [SQLField("Name", true)] public string Name;
            [SQLField("Amount", true)] public double Amount;
            /// <summary>
            /// The Amount column is mapped twice, once to a double and once to a currency.
            /// </summary>
            [SQLField("Amount", true)] public currency Balance;
            [SQLField("Since", true)] public DateTime Since { get; set; }
            [SQLField("Active", true)] public bool Active;
            [SQLField("Visits", true, false, "ForceInt")] public int Visits;
        }

        public class Broken
        {
            /// <summary>
            /// No result set has a column named Missing.
            /// </summary>
            [SQLField("Missing")] public string Missing;
        }

        [Fact]
        public void LoadListMapsEachRowByAttribute()
        {
            List<Customer> list = Persistance.LoadList<Customer>(ResultsTests.Build());
            Assert.Equal(2, list.Count);
            Assert.Equal(1, list[0].ID);
            Assert.Equal("Ann", list[0].Name);
            Assert.Equal(2.5, list[0].Amount);
            Assert.Equal(new DateTime(2020, 1, 2), list[0].Since);
            Assert.True(list[0].Active);
            Assert.Equal(4, list[0].Visits);
            // Nullable members read null columns as type defaults.
            Assert.Equal("", list[1].Name);
            Assert.Equal(0, list[1].Visits);
        }

        [Fact]
        public void ClearResetsMembersToTypeDefaults()
        {
            Customer c = Persistance.LoadList<Customer>(ResultsTests.Build())[0];
            Persistance.Clear(c);
            Assert.Equal(0, c.ID);
            Assert.Equal("", c.Name);
            // Clear gives a DateTime member Basic.DateNull, whereas NZFieldValueDateTime gives
            // DateTime.MinValue for a null.
            Assert.Equal(global::DG.DB.Utils.Basic.DateNull, c.Since);
            Assert.False(c.Active);
            Assert.Equal((currency)0, c.Balance);
        }

        [Fact]
        public void AMissingColumnIsReportedWithItsKey()
        {
            Exception ex = Assert.ThrowsAny<Exception>(() => Persistance.LoadList<Broken>(ResultsTests.Build()));
            // The message starts with the missing key in parentheses, with a space before it.
            Assert.StartsWith("( Missing) ", ex.Message);
        }
    }
}
