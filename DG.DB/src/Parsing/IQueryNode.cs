using System.Collections.Generic;

namespace DG.DB.Parsing {
  /// <summary>
  /// Cross-cutting interface for basic node capabilities
  /// </summary>
  public interface IQueryNode
  {
    string value { get; }
    NodeType nodeType { get; }
    /// <summary>
    /// Child nodes; TRUNK nodes hold them, while LEAF nodes carry a value.
    /// </summary>
    List<IQueryNode> subNodes { get; }
  }
}
