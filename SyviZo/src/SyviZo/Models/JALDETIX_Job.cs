/*
 * Holds one job: its number, description, order number, planned and actual open and close dates,
 * due date, and customer and bill-to references.
 */
using System;

namespace SyviZo.Models
{
    public class ESN_Job
    {
        public int JobID { get; set; }
        public string JobNumber { get; set; }
        public string Description { get; set; }
        public string PONumber { get; set; }
        /// <summary>
        /// All five schedule dates are nullable, so unset ones stay null.
        /// </summary>
        public DateTime? DueByDate { get; set; }
        public DateTime? EstOpenDate { get; set; }
        public DateTime? EstCloseDate { get; set; }
        public DateTime? OpenDate { get; set; }
        public DateTime? CloseDate { get; set; }
        public RelatedEntity Customer { get; set; }
        public RelatedEntity BillTo { get; set; }
        public bool Active { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
