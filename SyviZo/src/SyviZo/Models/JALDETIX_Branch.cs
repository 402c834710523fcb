/*
 * Holds one branch record: its identifiers, names, address and contact numbers, plus references to
 * related records such as a customer, bill code, default branches and several warehouses, each a
 * RelatedEntity with id, code and description.
 */
using System;

namespace SyviZo.Models
{
    public class ESN_Branch
    {
        public int BranchID { get; set; }
        public string BranchNumber { get; set; }
        public string BranchName { get; set; }
        public string BranchNameExternal { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string County { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Fax { get; set; }
        public string EIN { get; set; }
        /// <summary>
        /// Typed bool here, while BranchFilters passes MainBranch as a string.
        /// </summary>
        public bool MainBranch { get; set; }
        /// <summary>
        /// Each RelatedEntity reference is null until assigned.
        /// </summary>
        public RelatedEntity Customer { get; set; }
        public RelatedEntity BillCode { get; set; }
        public RelatedEntity DefaultARBranch { get; set; }
        public RelatedEntity DefaultAPBranch { get; set; }
        public RelatedEntity DefaultPORemitBranch { get; set; }
        public RelatedEntity DefaultWarehouse { get; set; }
        public RelatedEntity PreAssemblyWarehouse { get; set; }
        public RelatedEntity PostAssemblyWarehouse { get; set; }
        public RelatedEntity DropShipWarehouse { get; set; }
        public RelatedEntity ReturnsWarehouse { get; set; }
        public RelatedEntity ReturnsUVWarehouse { get; set; }
        public RelatedEntity RTVWarehouse { get; set; }
        public RelatedEntity DisposalWarehouse { get; set; }
        public RelatedEntity SLACode { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// NoteID is nullable, so a branch with no note can leave it null, while NoteCount defaults
        /// to 0.
        /// </summary>
        public int? NoteID { get; set; }
        public int NoteCount { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Both dates are nullable, so an unset date reads as null, not DateTime.MinValue.
        /// </summary>
        public DateTime? CreateDate { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
