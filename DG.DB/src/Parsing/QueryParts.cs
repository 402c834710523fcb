/*
 * Defines the enums for query parsing: token and keyword categories used only inside the assembly,
 * public node and sort-direction kinds, and a flag set that names query clauses.
 */
using System;

namespace DG.DB.Parsing {
  internal enum TokenType {
    Unknown,
    EndOfQuery,
    Identifier,
    StringLiteral,
    BooleanLiteral,
    NumericLiteral,
    Symbol,
    Keyword,
    RelationalOp,
    LogicalOp,
    ArithmeticOp,
    NoToken
  }

  internal enum TokenKeywordType {
    NotSpecified,
    NOT, IS, LIKE, NULL, BETWEEN, TOP, DISTINCT,
    /// <summary>
    /// Two-word phrases such as ORDERBY, GROUPBY, INNERJOIN and LEFTJOIN have their own values next
    /// to the single words.
    /// </summary>
    SELECT, FROM, WHERE, ORDER, BY, ORDERBY, GROUP, GROUPBY, INNER, OUTER, JOIN, INNERJOIN, LEFTJOIN, ON, ASC, DESC, CASE, WHEN, THEN, ELSE,
    END, COUNT, MIN, MAX, AVG, SUM, ABS, IN, ISNULL, ISDATE, ISNUMERIC, COALESCE, CAST, LEFT, RIGHT, CONVERT, CSTR, SUBSTRING, TRIM,
    REPLACE, DATEDIFF, DATEADD, DATEPART, GETDATE, ROUND, LTRIM, RTRIM, AS, LEN,
    WITH, READPAST, NOLOCK
  }

  /// <summary>
  /// Represents logical operations for combining WHERE clauses
  /// </summary>
  internal enum LogicalOps
  {
    AND,
    OR
  }

  public enum NodeType
  {
    TRUNK,
    LEAF
  }

  public enum OrderDirection
  {
    ASC,
    DESC
  }

  /// <summary>
  /// Each clause takes its own power of two, so clauses combine bitwise: Select | Where is 5, and
  /// All is 31.
  /// </summary>
  [Flags]
  public enum QueryParts
  {
    None = 0,
    Select = 1,
    From = 2,
    Where = 4,
    OrderBy = 8,
    GroupBy = 16,
    All = Select | From | Where | OrderBy | GroupBy
  }

}
