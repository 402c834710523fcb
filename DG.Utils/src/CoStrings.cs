using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace DG.Utils
{
  /// <summary>
  /// Provides basic functionality similar to the VB6 collection object (.Net's list object)
  /// </summary>
  [ProgId("CoStrings_NET.CoStrings")]
  public class CoStrings
  {
    private List<string> _m_col;
    /// <summary>
    /// Created on first use, so Count and Add work on a new object.
    /// </summary>
    private List<string> _col
    {
      get 
      {
        if (_m_col == null)
        {
          _m_col = new List<string>();
        }
        return _m_col;
      }
      set { _m_col = value; }
    }
    
    public int Count
    {
      get { return _col.Count; }
    }

    public string this[int i]
    {
      get { return _m_col[i]; }
    }

    public int Add(string str)
    {
      // this will return the count of the # of elements in the collection after adding the value
      _col.Add(str);
      return _col.Count;
    }

    public void Remove(int vIndex)
    {
      _col.RemoveAt(vIndex);
    }

    public void Clear()
    {
      _col.Clear();
    }

    /// <summary>
    /// Only empties the list; the object can still be used afterwards.
    /// </summary>
    public void Dispose()
    {
      Clear();
    }

    ~CoStrings()
    {
       Dispose();
    }
  }
}
