/*
 * Runs a query once and keeps its whole result set, then exposes the current row through the same
 * field methods as the paging cursors. Open must run before ScrollTo or any field accessor,
 * because those all read _rsCurrent and only Open fills it. Close, Dispose and the finalizer all
 * release that one result set through Connection.CloseResults.
 */
using System;

namespace DG.DB
{
    public class FirehoseCursor : IScrollableData
    {
        // vars
        private bool _bOpen;
        /// <summary>
        /// Stays -1 when Open runs on a fresh cursor and the query returns no rows; otherwise it
        /// holds the record count reported by the result set.
        /// </summary>
        private int _iNumRows = -1;
        private Results _rsCurrent;
        public SQLString _sq;

        // methods
        public void Close()
        {
            // Errors from closing are swallowed because Close also runs from the finalizer through
            // Dispose(false), where an unhandled exception would tear down the process.
            try
            {
                Connection.CloseResults(_rsCurrent);
                _bOpen = false;
            }
            catch (Exception) { }
        }

        public string ForceFieldValueStringFormatted(int iFieldNum)
        {
            return ForceFieldValueStringFormatted(iFieldNum, DG.Common.Utils.Format.DataFormatHint.Default);
        }

        public string ForceFieldValueStringFormatted(int iFieldNum, DG.Common.Utils.Format.DataFormatHint hint)
        {
            // Open assigns _rsCurrent or throws, so this check fails only when Open has not yet
            // run.
            if (_rsCurrent == null)
            {
                throw new ApplicationException("You must ScrollTo a row before requesting fields.");
            }
            return _rsCurrent.ForceFieldValueStringFormatted(iFieldNum, hint);
        }

        public object FieldValue(int iFieldNum)
        {
            if (_rsCurrent == null)
            {
                throw new ApplicationException("You must ScrollTo a row before requesting fields.");
            }
            return _rsCurrent.FieldValue(iFieldNum);
        }

        public string FieldName(int iFieldNum)
        {
            if (_rsCurrent == null)
            {
                throw new ApplicationException("You must ScrollTo a row before requesting fields.");
            }
            return _rsCurrent.FieldName(iFieldNum);
        }

        public int ColumnCount()
        {
            if (_rsCurrent == null)
            {
                throw new ApplicationException("You must ScrollTo a row before requesting fields.");
            }
            return _rsCurrent.ColumnCount();
        }

        #region Destructors
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        //note: destructors cannot be declared virtual, protected or public
        ~FirehoseCursor() { Dispose(false); }
        /// <summary>
        /// bDisposing is not looked at, so explicit disposal and finalization both just close the
        /// result set.
        /// </summary>
        protected virtual void Dispose(bool bDisposing) { Close(); }
        #endregion

        public int Open(SQLString sq)
        {
            // False only means no rows; a failed query leaves no result set.
            Connection.ExecuteSQLStringWithRs(sq, out _rsCurrent);
            if (_rsCurrent == null)
            {
                throw new ApplicationException("The query could not be executed.");
            }
            // The count is read only when at least one row came back, so an empty result leaves
            // _iNumRows unchanged.
            if (_rsCurrent.HasMoreRecords()) 
            {
                _iNumRows = _rsCurrent.RecordCount();
            }
            _bOpen = true;
            return _iNumRows;
        }

        public void ScrollTo(int iRecordNum)
        {
            // Moves within the single held result set; unlike ScrollingCursorBase.ScrollTo, there
            // are no pages to fetch first.
            _rsCurrent.MoveTo(iRecordNum);
        }

        // properties
        public bool IsOpen { get { return _bOpen; } }

        /// <summary>
        /// Fixed at 1000 and the setter discards its value, because the whole result is already
        /// held in one set.
        /// </summary>
        public int PageSize { get { return 1000; } set { } }
    }
}
