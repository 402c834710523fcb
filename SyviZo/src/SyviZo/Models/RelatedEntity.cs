/*
 * Refers to another record by integer id, code and description.
 */
namespace SyviZo.Models
{
    public class RelatedEntity
    {
        public int id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
