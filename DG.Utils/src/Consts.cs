/*
 * Holds the codes that other code compares stored values and screen state against: numeric
 * identifiers, short string codes, bit masks, registry paths and date limits, plus one helper that
 * recognises a counter placeholder. Nothing here changes at run time. Values are compile-time
 * constants, static readonly fields, or getter properties that recompute the same value on each
 * read. Most groups are either sequential identifiers, which are only meaningful when compared for
 * equality, or power-of-two masks, which are combined with | and tested with &. Many groups pair a
 * short stored code with a display description that shares its name suffix.
 */
using System;
using System.Web;
using System.Reflection;
namespace DG.Utils 
{
	/// <summary>
	/// Every member is const, static or a nested type, so callers reach them through the class name
	/// without creating an instance. Const values are copied into each calling assembly when it is
	/// compiled, so changing one here takes effect only after dependents are rebuilt. The static
	/// readonly fields are read at run time instead, but for that reason they cannot be used as
	/// switch case labels.
	/// </summary>
	public class Consts
	{
		public const int SH_TAXFLAG_ID_NONE = 1;
		/// <summary>
		/// Display form of the "use the next counter value" placeholder. IsNextRegCounterKey maps
		/// it to the private key: "(Next)" lowercases to "(next)", and trimming the brackets gives
		/// "next", which matches.
		/// </summary>
		public const string CO_REGCOUNTER = "(Next)";
		/// <summary>
		/// Private, so it is only compared inside IsNextRegCounterKey, after the input has been
		/// lowercased and stripped of brackets. It must stay lowercase, or no input could ever
		/// match it.
		/// </summary>
		private const string CO_REGCOUNTERKEY = "next";
		public const string UNKNOWN_SERIAL_NO = "?????????";
		public const string DEF_SERIAL_SEED = "S000000000000";
		/// <summary>
		/// User-facing message text. Editing these changes what the user reads wherever they are
		/// shown, not any stored value.
		/// </summary>
		public const string CO_INSUFFICIENT_RIGHTS = "You have insufficient security rights to perform the requested operation.";
		public const string CO_HEART_ATTACK = "You have lost your connection with the DGServer.";
		public const string CO_MISSING_HEART = "You have never established a connection to the DGServer.";
		/// <summary>
		/// A property rather than a const, so each read returns -1 but it cannot appear as a case
		/// label or an attribute argument. Positions found by searching can be compared against it,
		/// because valid positions start at 0.
		/// </summary>
		public static int INDEX_INVALID{get{return -1;}}

		/// <summary>
		/// Returns true when the text, ignoring case and enclosing brackets, is the placeholder
		/// key. A null argument throws a NullReferenceException at the ToLower call rather than
		/// returning false.
		/// </summary>
		public static bool IsNextRegCounterKey(string sCounter)
		{
			// Trim with a char array removes any run of the listed characters from both ends, so
			// "<<Next>>" and the mismatched "(next]" both become "next" and pass. Whitespace is
			// trimmed only after the brackets, so " (next) " keeps its brackets: the outer spaces
			// stop the bracket trim, and the final Trim leaves "(next)", which fails. ToLower
			// follows the current culture.
			return sCounter.ToLower().Trim(new char[]{'(', ')', '[', ']', '{', '}', '<', '>'}).Trim() == CO_REGCOUNTERKEY;
		}

		/// <summary>
		/// Image indexes come in blocks of four per button: normal, clicked, disabled and hover.
		/// The same state sits at the same offset in each block, so Prev + 3 is Prev hover and Next
		/// + 3 is Next hover.
		/// </summary>
		public const int IMG_PREV				=	0;
		public const int IMG_PREV_CLICKED		=	1;
		public const int IMG_PREV_DISABLED		=	2;
		public const int IMG_PREV_HOVER			=	3;
		public const int IMG_NEXT				=	4;
		public const int IMG_NEXT_CLICKED		=	5;
		public const int IMG_NEXT_DISABLED		=	6;
		public const int IMG_NEXT_HOVER			=	7;
		public const int IMG_ADD				= 	8;
		public const int IMG_ADD_CLICKED		= 	9;
		public const int IMG_ADD_DISABLED		= 	10;
		public const int IMG_ADD_HOVER			= 	11;
		
		
		
		/// <summary>
		/// Two-valued tax flag for detail lines: 1 marks a line taxable and 2 marks it non-taxable.
		/// </summary>
		public const int SH_TAX_DETAIL_TAXABLE_TAXFLAG = 1;
		public const int SH_TAX_DETAIL_NON_TAXABLE_TAXFLAG = 2;
 
		
		/// <summary>
		/// Rights Values
		/// </summary> 
		public static readonly int CO_RIGHT_SELECT = 1;
		/// <summary>
		/// The rights values are distinct bits, so one int can hold several rights. For example,
		/// select | insert | update is 1 | 2 | 4 = 7, and testing (rights &amp; CO_RIGHT_DELETE) !=
		/// 0 on 7 gives false.
		/// </summary>
		public static readonly int CO_RIGHT_INSERT = 2;
		public static readonly int CO_RIGHT_UPDATE = 4;
		public static readonly int CO_RIGHT_DELETE = 8;
		
		/// <summary>
		/// Toolbar Button Flags (available on CoTbDlg)
		/// </summary>
		public const int CO_FRM_ADD			= 	1;
		/// <summary>
		/// Each toolbar flag is a separate bit from 1 up to 4096 (1 &lt;&lt; 12), so a form's
		/// button set is the OR of the buttons it offers. Add | Edit | Delete is 7, and all
		/// thirteen flags together add up to 8191. A new button needs the next unused bit, 8192.
		/// </summary>
		public const int CO_FRM_EDIT		= 	2;
		public const int CO_FRM_DELETE		= 	4;
		public const int CO_FRM_COPY		= 	8;
		public const int CO_FRM_PRINT		=	16;
		public const int CO_FRM_VIEW		= 	32;
		public const int CO_FRM_MERGE		= 	64;
		public const int CO_FRM_EMAIL		= 	128;
		public const int CO_FRM_OTHER		= 	256;
		public const int CO_FRM_NOTES		= 	512;
		public const int CO_FRM_QUEUE		= 	1024;
		public const int CO_FRM_OTHER2		= 	2048;
		public const int CO_FRM_ATTACHMENTS	= 	4096;
	
		/// <summary>
		/// IC Item Codes (and others?) Defines
		/// </summary>
		public const int CO_DEFINE	 		=	1;
		/// <summary>
		/// Sequential identifiers rather than bits: the three values cannot be combined, only
		/// compared for equality.
		/// </summary>
		public const int CO_CONFIGURE 		=	2;
		public const int CO_COLLECT			=	3;

		/// <summary>
		/// Attribute Types
		/// </summary>
		public const int CO_ATTRIB_USER_DEFINED			=	1;
		/// <summary>
		/// Attribute type identifiers run from 1 to 9 without gaps. Like the other sequential
		/// identifiers, they are compared for equality and never combined with |.
		/// </summary>
		public const int CO_ATTRIB_STATUS				=	2;
		public const int CO_ATTRIB_METER				=	3;
		public const int CO_ATTRIB_CONDITION			=	4;
		public const int CO_ATTRIB_CALL_BACK_NUM_DAYS	=	5;
		public const int CO_ATTRIB_GENERIC_NODE			=	6;
		public const int CO_ATTRIB_DEFAULT_EQUIP_CONFIG	=	7;
		public const int CO_ATTRIB_CUSTOMER				=	8;
		public const int CO_ATTRIB_BILLCODE				=	9;

		/// <summary>
		/// Entry Types
		/// </summary>
		public const int CO_ENTRY_TRANSACTION			=	1;
		public const int CO_ENTRY_PROPERTY				=	2;
		public const int CO_ENTRY_STATUS				=	3;

		/// <summary>
		/// IC Item Code Requirements Flags
		/// </summary>
		public static readonly int IC_SALESCODE_REQUIRED	 	=	1;
		/// <summary>
		/// Item-code requirement flags are separate bits. The inventory-or-expense requirement has
		/// its own bit, 8, rather than being the OR of the inventory and expense bits (2 | 4 = 6),
		/// so code that tests it must check for 8 itself.
		/// </summary>
		public static readonly int IC_INVENTORYCODE_REQUIRED 		=	2;
		public static readonly int IC_EXPENSECODE_REQUIRED 			=	4;
		public static readonly int IC_INVENTORY_OR_EXPENSECODE_REQUIRED =	8;
		public static readonly int IC_SERVICECODE_REQUIRED			=	16;
		/// <summary>
		/// Static field initializers run in the order they appear, so this reads the three bits
		/// above after they have been set: 2 | 4 | 16 = 22. If this line were moved above them, it
		/// would OR their default zeros and end up as 0.
		/// </summary>
		public static readonly int IC_ITEM_REQUIRED					=	(IC_INVENTORYCODE_REQUIRED | IC_EXPENSECODE_REQUIRED | IC_SERVICECODE_REQUIRED);

		/// <summary>
		/// AR Customer Requirements Flags
		/// </summary>
		public static readonly int AR_CUSTOMER_IS_BRANCH_CUST_REQUIRED = 1;
				
		/// <summary>
		/// Equals int.MaxValue, 2^31 - 1, which is the upper end of SQL Server's int column range.
		/// </summary>
		public const int SQLSERVER_MAX_INT = 2147483647;
		/// <summary>
		/// Both money bounds are whole numbers that fall inside SQL Server's money range. An amount
		/// kept between them therefore fits a money column once its fractional part is added.
		/// </summary>
		public const long SQLSERVER_MAX_MONEY = 922337203685477;
		public const long SQLSERVER_MIN_MONEY = -922337203685476;
		/// <summary>
		/// Each read parses the string again and returns a new DateTime. The string is written
		/// month first, so the result depends on the culture held in General.enUSCulture reading
		/// month/day. 1753-01-01 is the lowest date a SQL Server datetime column accepts.
		/// </summary>
		public static System.DateTime SQLSERVER_MIN_DATE{	get{ return (System.DateTime.Parse( "01/01/1753", DG.Utils.Conversion.General.enUSCulture)) ; } }
		/// <summary>
		/// Under a day-first reading, "12/31/2999" would mean month 31 and fail to parse, so the
		/// culture argument is required here, not optional. The time part stops at 11:59 PM rather
		/// than at the last second of the day.
		/// </summary>
		public static System.DateTime SQLSERVER_MAX_DATE{	get{ return (System.DateTime.Parse( "12/31/2999 11:59:00PM", DG.Utils.Conversion.General.enUSCulture)); } }
		/// <summary>
		/// Periods are compared as plain integers, so any six-digit value from 190001 to 299913
		/// falls inside this range.
		/// </summary>
		public const int REPORT_MIN_PERIOD = 190001; //Theoretically, the lowest valid period in SQL Server is 1753, minus fiscal yr 1.
		public const int REPORT_MAX_PERIOD = 299913; //Also, even if not true, nobody's going to login post-December 2999.
		/// <summary>
		/// One second after the SQL Server minimum, so report dates start just inside that limit.
		/// The maximum report date is the same as the SQL Server maximum above.
		/// </summary>
		public static System.DateTime REPORT_MIN_DATE{	get{ return (System.DateTime.Parse( "01/01/1753 12:00:01AM", DG.Utils.Conversion.General.enUSCulture)); } }
		public static System.DateTime REPORT_MAX_DATE{  get{ return (System.DateTime.Parse( "12/31/2999 11:59:00PM", DG.Utils.Conversion.General.enUSCulture)); } }

		/// <summary>
		/// Index positions 0 and 1 of a two-element from/to pair, such as the bounds of a range.
		/// </summary>
		public const int FROM_RANGE = 0;
		public const int TO_RANGE = 1;
		
		/// <summary>
		/// Paymentata - PaymentMethod strings
		/// </summary>
		public const string PAYMENT_METHOD_CASH	= "CA";
		/// <summary>
		/// Each stored payment code has a description with the same suffix, so code → text lookups
		/// pair them by name. Note that the EFT code pairs with the description "Wire". String
		/// constants are compared case-sensitively with ==, so "ca" does not match the cash code.
		/// </summary>
		public const string PAYMENT_METHOD_CHECK = "CH";
		public const string PAYMENT_METHOD_CREDITCARD = "CC";
		public const string PAYMENT_METHOD_DEBITCARD = "DC";
		public const string PAYMENT_METHOD_EFT = "EFT";
		public const string PAYMENT_DESC_METHOD_CASH = "Cash";
		public const string PAYMENT_DESC_METHOD_CHECK = "Check";
		public const string PAYMENT_DESC_METHOD_CREDITCARD = "Credit Card";
		public const string PAYMENT_DESC_METHOD_DEBITCARD = "Debit Card";
		public const string PAYMENT_DESC_METHOD_EFT = "Wire";

		/// <summary>
		/// Two-letter apply modes sit next to one-letter fund modes, so the length of the string
		/// does not tell the modes apart; only an exact match does.
		/// </summary>
		public const string APPLY_INVOICES_MODE		=	"AI";
		public const string APPLY_FUNDS_MODE		=	"AD";
		public const string PAYMENT_FUNDS_MODE		=	"P";
		public const string RECEIPT_FUNDS_MODE		=	"R";

		/// <summary>
		/// The invoice code "I" is also the quantity-decrease journal code and the service-call
		/// Invoiced status. A bare "I" can only be read correctly when the caller knows which group
		/// it came from.
		/// </summary>
		public const string TRANS_CREDIT_MEMO	=	"CM";
		public const string TRANS_DEBIT_MEMO	=	"DM";
		public const string TRANS_INVOICE		=	"I";
		
        /// <summary>
        /// Three-letter voucher subtype codes, compared by exact string match.
        /// </summary>
        public const string APVOUCHER_SUBTYPE_SALESTAXPAYABLE		= "STP";
		public const string APVOUCHER_SUBTYPE_POSTRECURRING		= "PRV";
		
		public const string JRNL_QTY_INCREASE						=	"R"; //DGServer treats this as "inventory receipt"
		public const string JRNL_QTY_DECREASE						=	"I"; //DGServer treats this as "inventory issue"
		public const string JRNL_COST_ADJUSTMENT					=	"CA";

		public const string SC_RESET			= "ZZZZ";

		#region Workflow Queue Ids
		/// <summary>
		/// Identifiers for workflow queues, numbered 1 to 4 in this group.
		/// </summary>
		public const int WFQCREDITCHECK				=	1;
		public const int WFQSALESMGRAPPROVAL 		=	2;
		public const int WFQFREIGHTCHARGES			=	3;
		public const int WFQNEWCUSTOMERS			=	4;
		#endregion

		public const int SH_AMORT_MODE_LEASING			=	1;

		#region Service Call Status
		/// <summary>
		/// Stored service-call status codes are one or three characters long, for example "CMP" and
		/// "OKB". Each has a *_DESC_* display string with the same suffix. Map codes to text by
		/// pairing these names, not by string length or by position.
		/// </summary>
		public const string SC_STATUS_PENDING				= "P";
		public const string SC_STATUS_DISPATCHED			= "D";
		public const string SC_STATUS_COMPLETED				= "CMP";
		public const string SC_STATUS_CLEARED				= "C";
		public const string SC_STATUS_CANCELED				= "X";
		public const string SC_STATUS_SCHEDULED				= "S";
		public const string SC_STATUS_OK_TO_BILL			= "OKB";
		public const string SC_STATUS_INVOICED				= "I";
		public const string SC_STATUS_ON_HOLD				= "H";
		public const string SC_STATUS_DESC_PENDING			= "Pending";
		public const string SC_STATUS_DESC_DISPATCHED		= "Dispatched";
		public const string SC_STATUS_DESC_COMPLETED		= "Completed";
		public const string SC_STATUS_DESC_CLEARED			= "Cleared";
		public const string SC_STATUS_DESC_CANCELED			= "Canceled";
		public const string SC_STATUS_DESC_SCHEDULED		= "Scheduled";
		public const string SC_STATUS_DESC_OK_TO_BILL		= "OK to Invoice";
		public const string SC_STATUS_DESC_INVOICED			= "Invoiced";
		public const string SC_STATUS_DESC_ON_HOLD			= "On Hold";
		#endregion

		#region IC Unit Types
		/// <summary>
		/// One-letter unit-type codes with matching *_DESC names. Count is "C" here, and "C" is
		/// also the Cleared service-call status, so the group context decides what a "C" means.
		/// </summary>
		public const string IC_UNITTYPE_COUNT				= "C";
		public const string IC_UNITTYPE_LENGTH				= "L";
		public const string IC_UNITTYPE_AREA				= "A";
		public const string IC_UNITTYPE_VOLUME				= "V";
		public const string IC_UNITTYPE_WEIGHT				= "W";
		public const string IC_UNITTYPE_TIME				= "T";
		public const string IC_UNITTYPE_COUNT_DESC			= "Count";
		public const string IC_UNITTYPE_LENGTH_DESC			= "Length";
		public const string IC_UNITTYPE_AREA_DESC			= "Area";
		public const string IC_UNITTYPE_VOLUME_DESC			= "Volume";
		public const string IC_UNITTYPE_WEIGHT_DESC			= "Weight";
		public const string IC_UNITTYPE_TIME_DESC			= "Time";
		#endregion

		#region Inventory Transaction Types
		/// <summary>
		/// Transfer and assembly moves each have a destination and a source code (…D / …S), which
		/// mark the two sides of one movement. Every code has a matching *_DESC text.
		/// </summary>
		public const string CO_TRANTYPE_ICRECEIVE				= "ICR";
		public const string CO_TRANTYPE_ICISSUE					= "ICI";
		public const string CO_TRANTYPE_ICASSEMBLY_DEST			= "ICAD";
		public const string CO_TRANTYPE_ICASSEMBLY_SRC			= "ICAS";
		public const string CO_TRANTYPE_PORECEIVE				= "POR";
		public const string CO_TRANTYPE_SOFULFILL				= "SOF";
		public const string CO_TRANTYPE_ICTRANSFER_DEST			= "ICTD";
		public const string CO_TRANTYPE_ICTRANSFER_SRC			= "ICTS";
		public const string CO_TRANTYPE_ICRECEIVE_DESC			= "Inventory Adjustment - Increase";
		public const string CO_TRANTYPE_ICISSUE_DESC			= "Inventory Adjustment - Decrease";
		public const string CO_TRANTYPE_ICASSEMBLY_DEST_DESC	= "Inventory Assembly - Destination";
		public const string CO_TRANTYPE_ICASSEMBLY_SRC_DESC		= "Inventory Assembly - Source";
		public const string CO_TRANTYPE_PORECEIVE_DESC			= "Purchase Order Receipt";
		public const string CO_TRANTYPE_SOFULFILL_DESC			= "Sales Order Fulfillment";
		public const string CO_TRANTYPE_ICTRANSFER_DEST_DESC	= "Inventory Transfer - Destination";
		public const string CO_TRANTYPE_ICTRANSFER_SRC_DESC		= "Inventory Transfer - Source";
		#endregion

		#region Tech Bin Defaults
		/// <summary>
		/// Zero means no bin defaults. The other two values pick which warehouse supplies the
		/// defaults.
		/// </summary>
		public const int SC_TECH_BINDEFAULT_NO_BINDEFAULTS			= 0;
		public const int SC_TECH_BINDEFAULT_TECH_WAREHOUSE			= 1;
		public const int SC_TECH_BINDEFAULT_WORKSTATION_WAREHOUSE	= 2;
		#endregion

		#region Tranaction Type
		/// <summary>
		/// Property and history group identifiers 1 to 17. They do not line up with the
		/// TGE_*_PROPERTIES_ID values below by any fixed offset, so each must be mapped by name.
		/// </summary>
		public const int TG_SERIALIZED_ITEM_HISTORY_ID = 1;
		public const int TG_MAKE_PROPERTIES_ID = 2;
		public const int TG_MODEL_PROPERTIES_ID = 3;
		public const int TG_EQUIPMENT_PROPERTIES_ID = 4;
		public const int TG_CUSTOMER_PROPERTIES_ID = 5;
		public const int TG_CONTRACT_PROPERTIES_ID = 6;
		public const int TG_RMA_PROPERTIES_ID = 7;
		public const int TG_RTV_PROPERTIES_ID = 8;
		public const int TG_VENDORS_PROPERTIES_ID = 9;
		public const int TG_WAREHOUSES_PROPERTIES_ID = 10;
		public const int TG_AGENTS_PROPERTIES_ID = 11;
		public const int TG_SOORDER_PROPERTIES_ID = 12;
		public const int TG_POORDER_PROPERTIES_ID = 13;
		public const int TG_ICITEM_PROPERTIES_ID = 14;
		public const int TG_GLACCOUNT_PROPERTIES_ID = 15;
		public const int TG_ICINVENTORYREQUEST_PROPERTIES_ID = 16;
		public const int TG_CONTRACTDETAIL_PROPERTIES_ID = 17;

		/// <summary>
		/// Exception kinds start at 1 with EX_NONE, so a record with no exception still carries a
		/// non-zero value.
		/// </summary>
		public const int EX_NONE     = 1;
		public const int EX_LEASE    = 2;       //canceled leases create lease exceptions
		public const int EX_AMORT    = 3;       //canceled leases create amortizations
		public const int EX_LEASE_BILL = 4;		//record has been updated from lease billing software
        public const int EX_LEASE_EQUIPMENT = 5;   //canceled leases create equipment contracts

		/// <summary>
		/// TGE identifiers are scattered, for example 52, 81 and 54 for quantity increase, quantity
		/// decrease and cost adjustment. There is no arithmetic between related entries, so each
		/// one is used as a literal match.
		/// </summary>
		public const int TGE_IC_TRANSFER_DETAIL_ID						=	85;
		public const int TGE_IC_TRANSFER_DETAIL_RTVALLOCATED_ID			=	87;

		public const int TGE_IC_QTY_INCREASE_ID							=	52;
		public const int TGE_IC_QTY_DECREASE_ID							=	81;
		public const int TGE_IC_COST_ADJUSTMENT_ID						=	54;

		public const int TGE_PO_RECIEPT_DETAIL_ID						=	49;
		public const int TGE_PO_RECIEPT_DETAIL_ALLOCATION_ID			=	50;
		public const int TGE_PO_RETURN_DETAIL_ID						=	98;

		public const int TGE_RTV_RETURN_DETAIL_ID						=	61;
		public const int TGE_RTV_RETURN_DETAIL_REVERSAL_ID				=	62;

		public const int TGE_RTV_SHIPMENT_DETAIL_ID						=	32;
		public const int TGE_RTV_SHIPMENT_DETAIL_REVERSAL_ID			=	33;
		
		/// <summary>
		/// Sales detail event identifiers. The numbers have gaps (3, 9, 11, 13, 14), so this is not
		/// a contiguous range and cannot be looped over.
		/// </summary>
		public const int TGE_SALE_DETAIL_INVENTORY_DECREASE_ID							= 2;
		public const int TGE_SALE_DETAIL_INVENTORY_INCREASE_ID							= 4;
		public const int TGE_SALE_DETAIL_INVENTORY_INCREASE_ALLOCATION_ID				= 5;
		public const int TGE_SALE_DETAIL_INVENTORY_INCREASE_SHIPPED_ID					= 6;
		public const int TGE_SALE_DETAIL_INVENTORY_INCREASE_RTVALLOCATION_ID			= 7;
		public const int TGE_SALE_DETAIL_INVENTORY_INCREASE_RTVSHIPPED_ID				= 8;
		public const int TGE_SALE_DETAIL_ALLOCATION_ID									= 10;
		public const int TGE_SALE_DETAIL_ALLOCATION_CANCELED_ID							= 12;
		public const int TGE_SALE_DETAIL_SHIPMENT_ID									= 15;
		public const int TGE_SALE_DETAIL_SHIPMENT_RETURN_ID								= 16;
		public const int TGE_SALE_DETAIL_SHIPMENT_RETURN_ALLOCATION_ID					= 17;

		
		/// <summary>
		/// Property event identifiers run from 500 to 516 and skip 501. Their order also differs
		/// from the TG list: equipment is 500 here but 4 there, and make is 503 here but 2 there.
		/// </summary>
		public const int TGE_EQUIPMENT_PROPERTIES_ID = 500;
		public const int TGE_MODEL_PROPERTIES_ID = 502;
		public const int TGE_MAKE_PROPERTIES_ID = 503;
		public const int TGE_CUSTOMER_PROPERTIES_ID = 504;
		public const int TGE_CONTRACT_PROPERTIES_ID = 505;
		public const int TGE_RMA_PROPERTIES_ID = 506;
		public const int TGE_RTV_PROPERTIES_ID = 507;
		public const int TGE_VENDOR_PROPERTIES_ID = 508;
		public const int TGE_WAREHOUSE_PROPERTIES_ID = 509;
		public const int TGE_AGENT_PROPERTIES_ID = 510;
		public const int TGE_SOORDER_PROPERTIES_ID = 511;
		public const int TGE_POORDER_PROPERTIES_ID = 512;
		public const int TGE_ICITEMS_PROPERTIES_ID = 513;
		public const int TGE_GLACCOUNTS_PROPERTIES_ID = 514;
		public const int TGE_ICINVENTORYREQUEST_PROPERTIES_ID = 515;
		public const int TGE_CONTRACTDETAIL_PROPERTIES_ID = 516;
		
		/// <summary>
		/// This is for the inured manual status change from Equipment file maint, mass update, & Equipment Console
		/// </summary>
		public const int TGE_MANUAL_STATUS_CHANGE_ID = 93;
		public const int TGE_MANUAL_CONDITION_CHANGE_ID = 94;

		/// <summary>
		/// Accessory events alternate by number: assigned or added entries are even (100, 102, 104)
		/// and the matching removals are odd (101, 103, 105).
		/// </summary>
		public const int TGE_ACC_ASSIGNED_MY_HOST                           = 100;
		public const int TGE_ACC_REMOVED_MY_HOST                            = 101;
		public const int TGE_ACC_ADDED_AN_ACCESSORY                         = 102;
		public const int TGE_ACC_REMOVED_AN_ACCESSORY                       = 103;
		public const int TGE_ACC_ADDED_AN_ITEM_ACCESSORY                    = 104;
		public const int TGE_ACC_REMOVED_AN_ITEM_ACCESSORY                  = 105;
		public const int TGE_SERIAL_NUMBER_CHANGE_ID						= 106;
		
		/// <summary>
		/// Equipment build events from 110 to 115, followed by the transfer allocate/deallocate
		/// pair at 116 and 117.
		/// </summary>
		public const int TGE_EQBUILD										= 110;
		public const int TGE_EQBUILD_ATTACHED								= 111;
		public const int TGE_EQBUILD_REMOVED								= 112;
		public const int TGE_EQBUILD_ALLOCATED								= 113;
		public const int TGE_EQBUILD_ATTACHED_ALLOCATED						= 114;
		public const int TGE_EQBUILD_REMOVED_DEALLOCATED					= 115;
		public const int TGE_IC_TRANSFER_DETAIL_ALLOCATED_ID				=	116;
		public const int TGE_IC_TRANSFER_DETAIL_DEALLOCATED_ID				=	117;
		
		/// <summary>
		/// ARAP Transaction Types
		/// </summary>
		/// <remarks>
		///			These values correspond to the values in PVCS(DGAssetCFAData) CustCenter.Enum.   
		///			Please add any additional Transaction types to CustCenter.Enum as well.
		/// </remarks>
		public const int TT_SALES_INVOICE_ID							=	1;
		/// <summary>
		/// Transaction type identifiers are not contiguous. Values 38, 46, 48 and 59 are absent,
		/// and 106 is unused between the service and order groups. A new type needs a number that
		/// is not already taken.
		/// </summary>
		public const int TT_SALES_CREDIT_MEMO_ID						=	2;
		public const int TT_SALES_DEBIT_MEMO_ID							=	3;
		public const int TT_MISC_CHARGE_INVOICE_ID						=	4;
		public const int TT_MISC_CHARGE_CREDIT_MEMO_ID					=	5;
		public const int TT_MISC_CHARGE_DEBIT_MEMO_ID					=	6;
		public const int TT_SERVICE_INVOICE								=	7;
		public const int TT_SERVICE_CREDIT_MEMO							=	8;
		public const int TT_CONTRACT_INVOICE_ID							=	9;
		public const int TT_CONTRACT_CREDIT_MEMO_ID						=	10;
		public const int TT_CONTRACT_DEBIT_MEMO_ID						=	11;
		public const int TT_SALES_RECEIPT_ID							=	12;
		public const int TT_SALES_RECEIPT_CREDIT_MEMO_ID				=	13;
		public const int TT_AR_CUSTOMER_PAYMENT							=	14;
		public const int TT_AR_CUSTOMER_PAYMENT_REVERSAL				=	15;
		public const int TT_AR_CUSTOMER_APPLIED_PAYMENT					=	16;
		public const int TT_AR_CUSTOMER_APPLIED_PAYMENT_REVERSAL		=	17;
		public const int TT_AR_CUSTOMER_REFUND							=	18;
		public const int TT_AR_CUSTOMER_REFUND_REVERSAL					=	19;
		public const int TT_AR_CUSTOMER_APPLIED_REFUND					=	20;
		public const int TT_AR_CUSTOMER_APPLIED_REFUND_REVERSAL			=	21;
		public const int TT_AP_VENDOR_PAYMENT							=	22;
		public const int TT_AP_VENDOR_PAYMENT_REVERSAL					=	23;
		public const int TT_AP_VENDOR_APPLIED_PAYMENT					=	24;
		public const int TT_AP_VENDOR_APPLIED_PAYMENT_REVERSAL			=	25;
		public const int TT_AP_VENDOR_REFUND							=	26;
		public const int TT_AP_VENDOR_REFUND_REVERSAL					=	27;
		public const int TT_AP_VENDOR_APPLIED_REFUND					=	28;
		public const int TT_AP_VENDOR_APPLIED_REFUND_REVERSAL			=	29;
		public const int TT_PO_RECEIPT_ID								=	30;
		public const int TT_SALES_ORDER_FULFILLMENT_ID					=	31;
		public const int TT_IC_QTY_INCREASE_ID							=	32;
		public const int TT_IC_COST_ADJUSTMENT_ID						=	33;
		public const int TT_CB_TRANSACTIONS								=	34;
		public const int TT_CB_INSTANT_CHECK							=	35;
		public const int TT_CB_RECEIPT									=	36;
		public const int TT_CB_DEPOSIT									=	37;
		public const int TT_SC_CONTRACT_ACCRUAL							=	39;
		public const int TT_AP_VENDOR_INVOICE							=	40;
		public const int TT_AP_VENDOR_CREDIT_MEMO						=	41;
		public const int TT_AP_VENDOR_DEBIT_MEMO						=	42;
		public const int TT_PO_INVOICE									=	43;
		public const int TT_PO_CREDIT_MEMO								=	44;
		public const int TT_PO_DEBIT_MEMO								=	45;
		public const int TT_IC_QTY_DECREASE_ID							=	47;
		public const int TT_IC_TRANSFER_ID								=	49;
		public const int TT_PR_PAYROLL_PAYCHECK							=	50;
		public const int TT_SC_SERVICE_CALL								=	51;
		public const int TT_MT_METER_READING							=	52;
		public const int TT_MANUAL_EQUIPMENT_STATUS_CHANGE_ID			=	53;
		public const int TT_MANUAL_EQUIPMENT_CONDITION_CHANGE_ID		=	54;
		public const int TT_SO_SHIPMENT									=	55;
		public const int TT_SO_SHIPMENT_REVERSAL						=	56;
		/// <summary>
		/// The asset adjustment is 58 and the depreciation below it is 57, so the order in the
		/// source does not follow the numbers.
		/// </summary>
		public const int TT_GL_ASSETADJ						            =	58;		
		public const int TT_GL_ASSETDEP					                =	57;
		public const int TT_PO_RETURN_SHIPMENT							=	60;
		public const int TT_PO_RETURN_SHIPMENT_REVERSAL					=	61;
		public const int TT_SO_SHIPMENT_ARRIVAL                         =	62;
		public const int TT_SO_SHIPMENT_ARRIVAL_REVERSAL                =	63;
		public const int TT_PO_RETURN_ID								=	64;
		public const int TT_PO_RETURNRECEIPT_ID							=	65;
		public const int TT_SC_EQUIPMENTBUILD_ID						=	66;

		/// <summary>
		/// These service configuration and service-call outcome types start at 100, which keeps
		/// them apart from the lower block of types.
		/// </summary>
		public const int TT_SC_HOST_CONFIG_CHANGED                      =  100;
		public const int TT_SC_ACCESSORY_CONFIG_CHANGED                 =  101;
		public const int TT_SC_ITEM_ACCESSORY_CONFIG_CHANGED            =  102;
		public const int TT_SC_SERIAL_NUMBER_CHANGED					=  103;
		public const int TT_SC_SERVICE_CALL_INVOICED					=  104;
		public const int TT_SC_SERVICE_CALL_VOIDED						=  105;
	
		public const int TT_SO_ORDER									=  107;
		public const int TT_IC_REQUEST									=  108;
		
		public const int TT_AR_CUSTOMER_APPLIED_INVOICE                 = 109;
		public const int TT_AR_CUSTOMER_APPLIED_INVOICE_REVERSAL        = 110;
		
		public const int TT_AP_VENDOR_CHECK								= 111;
		
		public const int TT_CB_PAYMENT									= 112;
		public const int TT_CB_TRANSFER									= 113;
		public const int TT_CB_CHARGES									= 114;
		public const int TT_CB_INTEREST									= 115;
		public const int TT_CB_WITHDRAWALS								= 116;
		
        /// <summary>
        /// Two-valued sales/service selector.
        /// </summary>
        public const int SALES_TYPE                                     = 1;
        public const int SERVICE_TYPE									= 2;


        #endregion

		/// <summary>
		/// Message target kinds, numbered 1 to 5.
		/// </summary>
		public const int EQUIPMENT_MESSAGE = 1;
		public const int CUSTOMER_MESSAGE = 2;
		public const int LOC_CUST_MESSAGE = 3;
		public const int SO_MESSAGE = 4;
		public const int PO_MESSAGE = 5;
	
		#region Ar Types Cat
		/// <summary>
		/// Charge account category identifiers. The matching CM_* display strings further down use
		/// different wording and ordering.
		/// </summary>
		public const int cat_CREDIT_CARD	= 1;
		public const int cat_COD			= 2;
		public const int cat_ON_ACCOUNT		= 3;
		public const int cat_AUTH_LTR		= 4;

		/// <summary>
		/// Button captions. A leading &amp; marks the next character as the keyboard access key, so
		/// "&amp;Add" shows "Add" with an underlined A.
		/// </summary>
		public const string CO_ADD			= "&Add";
		public const string CO_CANCEL		= "Cancel";
		public const string CO_CLOSE		= "&Close";
		public const string CO_OK			= "OK";
		public const string CO_SKIP			= "Skip";

		/// <summary>
		/// A single-character separator used when joining or splitting lists.
		/// </summary>
		public const string SEMI_COLON		= ";";


		#endregion 

		#region DBCube Constnats

		//Value Column of Recorsets (always 0th for our datasets)
		public const int VALUE_COL = 0;

		#endregion

		#region Help menu constants
		/// <summary>
		/// Bare help file names with no directory part, so they are resolved by whatever path the
		/// caller adds.
		/// </summary>
		public const string FILE_HELP = "e-automate.chm";
		public const string FILE_HELP_ADMIN = "e-admin.chm";
		public const string FILE_HELP_AGENT = "e-agent.chm";

		//------------------------
		// Application names
		//------------------------
		public const string CO_APPNAME_EAUTOMATE = "e-automate";
		public const string CO_APPNAME_EVIEWS = "e-views";
		public const string CO_APPNAME_EAGENT = "e-agent";
		public const string CO_APPNAME_EADMIN = "e-admin";
		#endregion

		#region Aging Parameter constants
		/// <summary>
		/// Aging group-by choices start at 0, unlike most groups in this class, so zero here is a
		/// real choice (sales rep) and not "unset".
		/// </summary>
		public const int CO_GROUPBY_SALESREP = 0;
		public const int CO_GROUPBY_CUSTOMER = 1;
		public const int CO_GROUPBY_ITEM = 2;
		public const int CO_GROUPBY_JOB = 3;
#endregion

		#region Toolbar constants
		//---------------------------------------------------
		// Toolbar Item Keys used:  Toolbar.ButtonClick event
		// switch table.  Must correspond to Button constants
		// values in CoTbDlg.cs!
		//---------------------------------------------------
		public const string KEY_ADD					= "New";
		/// <summary>
		/// Plain keys identify toolbar buttons when handling clicks. They differ from the *_AMP
		/// captions below, which contain an &amp;, so a caption never equals its key: "Vie&amp;w"
		/// != "View".
		/// </summary>
		public const string KEY_EDIT				= "Edit";
		public const string KEY_DELETE				= "Delete";
		public const string KEY_COPY				= "Copy";
		public const string KEY_VIEW				= "View";
		public const string KEY_PRINT				= "Print";
		public const string KEY_REFRESH				= "Refresh";
		public const string KEY_CLOSE				= "Close";
		public const string KEY_CLEAR				= "Clear";
		public const string KEY_EXPORT				= "Export";
		public const string KEY_MERGE				= "Merge";
		public const string KEY_EMAIL				= "Email";
		public const string KEY_NOTES				= "Notes";
		public const string KEY_QUEUE				= "Queue";
		public const string KEY_ATTACHMENTS			= "Attachments";
		/// <summary>
		/// Captions with access keys: the character after &amp; is underlined and can be activated
		/// by keyboard. "Vie&amp;w" makes w the access key because V is presumably used elsewhere.
		/// </summary>
		public const string KEY_ADD_AMP				= "&New";
		public const string KEY_EDIT_AMP			= "&Edit";
		public const string KEY_DELETE_AMP			= "&Delete";
		public const string KEY_VIEW_AMP			= "Vie&w";
		public const string KEY_NOTES_AMP			= "No&tes";
#endregion

		#region Grid Attribute constants

		/// <summary>
		/// Lowercase grid tag markers, compared by exact string, so casing matters.
		/// </summary>
		public const string TAG_NOLOAD = "noload";
		public const string TAG_NOPOPUP = "nopopup";
		public const string TAG_ENABLED = "enabled";
		#endregion

		#region Limit constants
		/// <summary>
		/// -1 means there is no limit. Any check should test for this value before comparing a
		/// count against the limit.
		/// </summary>
		public const int CL_UNLIMITED = -1;
#endregion

		#region Cashbook constants
		/// <summary>
		/// Cashbook Transaction Types
		/// </summary>
		public const string CB_DEPOSIT		= "Deposit";
		/// <summary>
		/// Unlike the coded groups above, these are full words, so the stored or compared value is
		/// also the displayed wording.
		/// </summary>
		public const string CB_PAYMENT		= "Payment";
		public const string CB_WITHDRAWAL	= "Withdrawal";
		public const string CB_CHARGE		= "Bank or Service Charge";
		public const string CB_TRANSFER		= "Transfer";
		public const string CB_INTEREST		= "Interest";
	#endregion

		#region Registry constants

		/// <summary>
		/// Each "\\" in a normal string literal is one backslash, the same as a single \ in the @
		/// verbatim strings below. This key ends with a backslash, so a subkey name can be appended
		/// directly.
		/// </summary>
		public const string EAGENT_HOME_REGKEY = "SOFTWARE\\FenraRa Inc\\NET\\e-agent\\";
		/// <summary>
		/// Unlike the const keys around it, this is read from DG.Environment.Common on every
		/// access, so it cannot be used where a constant expression is required.
		/// </summary>
		public static string EAUTOMATE_HOME_REGKEY{get{return DG.Environment.Common.EautomateHomeRegKey;}}
		public const string DGSERVER_HOME_REGKEY = "SOFTWARE\\FenraRa Inc\\NET\\DGServer\\";
		/// <summary>
		/// These report keys have no trailing backslash, so appending a subkey needs a separator
		/// added first. Registry key names ignore case, so "Software" and "SOFTWARE" refer to the
		/// same key.
		/// </summary>
		public const string REPORTS_REGKEY = @"SOFTWARE\FenraRa Inc\NET\e-automate\Reports";
		public const string CUSTOM_REPORTS_REGKEY = @"Software\FenraRa Inc\NET\e-automate\Plugins\Reports\Custom";


		public const string DS_LAST_USED = "SOFTWARE\\FenraRa Inc\\NET\\e-automate\\ODBC Last Used";
		/// <summary>
		/// Ends with a backslash, so appending a data source name directly gives that data source's
		/// subkey path.
		/// </summary>
		public const string DSN_REGKEY = @"SOFTWARE\ODBC\ODBC.INI\";

		// PrintHideTravelKey
		public const string SC_PRINT_HIDETRAVELKEY	= @"Service\Service Invoice\";
		#endregion  
		#region User messages

		/// <summary>
		/// The general error and meter-override codes are adjacent (32768 and 32767). The
		/// prevent/warn pair below uses small values.
		/// </summary>
		public const int CO_ERR_GENERAL = 32768;
		public const int CO_ERR_METER_OVERRIDE = 32767;
		/// <summary>
		/// Prevent = 1 and warn = 2 use the same values as GL_Protection_ErrMsg_Prevent and _Warn
		/// further down, so the two pairs compare equal.
		/// </summary>
		public const int CO_ERR_PREVENT = 1;
		public const int CO_ERR_WARN = 2;

		/// <summary>
		/// Tooltip text; the leading asterisk matches the mark shown next to required fields.
		/// </summary>
		public const string REQ_TOOLTIP = "* Required Field";

		#endregion

		/// <summary>
		/// SYSTEM SERVICE HOURS
		/// </summary>
		public const int SYSTEM_SERVICE_HOURS = 1;
		
		#region Import Defines

		/// <summary>
		/// Host scope choices for imports: every other host, only this host, or all hosts.
		/// </summary>
		public const int ALL_OTHER_HOSTS = 1;
		public const int ONLY_THIS_HOST = 2;
		public const int ALL_HOSTS = 3;

		/// <summary>
		/// One- and two-letter lookup filter codes. "F" is a prefix of "FN", so tests must use
		/// exact equality, not StartsWith.
		/// </summary>
		public const string 					LOOKUP_FILTERED			=	"F";
		public const string 					LOOKUP_FILTERED_NOT		=	"FN";
		
		#endregion	


		#region GL Protection Constants

		/// <summary>
		/// The branch in an GL account (see helper Value)
		/// </summary>
		public const int BRANCH_MAIN						=	1;
		/// <summary>
		/// Main or split branch placement within a GL account.
		/// </summary>
		public const int BRANCH_SPLIT						=	2;
		#endregion 

		#region IC Physical Definitions
		
		/// <summary>
		/// Physical inventory status values. "Open in progress" is 3 and comes after "completed"
		/// (2), so the numbers do not follow the order of the workflow.
		/// </summary>
		public const int PHY_INV_STATUS_OPEN				=	1;
		public const int PHY_INV_STATUS_COMPLETED			=	2;
		public const int PHY_INV_STATUS_OPEN_INPROGRESS		=	3;
		public const int PHY_INV_STATUS_CANCELED			=	4;

		/// <summary>
		/// The closed status flag has the same value, 2, as PHY_INV_STATUS_COMPLETED.
		/// </summary>
		public const int PHY_INV_STATUS_FLAG_CLOSED			=	2;
		#endregion 

		#region AR Pricing Status Constants
		//AR Pricing Status
		public const int AR_PRICESOURCE_UNKNOWN = 1;
		/// <summary>
		/// Price source identifiers from 1 to 6, naming where a customer's price was taken from.
		/// </summary>
		public const int AR_PRICESOURCE_SYS_DEFAULT = 2;
		public const int AR_PRICESOURCE_ITEM_DEFAULT = 3;
		public const int AR_PRICESOURCE_STAND_PRICELEVEL = 4;
		public const int AR_PRICESOURCE_CUSTOMER_PRICING = 5;
		public const int AR_PRICESOURCE_PROMOTION = 6;
		#endregion


		#region InitXml Constants (used by common.cs:InitXMLDt)

		/// <summary>
		/// Form identifiers used as keys for initialization settings. Each must be unique, and gaps
		/// exist (165, 181, 206 to 209, 217, 264), so a new form takes an unused number, such as
		/// 281 after the last one.
		/// </summary>
		public const int SH_IO_frmGLAccountEdit					=	1;
		public const int SH_IO_frmGLDepartmentEdit				=	2;
		public const int SH_IO_frmGLBranchEdit					=	3;
		public const int SH_IO_frmAPVendorEdit					=	4;
		public const int SH_IO_frmICJobEdit						=	5;
		public const int SH_IO_frmShTermEdit					=	6;
		public const int SH_IO_frmPREmployeeEdit				=	7;
		public const int SH_IO_frmAPVoucherEdit					=	8;
		public const int SH_IO_frmAPVoucherEdit_Detail			=	9;
		public const int SH_IO_frmGLJournalEdit					=	10;
		public const int SH_IO_frmSOOrderEdit					=	11;
		public const int SH_IO_frmSOOrderDetailEdit				=	12;
		public const int SH_IO_frmSOQuoteEdit					=	13;
		public const int SH_IO_frmSOQuoteDetailEdit				=	14;
		public const int SH_IO_frmSOInvoiceEdit					=	15;
		public const int SH_IO_frmSOInvoiceDetailEdit			=	16;
		public const int SH_IO_frmARCustomerEdit				=	17;
		public const int SH_IO_frmICItemEdit					=	18;
		public const int SH_IO_frmSCEquipmentEdit				=	19;
		public const int SH_IO_frmSCContractEdit				=	20;
		public const int SH_IO_frmARCategoryEdit				=	21;
		public const int SH_IO_frmGLStandardEdit				=	22;
		public const int SH_IO_frmSHTaxCodeEdit					=	23;
		public const int SH_IO_frmShShipMethodEdit				=	24;
		public const int SH_IO_frmPOQuoteEdit					=	25;
		public const int SH_IO_frmPOQuoteDetailEdit				=	26;
		public const int SH_IO_frmSCCallEdit					=	27;
		public const int SH_IO_frmPOOrderEdit					=	28;
		public const int SH_IO_frmPOOrderDetailEdit				=	29;
		public const int SH_IO_frmICInventoryCodeEdit			=	30;
		public const int SH_IO_frmICServiceCodeEdit				=	31;
		public const int SH_IO_frmSCBillCodeEdit				=	32;
		public const int SH_IO_frmSCCallTypeEdit				=	33;
		public const int SH_IO_frmSCPriorityEdit				=	34;
		public const int SH_IO_frmSHEntryTypesEdit				=	35;
		public const int SH_IO_frmICExpenseCodeEdit				=	36;
		public const int SH_IO_frmSCIncompleteCodeEdit			=	37;
		public const int SH_IO_frmSHOnHoldCodeEdit				=	38;
		public const int SH_IO_frmICUnitEdit					=	39;
		public const int SH_IO_frmICAdjustmentCodeEdit			=	40;
		public const int SH_IO_frmICSalesCodeEdit				=	41;
		public const int SH_IO_frmSHTaxAuthorityEdit			=	42;
		public const int SH_IO_frmCMContactEdit					=	43;
		public const int SH_IO_frmCMActivityTypeEdit			=	44;
		public const int SH_IO_frmCMCategoryEdit				=	45;
		public const int SH_IO_frmTMDeviceTypeEdit				=	46;
		public const int SH_IO_frmSCTerritoryEdit				=	47;
		public const int SH_IO_frmSHTrackingConfigs				=	48;
		public const int SH_IO_frmSCAdjustmentEdit				=	49;
		public const int SH_IO_frmARPriceLevelEdit				=	50;
		public const int SH_IO_frmARCustomerTypeEdit			=	51;
		public const int SH_IO_frmAPOrderToEdit					=	52;
		public const int SH_IO_frmAPPaymentEdit					=	53;
		public const int SH_IO_frmAPPaymentEdit_Detail			=	54;
		public const int SH_IO_frmAPCheckEdit					=	55;
		public const int SH_IO_frmPOReceiptEdit					=	56;
		public const int SH_IO_frmPOReceiptDetailEdit			=	57;
		public const int SH_IO_frmSOFulfillService				=	58;
		public const int SH_IO_frmPOReceiptOrderEdit			=	59;
		public const int SH_IO_frmCMContactDetail_Edit			=	60;
		public const int SH_IO_frmARInvoiceEdit					=	61;
		public const int SH_IO_frmARInvoiceEdit_Detail			=	62;
		public const int SH_IO_frmARCustomerConsole				=	63;
		public const int SH_IO_frmSCContractCodeDetailEdit		=	64;
		public const int SH_IO_frmSCContractCodeEdit			=	65;
		public const int SH_IO_frmSCContractEdit_Overage		=	66;
		public const int SH_IO_frmSCContractEdit_Detail			=	67;
		public const int SH_IO_frmSCBillingCycleEdit			=	68;
		public const int SH_IO_frmSCContractBillGroupEdit		=	69;
		public const int SH_IO_frmSCExtendedCodeEdit			=	70;
		public const int SH_IO_frmSCOverageTableEdit			=	71;
		public const int SH_IO_frmICEquipmentCodeEdit			=   72;
		public const int SH_IO_frmICCategoryEdit				=   73;
		public const int SH_IO_frmICWarehouseEdit				=	74;
		public const int SH_IO_frmSCReportEdit					=   75;
		public const int SH_IO_frmSCReportEdit_Material			=   76;
		public const int SH_IO_frmSCReportEdit_Labor			=	77;
		public const int SH_IO_frmSCCallCancel					=	78;
		public const int SH_IO_frmSCDispatchReassignEdit		=	79;
		public const int SH_IO_frmPSRegisterDetail				=	80;
		public const int SH_IO_frmPSCashRegister				=	81;
		public const int SH_IO_frmSCInterruptCodeEdit			=   82;
		public const int SH_IO_frmSCCancelCodeEdit				=   83;
		public const int SH_IO_frmSCProblemCodeEdit				=   84;
		public const int SH_IO_frmSCRepairCodeEdit				=   85;
		public const int SH_IO_frmICMakeEdit					=   86;
		public const int SH_IO_frmICModelEdit					=	87;
		public const int SH_IO_frmICItemEdit_BinDefault			=	88;
		public const int SH_IO_frmICItemEdit_Price				=	89;
		public const int SH_IO_frmICItemEdit_Vendor				=	90;
		public const int SH_IO_frmICBinEdit						=	91;
		public const int SH_IO_frmSOFulfillDetailEdit			=	92;
		public const int SH_IO_frmSOFulfillEdit					=	93;
		public const int SH_IO_frmSOPostPicket					=	94;
		public const int SH_IO_frmSCMeterList					=	95;
		public const int SH_IO_frmSCMeterEdit					=	96;
		public const int SH_IO_frmMTMeterSourceEdit				=	97;
		public const int SH_IO_frmICItemAvailability			=	98;
		public const int SH_IO_frmICItemPrices					=	99;
		public const int SH_IO_frmICTransferBulk				=	100;
		public const int SH_IO_frmICTransferEdit				=	101;
		public const int SH_IO_frmICTransferEdit_Detail			=	102;
		public const int SH_IO_frmICRequestEdit					=	103;
		public const int SH_IO_frmICPostPicket					=	104;
		public const int SH_IO_frmARFinanceCharges				=	105;
		public const int SH_IO_frmCBAccountEdit					=	106;
		public const int SH_IO_frmCBReceiptEdit					=	107;
		public const int SH_IO_frmSCEquipSubcmptChklist			=	108;
		public const int SH_IO_frmPOVoucherDetailEdit			=	109;
		public const int SH_IO_frmARApplyMemo					=	110;
		public const int SH_IO_frmPOVoucherReceiptEdit			=	111;
		public const int SH_IO_frmAPCheckCriteria				=	112;
		public const int SH_IO_frmSHAttributesEdit				=	113;
		public const int SH_IO_frmICWorkOrderEdit				=	114;
		public const int SH_IO_frmOptions						=	115;
		public const int SH_IO_frmICJournalEdit					=	116;
		public const int SH_IO_frmICJournalEdit_Detail			=	117;
		public const int SH_IO_frmCBAction						=	118;
		public const int SH_IO_frmCBCheckEdit					=	119;
		public const int SH_IO_frmICCostAllocation				=	120;
		public const int SH_IO_frmARReceiptEdit					=	121;
		public const int SH_IO_frmICSerialNumberEdit			=	122;
		public const int SH_IO_frmPSConfigEdit					=	123;
		public const int SH_IO_frmPSOpenRegister				=	124;
		public const int SH_IO_frmARCustomerPrices				=	125;
		public const int SH_IO_frmTextMessage					=	126;
		public const int SH_IO_frmSCReturnedItemEdit			=	127;
		public const int SH_IO_frmPrintBarCodes					=	128;
		public const int SH_IO_frmICMfgEdit						=	129;
		public const int SH_IO_frmICPhysicalInventory			=	130;
		public const int SH_IO_frmICMfgDetailEdit				=	131;
		public const int SH_IO_frmSCLeaseTerminationCodeEdit	=	132;
		public const int SH_IO_frmICPhysicalInvListDetailEdit	=	133;
		public const int SH_IO_frmICPhysicalInvList				=	134;
		public const int SH_IO_frmSCEquipmentConditionEdit		=	135;
		public const int SH_IO_frmSCLeaseEdit					=	136;
		public const int SH_IO_frmSCLeaseEdit_Detail			=	137;
		public const int SH_IO_frmMTMeterEdit					=	138;
		public const int SH_IO_frmMTVirtualMeterCalc			=	139;
		public const int SH_IO_frmMTMeterReadingEdit			=	140;
		public const int SH_IO_frmMTMeterReadingEdit_Detail		=	141;
		public const int SH_IO_frmMTMeterReadingConsole			=	142;
		public const int SH_IO_frmMTMeterReadingHistory			=	143;
		public const int SH_IO_frmSCContractMeterGroup			=	144;
		public const int SH_IO_frmSCContractOvgTypeEdit			=	145;
		public const int SH_IO_frmSHImageEdit					=	146;
		public const int SH_IO_frmMessageEdit					=	147;
		public const int SH_IO_frmSCEquipmentContracts			=	148;
		public const int SH_IO_frmMTMeterTypeEdit				=	149;
		public const int SH_IO_frmICReturnCodeEdit				=	150;
		public const int SH_IO_frmICReturnEdit					=	151;
		public const int SH_IO_frmARReceiptEdit_Detail			=	152;
		public const int SH_IO_frmMerge							=	153;
		public const int SH_IO_frmARReapplyReceipt				=	154;
		public const int SH_IO_frmICModelCategories				=	155;
		public const int SH_IO_frmEmail							=	156;
		public const int SH_IO_frmPOOrderLinkTransaction		=	157;
		public const int SH_IO_frmICDetailBin					=	158;
		public const int SH_IO_frmARChargeAccount				=	159;
		public const int SH_IO_frmARCustomerChargeAccounts		=	160;
		public const int SH_IO_frmAttachments					=	161;
		public const int SH_IO_frmSCDelayCode_Edit				=	162;
		public const int SH_IO_frmSHTaxExceptions				=	163;
		public const int SH_IO_frmSHTaxAuthorityDetailEdit		=	164;
		/// <summary>
		/// The numbering jumps from 164 straight to 166 here; 165 is not assigned.
		/// </summary>
		public const int SH_IO_frmSCQualificationCodeEdit		=   166;
		public const int SH_IO_frmSCRateSchedule				=	167;
		public const int SH_IO_frmSCContractRateSchedule		=	168;
		public const int SH_IO_frmICWarrantyPeriodEdit			=	169;
		public const int SH_IO_frmICWarrantyBillingCodeEdit		=	170;
		public const int SH_IO_frmICWarrantyCoverageCodeEdit	=	171;
		public const int SH_IO_frmICWarrantyCodeEdit			=	172;
		public const int SH_IO_frmSCTechAvailability			=	173;
		public const int SH_IO_frmSHServiceHours				=	174;
		public const int SH_IO_frmICTransferOrderEdit			=	175;
		public const int SH_IO_frmICLogisticsConsoleCreateQueue = 176;
		public const int SH_IO_frmICLogisticsConsoleAssignVendors = 177;
		public const int SH_IO_frmSCReportEdit_RescheduledCall = 178;
		public const int SH_IO_frmSCEquipmentWarrantyEdit = 179;
		public const int SH_IO_frmSCEquipmentWarrantyDetailEdit = 180;
		public const int SH_IO_frmSCContractEdit_AlternateBillTo = 182;
		public const int SH_IO_frmSCContractAdjustmentCodeEdit = 183;
		public const int SH_IO_frmSCContractInvoiceEdit = 184;
		public const int SH_IO_frmSCReportBillGroupEdit = 185;
		public const int SH_IO_frmSCContractAccrualEdit = 186;
		public const int SH_IO_frmGLAssetCodeEdit = 187;
		public const int SH_IO_frmGLAssetDeprCodeEdit = 188;
		public const int SH_IO_frmGLAssetEdit = 189;
		public const int SH_IO_frmGLAssetJournalEdit = 190;
		public const int SH_IO_frmPRActivityCodeCategoryEdit = 191;
		public const int SH_IO_frmPRActivityCodeEdit = 192;
		public const int SH_IO_frmPRTimeCardEdit = 193;
		public const int SH_IO_frmPRTimeCardDetailList = 194;
		public const int SH_IO_frmSOShipEdit = 195;
		public const int SH_IO_frmSOShipDetailEdit = 196;
		public const int SH_IO_frmPRPayrollGroupEdit = 197;
		public const int SH_IO_frmPRPayPeriodEdit = 198;
		public const int SH_IO_frmSCBillingAccountCodeEdit = 199;
		public const int SH_IO_frmSCBillingAccountCodeLaborEdit = 200;
		public const int SH_IO_frmSOOrderTypeEdit = 201;
		public const int SH_IO_frmSHNoteTypesEdit = 202;
		public const int SH_IO_frmSHNotes = 203;
		public const int SH_IO_frmSHAddNotes = 204;
		public const int SH_IO_frmSCTerminationCodeEdit = 205;
		/// <summary>
		/// After 205 the numbering resumes at 210, so 206 to 209 are unassigned.
		/// </summary>
		public const int SH_IO_frmRMAOrderEdit = 210;
		public const int SH_IO_frmRTVOrderEdit = 211;
		public const int SH_IO_frmRMAOrderDetailEdit = 212;
		public const int SH_IO_frmRTVOrderDetailEdit = 213;
		public const int SH_IO_frmSOStatusEdit = 214;
		public const int SH_IO_frmPOOrderTypeEdit = 215;
		public const int SH_IO_frmPOStatusEdit = 216;
		public const int SH_IO_frmPOShipEdit = 218;
		public const int SH_IO_frmPOShipDetailEdit = 219;
		public const int SH_IO_frmICOutCostCodeEdit = 220;
		public const int SH_IO_frmICOutCostGroupEdit = 221;
		public const int SH_IO_frmICBarcodeTypeEdit = 222;
		public const int SH_IO_frmICDetailBinLinkedTransactionEdit = 223;
		public const int SH_IO_frmGLPresReportConfig = 224;
		public const int SH_IO_frmICWorkOrderDetailEdit				= 225;
		public const int SH_IO_frmSCContractRenewal					= 226;
		public const int SH_IO_frmOptionsLocal						= 227;
		public const int SH_IO_frmARConsolidatedBillings_Edit		= 228;
		public const int SH_IO_frmPRCheckEdit						= 229;
		public const int SH_IO_frmSCCallHelpDeskEdit				= 230;
		public const int SH_IO_frmMTMeterReadingGroupEdit			= 231;
		public const int SH_IO_frmSCEquipmentSubCompAdd				= 232;
		public const int SH_IO_frmRTVTransferEdit					= 233;
		public const int SH_IO_frmRTVTransferDetailEdit				= 234;
		public const int SH_IO_frmSCContractAccruals				= 235;
		public const int SH_IO_frmSHSetReleaseFromOnHold			= 236;
		public const int SH_IO_frmSCBaseDistCodeEdit				= 237;
		public const int SH_IO_frmSOBinQtyProposal					= 238;
		public const int SH_IO_frmSHChangeOrder						= 239;
		public const int SH_IO_frmSHChangeOrderEquipmentMoveDetail	= 240;
		public const int SH_IO_frmSHChangeOrderType					= 241;
		public const int SH_IO_frmSHChangeOrderStatus				= 242;
		public const int SH_IO_frmGLDistributionCodeEdit			= 243;
		public const int SH_IO_frmGLDistributionCodeDetailEdit		= 244;
		public const int SH_IO_frmGLJournalDetailEdit				= 245;
		public const int SH_IO_frmGLStandardDetailEdit				= 246;
		public const int SH_IO_frmSCContractInvoicePreviewBillingCutoffDate = 247;
		public const int SH_IO_frmSCContractInvoicePreviewInvoiceGroupSelection = 248;
		public const int SH_IO_frmSCContractInvoicePreviewInvoiceWarningsAndErrors = 249;
		public const int SH_IO_frmSCContractInvoicePreviewInvoiceFormat = 250;
		public const int SH_IO_frmSCMiscChargeCode					= 251;
		public const int SH_IO_frmSCContractMiscChargeEdit			= 252;
		public const int SH_IO_frmSCBillLaborCode					= 253;
		public const int SH_IO_frmSCBillTravelCode					= 254;
		public const int SH_IO_frmSCBillingCoverageCode				= 255;
		public const int SH_IO_frmSCBillCodeCoveragePreview			= 256;
		public const int SH_IO_frmGLDivisionEdit					= 257;
		public const int SH_IO_frmGLBalanceSheetGroupEdit			= 258;
		public const int SH_IO_frmSHReportDefinitionEdit			= 259;
		public const int SH_IO_frmSHReportGroupEdit					= 260;
		public const int SH_IO_frmVoid								= 261;
		public const int SH_IO_frmICItemManufacturerHistory			= 262;
		public const int SH_IO_frmAPCheckEdit_Detail				= 263;
		public const int SH_IO_frmSCEquipmentSubCompAddDetail		= 265;
		public const int SH_IO_frmSHTaxExemptCodeEdit				= 266;
		public const int SH_IO_frmSendMeterRequest					= 267;
		public const int SH_IO_frmSHReportCategoriesEdit			= 268;
		public const int SH_IO_frmRPMoveReport						= 269;
		public const int SH_IO_frmARReapplyMemo						= 270;
		public const int SH_IO_frmSOFulfillShipTo					= 271;
		public const int SH_IO_frmSCContractEdit_Detail_Lease		= 272;
		public const int SH_IO_frmSOFulfillShipment					= 273;
		public const int SH_IO_frmSHTaxFlags						= 274;
		public const int SH_IO_frmSHTaxRateSummary					= 275;
		public const int SH_IO_frmSHCurrency						= 276;
		public const int SH_IO_frmSCSLACodes						= 277;
		public const int SH_IO_frmAPVoucherRecurringEdit			= 278;
		public const int SH_IO_frmAPVoucherRecurringEdit_Detail		= 279;
		public const int SH_IO_frmAPReapplyPayment					= 280;
		
		
		#endregion


		/// <summary>
		/// Posting type identifiers. GL_PT_CASHB0OK is spelled with a zero, so references must use
		/// that exact spelling.
		/// </summary>
		public const int GL_PT_ACCOUNTS_RECEIVABLE = 1;
		public const int GL_PT_ACCOUNTS_PAYABLE = 2;
		public const int GL_PT_INVENTORY = 3;
		public const int GL_PT_CASHB0OK = 4;
		public const int GL_PT_UNINVOICED_INV_RECEIPTS = 5;
		public const int GL_PT_UNAPPLIED_CUSTOMER_RECEIPTS = 6;
		public const int GL_PT_UNAPPLIED_VENDOR_PAYMENTS = 7;
		public const int GL_PT_UNDEPOSITED_RECEIPTS = 8;
		/// <summary>
		/// Shares the value 8 with GL_PT_UNDEPOSITED_RECEIPTS, so the two compare equal and cannot
		/// both be case labels in one switch.
		/// </summary>
		public const int GL_PT_GROUP_UNDEPOSITED_RECEIPTS	= 8;  //This replaces 8
	   	/// <summary>
	   	/// Posting types 9 to 14 are not defined here.
	   	/// </summary>
	   	public const int GL_PT_PRINCIPAL_RECEIVABLE			= 15;



		#region IC Warehouse & Bin Types
		
		/// <summary>
		/// Warehouse types: matches SH_WAREHOUSE_TYPES_Present in DGSever,DB Server
		/// and DGAssetCFGData
		/// </summary>
		public const int  IC_WAREHOUSE_TYPES_COMPANY			=	1;
		/// <summary>
		/// Warehouse types are sequential from 1 to 11. For types 1 to 9, the matching protection
		/// bit below is 1 &lt;&lt; (type - 1): tech, type 3, maps to 1 &lt;&lt; 2 = 4. Types 10 and
		/// 11 have no protection bit.
		/// </summary>
		public const int  IC_WAREHOUSE_TYPES_CUSTOMER			=	2;
		public const int  IC_WAREHOUSE_TYPES_TECH				=	3;
		public const int  IC_WAREHOUSE_TYPES_SALESREP			=	4;
		public const int  IC_WAREHOUSE_TYPES_OTHER				=	5;
		public const int  IC_WAREHOUSE_TYPES_DROP_SHIP			=	6;
		public const int  IC_WAREHOUSE_TYPES_FIXED_ASSETS		=	7;
		public const int  IC_WAREHOUSE_TYPES_RETURN_RTV			=	8;
		public const int  IC_WAREHOUSE_TYPES_RTV				=	9;
		public const int  IC_WAREHOUSE_TYPES_RETURN_U			=	10; 
		public const int  IC_WAREHOUSE_TYPES_DISPOSAL			=	11; 
				

		/// <summary>
		/// Warehouse types: matches SH_WAREHOUSE_COSTINGTYPES in DGSever `
		/// and DGAssetCFGData
		/// </summary>
		public const int  IC_WAREHOUSE_COSTING_TYPES_NORMAL		=	1;
		/// <summary>
		/// Costing types are bit values (1, 2, 4), so 3 is not used.
		/// </summary>
		public const int  IC_WAREHOUSE_COSTING_TYPES_SPECIAL	=	2;
		public const int  IC_WAREHOUSE_COSTING_TYPES_ZERO		=	4;
		
		/// <summary>
		/// IC Warehouse Protection Constants	
		/// </summary> 
		public const int IC_WAREHOUSETYPES_PROTECTIONS_COMPANY						=	1;
		/// <summary>
		/// Protection bits are combined with |, so a mask lists which warehouse types it covers.
		/// Tech | Sales rep is 4 | 8 = 12, and testing (mask &amp;
		/// IC_WAREHOUSETYPES_PROTECTIONS_TECH) != 0 on 12 gives true.
		/// </summary>
		public const int IC_WAREHOUSETYPES_PROTECTIONS_CUSTOMER						=	2;
		public const int IC_WAREHOUSETYPES_PROTECTIONS_TECH							=	4;
		public const int IC_WAREHOUSETYPES_PROTECTIONS_SALESREP						=	8;
		public const int IC_WAREHOUSETYPES_PROTECTIONS_OTHER						=	16;
		public const int IC_WAREHOUSETYPES_PROTECTIONS_DROP_SHIP					=	32;
		public const int IC_WAREHOUSETYPES_PROTECTIONS_FIXED_ASSETS					=	64;   
		public const int IC_WAREHOUSETYPES_PROTECTIONS_RETURN						=	128;
		public const int IC_WAREHOUSETYPES_PROTECTIONS_RTV							=	256;
		/// <summary>
		/// 63 is 1 + 2 + 4 + 8 + 16 + 32, the OR of the company through drop-ship bits.
		/// </summary>
		public const int IC_WAREHOUSETYPES_PROTECTIONS_ALL_NONPROTECTED				=	63;
		/// <summary>
		/// 511 is 63 | 448, every bit from company through RTV.
		/// </summary>
		public const int IC_WAREHOUSETYPES_PROTECTIONS_ALL							=	511;
		/// <summary>
		/// 448 is 64 + 128 + 256, the fixed-assets, return and RTV bits. Together with the
		/// non-protected mask it makes up the whole set.
		/// </summary>
		public const int IC_WAREHOUSETYPES_PROTECTIONS_ALL_PROTECTED				=	448;
		
		/// <summary>
		/// Bin protection works the same way on two bits. All is 1 | 2 = 3, and the protected part
		/// is just the shipped bit, 2.
		/// </summary>
		public const int IC_BINS_PROTECTIONS_ALL_NONPROTECTED						=	1;
		public const int IC_BINS_PROTECTIONS_SHIPPED								=	2;
		public const int IC_BINS_PROTECTIONS_ALL									=	3;
		public const int IC_BINS_PROTECTIONS_ALL_PROTECTED							=	2;
		
		
		#endregion

		#region IC Warehouse Synch Sources
		
		/// <summary>
		/// //0 = Branch, 1 = Customer, 2 = Agent
		/// </summary>
		public const int IC_WAREHOUSE_SYNCSOURCE_BRANCH = 1;
		public const int IC_WAREHOUSE_SYNCSOURCE_CUSTOMER = 2;
		public const int IC_WAREHOUSE_SYNCSOURCE_AGENT = 3;
		#endregion

		#region Source Locations



		/// <summary>
		/// Ship To types: matches SOURCELIST found in DGSever `
		/// and DGAssetCFGData
		/// </summary>
		public const int  SHIPTO_TYPE_NONE						=	0;
		/// <summary>
		/// Zero means no ship-to target, so it also serves as the unset value.
		/// </summary>
		public const int  SHIPTO_TYPE_WAREHOUSE					=	1;
		public const int  SHIPTO_TYPE_CUSTOMER					=	2;


		#endregion
		
		
		#region Lookup Constants
		
		/// <summary>
		/// 0 = standard, 1 = account, 2 = warehouse, 3 = ic bin
		/// </summary>
		public const int LOOKUPTYPE_STANDARD					=	0;
		public const int LOOKUPTYPE_GLACCOUNT					=	1;
		public const int LOOKUPTYPE_ICWAREHOUSE					=	2;
		public const int LOOKUPTYPE_ICBIN						=	3;
		
		
		#endregion
		
		#region GL Constants
		
		/// <summary>
		/// Represents gl prevent methods found the Account Class
		/// </summary>
		public const int GL_Protection_ErrMsg_Prevent											=	1;
		/// <summary>
		/// Prevent/warn choice for GL protection, using the same 1/2 values as CO_ERR_PREVENT and
		/// CO_ERR_WARN.
		/// </summary>
		public const int GL_Protection_ErrMsg_Warn												=	2;
	
		#endregion

		#region Check Fraud Protection
		/// <summary>
		/// Represents allowable values in a check number
		/// </summary>
		public const string VALID_CHECK_NUMBER_CHARS											= "0 1 2 3 4 5 6 7 8 9";

		/// <summary>
		/// Represents maximum allowable length of a check number.
		/// </summary>
		public const int CHECK_NUMBER_MAX_LENGTH												= 30;

		/// <summary>
		/// Represents the print type analog to ProcParams.PrintType.  Mimics
		/// a value in ProcParams that is re-used, depending upon PaymentMethod.
		/// </summary>
		public const int CHECK_PRINT_CHECK_NUM													= 7;
		/// <summary>
		/// The blank-print option follows the check-number option as 8.
		/// </summary>
		public const int CHECK_PRINT_BLANK														= 8;
		#endregion 

		#region Parameter Management
		/// <summary>
		/// Represents the InitXMLControls attribute, "DataType" in initxml.xml
		/// </summary>
		public const int CTRL_TYPE_LOOKUP														= 1;
		/// <summary>
		/// Control data types for parameter entry: lookup or textbox.
		/// </summary>
		public const int CTRL_TYPE_TEXTBOX														= 2;
		
		/// <summary>
		/// Represents the initialization parameter, "Type" from XMLUtils.GetInitXml
		/// </summary>
		public const int INIT_PARAM_TYPE_DEFAULT_VALUE											= 1;
		/// <summary>
		/// Initialization parameter kinds are sequential, not bits. "Default value and lock" has
		/// its own value 4; the OR of default and lock (1 | 2 = 3) is the require flag, so the
		/// kinds must not be combined.
		/// </summary>
		public const int INIT_PARAM_TYPE_LOCK													= 2;
		public const int INIT_PARAM_TYPE_REQUIRE_FLAG											= 3;
		public const int INIT_PARAM_TYPE_DEFAULT_VALUE_AND_LOCK									= 4;
		#endregion 

		//HKEY_LOCAL_MACHINE\SOFTWARE\FenraRa Inc\NET\e-automate\System\Version
		public const string REG_KEY_SYSTEM														= "System";
		/// <summary>
		/// The key name and the value name are separate parts: "System" is the subkey, and
		/// "Version" is the value read inside it.
		/// </summary>
		public const string REG_VALUE_VERSION													= "Version";


		//-------------------------------------
		//SERVICE CONTRACTS
		//-------------------------------------
		public const int SC_CONTRACTS_SCHEDULE_METHOD_ABSOLUTE	=	0;
		/// <summary>
		/// Schedule methods start at 0, so absolute is both the first choice and the default for an
		/// int left unset.
		/// </summary>
		public const int SC_CONTRACTS_SCHEDULE_METHOD_PERCENT	=	1;
		public const int SC_CONTRACTS_SCHEDULE_METHOD_ITEMCONTRACTRATE = 2;
		public const int SC_CONTRACTS_SCHEDULE_METHOD_ABSOLUTEREPLACE = 3;

		public const int SC_CONTRACTS_SCHEDULE_ITEMCONTRACTRATE_AUTORATESCHEDULE_DETAILID = 9999999;

		/// <summary>
		/// Zero picks the cycle before and 1 picks the cycle of, again with zero as a real choice.
		/// </summary>
		public const int SC_CONTRACTS_SCHEDULE_CYCLE_METHOD_CYCLEBEFORE	 = 0;
		public const int SC_CONTRACTS_SCHEDULE_CYCLE_METHOD_CYCLEOF	 = 1;
		
		
		/// <summary>
		/// Display text for the schedule methods, paired with them by name suffix.
		/// </summary>
		public const string SC_CONTRACTS_SCHEDULE_METHOD_ABSOLUTE_DESC	=	"Absolute";
		public const string SC_CONTRACTS_SCHEDULE_METHOD_PERCENT_DESC	=	"Percentage";
		public const string SC_CONTRACTS_SCHEDULE_METHOD_ITEMCONTRACTRATE_DESC = "Item Contract Rate";

		/// <summary>
		/// Schedule kinds: base and overage at contract, detail and meter-group level, numbered 1
		/// to 6.
		/// </summary>
		public const int SC_CONTRACTS_SCHEDULE_BASE = 1;
		public const int SC_CONTRACTS_SCHEDULE_OVG = 2;
		public const int SC_CONTRACTS_SCHEDULE_DETAIL_BASE = 3;
		public const int SC_CONTRACTS_SCHEDULE_DETAIL_OVG = 4;
		public const int SC_CONTRACTS_SCHEDULE_MG_BASE = 5;
		public const int SC_CONTRACTS_SCHEDULE_MG_DETAIL_BASE = 6;

		/// <summary>
		/// Contract status values. Active is 6 and terminated is 7, so ordering by value follows
		/// the listed sequence.
		/// </summary>
		public const int SC_CONTRACTS_STATUS_INACTIVE				=	1;
		public const int SC_CONTRACTS_STATUS_PND_BILL				=	2;
		public const int SC_CONTRACTS_STATUS_PND_PROPOSAL			=	3;
		public const int SC_CONTRACTS_STATUS_PND_PAY_BILLED			=	4;
		public const int SC_CONTRACTS_STATUS_PND_PAY_PROPOSED		=	5;
		public const int SC_CONTRACTS_STATUS_ACTIVE					=	6;
		public const int SC_CONTRACTS_STATUS_TERMINATED				=	7;

		/// <summary>
		/// Kept as a string so the leading zero survives; as a number it would become 1.
		/// </summary>
		public const string SC_CONTRACTS_EQUIPMENT_REVISION_NUMBER_DEFAULT		= "01";
		
		/// <summary>
		/// Standard or lease detail types.
		/// </summary>
		public const int SC_CONTRACTS_DETAIL_TYPE_STANDARD			=	1;
		public const int SC_CONTRACTS_DETAIL_TYPE_LEASE				=	2;

		/// <summary>
		/// Zero means the detail has no link, and 1 marks a sub-lease link.
		/// </summary>
		public const int SC_CONTRACT_DETAIL_LINK_FLAG_NONE		= 0;
		public const int SC_CONTRACT_DETAIL_LINK_FLAG_SUB_LEASE = 1;
		
		#region Service Call Equipements Popup Menu Constants
		/// <summary>
		/// Popup menu captions. Menu items are matched by this exact text, so changing the wording
		/// must be done here.
		/// </summary>
		public const string SC_CALL_EQUIP_POPUP_EDIT_EQUIP			= "Edit equipment";
		public const string SC_CALL_EQUIP_POPUP_VIEW_EQUIP			= "View equipment";
		public const string SC_CALL_EQUIP_POPUP_EDIT_ITEM			= "Edit item";
		public const string SC_CALL_EQUIP_POPUP_VIEW_ITEM			= "View item";
		public const string SC_CALL_EQUIP_POPUP_VIEW_ACCESS			= "View accessories";
		public const string SC_CALL_EQUIP_POPUP_METERS				= "Meters";
		public const string SC_CALL_EQUIP_POPUP_EDIT_UNKNOWN		= "Edit unknown equipment";
		public const string SC_CALL_EQUIP_POPUP_MORE_INFO			= "More info";
		public const string SC_CALL_EQUIP_POPUP_CONTRACTS			= "Contracts";
		public const string SC_CALL_EQUIP_POPUP_COPY_CALL			= "Copy call";
		public const string SC_CALL_EQUIP_POPUP_CALL_NOTES			= "Call notes";
		public const string SC_CALL_EQUIP_POPUP_MOVE_CALL			= "Move call";
		public const string SC_CALL_EQUIP_POPUP_CANCEL_CALL			= "Cancel call";
		#endregion

		//-------------------------------------
		//SERVICE CONTRACT LIMITS
		//-------------------------------------
		public const int SC_LIMIT_TYPE_QUANTITY			=	1;
		/// <summary>
		/// Limit types count quantity or usage. Level 0 means no level is set, and the contract
		/// level ranks above the equipment level.
		/// </summary>
		public const int SC_LIMIT_TYPE_USAGE			=	2;
		public const int SC_LIMIT_LEVEL_NOTSET			=	0;
		public const int SC_LIMIT_LEVEL_EQUIPMENT		=	1;
		public const int SC_LIMIT_LEVEL_CONTRACT		=	2;

		//-------------------------------------
		//METERS
		//-------------------------------------
		public const int		MT_METER_SOURCE_OTHER			=	1;
		/// <summary>
		/// Meter reading sources are numbered 1 to 6. The automatic-estimate source below jumps to
		/// 11, which leaves 7 to 10 unused.
		/// </summary>
		public const int		MT_METER_SOURCE_CONTRACT		=	2;
		public const int		MT_METER_SOURCE_WEB				=	3;
		public const int		MT_METER_SOURCE_SERVICECALL		=	4;
		public const int		MT_METER_SOURCE_ESTIMATED		=	5;
		public const int		MT_METER_SOURCE_HISTORY			=	6;
        //these are used by AutomaticMeterReadingAgent
        public const int        MT_METER_SOURCE_AUTOESTIMATED   =   11;


		/// <summary>
		/// //IC CONSTANTS
		/// </summary>
		public const int		IC_STOCKTYPE_STANDARD			=	1;
		/// <summary>
		/// Stock types for standard, defective and unavailable stock.
		/// </summary>
		public const int		IC_STOCKTYPE_DEFECTIVE			=	2;
		public const int		IC_STOCKTYPE_UNAVAILABLE		=	3;   
		
		/// <summary>
		/// Stocking codes for stock, special order and drop ship.
		/// </summary>
		public const int		IC_STOCKINGCODE_STOCK			=	1;
		public const int		IC_STOCKINGCODE_SPECIALORDER	=	2;
		public const int		IC_STOCKINGCODE_DROPSHIP		=	3; 

		/// <summary>
		/// Usage status values, each with a matching *_DESC display string.
		/// </summary>
		public const int		IC_USAGE_STATUS_ITEM_USED		=	1;
		public const int		IC_USAGE_STATUS_ITEM_NEEDED		=	2;
		public const int		IC_USAGE_STATUS_ITEM_PENDING	=	3;
		public const string		IC_USAGE_STATUS_ITEM_USED_DESC		= "Used";
		public const string		IC_USAGE_STATUS_ITEM_NEEDED_DESC	= "Needed";
		public const string		IC_USAGE_STATUS_ITEM_PENDING_DESC	= "Pending";
		
		/// <summary>
		/// Delivery methods: pickup, ship to the customer, or ship to the tech.
		/// </summary>
		public const int		IC_DELIVERYMETHOD_PICKUP	=	1;
		public const int		IC_DELIVERYMETHOD_SHIPTOCUSTOMER = 2;
		public const int		IC_DELIVERYMETHOD_SHIPTOTECH = 3;

		/// <summary>
		/// Overage methods. "Allowance with credit" is a separate value 3, not the OR of allowance
		/// and minimum.
		/// </summary>
		public const int		SC_OVERAGEMETHOD_ALLOWANCE	=	1;
		public const int		SC_OVERAGEMETHOD_MINUMUM	=	2;
		public const int		SC_OVERAGEMETHOD_ALLOWANCE_WITH_CREDIT = 3;

		#region Attachment Defines

		/// <summary>
		/// File attachment kinds: a file, a hyperlink, or a shortcut.
		/// </summary>
		public const int FILE_TYPE_FILE			= 1;
		public const int FILE_TYPE_HYPERLINK	= 2;
		public const int FILE_TYPE_SHORTCUT	= 3;
		public const int HELPFRAMEWIDTH = 355;

		public const int ATTACH_LINK_TYPE_SCCALLS				= 2;  //this is also the file header type code used in the item to file header mapping table ([SC_CF_ITEMID_TO_FILEHEADER])
		/// <summary>
		/// Link types begin at 2 and run without gaps to 15.
		/// </summary>
		public const int ATTACH_LINK_TYPE_ARCUSTOMERS			= 3;  
		public const int ATTACH_LINK_TYPE_APVENDORS				= 4;  
		public const int ATTACH_LINK_TYPE_ICMODELS				= 5;  
		public const int ATTACH_LINK_TYPE_ICITEMS				= 6;  
		public const int ATTACH_LINK_TYPE_SCCONTRACTS			= 7;  
		public const int ATTACH_LINK_TYPE_SCEQUIPMENTS			= 8;  
		public const int ATTACH_LINK_TYPE_ICWARRANTIES			= 9;  
		public const int ATTACH_LINK_TYPE_POORDERS				= 10;  
		public const int ATTACH_LINK_TYPE_SOORDERS				= 11;  
		public const int ATTACH_LINK_TYPE_SCCONTRACTLEASES		= 12;
		public const int ATTACH_LINK_TYPE_RMAORDERS				= 13;
		public const int ATTACH_LINK_TYPE_RTVORDERS				= 14;
		public const int ATTACH_LINK_TYPE_APVOUCHERS			= 15;

		/// <summary>
		/// Icon indexes for the attachment clip, at positions 7 and 8.
		/// </summary>
		public const int ATTACHMENT_CLIP_ICON1					= 7;
		public const int ATTACHMENT_CLIP_ICON2					= 8;

		/// <summary>
		/// Default header and content identifiers. The content default is 0, while the header
		/// default is 1.
		/// </summary>
		public const int DB_DEFAULT_HEADERID					= 1;
		public const int DB_DEFAULT_CONTENTID					= 0;

		#endregion

		#region ON HOLD CODE

		/// <summary>
		/// On-hold code identifiers skip 4.
		/// </summary>
		public const int SH_ONHOLDCODE_CREDIT					= 1;
		public const int SH_ONHOLDCODE_WPARTS					= 2;
		public const int SH_ONHOLDCODE_WAUTH					= 3;
		public const int SH_ONHOLDCODE_PARTSAVAILABLE			= 5;

		#endregion

		#region CHARGE ACCOUNTS
		/// <summary>
		/// Display names for the charge account categories, matching the cat_* identifiers by
		/// meaning rather than by any numeric link.
		/// </summary>
		public const string CM_ON_ACCOUNT						= "On Account";
		public const string CM_CREDIT_CARD						= "Credit Card";
		public const string CM_COD								= "COD";
		#endregion 

		#region ON HOLD CODE BITMASKS
		/// <summary>
		/// On-hold code masks are separate bits, so one code can apply to several areas. Service |
		/// Customer is 1 | 4 = 5, and all six bits together make 63.
		/// </summary>
		public const int SH_ONHOLDCODEBIT_SERVICE				= 1;
		public const int SH_ONHOLDCODEBIT_SALES					= 2;
		public const int SH_ONHOLDCODEBIT_CUSTOMER				= 4;
		public const int SH_ONHOLDCODEBIT_AP					= 8;
		public const int SH_ONHOLDCODEBIT_RTV					= 16;
		public const int SH_ONHOLDCODEBIT_RMA					= 32;

		#endregion

		#region Warranty Design Constants
		/// <summary>
		/// Represents which schema defines the warranty source located in IC_WARRANTY : SourceTypeFlag
		/// </summary>
		public const int WARRANTY_COMPANY						= 1;
		/// <summary>
		/// Warranty source kinds: company or manufacturer.
		/// </summary>
		public const int WARRANTY_MANUFACTURE					= 2;

		/// <summary>
		/// Represents the warranty type found in IC_WARRANTY : TypeFlag
		/// </summary>

		
		// new style based on SH_WARRANTYTYPES_ValueDefine II.616
		public const int WARRANTY_TYPE_COMPANY_WARRANTY		= 1;  
		/// <summary>
		/// Warranty types from 1 to 6, each paired by suffix with a WARRANTY_TYPE_STRING_* label
		/// below.
		/// </summary>
		public const int WARRANTY_TYPE_MANUFACTURER_RESALE		= 2; 
		public const int WARRANTY_TYPE_MANUFACTURER_INSTALLATION = 3;
		public const int WARRANTY_TYPE_MANUFACTURER_REGISTRATION = 4;
		public const int WARRANTY_TYPE_MANUFACTURER_DATE	    = 5;
		public const int WARRANTY_TYPE_MANUFACTURER_SALE	    = 6;
		
		public const string WARRANTY_TYPE_STRING_COMPANY_WARRANTY		= "Company";
		public const string WARRANTY_TYPE_STRING_MANUFACTURER_RESALE    = "Manufacturer";
		public const string WARRANTY_TYPE_STRING_MANUFACTURER_INSTALLATION = "Manufacturer Installation";
		public const string WARRANTY_TYPE_STRING_MANUFACTURER_REGISTRATION = "Manufacturer Registration";
		public const string WARRANTY_TYPE_STRING_MANUFACTURER_DATE	    = "Manufacturer Date";
		public const string WARRANTY_TYPE_STRING_MANUFACTURER_SALE	    = "Manufacturer Sale";
		#endregion

		#region Event History Tracking
		/// <summary>
		/// Service-call event kinds. The numbers skip 11 to 14, so the values after pending start
		/// at 15.
		/// </summary>
		public const int SC_EVENTHISTORY_CALL_CREATE	= 1;
		public const int SC_EVENTHISTORY_CALL_EDIT		= 2;
		public const int SC_EVENTHISTORY_CALL_SCHEDULE	= 3;
		public const int SC_EVENTHISTORY_CALL_DISPATCH	= 4;
		public const int SC_EVENTHISTORY_CALL_REASSIGN	= 5;
		public const int SC_EVENTHISTORY_CALL_CANCEL	= 6;
		public const int SC_EVENTHISTORY_CALL_HOLD		= 7;
		public const int SC_EVENTHISTORY_CALL_TXT_MSG	= 8;
		public const int SC_EVENTHISTORY_CALL_COMPLETE	= 9;
		public const int SC_EVENTHISTORY_CALL_PENDING	= 10;
		public const int SC_EVENTHISTORY_CALL_INVOICED	= 15;
		public const int SC_EVENTHISTORY_CALL_INVOICE_VOIDED = 16;
		public const int SC_EVENTHISTORY_CALL_EMAIL		= 17;

		#endregion

		/// <summary>
		/// Represents the export type that will be used to query and export records.
		/// </summary>
		public const int EXPORT_TYPE_PO = 1;

		#region Download type
		/// <summary>
		/// Fulfillment detail grouping: standard or shipped.
		/// </summary>
		public const int FULFILL_DETAIL_GROUPTYPE_STANDARD		= 1;
		public const int FULFILL_DETAIL_GROUPTYPE_SHIPPED		= 2;
		#endregion

		/// <summary>
		/// Serial number stock status codes. "A" marks allocated.
		/// </summary>
		public const string	IC_SN_STATUS_INSTOCK		= "S";
		public const string	IC_SN_STATUS_NOTINSTOCK	= "X";
		public const string	IC_SN_STATUS_ALLOCATED		= "A";
		
		/// <summary>
		/// Zero means no primary note exists and 1 means one exists, so the value can be tested as
		/// 0/1.
		/// </summary>
		public const int PRIMARY_NOTE_DOES_NOT_EXIST = 0;
		public const int PRIMARY_NOTE_EXISTS = 1;
		//-------------------------------------
		//DOCUMENT QUEUE
		//-------------------------------------
		[FlagsAttribute()]
		public enum eDocQMethods : int
		{
			/// <summary>
			/// Delivery method flags, one bit each, so a document can be sent several ways at once.
			/// DOCQPRINT | DOCQEMAIL is 3, and HasFlag or &amp; tests each bit.
			/// </summary>
			DOCQPRINT = 0x01,
			DOCQEMAIL = 0x02,
			DOCQFAX   = 0x04,
			DOCQEXPORT  = 0x08
		}
		/// <summary>
		/// These byte codes are sequential, unlike the flag enum above, so fax is 3 here but
		/// DOCQFAX is 4 there. A value from one set must not be cast to the other.
		/// </summary>
		public const byte					DOCQ_METHOD_PRINT						= 1;
		public const byte					DOCQ_METHOD_EMAIL						= 2;
		public const byte					DOCQ_METHOD_FAX							= 3;
		public const byte					DOCQ_METHOD_EXPORT						= 4;
		/// <summary>
		/// Send status steps, numbered blank, queued, sent and acknowledged from 1 to 4.
		/// </summary>
		public const int					DOCQ_SEND_STATUS_BLANK					= 1;
		public const int					DOCQ_SEND_STATUS_QUEUED					= 2;
		public const int					DOCQ_SEND_STATUS_SENT					= 3;
		public const int					DOCQ_SEND_STATUS_ACKNOWLEDGED			= 4;
		/// <summary>
		/// Document types from 1 to 9, stored as byte.
		/// </summary>
		public const byte					DOCQ_TYPE_SALES_INVOICE					= 1;
		public const byte					DOCQ_TYPE_SALES_QUOTE					= 2;
		public const byte					DOCQ_TYPE_SALES_ORDER					= 3;
		public const byte					DOCQ_TYPE_SERVICE_INVOICE				= 4;
		public const byte					DOCQ_TYPE_CONTRACT_INVOICE				= 5;
		public const byte					DOCQ_TYPE_MISC_CHARGE_INVOICE			= 6;
		public const byte					DOCQ_TYPE_CUSTOMER_STATEMENT			= 7;
		public const byte					DOCQ_TYPE_CONTRACT_PROPOSAL				= 8;
		public const byte					DOCQ_TYPE_PURCHASE_ORDERS				= 9;
		/// <summary>
		/// Queue mode: customer or vendor documents.
		/// </summary>
		public const int					DOCQ_MODE_CUST							= 1;
		public const int					DOCQ_MODE_VEND							= 2;
		public enum enmReceiptModes	: int
		{
			/// <summary>
			/// Receipt creation modes: a new receipt, or a receipt from an order.
			/// </summary>
			AddNewReceipt = 1, 
			RecieptFromOrder = 2
		}
		[FlagsAttribute()]
		public enum eDocQModule : int 
		{
			/// <summary>
			/// Module flags start with DOCQUNSET as 0, so a value with no bits set prints as
			/// DOCQUNSET. The purchase-order bit is 0x10, which is 16.
			/// </summary>
			DOCQUNSET             = 0x00,
			DOCQSALES				= 0x01,
			DOCQSERVICE				= 0x02,
			DOCQCONTRACT			= 0x04,
			DOCQMISCCHARGE			= 0x08,
			DOCQPURCHASEORDER		= 0x10
		}
		#region Purchase Orders

		/// <summary>
		/// The PO status values match the SO status values (1 open, 2 completed, 3 canceled), so a
		/// status number means the same in both.
		/// </summary>
		public const int PO_STATUS_OPEN_ID					= 1;
		public const int PO_STATUS_COMPLETED_ID				= 2;
		public const int PO_STATUS_CANCELED_ID				= 3;


		/// <summary>
		/// PO type categories share their numbers with the SO type categories below.
		/// </summary>
		public const int PO_TYPE_CAT_STANDARD				= 1;
		public const int PO_TYPE_CAT_CREDIT_ID				= 2;
		public const int PO_TYPE_CAT_RPL_ID					= 3;
		public const int PO_TYPE_CAT_ADVR_ID				= 4;
		public const int PO_TYPE_CAT_RPR_ID					= 5;

		#endregion
		
		#region Sales Orders

		public const int SO_TYPE_CAT_STANDARD				= 1;
		public const int SO_TYPE_CAT_CREDIT_ID				= 2;
		public const int SO_TYPE_CAT_RPL_ID					= 3;
		public const int SO_TYPE_CAT_ADVR_ID				= 4;
		public const int SO_TYPE_CAT_RPR_ID					= 5;



		public const int SO_STATUS_OPEN_ID					= 1;
		public const int SO_STATUS_COMPLETED_ID				= 2;
		public const int SO_STATUS_CANCELED_ID				= 3;
		

		/// <summary>
		/// Detail statuses step by ten for each stage, and each *_PLUS variant is the base value +
		/// 1, for example shipped 31 and shipped-plus 32. The value therefore increases along the
		/// listed order from backordered (1) to canceled (91).
		/// </summary>
		public const int SO_DETAIL_STATUS_BACKORDERED			=		1;		
		public const int SO_DETAIL_STATUS_BACKORDERED_PLUS		=		2;
		public const int SO_DETAIL_STATUS_OPEN				=		11;  
		public const int SO_DETAIL_STATUS_OPEN_PLUS			=		12;  
		public const int SO_DETAIL_STATUS_PICKED				=		21;  
		public const int SO_DETAIL_STATUS_PICKED_PLUS			=		22;  
		public const int SO_DETAIL_STATUS_SHIPPED				=		31;  
		public const int SO_DETAIL_STATUS_SHIPPED_PLUS			=		32;  
		public const int SO_DETAIL_STATUS_ARRIVED				=		41;  
		public const int SO_DETAIL_STATUS_ARRIVED_PLUS			=		42;  
		public const int SO_DETAIL_STATUS_PREBILLED			=		61;  
		public const int SO_DETAIL_STATUS_PREBILLED_PLUS		=		62;  
		public const int SO_DETAIL_STATUS_PREFULFILLED			=		71;  
		public const int SO_DETAIL_STATUS_PREFULFILLED_PLUS	=		72;  
		public const int SO_DETAIL_STATUS_FULFILLED			=		81;  
		public const int SO_DETAIL_STATUS_CANCELED			=		91;  
        

		#endregion

		#region Document Types

		/// <summary>
		/// Base types separate ordinary orders (1) from RTV or RMA orders (2) for purchases and
		/// sales.
		/// </summary>
		public const int PO_TYPES_STANDARD					= 1;
		public const int PO_BASETYPE_PO						= 1;
		public const int PO_BASETYPE_RTV					= 2;
		public const int SO_BASETYPE_SO						= 1;
		public const int SO_BASETYPE_RMA					= 2;

		#endregion

		#region enmOtherFormCaps.LSource Naming values

		/// <summary>
		/// The source of the caps naming: a list or a lookup.
		/// </summary>
		public const int OTHER_FORM_CAPS_SOURCE_LIST			= 1;
		public const int OTHER_FORM_CAPS_SOURCE_LOOKUP			= 2;

		#endregion

		#region reportName values for e-automate/reports.  These values will start with 'Show' and will match a method in the html/asp page.

		/// <summary>
		/// The report name strings begin with "Show", per the region heading. Each *_DISPLAY string
		/// is the text shown for its report.
		/// </summary>
		public const string OTHER_FORM_CAPS_REPORT_GLENTRIES	= "ShowGLEntriesReport";
		public const string OTHER_FORM_CAPS_REPORT_GLENTRIES_DISPLAY	= "View General Ledger Entries";	//used only for Form Manager Grid
		public const string OTHER_FORM_CAPS_REPORT_ICLEDGER	= "ShowICLedgerReport";
		public const string OTHER_FORM_CAPS_REPORT_ICLEDGER_DISPLAY	= "View Inventory Transaction Ledger";	//used only for Form Manager Grid

		#endregion
		
		#region IC Transfer Types
		/// <summary>
		/// Transfer types: standard, fixed asset or RTV.
		/// </summary>
		public const int IC_TRANSFERTYPES_STANDARD				= 1;
		public const int IC_TRANSFERTYPES_FIXEDASSET			= 2;
		public const int IC_TRANSFERTYPES_RTV					= 3;
		#endregion
	
		#region RESULTS CODES
        /// <summary>
        /// Result codes are not in order of severity: error is -1, info is 0 and warning is 1. A
        /// numeric comparison such as code &gt; CO_RESULTS_INFO selects only warnings, not errors.
        /// </summary>
        public const int CO_RESULTS_ERROR                       = -1;
		public const int CO_RESULTS_WARNING						= 1;
		public const int CO_RESULTS_INFO						= 0;
		#endregion

		#region ROUND_UP, ROUND_DOWN, ROUND_NEAREST
		
		/// <summary>
		/// Rounding directions, stored as bytes 1 to 3.
		/// </summary>
		public const byte ROUND_UP							=1;
		public const byte ROUND_DOWN						=2;
		public const byte ROUND_NEAREST						=3;
		#endregion

		#region MISC DATE STRING FORMATS
		// Because of some weirdness in data provider adn sql server, a
		// low level datetime must be verified - and rebuit to ensure consistency
		public const string DATETIME_CUSTOM_FORMAT = "MM/dd/yyyy hh:mm tt";
		/// <summary>
		/// In .NET custom formats, hh is a 12-hour clock that needs tt for AM/PM, so 14:05 formats
		/// as "02:05 PM" with an English culture. "/" is replaced by the culture's date separator
		/// unless a culture that uses "/" is passed in.
		/// </summary>
		public const string DATETIME_CUSTOM_FORMAT_SHORT = "MM/dd/yyyy";
		public const string DATETIME_CUSTOM_FORMAT_YEAR = "yyyy";
		public const string DATETIME_CUSTOM_FORMAT_TIME = "hh:mm tt";
		#endregion  

		#region DEFAULT ZERO DAY SERVICE TIMES
		/// <summary>
		/// Default opening and closing hours on a 24-hour clock, covering 8:00 to 17:00, which is
		/// nine hours.
		/// </summary>
		public const int STDOPENHRS		=8;
		public const int STDCLOSEHRS		=17;
		#endregion  

		#region CONTRACT BILL CYCLE
		/// <summary>
		/// The base-and-overages cycle, 3, has the same number as base | overages (1 | 2), so the
		/// third value reads like the other two combined.
		/// </summary>
		public const int CONTRACT_BILLCYCLE_BASE		= 1;
		public const int CONTRACT_BILLCYCLE_OVERAGES	= 2;
		public const int CONTRACT_BILLCYCLE_BASEANDOVERAGES	= 3;
		#endregion


        #region Contract Bill Flags
        /// <summary>
        /// Bill-with flags are separate bits, so base | lease is 1 | 4 = 5.
        /// </summary>
        public const int SC_CONTRACT_BILLWITH_BASE					= 0x00000001;
        public const int SC_CONTRACT_BILLWITH_OVERAGES				= 0x00000002;
		public const int SC_CONTRACT_BILLWITH_LEASE					= 0x00000004;

        #endregion    
        #region CoCompany DBType mapping
		/// <summary>
		/// Company database kinds: live, reference or test.
		/// </summary>
		public const int COCOMPANY_DBTYPE_LIVE					= 1;
		public const int COCOMPANY_DBTYPE_REFERENCE				= 2;
		public const int COCOMPANY_DBTYPE_TEST					= 3;
		#endregion  
		/// <summary>
		/// The name of an embedded XSL transform resource, in dotted resource-name form.
		/// </summary>
		public const string IDR_XSL_METERREADINGREQUEST			= "xsl.MeterReadingRequest.xslt";

        #region ConcurentModule mapping
		public enum eConcurrencyModule : int
		{
			/// <summary>
			/// Record kinds tracked for concurrent editing, numbered 1 to 7.
			/// </summary>
			cmSalesOrder = 1,
			cmPurchaseOrder = 2,
			cmWorkOrder = 3,
			cmContract = 4,
			cmItem = 5,
			cmEquipment = 6,
			cmTransferOrder = 7
		}
		#endregion

        #region Contract Proceing Scheduled Payments
		/// <summary>
		/// Handling of scheduled payments. Zero allows them, so an int left at its default means
		/// "allow".
		/// </summary>
		public const int CC_PROCESS_SCHD_PMT_ALLOW				= 0;
		public const int CC_PROCESS_SCHD_PMT_WARN				= 1;
		public const int CC_PROCESS_SCHD_PMT_DISALLOW			= 2;
		#endregion  

		#region Contract Misc Charge Methods
		/// <summary>
		/// Miscellaneous charge methods: absolute (0) or percentage (1).
		/// </summary>
		public const int SC_CONTRACT_MISCCHARGE_METHOD_ABSOLUTE	= 0;
		public const int SC_CONTRACT_MISCCHARGE_METHOD_PERCENT	= 1;
		#endregion

		/// <summary>
		/// Zero is named NotSpecified, so default(enmControlDataType) reads as not specified.
		/// </summary>
		public enum enmControlDataType : int
		{
			NotSpecified = 0
			, TEXTBOX_255 = 1
			, TEXTBOX_1024 = 2
			, COMBOBOX_UD = 3
			, CHECKBOX = 4
			, ELOOKUP = 5
			, ECALCULATOR_NUMERIC = 6
			, ECALCULATOR_CURRENCY = 7
			, DATEPICKER_DATE = 8
			, DATEPICKER_DATETIME = 9
			, DATEPICKER_TIME = 10
		}
		/// <summary>
		/// Storage locations start at 0 for the local drive. Database and network use the same
		/// numbers, 1 and 2, as the upload locations below.
		/// </summary>
		public enum enumFile_Content_Storage_Location : int
		{
				slLocalHardDrive = 0
				, slDatabase = 1
				, slNetwork = 2
		}

		/// <summary>
		/// The billing queue mode defaults to qmBilling because its value is 0.
		/// </summary>
		public enum enumBilling_Q_Modes : int
		{
			qmBilling = 0
			, qmInvoicePreview = 1
		}

		#region TargetUploadLocations
		/// <summary>
		/// Casting between this enum and the storage location enum through int keeps the meaning of
		/// database and network. There is no upload member for 0.
		/// </summary>
		public enum enumTarget_Upload_Location : int
		{
			// 1 and 2 used for file content locations.
			ulDatabase = 1
			, ulNetwork = 2
		}
		
		#endregion


		#region Covered Copy Types
		/// <summary>
		/// Covered copies are counted per overage cycle, per month or per day. Per overage cycle is
		/// 0, so it is also the default.
		/// </summary>
		public enum enmCoveredCopiesPer	:	int	//these values mirror the SH_COVERAGE_ENUM_COVER_DEFINITIONTYPE table data.
		{
			PER_OVERAGE_CYCLE	=	0
			,PER_MONTH			=	1
			,PER_DAY			=	2 
		}
		#endregion 


#region Feature for UserRights (matches values in SH_RIGHTS_ENUM_FEATURES WF97Defines.cs::FIELD_SH_RIGHTS_ENUM_FEATURES
		/// <summary>
		/// Feature bits for rights checks. This enum has no Flags attribute, so ToString on a
		/// combination such as FEATURE_SALES | FEATURE_SERVICE gives "6" rather than the names.
		/// NO_FEATURE_CHECK is 0, so ANDing any mask with it gives 0.
		/// </summary>
		public enum enmRightsFeatures	:	int
        {
            NO_FEATURE_CHECK            =   0x0,
            FEATURE_ASSET_MANAGEMENT    =   0x01,
            FEATURE_SALES               =   0x02,
            FEATURE_SERVICE             =   0x04,
            FEATURE_METERS              =   0x08,
            FEATURE_ACCOUNT_HISTORY     =   0x10,
            FEATURE_SERVICE_HISTORY     =   0x20,
            FEATURE_ORDER_BY_CATEGORY	=	0x40,
			FEATURE_MANAGE_USERS		=	0x80,	
            FEATURE_PROPAGATE_TO_LOCATIONS =   0x100
        };
        #endregion


		/// <summary>
		/// Representation of table constants TGC_ARInvoiceType
		/// </summary>
		public struct InvoiceOuputType										//used to control diplay of looup values in SalesOrder Edit form.
		{														
			// Copied from TGC_ARInvoiceType Table
			public const int Invoice = 0;
			/// <summary>
			/// Consts inside a nested struct act like a namespace. They are read as
			/// Consts.InvoiceOuputType.Preview and the struct itself is never instantiated.
			/// </summary>
			public const int Proposal = 1;
			public const int Preview  = 2;	// tgc table is read only - CONTROLLED BY COD
		}
		
		
		#region Reporting Enumerations
		// Copied fr3om SH_COUNTRIES_SCHEMA_Defines::FIELD_SH_COUNTRIES_CountryID
		public enum Countries : int
		{
			/// <summary>
			/// Country identifiers start at 1, so default(Countries) is 0, which is not a named
			/// country.
			/// </summary>
			USA								= 1,
			Canada							= 2,
			UnitedKingdom					= 3,
			Ireland							= 4

		}



		// Copied from SH_EPORT_ENUM_Export_Format_Types defines::FIELD_SH_EPORT_ENUM_EXPORT_FORMAT_TYPES_ID
		public enum ReportExportFormatType
		{
			/// <summary>
			/// The enum declares no base type, so its underlying type is int. NoFormat is 0 and is
			/// the default.
			/// </summary>
			NoFormat						= 0,
			CrystalReport					= 1,
			RichText						= 2,
			WordForWindows					= 3,
			Excel							= 4,
			PortableDocFormat				= 5,
			HTML32							= 6,
			HTML40							= 7,
			ExcelRecord						= 8,
			Text							= 9,
			CharacterSeparatedValues		= 10,
			TabSeperatedText				= 11,
			EditableRTF						= 12,
			Xml								= 13
		}
		#endregion

		
		#region Bar Code Constants

		public enum eBarcodeSegment:int
		{
			/// <summary>
			/// Barcode segment kinds start at 1, and 0 is not named.
			/// </summary>
			bsUndefined = 1,
			bsItem = 2,
			bsSerialNumber = 3,
			bsQuantity = 4
		}
		#endregion

		/// <summary>
		/// Same bit values as SC_CONTRACT_BILLWITH_BASE and _OVERAGES, so base | overage is 3.
		/// </summary>
		public enum Contract_BillCycleFlags	:	int
		{
			bcfBase			= 0x01
			,bcfOverage		= 0x02
		}

		#region QBE Loading States
		/// <summary>
		/// Load states start at 0 with receipt, so a fresh value starts in the receipt state.
		/// </summary>
		public enum	BCLoadState : int
		{
			STATE_BC_RECEIPT	= 0,
			STATE_BC_INVENTORY	= 1,
			STATE_BC_BINS		= 2,
			STATE_BC_PO			= 3
		}

		#endregion

		/// <summary>
		/// Generic TriState Type used when you have a variable that can have three states: true, false, or unknown - Defines 1,0,2, respectively
		/// </summary>
		public enum DGTriState:int {UNKNOWN=2,TRUE=1,FALSE=0 };

		/// <summary>
		/// Receipts load either from a purchase order (1) or from an existing receipt (2). 0 is not
		/// named.
		/// </summary>
		public enum POReceiptLoadMode : int
		{
		LoadFromPO = 1,
		LoadFromReceipt = 2
		}


		/// <summary>
		/// Activity detail kinds. Unknown is 0, so it is the default.
		/// </summary>
		public enum ARAPActivityDetailType : int
		{
			Unknown		=	0
			,Invoice	=	1
			,Payment	=	2
		}

		/// <summary>
		/// Asset depreciation conventions, numbered 1 to 5.
		/// </summary>
		public enum AssetDeprConventions : int
		{
			adcHalfYear			=	1
			,adcMidQuarter		=	2
			,adcMidMonth		=	3
			,adcFullMonth		=	4
			,adcActualDays		=	5
		}

		/// <summary>
		/// Depreciation methods, numbered 1 to 3.
		/// </summary>
		public enum AssetDeprMethods : int
		{
			admStraightLine			=	1
			,admDoubleDeclining		=	2
			,admOneAndAHalfDeclining=	3
		}

		/// <summary>
		/// NotSet is -1, not 0, so a field left at its default holds 0, which is not a named
		/// member. Code that needs "unset" has to assign NotSet itself.
		/// </summary>
		public enum DialogOpenMode : int
		{
			NotSet				=	-1
			,Insert				=	1
			,MultiInsert		=	2	//new dialog from parent with link (RMAReceiptFromRMA), etc
			,Renewal			=	3
			,Update				=	4
			,Copy				=	5
			,View				=	6	//new dialog from parent with link (RMAReceiptFromRMA), etc
			,Other				=	7
			,Terminate			=	8
			,Remove				=	9
		}


		/// <summary>
		/// As with DialogOpenMode, NotSet is -1 and the default value 0 is not named.
		/// </summary>
		public enum ContractCycleTypes	:	int
		{
			NotSet					=	-1
			,BaseBilling			=	1
			,OverageBilling			=	2
			,BaseAccrual			=	3
			,BSABaseBilling			=	4
		}

		/// <summary>
		/// Tax rounding scope. The 0 default rounds per tax authority against each transaction
		/// line.
		/// </summary>
		public enum TaxRoundingMethod	:	int
		{
			ByAuthorityByTransaction	=	0,  //per ea tax authority, against all applied against transaction line.
			ByTransaction				=	1,	//against all applied against transaction line.
			ByTaxFlagByAuthorityByTransaction = 2
		}

		/// <summary>
		/// SalesAndVat is 3, the same number as Sales | VAT. The enum has no Flags attribute, so
		/// HasFlag-style tests work on the numbers, but the members are written as separate
		/// choices.
		/// </summary>
		public enum TaxConsumptionTypes	:	int
		{
			Sales					=	1,
			VAT						=	2,
			SalesAndVat				=	3
		}

		/// <summary>
		/// OneOrManyRecordsSelected is 0x03, which is One | Many, so (req &amp; OneRecordSelected)
		/// != 0 holds for both the one-record and the one-or-many requirement. AlwaysEnabled is 0
		/// and sets no bit.
		/// </summary>
		public enum ToolbarButtonReqs : int
		{
			AlwaysEnabled = 0
			,OneRecordSelected = 0x01
			,ManyRecordsSelected = 0x02
			,OneOrManyRecordsSelected = 0x03
		}

		/// <summary>
		/// Modifier key masks: Shift | Ctrl is 3 and all three keys together make 7.
		/// </summary>
		public enum ShiftConstants: int
		{
			ShiftMask = 0x1
			,CtrlMask = 0x2
			,AltMask = 0x4
		}

		/// <summary>
		/// Report groups run from 1 to 14 by module, then jump to 98 and 99 for special groups and
		/// 100 and 101 for the all and custom lists. A new module group should take a number from
		/// the gap between 15 and 97.
		/// </summary>
		public enum Reports_Groups
		{
			None = 0,
			StandardReports = 1,
			AccountsPayable = 2,
			AccountsReceivable = 3,
			Cashbook = 4,
			ContactManagement = 5,
			GeneralLedger = 6,
			Inventory = 7,
			Payroll = 8,
			PointofSale = 9,
			Purchasing = 10,
			SalesAnalysis = 11,
			SalesOrder = 12,
			Service = 13,
			System = 14,
			Metrics = 98,
			Hidden = 99,
			AllReports = 100,
			CustomReports = 101
		}

	}


}
