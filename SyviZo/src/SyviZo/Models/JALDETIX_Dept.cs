/*
 * Holds one department record with its number, name, remarks, nullable note link, note count,
 * active flag and nullable create and update dates.
 */
using System;

namespace SyviZo.Models
{
    public class ESN_Dept
    {
        public int DeptID { get; set; }
        public string DeptNumber { get; set; }
        public string DeptName { get; set; }
        public string Remarks { get; set; }
        public int? NoteID { get; set; }
        public int NoteCount { get; set; }
        public Boolean Active { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
