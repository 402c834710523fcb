namespace DG.Utils
{
    /// <summary>
    /// Marks a class whose objects a CoCollection may hold.
    /// </summary>
    public interface ICoCollectable
    {
    }
}
