/*
 * Keeps an ordered list of int arrays, created lazily by the _col getter, with add, insert,
 * append, remove and lookup by the value at one array position.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DG.Utils
{
  /// <summary>
  /// Lists of lists of objects
  /// </summary>
  [ProgId("CoLongArrays_NET.CoLongArrays")]
  public class CoLongArrays
  {
    private const string ME_NAME = "CoLongArrays";
    private List<int[]> _m_col;
    private List<int[]> _col
    {
      get 
      {
        if (_m_col == null)
        {
          _m_col = new List<int[]>();
        }
        return _m_col;
      }
      set { _m_col = value; }
    }
    public int Count
    {
      get { return _col.Count; }
    }

    public int[] this[int i]
    {
      get { return _m_col[i]; }
    }

    /// <summary>
    /// Returns the count after adding, so the new item's index is the result minus one.
    /// </summary>
    public int Add(int[] l)
    {
      _col.Add(l);
      return _col.Count;
    }

    /// <summary>
    /// Inserts just after index lAfter, so -1 puts the item first; lAfter itself is left unchanged.
    /// </summary>
    public int AddAfterItem(int[] l, ref int lAfter)
    {
      _col.Insert(lAfter + 1, l);
      return _col.Count;
    }

    /// <summary>
    /// Adds the other collection's array references, not copies, so later edits to those arrays
    /// show in both.
    /// </summary>
    public int Append(CoLongArrays cVal)
    {
      if (cVal == null)
        return _col.Count;

      for (int iIndex = 0; iIndex < cVal.Count; iIndex++)
      {
        _col.Add(cVal[iIndex]);
      }
      return _col.Count;
    }

    public void Remove(int index)
    {
      _col.RemoveAt(index);
    }

    public void Clear()
    {
      _col.Clear();
    }

    /// <summary>
    /// Returns the index of the first array whose element at iArrayPosition equals lVal, or -1; a
    /// shorter array makes the indexing throw.
    /// </summary>
    public int ValueIsInMe(int lVal, int iArrayPosition)
    {
      int result = -1;

      for (int iIndex = 0; iIndex < _col.Count; iIndex++)
      {
        if (lVal == _col[iIndex][iArrayPosition])
        {
          result = iIndex;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// The _col getter builds a new empty list on the next use.
    /// </summary>
    public void Dispose()
    {
      if (_col != null)
      {
        _col.Clear();
        _col = null;
      }
    }

    ~CoLongArrays()
    {
      Dispose();
    }

  }
}
