using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection; // Needed for Reflection plumbing in the MultiLevelComparer Class
using System.Data.SqlTypes;

namespace DG.Utils
{
  public class Collections
  {
    public Collections()
    {
    }

    public enum SortDirection
    {
      Ascending = 1,
      Descending = 2
    }

    /// <summary>
    /// Orders objects by a list of public field or property names. Each later field only breaks
    /// ties left by the fields before it, and every value read must implement IComparable.
    /// </summary>
    public class MultiLevelComparer<T> : IComparer<T>
    {
      private List<SortField> _SortFields;

      public List<SortField> SortFields
      {
        get { return _SortFields; }
      }

      public MultiLevelComparer()
      {
        _SortFields = new List<SortField>();
      }

      public MultiLevelComparer(List<SortField> SortFields)
      {
        // The caller's list is kept rather than copied, so later changes to that list change the
        // ordering.
        _SortFields = SortFields;
      }

      public MultiLevelComparer(string SortColumn, SortDirection SortDirection)
      {
        _SortFields = new List<SortField>();
        _SortFields.Add(new SortField(SortColumn, SortDirection));
      }

      public int Compare(T x, T y)
      {
        if (this.SortFields.Count == 0)
          return 0;

        return CheckSort(0, x, y);
      }

      /// <summary>
      /// Recurses one level per tie and returns 0 once every field compares equal.
      /// </summary>
      private int CheckSort(int SortLevel, T MyObject1, T MyObject2)
      {
        int oResult = 0;

        if (this.SortFields.Count - 1 >= SortLevel)
        {
          object obj1Field = null;
          object obj2Field = null;

          // Obtain the field or property members through reflection
          switch (MyObject1.GetType().GetMember(this.SortFields[SortLevel].SortColumn)[0].MemberType)
          {
            // The member kind is looked up on the first object only and then read by name from
            // both objects, so both must expose that member the same way.
            case MemberTypes.Field:
              obj1Field = MyObject1.GetType().GetField(this.SortFields[SortLevel].SortColumn).GetValue(MyObject1);
              obj2Field = MyObject2.GetType().GetField(this.SortFields[SortLevel].SortColumn).GetValue(MyObject2);
              break;
            case MemberTypes.Property:
              obj1Field = MyObject1.GetType().GetProperty(this.SortFields[SortLevel].SortColumn).GetValue(MyObject1, null);
              obj2Field = MyObject2.GetType().GetProperty(this.SortFields[SortLevel].SortColumn).GetValue(MyObject2, null);
              break;
            default:
              throw new ApplicationException("Comparison field is of an unsupported member type.");
          }

          // Change the sort order for a descending sort direction
          if (this.SortFields[SortLevel].SortDirection == Collections.SortDirection.Ascending)
            oResult = ((IComparable)obj1Field).CompareTo(obj2Field);
          else
            oResult = ((IComparable)obj2Field).CompareTo(obj1Field);

          // Perform additional level sorts until the results are a definitive either greater than or less than (when they are equal)
          if (oResult == 0)
            oResult = CheckSort(SortLevel + 1, MyObject1, MyObject2);
        }

        return oResult;
      }
    }

    public class SortField
    {
      private string _sortColumn;
      private Collections.SortDirection _sortDirection;

      public SortField(string SortColumn, SortDirection SortDirection)
      {
        this.SortColumn = SortColumn;
        this.SortDirection = SortDirection;
      }

      public string SortColumn
      {
        get { return _sortColumn; }
        set { _sortColumn = value; }
      }

      public SortDirection SortDirection
      {
        get { return _sortDirection; }
        set { _sortDirection = value; }
      }
    }

    public class Generic<T>
    {
      /// <summary>
      /// If the generic list is a list of Disposables, dispose them and clear the list that was passed in.
      /// If it isn't, we will just clear the list that was passed in.
      /// </summary>
      public static void DisposeAll(List<T> col)
      {
        if (col != null)
        {
          if (col.Count > 0)
          {
            // The first element decides for the whole list; every element is then cast to
            // IDisposable.
            if (col[0] is IDisposable)
            {
              for (int x = col.Count - 1; x >= 0; x--)
              {
                ((IDisposable)col[x]).Dispose();
              }
            }
          }

          // Runs whether or not anything was disposed. A null list is ignored.
          col.Clear();
        }
      }
    }

  }
}
