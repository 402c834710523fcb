/*
 * Read-write parent ID, sort order, depth, detail ID and Hidden flag that implementers expose.
 */
namespace DG.Utils
{
    public interface ICoTreeCollectable
    {
        int ParentID { get; set; }
        int SortOrder { get; set; }
        int Depth { get; set; }
        int DetailID { get; set; }
        bool Hidden { get; set; }
    }
}
