/*
 * A plain name/value holder with two integer identifiers and no behaviour.
 */
namespace SolmeNo
{
    public class pipCustomProperty
    {
        public int ID;
        public string Name;
        public string Value;
        public int IDVal;
    }
}
