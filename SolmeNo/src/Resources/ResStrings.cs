/*
 * Fixed status and message texts held as compile-time constants. Their values are copied into
 * every assembly that uses them at build time, so a change here reaches another assembly only
 * after that assembly is rebuilt.
 */
namespace SolmeNo.Resources {
    /// <summary>
    /// Status and message texts the service returns to its callers.
    /// </summary>
    public static class ResStrings {
        public const string SUCCESS = "Success";
        public const string FAILURE = "Failure";
        public const string OK = "OK";
        /// <summary>
        /// The confirmation values are the single letters Y and N, unlike SUCCESS and FAILURE,
        /// which are full words.
        /// </summary>
        public const string CONFIRMATION_SUCCESS = "Y";
        public const string CONFIRMATION_FAILURE = "N";
        /// <summary>
        /// These three are prefixes meant to have a reference appended: SOURCE_OF_SALES_ORDER +
        /// "Q-12" gives "Created from sales quote Q-12".
        /// </summary>
        public const string SOURCE_OF_SALES_QUOTE = "Source of sales quote: ";
        public const string SOURCE_OF_SALES_ORDER = "Created from sales quote ";
        public const string SOURCE_OF_PURCHASE_ORDER = "Created from sales order ";
        public const string FILE_NOT_FOUND = "File not found";
        public const string FILE_LOAD_FAILURE = "File could not be loaded";
        public const string FILE_LINK_REQUIRED = "A file link is required.";
        public const string ATTACHMENT_TYPE_NOT_FOUND = "The attachment type was not found.";
        public const string ATTACHMENT_LINK_NOT_FOUND = "The attachment link was not found.";
        public const string TICKET_NOT_FOUND = "The ticket was not found.";
        public const string USER_NOT_FOUND = "The user was not found.";
        public const string CASH_WAS_APPLIED = "Cash was applied.";
        /// <summary>
        /// These two end in "by ", so an amount is appended: INVOICE_WAS_OVERPAID_BY + "5.00" gives
        /// "Cash was applied. The invoice was overpaid by 5.00".
        /// </summary>
        public const string INVOICE_WAS_OVERPAID_BY = "Cash was applied. The invoice was overpaid by ";
        public const string INVOICE_WAS_UNDERPAID_BY = "Cash was applied. The invoice was underpaid by ";
        /// <summary>
        /// A composite format string: string.Format(PAYMENT_WAS_APPLIED_TO_MULTIPLE_INVOICES, 3,
        /// 12.50m) gives "Cash was applied to 3 invoices. Amount left over: 12.50". Used without
        /// Format, the braces stay in the text.
        /// </summary>
        public const string PAYMENT_WAS_APPLIED_TO_MULTIPLE_INVOICES = "Cash was applied to {0} invoices. Amount left over: {1}";
        public const string SALES_ORDER_WAS_CREATED = "The sales order was created.";
        public const string QUOTE_WAS_CREATED = "The sales quote was created.";
        public const string PURCHASE_ORDER_WAS_CREATED = "The purchase order was created.";
        public const string ITEM_CREATED = "The item was created.";
        public const string ITEM_UPDATED = "The item was updated.";
        public const string MODEL_CREATED = "The model was created.";
        public const string MODEL_UPDATED = "The model was updated.";
        public const string ITEM_VENDOR_COST_UPDATED = "The item vendor cost was updated.";
        public const string CUSTOMER_SALES_REP_UPDATED = "The customer's sales rep was updated.";
        public const string SALES_REP_REMOVED_FROM_CUSTOMER = "The sales rep was removed from the customer.";
        /// <summary>
        /// Three due-state labels; they are text only, and nothing here decides which one applies.
        /// </summary>
        public const string OVERDUE = "Overdue";
        public const string NOW_DUE = "Now due";
        public const string NOT_CURRENTLY_DUE = "Not currently due";
    }
}
