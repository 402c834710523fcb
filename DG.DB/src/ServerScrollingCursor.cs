/*
 * Pages through a query with SQL Server's API cursor procedures sp_cursoropen, sp_cursorfetch and
 * sp_cursorclose, while ScrollingCursorBase decides which pages to fetch. Open creates the server
 * cursor and records its handle and row count. InternalFetch pulls one page of rows starting at a
 * given row, and Close frees both the cached pages and the server cursor.
 */
using System;

namespace DG.DB
{
    /// <summary>
    /// LARGE: Cursor class based on SQL Server cursor command interface
    /// Does the extra work of making it easier for users to 
    /// scroll around a cursor while they read from it.
    /// </summary>
    public class ServerScrollingCursor : ScrollingCursorBase, IScrollableData
    {
        /// <summary>
        /// Handle of the server cursor returned by sp_cursoropen; Close resets it to 0, and a value
        /// of 0 or below means there is nothing to close.
        /// </summary>
        private int _iCursorID;

        // overrides
        public override void Close()
        {
            try
            {
                // The early return makes a repeated Close, or a Close before Open, do nothing.
                // Errors are swallowed because Close also runs from the finalizer.
                if (_iCursorID <= 0 || !_bOpen) return;

                ClearPages();
                SQLString sq = new SQLString();
                sq.Append(@"DECLARE @pCursorID INT SELECT @pCursorID=[@pCursorID] EXEC sp_cursorclose @pCursorID");
                sq.addInt("@pCursorID", _iCursorID);
                Connection.ExecuteSQLString(sq);
                _iCursorID = 0;
                _bOpen = false;
            }
            catch (Exception) { }
        }

        protected override Results InternalFetch(int iStart, int iSize)
        {
            // adjust startrow because this cursor is base-1 instead of base-0
            iStart++;

            // Example: a 0-based start of 10 with size 10 asks the cursor for 10 rows beginning at
            // row 11.
            if (iStart > _iNumRows || iStart <= 0)
            {
                throw new ApplicationException("Requested record out of bounds.");
            }
            Results rs;

            SQLString sqFetch = new SQLString();
            sqFetch.Append("DECLARE @pCursorID INT, @pFetchTypeID INT, @pStartRow INT, @pRowcount INT SELECT @pCursorID=[@pCursorID], @pFetchTypeID=[@pFetchTypeID], @pStartRow=[@pStartRow], @pRowcount=[@pRowcount] EXEC sp_cursorfetch @pCursorID, @pFetchTypeID, @pStartRow, @pRowcount");
            sqFetch.addInt("@pCursorID", _iCursorID);
            sqFetch.addInt("@pFetchTypeID", 0x0010);
            sqFetch.addInt("@pStartRow", iStart);
            sqFetch.addInt("@pRowcount", iSize);
            Connection.ExecuteSQLStringWithRs(sqFetch, out rs);

            return rs;
        }

        public override int Open(SQLString sq)
        {
            _sq = sq;

            Results rs;
            SQLString sqOpen = new SQLString();
            sqOpen.Append("DECLARE @pCursorID INT, @pScrollOpts INT, @pConcurrency INT, @pRowcount INT SELECT @pCursorID=[@pCursorID], @pScrollOpts=[@pScrollOpts], @pConcurrency=[@pConcurrency], @pRowcount=[@pRowcount] EXEC sp_cursoropen @pCursorID OUTPUT, [@pQuery], @pScrollOpts OUTPUT, @pConcurrency OUTPUT, @pRowcount OUTPUT SELECT @pCursorID AS pCursorID, @pScrollOpts AS pScrollOpts, @pConcurrency AS pConcurrency, @pRowcount AS pRowcount "); /*<--Note Space required to parse array*/
            sqOpen.addInt("@pCursorID", 0); // Cursor handle
            // The query text is not run directly but passed as a string parameter to
            // sp_cursoropen.
            sqOpen.addString("@pQuery", sq.getSQLString(), 8000);
            sqOpen.addInt("@pScrollOpts", 0x0008);
            sqOpen.addInt("@pConcurrency", 0x0001);
            sqOpen.addInt("@pRowcount", 215); // OUTPUT only

            Connection.ExecuteSQLStringWithRs(sqOpen, out rs);
            // The handle and row count are read from the named columns of the trailing SELECT of
            // the output variables, after NextResults advances the result set; if that call
            // returns false, both fields keep their earlier values.
            if (rs.NextResults())
            {
                _iCursorID = rs.FieldValueInt("pCursorID");
                _iNumRows = rs.FieldValueInt("pRowcount");
            }
            Connection.CloseResults(rs);

            _bOpen = true;

            LimitPage();
            return _iNumRows;
        }
    }
}
