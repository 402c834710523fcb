using System;
using System.Runtime.InteropServices;

namespace DG.Utils
{
  /// <summary>
  /// Character-delimited Values using two vectors of strings in a COM-able object.
  /// </summary>
  [ProgId("CoPairedVector_NET.CoPairedVector")]
  public class CoPairedVector
  {
    #region FIELDS
    private const string ME_NAME = "CoPairedVector";

    // Private Data Members
    private clsVector _vecNames;
    /// <summary>
    /// Names and values are parallel, with entry i of one pairing with entry i of the other. Every
    /// change must therefore touch both vectors.
    /// </summary>
    private clsVector _vecValues;

    #endregion
    #region CONSTRUCTOR, FINALIZER, DESTRUCTOR

    ///<summary>
    /// Initializes new instance of the object
    ///</summary>
    ///
    public CoPairedVector()
    {
      _vecNames = new clsVector();
      _vecValues = new clsVector();
    }
    ///<summary>
    /// Finalizes the object and cleans up all object references
    ///</summary>
    ~CoPairedVector()
    {
      _vecNames = null;
      _vecValues = null;
    }

    #endregion
    #region PUBLIC METHODS

    ///<summary>
    /// Adds a new name/value pair
    ///</summary>
    ///
    public void Add(string sName, string sValue)
    {
      _vecNames.Push(sName);
      _vecValues.Push(sValue);
    }

    /// <summary>
    /// Returns a specified Name:Value pair
    /// </summary>
    /// <param name="i">Subscript from 0 to n of paired item</param>
    /// <param name="sName">Name of pair at that position</param>
    /// <param name="sValue">Value of pair a that position</param>
    public void Item(int i, ref string sName, ref string sValue)
    {
      // The same position i is read from both vectors.
      sName = _vecNames[i];
      sValue = _vecValues[i];
    }
    /// <summary>
    /// Returns the count of the Name and Value Pairs
    /// </summary>
    public int Count()
    {
      return _vecNames.Last;
    }

    ///<summary>
    /// Determines if a given name exists in this object.
    ///</summary>
    ///
    public bool IsNameUnique(string sName)
    {
      return _vecNames.IsItemUnique(sName);
    }
    #region Old Garbage?
    /// <summary>
    /// Pops from both vectors so the remaining pairs stay aligned.
    /// </summary>
    public void Pop(ref string sName, ref string sValue)
    {
      sName = _vecNames.Pop();
      sValue = _vecValues.Pop();
    }

    public void Push(ref string sName, ref string sValue)
    {
      _vecNames.Push(sName);
      _vecValues.Push(sValue);
    }
    #endregion
    #endregion
    #region HELPER METHODS

    /// <summary>
    /// Given a NAME in the Name-Value pair, retrieves the value for this object
    /// </summary>
    /// <param name="sName">String parameter to search</param>
    /// <returns>Value of the matched object</returns>
    public string GetValue(string sName)
    {
      // Uses an exact, case-sensitive match, and the lowest matching position wins when a name
      // repeats. An unknown name gives an empty string rather than null.
      for (int iIndex = 0; iIndex < this.Count(); iIndex++)
      {
        if (_vecNames[iIndex] == sName)
          return _vecValues[iIndex];
      }
      return string.Empty;
    }
    #endregion
  }
}
