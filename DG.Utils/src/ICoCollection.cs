/*
 * Indexed collection contract: Add returns an int, optionally with a key, items are read and
 * removed by position, and keys can be renamed.
 */
namespace DG.Utils
{
    public interface ICoCollection<T>
    {
        int Count { get; }
        int Add(T value);
        int Add(T value, string key);
        T this[int iIndex] { get;}
        void Remove(int iIndex);
        void ChangeKey(string sOldKey, string sNewKey);
        void Clear();
    }
}
