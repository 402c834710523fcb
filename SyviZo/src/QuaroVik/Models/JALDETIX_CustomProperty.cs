/*
 * Holds one named text value, keyed by an integer ID.
 */
namespace QuaroVik.Models
{
    public class ESN_CustomProperty
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
