using System;

namespace DG.DB {
  public enum ScrollableDataTypes {
    /// <summary>
    /// Selects the scrolling strategy; the names are used as they stand.
    /// </summary>
    Firehose , RowNum ,Server
  }

  public interface IScrollableData : IDisposable {

    void Close();

    /// <summary>
    /// Return field value.
    /// </summary>
    string ForceFieldValueStringFormatted(int iFieldNum);

    /// <summary>
    /// Return field value.
    /// </summary>
    string ForceFieldValueStringFormatted(int iFieldNum, DG.Common.Utils.Format.DataFormatHint hint);

    /// <summary>
    /// Return field value.
    /// </summary>
    object FieldValue(int iFieldNum);

    /// <summary>
    /// Return field name as a string.
    /// </summary>
    string FieldName(int iFieldNum);

    /// <summary>
    /// Returns count of columns.
    /// </summary>
    int ColumnCount();

    /// <summary>
    /// Dispose.
    /// </summary>
    void Dispose();

    /// <summary>
    /// Open the recordset, and position on the first record.  Return the current
    /// record number or -1 if the recordset is empty.
    /// </summary>
    /// <param name="sq">The query to open this recordset.</param>
    /// <returns>Number of the first record in the recordset or -1 if there is none.</returns>
    int Open(SQLString sq);

    /// <summary>
    /// Reposition on the recordset.
    /// </summary>
    /// <param name="iRecordNum">The 0-based position in the recordset.</param>
    void ScrollTo(int iRecordNum);

    /// <summary>
    /// Reports whether Open has been called and Close has not yet followed it.
    /// </summary>
    bool IsOpen { get; }

    /// <summary>
    /// The number of records handled per page when scrolling.
    /// </summary>
    int PageSize { get; set; }

  }

}
