/*
 * Keeps an ordered list of ints, lazily created like the array version, plus a snapshot for change
 * tracking. CreateClone copies the current values into a new instance kept in _oClone, and IsDirty
 * compares the live list against it. Dispose drops the snapshot, after which IsDirty reports true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DG.Utils
{
  [ProgId("CoLongs_NET.CoLongs")]
  public class CoLongs
  {
    private const string ME_NAME = "CoLongs";
    private List<int> _m_col;
    private CoLongs _oClone;

    private List<int> _col
    {
      get 
      {
        if (_m_col == null)
        {
          _m_col = new List<int>();
        }
        return _m_col;
      }
      set { _m_col = value; }
    }
    public int Count
    {
      get { return _col.Count; }
    }

    public int this[int i]
    {
      get { return _m_col[i]; }
    }

    public int Add(int l)
    {
      _col.Add(l);
      return _col.Count;
    }

    /// <summary>
    /// Inserts just after index lAfter, so -1 puts the value first; lAfter itself is left
    /// unchanged.
    /// </summary>
    public int AddAfterItem(int l, ref int lAfter)
    {
      _col.Insert(lAfter + 1, l);
      return _col.Count;
    }

    public int Append(CoLongs cVal)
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

    /// <summary>
    /// Stepping x back after a removal rechecks the value that shifted into slot x, so removing all
    /// 5s from [5,5,3] leaves [3].
    /// </summary>
    public void RemoveByValue(int lVal, bool bAllInstances)
    {
      for (int x = 0; x < _col.Count; x++)
      {
        if (_col[x] == lVal)
        {
          _col.RemoveAt(x);
          if (!bAllInstances)
            break;
          else
            x--;
        }
      }
    }

    public void RemoveByValue(int lVal)
    {
      RemoveByValue(lVal, false);
    }

    public void Clear()
    {
      _col.Clear();
    }

    public override string ToString()
    {
      // e.g. [1,2,3] gives "1,2,3"; an empty list gives an empty string.
      return string.Join(",", _col);
    }

    public int[] ToIntArray()
    {
      return _col.ToArray();
    }

    public int ValueIsInMe(int lVal)
    {
      int result = -1;

      for (int iIndex = 0; iIndex < _col.Count; iIndex++)
      {
        if (lVal == _col[iIndex])
        {
          result = iIndex;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Appends without clearing first, so it yields an exact copy only on a fresh instance, as
    /// CreateClone uses it.
    /// </summary>
    internal void CloneOf(CoLongs oLong)
    {
      for (int iIndex = 0; iIndex < oLong.Count; iIndex++)
      {
        _col.Add(oLong[iIndex]);
      }
    }

    /// <summary>
    /// The returned object is the snapshot itself, so changing it also changes what IsDirty
    /// compares with.
    /// </summary>
    public CoLongs CreateClone()
    {
      _oClone = new CoLongs();
      _oClone.CloneOf(this);
      return _oClone;
    }

    /// <summary>
    /// True when no snapshot exists, the counts differ, or any position holds a different value.
    /// </summary>
    public bool IsDirty()
    {
      bool result = false;
      if (_oClone == null)
      {
        result = true;
      }
      else if (_col.Count != _oClone.Count)
      {
        result = true;
      } 
      else
      {
        for (int x = 0; x < _col.Count; x++)
        {
          if (_col[x] != _oClone[x])
            result = true;
        }
      }
      return result;
    }

    public void Dispose()
    {
      if (_oClone != null)
      {
        _oClone = null;
      }
    }

    ~CoLongs()
    {
      Dispose();
    }
  }
}
