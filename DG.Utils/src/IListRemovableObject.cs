/*
 * A single method through which implementers remove an entry by integer index.
 */
namespace DG.Utils
{
    public interface IListRemovableObject
    {
        void Remove(int index);
    }
}
