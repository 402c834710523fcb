/*
 * Holds an expense code with description, active flag, creator and updater IDs, and department and
 * GL references.
 */
using System;

namespace SyviZo.Models
{
    public class ESN_ExpenseCode
    {
        public int? ExpenseCodeId { get; set; }
        public string ExpenseCode { get; set; }
        public string Description { get; set; }
        public bool Active { get; set; }
        public string CreatorId { get; set; }
        public string UpdatorId { get; set; }
        /// <summary>
        /// Unlike the other models, these dates are not nullable and read DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime CreateDate { get; set; }
        public DateTime LastUpdate { get; set; }
        public RelatedEntity ExpenseDept { get; set; }
        public RelatedEntity ExpenseGL { get; set; }
    }
}
