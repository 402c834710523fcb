/*
 * Pages through a query by rewriting it into ROW_NUMBER() windows, while ScrollingCursorBase keeps
 * the two-page cache and calls InternalFetch for each page it needs. Open parses the query with
 * SQLParser and counts its rows with a separate COUNT(*) query. Each fetch then selects one window
 * of row numbers and joins it back to the original FROM on the first selected column.
 */
using System;
using DG.DB.Parsing;

namespace DG.DB
{
    /// <summary>
    /// LARGE: Large dataset cursor class based on ROW_NUMBER() function.
    /// Does the extra work of making it easier for users to 
    /// scroll around a cursor while they read from it.
    /// </summary>
    public class RownumScrollingCursor : ScrollingCursorBase, IScrollableData
    {
        // vars
        private SQLParser _prs;

        // overrides
        public override void Close()
        {
            // Close also creates the parser the first time it runs, which is why Open calls Close
            // before parsing.
            if (_prs != null)
            {
                _prs.Reset();
            }
            else
            {
                _prs = new SQLParser();
            }
            ClearPages();
        }

        protected override Results InternalFetch(int iStart, int iSize)
        {
            // adjust startrow because this cursor is base-1 instead of base-0
            iStart++;

            // Example: a 0-based start of 20 with size 10 becomes ROWNUM 21 through 30; a start at
            // or past the row count throws.
            if (iStart > _iNumRows || iStart <= 0)
            {
                throw new ApplicationException("Requested record out of bounds.");
            }
            Results rs;

            SQLString sqTemp = new SQLString();
            sqTemp.Append(
@"
[@SELECT]
[@FROM]
INNER JOIN (
SELECT *
    FROM (
    SELECT [@IDCOL] AS ID, ROW_NUMBER() OVER ([@ORDERBY]) AS [ROWNUM]
    [@FROM]
    [@WHERE]
    ) AS [Table]
    WHERE [Table].[ROWNUM] >= [@StartRow] AND [Table].[ROWNUM] <= [@EndRow]
) der ON der.ID = [@IDCOL]
ORDER BY der.[ROWNUM]
");
            sqTemp.addPreparedString("@SELECT", _prs.oQuery.selectPart.ToString(true));
            // The first selected field serves as the row ID for the join, so it must identify each
            // row uniquely or a page can return extra or wrong rows.
            sqTemp.addPreparedString("@IDCOL", _prs.oQuery.selectPart.selectFields[0].value);
            sqTemp.addPreparedString("@FROM", _prs.oQuery.fromPart.ToString());
            string sWhere = _prs.oQuery.wherePart.ToString().Trim();
            if (!string.IsNullOrEmpty(sWhere))
            {
                sqTemp.addPreparedString("@WHERE", sWhere);
            }
            else
            {
                sqTemp.addPreparedString("@WHERE", "");
            }
            sqTemp.addPreparedString("@ORDERBY", _prs.oQuery.orderPart.ToString());
            sqTemp.addInt("@StartRow", iStart);
            sqTemp.addInt("@EndRow", iStart + iSize - 1);
            
            Connection.ExecuteSQLStringWithRs(sqTemp, out rs);
            return rs;
        }

        public override int Open(SQLString sq)
        {
            Close();

            _sq = sq;

            _prs.Parse(_sq.getSQLString());

            // get number of rows in whole query
            Results rs;
            SQLString sqCount = new SQLString();
            sqCount.Append(@"
SELECT COUNT(*) FROM (
SELECT 1 AS [X]
[@QueryEnd]
) AS [CountTable]
");
            // Only FROM, WHERE and GROUP BY are kept, with SELECT 1 as the column list, so a
            // grouped query counts its groups rather than its source rows.
            sqCount.addPreparedString("@QueryEnd", _prs.PartialQuery(QueryParts.From | QueryParts.Where | QueryParts.GroupBy));
            Connection.ExecuteSQLStringWithRs(sqCount, out rs);
            if (rs.HasMoreRecords())
            {
                _iNumRows = rs.FieldValueInt(0);
            }
            Connection.CloseResults(rs);

            _bOpen = true;

            // With fewer rows than a page, the page size shrinks to the row count, so a single
            // page is fetched.
            LimitPage();
            return _iNumRows;
        }
    }
}
