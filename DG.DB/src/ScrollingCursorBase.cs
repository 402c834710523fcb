/*
 * Provides a two-page cache over a query result for cursors that fetch rows in pages, leaving
 * Open, Close and InternalFetch to subclasses. ScrollTo calls FetchPagesForRecord so the page
 * holding a 0-based record number is loaded, then points _rsCurrent at that page and steps to the
 * row, which the field accessors then read. _pages[0] holds page _iPage0 and, when loaded,
 * _pages[1] holds page _iPage1. Every result set dropped from the cache is closed through
 * Connection.CloseResults.
 */
using System;
using System.Collections.Generic;
using static DG.Common.Utils.Format;


namespace DG.DB
{
    public abstract class ScrollingCursorBase
    {
        // vars
        protected int _iNumRows = -1;
        protected int _iPage0 = -1;
        protected int _iPage1 = -1;
        /// <summary>
        /// Rows per page, 10 by default; LimitPage lowers it to the row count for smaller results.
        /// </summary>
        protected int _iPageSize = 10;
        protected List<Results> _pages = new List<Results>();
        protected Results _rsCurrent;
        public SQLString _sq;
        protected bool _bOpen;

        // methods
        public abstract void Close();

        /// <summary>
        /// Closes every cached result set before emptying the list, so no page stays open after a
        /// reload.
        /// </summary>
        protected virtual void ClearPages()
        {
            if (_pages.Count > 0)
            {
                for (int i = 0; i < _pages.Count; i++)
                {
                    Results rs = _pages[i];
                    Connection.CloseResults(rs);
                }
                _pages.Clear();
            }
        }

        protected virtual void LimitPage()
        {
            // Example: 7 rows with the default size of 10 give a page size of 7, so one page holds
            // everything and the second page is never fetched.
            if (_iNumRows < _iPageSize)
            {
                _iPageSize = _iNumRows;
            }
        }

        protected abstract Results InternalFetch(int iStart, int iSize);

        protected virtual void FetchPagesForRecord(int iRecordNum)
        {
            int iStart;
            Results rs;
            int iRequestedPage;
            int iDistAfromPage0;
            int iDistFromPage1;
            int iDistance;
            bool bMovingForward;

            // Pages are numbered from 0 over 0-based records: with size 10, record 23 is on page
            // 2.
            iRequestedPage = iRecordNum / _iPageSize;

            // if no pages loaded, fetch base page and next page.
            if (_pages.Count == 0)
            {
                _iPage0 = 0; _iPage1 = 1;

                iStart = 0;
                rs = InternalFetch(iStart, _iPageSize);
                _pages.Add(rs);

                // The second page is fetched only when rows remain beyond the first page.
                if (_iPageSize < _iNumRows)
                {
                    iStart = 1 * _iPageSize;
                    rs = InternalFetch(iStart, _iPageSize);
                    _pages.Add(rs);
                }
            }

            // get dist request from both current pages and find which page there closer to
            iDistAfromPage0 = iRequestedPage - _iPage0;
            iDistFromPage1 = iRequestedPage - _iPage1;

            // iDistance ends up as the larger of the two distances, that is the distance from the
            // farther cached page. Because the two pages are adjacent, a value of 1 means the
            // requested page is already cached and nothing is fetched.
            iDistance = 0;
            bMovingForward = true;
            // try to see if requested page is not in cache
            if (Math.Abs(iDistAfromPage0) > Math.Abs(iDistFromPage1))
            {
                iDistance = Math.Abs(iDistAfromPage0);
                bMovingForward = iDistAfromPage0 >= 0;
            }
            else
            {
                iDistance = Math.Abs(iDistFromPage1);
                bMovingForward = iDistFromPage1 >= 0;
            }
            // A distance of exactly 2 means the request is the page just after _iPage1 or just
            // before _iPage0, so the pair slides by one page; anything farther reloads both pages.
            if (iDistance > 1)
            {
                if (iDistance > 2)
                {
                    ClearPages();
                    if (bMovingForward)
                    {
                        // Example: 95 rows at size 10 make page 9 the last; a jump forward to
                        // record 93 loads pages 8 and 9, fetching from rows 80 and 90, so the pair
                        // never reaches past the last page.
                        if (iRequestedPage == (_iNumRows - 1) / _iPageSize)
                        {
                            _iPage0 = iRequestedPage - 1;
                            _iPage1 = iRequestedPage;
                        }
                        else
                        {
                            _iPage0 = iRequestedPage;
                            _iPage1 = iRequestedPage + 1;
                        }

                        iStart = _iPage0 * _iPageSize;
                        rs = InternalFetch(iStart, _iPageSize);
                        _pages.Add(rs);

                        if (_iPageSize < _iNumRows)
                        {
                            iStart = _iPage1 * _iPageSize;
                            rs = InternalFetch(iStart, _iPageSize);
                            _pages.Add(rs);
                        }
                    }
                    else
                    {
                        // A jump back to page 0 loads pages 0 and 1; otherwise the requested page
                        // becomes the second of the pair, so the page before it is cached too.
                        if (iRequestedPage == 0)
                        {
                            _iPage0 = 0;
                            _iPage1 = 1;
                        }
                        else
                        {
                            _iPage0 = iRequestedPage - 1;
                            _iPage1 = iRequestedPage;
                        }

                        iStart = _iPage0 * _iPageSize;
                        rs = InternalFetch(iStart, _iPageSize);
                        _pages.Add(rs);

                        if (_iPageSize < _iNumRows)
                        {
                            iStart = _iPage1 * _iPageSize;
                            rs = InternalFetch(iStart, _iPageSize);
                            _pages.Add(rs);
                        }
                    }
                }
                else
                {
                    if (bMovingForward)
                    {
                        _iPage0 = _iPage1; _iPage1 = iRequestedPage;

                        iStart = iRequestedPage * _iPageSize;
                        rs = InternalFetch(iStart, _iPageSize);
                        // swapPageIn closes the page in slot 0 and adds the new page as slot 1,
                        // matching the shifted page numbers.
                        swapPageIn(rs, 1, 0);
                    }
                    else
                    {
                        _iPage1 = _iPage0; _iPage0 = iRequestedPage;

                        iStart = iRequestedPage * _iPageSize;
                        rs = InternalFetch(iStart, _iPageSize);
                        // Closes the page in slot 1 and puts the new page in slot 0.
                        swapPageIn(rs, 0, 1);
                    }
                }
            }
        }

        public virtual string ForceFieldValueStringFormatted(int iFieldNum)
        {
            return ForceFieldValueStringFormatted(iFieldNum, DataFormatHint.Default);
        }

        public virtual string ForceFieldValueStringFormatted(int iFieldNum, DataFormatHint hint)
        {
            // Only ScrollTo sets _rsCurrent, so every accessor throws until a row has been
            // scrolled to.
            if (_rsCurrent == null)
            {
                throw new ApplicationException("You must ScrollTo a row before requesting fields.");
            }
            return _rsCurrent.ForceFieldValueStringFormatted(iFieldNum, hint);
        }

        public virtual object FieldValue(int iFieldNum)
        {
            if (_rsCurrent == null)
            {
                throw new ApplicationException("You must ScrollTo a row before requesting fields.");
            }
            return _rsCurrent.FieldValue(iFieldNum);
        }

        public virtual string FieldName(int iFieldNum)
        {
            if (_rsCurrent == null)
            {
                throw new ApplicationException("You must ScrollTo a row before requesting fields.");
            }
            return _rsCurrent.FieldName(iFieldNum);
        }

        public virtual int ColumnCount()
        {
            if(_rsCurrent == null)
            {
                throw new ApplicationException("You must ScrollTo a row before requesting fields.");
            }
            return _rsCurrent.ColumnCount();
        }

        #region Destructors
        public virtual void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        //note: destructors cannot be declared virtual, protected or public
        ~ScrollingCursorBase() { Dispose(false); }
        /// <summary>
        /// bDisposing is ignored; explicit disposal and finalization both call the subclass's
        /// Close.
        /// </summary>
        protected virtual void Dispose(bool bDisposing) { Close(); }
        #endregion

        public abstract int Open(SQLString sq);
        public virtual void ScrollTo(int iRecordNum)
        {
            // make sure the page selected has been loaded
            FetchPagesForRecord(iRecordNum);

            int iRequestedPage = iRecordNum / _iPageSize;
            int iFirstRecordOnRequestedPage = iRequestedPage * _iPageSize;
            // Example: record 23 at size 10 is on page 2, whose first record is 20, so the loop
            // below steps 3 rows past MoveFirst.
            int iSkipRecords = iRecordNum - iFirstRecordOnRequestedPage;

            // determine which page cache has our data
            if (iRequestedPage == _iPage0)
            {
                _rsCurrent = _pages[0];
            }
            else if (iRequestedPage == _iPage1)
            {
                _rsCurrent = _pages[1];
            }

            // fetch data
            _rsCurrent.MoveFirst();
            // The row is reached by stepping from the first row of its page, so the cost grows
            // with the row's offset inside the page.
            for (int i = 0; i < iSkipRecords; i++)
            {
                _rsCurrent.MoveNext();
            }
        }

        /// <summary>
        /// Removing first shifts the indices: removing slot 0 of two leaves one page at index 0, so
        /// inserting at 1 places the new page after it.
        /// </summary>
        protected virtual void swapPageIn(Results rs, int iSlot, int iRemove)
        {
            Results rsToRemove = _pages[iRemove];
            Connection.CloseResults(rsToRemove);
            _pages.RemoveAt(iRemove);
            _pages.Insert(iSlot, rs);
        }

        // properties
        public virtual bool IsOpen { get { return _bOpen; } }
        public virtual int PageSize
        {
            get { return _iPageSize; }
            set
            {
                // The start row is computed with the old size before the size changes, and the
                // cache is then reloaded around that row with the new size; when nothing is
                // cached, only the size is stored.
                int iStartRow = _iPage0 * _iPageSize;
                _iPageSize = value;
                if (_pages.Count > 0)
                {
                    ClearPages();
                    FetchPagesForRecord(iStartRow);
                }
            }
        }
    }
}
