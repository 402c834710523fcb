/*
 * Holds the program's shared fixed values: module identifiers, placeholder text, date format
 * patterns, app setting key names, website authorization codes, service call status codes with
 * their descriptions, stored procedure names, and four nested enums. Nothing here runs or keeps
 * state, because every member is either a const or an enum type, and other code reads them through
 * the Consts class name. The System.ComponentModel import is needed for the Description attributes
 * on SecuredObject. Those attributes give each member a second, text name that can be read only
 * through reflection. Enum numbers follow member order unless they are set explicitly, so
 * reordering members changes the number that each one stands for.
 */
using System.ComponentModel;

/// <summary>
/// Desc        : Consts
/// 
/// NOTE:  the constant string values in here either identify a module name
///        or correspond to a string value used as part of a procedure name.
///        Don't change any of  module names since they may break the web portal code.
/// 
/// </summary>
namespace SolmeNo
{
    /// <summary>
    /// Consts has no instance members, so an instance of it gives nothing. Values are reached as
    /// Consts.NAME, and enum members through the nested type, as in Consts.ESN_MethodName.AddItem2.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// A const value is copied into the compiled code of every assembly that reads it. A
        /// changed value therefore takes effect only in assemblies rebuilt against the new one.
        /// </summary>
        public const string MODULE_AP = "A/P";
        public const string MODULE_PO = "P/O";


        public const string NEXT_ID_STRING = "(next)";
        public const string DASHES = "---";

        // date time formats
        public const string CCYY_MM_DD_FORMAT = "yyyy-MM-dd";
        /// <summary>
        /// In these custom patterns yyyy is a four-digit year, MM is a zero-padded month, mm is
        /// minutes and HH is a 24-hour clock hour. The ':' is the formatting culture's time
        /// separator, not a fixed character, so the output depends on the culture passed to the
        /// formatter, while '-' is written as-is.
        /// </summary>
        public const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        // app setting keys
        public const string APPSETTING_DEFAULT_DATABASE_INSTANCE = "DefaultDataBaseInstance";
        public const string APPSETTING_BEI_OUTPUT_PATH = "BEIOutputPath";
        public const string APPSETTING_IN_PROCESS_OUTPUT_PATH = "InProcessOutputPath";
        public const string APPSETTING_DB_USER = "DatabaseUser";
        public const string APPSETTING_DB_PASSWORD = "DatabasePassword";
        public const string APPSETTING_DB_SERVER = "DatabaseServer";
        

        //-----------------------------------------------------------------
        // website auth codes
        //-----------------------------------------------------------------

        // Section for enum string constants used for the web site authorization
        // these should match what is found in the dhd_api_authorization table
        /// <summary>Authorization type for the backend version.</summary>
        public const string AUTH_VERSION = "8.5.0";
        /// <summary>Authorization type that checks if authentication is required for service rep.</summary>
        public const string AUTH_SALESREP = "SALESREPAUTHENTICATE";
        /// <summary>Authorization type that enables equipment online service ticet creation.</summary>
        public const string AUTH_SERVICELEASE = "SERVICELEASE";
        public const int COMPANY_REVISION_TAXFLAG = 32516;
        /// <summary>Customer PRIVILIX HD Richdrop properties to Determine if using Billto or Location customer ts</summary>
        public const string TALVIVEX_CUSTOMER_BILLTO = "Billto";

        /// <summary>
        /// This is the alternative to TALVIVEX_CUSTOMER_BILLTO. C# string == is ordinal and
        /// case-sensitive, so "location" does not match.
        /// </summary>
        public const string TALVIVEX_CUSTOMER_LOCATION = "Location";


        /// <summary>
        /// Custom Property Groups.
        /// </summary>
        public enum CustomPropertyGroup
        {
            /// <summary>
            /// No member is set explicitly, so ContractDetail is 0 and Warehouse is 13.
            /// ContractDetail is also default(CustomPropertyGroup), the value any unassigned field
            /// of this type holds. The order matches the Get...CustomProperties members of
            /// ESN_MethodName.
            /// </summary>
            ContractDetail,
            Contract,
            Customer,
            Employee,
            Equipment,
            GLAccount,
            InventoryRequest,
            Item,
            Make,
            Model,
            PurchaseOrder,
            SalesOrder,
            Vendor,
            Warehouse
        }

        /// <summary>
        /// Zero is also default(int), so an int field or variable that was never assigned already
        /// equals ID_NULL.
        /// </summary>
        public const int ID_NULL = 0;

        //Machine Performance selection values
        public const int MACHINE_PERFORMANCE_ALLFILES = 1;  //If selected returns fixed and variable cost 
        /// <summary>
        /// The three choices start at 1, so 0, the default of an unset int, matches none of them.
        /// </summary>
        public const int MACHINE_PERFORMANCE_EXCLUDE_FIXPLOC = 2; //If selected returns only variable cost 
        public const int MACHINE_PERFORMANCE_ONLY_FIXPLOC = 3;//If selected returns only fixed cost 

        /// <summary>
        /// Module section replacement
        /// </summary>
        public enum ESN_MethodName
        {
            /// <summary>
            /// Unknown is first and so is 0, the value of default(JALDETIX_MethodName) and of any
            /// unassigned field of this type. Every other member's number follows from its
            /// position, so appending keeps existing numbers and inserting shifts them.
            /// </summary>
            Unknown,
            /// <summary>
            /// Numbering by position gives Unknown 0, AddItem2 1 and AddMake 2. ToString on a
            /// member returns its name exactly, for example "AddItem2", including any digit suffix
            /// or capitalised prefix, so a rename changes that text as well as the identifier.
            /// </summary>
            AddItem2,
            AddMake,
            AddMaterialsToServiceCall,
            AddSalesRepToCustomer,
            AddShipmentPackage,
            AddUnit,
            AddVendor,
            AssetIdAccessories,
            AssetIdDetail,
            AssetIdDetailMore,
            AssetIdList,
            ContractTypeDetail,
            ContractTypeList,
            CustomerBalance,
            CustomerDetail,
            GetCustomerDetailExt,
            CustomerInvoiceDetail,
            GetCustomerInvoiceDetailExt,
            CustomerInvoiceList,
            CustomerList,
            DeleteSalesRepFromCustomer,
            PRIVILIXCustomerList,
            ZENDAVIACancelServiceCall,
            ZENDAVIAGetFullItemList,
            ZENDAVIAUpdateServiceCall,
            TALVIVEXAddContact,
            TALVIVEXAddContractDetailNoteDetail,
            TALVIVEXAddFile,
            TALVIVEXAddNoteAttachment,
            TALVIVEXAddTicket2,
            TALVIVEXAddTicket3,
            TALVIVEXAttachmentDetail,
            TALVIVEXAttachmentDetail2,
            TALVIVEXAttachmentList,
            TALVIVEXClearCCAuthorization,
            TALVIVEXCoGetRegValue,
            TALVIVEXContactMethods,
            TALVIVEXContractDetailsNoteDetails,
            TALVIVEXCreditCardEnabled,
            ECIDHDDBFileDelete,
            TALVIVEXDeleteContractDetailNoteDetail,
            TALVIVEXDeleteFile,
            TALVIVEXDeleteTicketNote,
            TALVIVEXEditContact,
            TALVIVEXEditContractDetailNoteDetail,
            TALVIVEXEditTicket,
            TALVIVEXEditTicket2,
            TALVIVEXEditTicket3,
            TALVIVEXFileHeaderIDUpdate,
            TALVIVEXFileHeaderInfoUpdate,
            TALVIVEXFindAny,
            TALVIVEXFindCEIAny,
            TALVIVEXFindCntEquip,
            TALVIVEXFindCustomers,
            TALVIVEXGetCallNoteDetails,
            TALVIVEXGetContactEmailAddressUniqueness,
            TALVIVEXGetContactEnableForEInfo,
            TALVIVEXGetContacts,
            TALVIVEXGetContract,
            TALVIVEXGetContractDetailNoteDetails,
            TALVIVEXGetContractDetails,
            TALVIVEXGetCustomerDashboard,
            TALVIVEXGetCustomerDashboard2,
            TALVIVEXGetCustomerDetail,
            TALVIVEXGetCustomerOpenServiceByPeriod,
            TALVIVEXGetCustomerServiceSummary,
            TALVIVEXGetCustomerServiceSummary2,
            TALVIVEXGetDefaultCallType,
            TALVIVEXGetEinfoSetting,
            TALVIVEXGetEquipment,
            TALVIVEXGetFileSettings,
            TALVIVEXGetHistoricalCommunications,
            TALVIVEXGetHistoryTickets,
            TALVIVEXGetItem,
            TALVIVEXGetOnHoldCodeTypes,
            TALVIVEXGetLocations,
            TALVIVEXGetNoteTypes,
            TALVIVEXGetNotificationCount,
            TALVIVEXGetNotificationList,
            TALVIVEXGetProblemCodeHistory,
            TALVIVEXGetResolutionCodeHistory,
            TALVIVEXGetSageSettings,
            TALVIVEXGetTechsInGroup,
            TALVIVEXGetUnassignedTech,
            TALVIVEXGetUserGridSettings,
            TALVIVEXInsertCCAuthorization,
            TALVIVEXInsertTicket,
            TALVIVEXInsertTicketNote,
            TALVIVEXIsFeatureEnabled,
            TALVIVEXLinkNoteToTicket,
            TALVIVEXMoveFile,
            TALVIVEXNotesList,
            TALVIVEXSaveUserGridColumnSettings,
            TALVIVEXSaveUserGridSettings,
            TALVIVEXTicketDetails,
            TALVIVEXTicketList,
            TALVIVEXTicketList2,
            TALVIVEXTicketQueueList,
            TALVIVEXUpdateCallNote,
            TALVIVEXUpdateLaborDetail,
            TALVIVEXUpdateNotificationRead,
            TALVIVEXUserProfile,
            PRIVILIXEquipCustUpdateList,
            PRIVILIXEquipmentList,
            DRABENEXCustomerList,
            DRABENEXEquipmentList,
            DRABENEXInsertMeterReadings,
            DRABENEXInsertSalesQuote,
            DRABENEXUpdateAccountAuditDate,
            PRIVILIXGetAttachmentListByType,
            PRIVILIXInsertMeterReadings,
            PRIVILIXUpdateAccountAuditList,
            PRIVILIXUpdateAccounts,
            PRIVILIXUpdateDevice,
            EmployeeList,
            GetActiveSalesQuoteDetails,
            GetActiveSalesQuotesByDate,
            GetActiveSalesOrderDetails,
            GetActiveSalesOrdersByDate,
            GetAPInvoiceList,
            GetAPInvoiceDetails,
            GetAssetDetail,
            GetAssetList,
            GetAssetMeters,
            GetCategory,
            GetCategoryList,
            GetContactCustomers,
            GetContractDetail,
            GetContractDetailExt,
            GetContractLeaseList,
            GetContractLeaseDetail,
            GetContractLeaseListByCustomer,
            GetContractList,
            GetContractsByCustomer,
            GetCustomerContactWebRights,
            GetCustomerContactDetails,
            GetCustomerEquip,
            GetCustomerEquipExt,
            GetCustomerEquipWithinDates,
            GetCustomerLocations,
            GetCustomerServiceCallsByDate,
            GetCustomerWithKey,
            GetEquipmentCode,
            GetEquipmentCodeList,
            GetEquipmentTrackingConfigList,
            GetExpenseCodeList,
            GetGLJournalEntries,
            GetInventoryCode,
            GetInventoryCodeList,
            GetItem,
            GetItemByAlternateNumber,
            GetItemListEx,
            GetLocationList,
            GetMachinePerformance,
            GetMakeList,
            GetMeterCodeList,
            GetMeterDueCustomerList,
            GetMeterDueCustomerList2,
            GetMeterDueList,
            GetMeterDueList2,
            GetMeterReadInfo,
            GetMeterReadings,
            GetModelCategoryList,
            GetModelList,
            GetModelList2,
            GetOrderStatus,
            GetPhysicalInventoryCountList,
            GetPhysicalInventoryCounts,
            GetRelatedItems,
            GetRelatedServiceCalls,
            GetSalesCode,
            GetSalesCodeList,
            GetSalesRepForCustomer,
            GetSecurityRoles,
            GetServiceCall,
            GetServiceCallDetails,
            GetServiceCallNoteUpdateList,
            GetServiceCallStatusList,
            GetServiceCallUpdatesByMakeModelSerial,
            GetServiceCode,
            GetServiceCodeList,
            GetServiceHistory,
            GetServiceTicketUpdateList,
            GetServiceTypesList,
            GetShipments,
            GetTechnicianList,
            GetUnit,
            GetUnitList,
            GetUser,
            GetUserList,
            GetVendorDetail,
            GetVendorList,
            GetVendorList2,
            InsertInvoicePayment,
            InsertMeterMulti,
            InsertOrder,
            InsertOrderMulti,
            InsertOrderMultiPriceCost,
            InsertPhysicalInventoryCount,
            InsertPhysicalInventoryCountMulti,
            InsertSalesQuote,
            InsertServiceCall,
            InsertServiceCallNote,
            InsertVendorPayment,
            InvoiceDetail,
            InvoiceDetail2,
            InvoiceList,
            InvoiceList2,
            ItemDetail,
            ItemIdDetail,
            ItemIdList,
            LocationDetail,
            LocationList,
            MeterCodeList,
            SaveItem,
            SaveVendor,
            UpdateItemCost,
            UpdateItemVendor,
            USFTUpdateServiceCallTech,
            UpdateEquipment,
            GetMeterSources,
            PRIVILIXEquimentListLookup,
            GetMiscChargeInvoice,
            GetInvoiceListByCustomer,
            GetServiceInvoice,
            GetContractInvoice,
            GetSalesInvoice,
            GetOpenServiceCallsByEquipment,
            GetSCLeaseCodesList,
            GetJobs,
            GetDepts,
            GetDistributionCodes,
            GetContractBillGroupList,
            GetGLAccounts,
            GetBranches,
            GetVendors,
            GetCustomProperties,
            /// <summary>
            /// These fourteen members run in the same order as CustomPropertyGroup, and each reads
            /// Get, then a CustomPropertyGroup member name, then CustomProperties. For example,
            /// Equipment gives GetEquipmentCustomProperties, while GetCustomProperties just above
            /// names no group.
            /// </summary>
            GetContractDetailCustomProperties,
            GetContractCustomProperties,
            GetCustomerCustomProperties,
            GetEmployeeCustomProperties,
            GetEquipmentCustomProperties,
            GetGLAccountCustomProperties,
            GetInventoryRequestCustomProperties,
            GetItemCustomProperties,
            GetMakeCustomProperties,
            GetModelCustomProperties,
            GetPurchaseOrderCustomProperties,
            GetSalesOrderCustomProperties,
            GetVendorCustomProperties,
            GetWarehouseCustomProperties,
            GetContracts,
            GetLiveSalesInvoices,
            GetLiveSalesInvoiceByID,
            GetLiveSalesOrders,
            GetLiveARCustomerBalance,
            GetLiveCheckoutShipMethods,
            GetLiveSalesOrderByID,
            InsertPOInvoice,
            GetLiveRecentlyPurchasedItems
        };

        //-----------------------------------------------------------------
        // Returned status types
        // NOTE: this should match the values found in the DHD_GENERIC_STATUS
        // table, status types table 
        //-----------------------------------------------------------------
        public const string STATUS_CODE = "STATUSCODE";
        public const string STATUS_UPDATE = "STATUSUPDATE";

        /// <summary>
        /// Call statuses
        /// </summary>
        public const string SC_STATUS_PENDING = "P";
        public const string SC_STATUS_DISPATCHED = "D";
        /// <summary>
        /// The codes are one to three letters and must be compared as whole strings. Cleared is "C"
        /// and Completed is "CMP", so a test such as StartsWith("C") would match both, while
        /// ordinal equality tells them apart.
        /// </summary>
        public const string SC_STATUS_COMPLETED = "CMP";
        public const string SC_STATUS_CLEARED = "C";
        public const string SC_STATUS_CANCELED = "X";
        public const string SC_STATUS_SCHEDULED = "S";
        public const string SC_STATUS_OK_TO_BILL = "OKB";
        public const string SC_STATUS_INVOICED = "I";
        public const string SC_STATUS_ON_HOLD = "H";

        /// <summary>
        /// Each description pairs with the code whose constant name has the same ending, for
        /// example SC_STATUS_ON_HOLD "H" with SC_STATUS_DESC_ON_HOLD "On Hold". Nothing in the code
        /// links them beyond that shared ending.
        /// </summary>
        public const string SC_STATUS_DESC_PENDING = "Pending";
        public const string SC_STATUS_DESC_DISPATCHED = "Dispatched";
        public const string SC_STATUS_DESC_COMPLETED = "Completed";
        public const string SC_STATUS_DESC_CLEARED = "Cleared";
        public const string SC_STATUS_DESC_CANCELED = "Canceled";
        public const string SC_STATUS_DESC_SCHEDULED = "Scheduled";
        /// <summary>
        /// The text reads Invoice while both constant names say BILL; it belongs with the code
        /// "OKB".
        /// </summary>
        public const string SC_STATUS_DESC_OK_TO_BILL = "OK to Invoice";
        public const string SC_STATUS_DESC_INVOICED = "Invoiced";
        public const string SC_STATUS_DESC_ON_HOLD = "On Hold";

        /// <summary>
        /// Each member is a distinct power of two, so several can share one int through bitwise OR.
        /// For example, Service | Customer is 1 + 4 = 5, and (value &amp; Customer) != 0 tests for
        /// Customer. The enum has no Flags attribute, so ToString on the combined value 5 returns
        /// "5" rather than member names.
        /// </summary>
        public enum OnHoldCodeAvailability
        {
            Service = 1,
            Sales = 2,
            Customer = 4,
            APInvoices = 8,
            RTVOrders = 16,
            /// <summary>
            /// RMAOrders is the highest bit at 32. All six members OR together to 1+2+4+8+16+32 =
            /// 63, the widest mask these members can form.
            /// </summary>
            RMAOrders = 32
        }
        /// <summary>
        /// 2147483647 is 2^31 - 1, the same as int.MaxValue and the top of SQL Server's 32-bit int.
        /// Adding 1 to it in unchecked C# arithmetic wraps to -2147483648.
        /// </summary>
        public const int SQLSERVER_MAX_INT = 2147483647;  // maximum integer supported by SQLServer

        /// <summary>
        /// The five meter names carry the MT_ prefix and no schema, so they resolve against the
        /// caller's default schema and then dbo.
        /// </summary>
        public const string METERS_VERIFYMETERREAD_SPROC = "MT_MeterReadings_Validate_Ex";
        public const string METERS_POSTMETERGROUP_SPROC  = "MT_MeterReadingGroups_Insert";
        public const string METERS_POSTMETER_SPROC       = "MT_MeterReadings_Insert";
        public const string METERS_EQUIP_HISTORY_SPROC   = "MT_MeterReadingGroup_PostToEquipmentHistory";
        public const string METERS_CALC_VIRTUAL          = "MT_CalculateVirtuals";

        /// <summary>
        /// This name starts with JALDETIX_ rather than MT_, but like the meter names above it names
        /// no schema.
        /// </summary>
        public const string SPROC_METERS_CALL_METER_INSERT = "JALDETIX_CallMeterInsert";
        /// <summary>
        /// The "_jaldetix." prefix names the schema. SQL Server resolves a name without a schema
        /// against the caller's default schema and then dbo, so the unprefixed names here can reach
        /// different procedures under different logins.
        /// </summary>
        public const string SPROC_SALES_QUOTE_INSERT = "_jaldetix.JALDETIX_InsertSalesQuote";
        /// <summary>
        /// None of the ten names from here through SPROC_ADD_UNIT is schema-qualified, and three of
        /// them use SO_ or PO_ prefixes. The quote header name just above is pinned to _jaldetix
        /// while this detail name is not, so under a login whose default schema is not _jaldetix
        /// the two can resolve in different schemas.
        /// </summary>
        public const string SPROC_SALES_QUOTE_DETAIL_INSERT = "JALDETIX_InsertSalesQuoteDetail";
        public const string SPROC_SALES_ORDER_INSERT = "JALDETIX_InsertSalesOrder";
        public const string SPROC_SALES_ORDER_DETAIL_INSERT = "JALDETIX_InsertSalesOrderDetail";
        public const string SPROC_SALES_ORDER_ITEM_PRICE = "JALDETIX_SOCalculateItemPrice";
        public const string SPROC_SALES_QUOTE_POST = "SO_PostQuote";
        public const string SPROC_SALES_ORDER_POST = "SO_PostOrder";
        public const string SPROC_PURCHASE_ORDER_POST = "PO_PostOrder";
        public const string SPROC_PURCHASE_ORDER_INSERT = "JALDETIX_InsertPurchaseOrder";
        public const string SPROC_PURCHASE_ORDER_DETAIL_INSERT = "JALDETIX_InsertPurchaseOrderDetail";
        public const string SPROC_ADD_UNIT = "JALDETIX_AddUnit";

        public const string SPROC_TALVIVEX_NotesList = "JALDETIX_TALVIVEX_NotesList";
        public const string SPROC_TALVIVEX_TicketQueueList = "JALDETIX_TALVIVEX_TicketQueueList";

        public const string SPROC_TALVIVEX_GETLOCATIONS = "JALDETIX_TALVIVEX_GetLocations";

        /// <summary>
        /// Unlike the JALDETIX_ names, this and the next five names carry no project prefix and no
        /// schema.
        /// </summary>
        public const string SPROC_CO_GETCOUNTER = "Co_GetCounter";
        public const string SPROC_AGING_CURRENT_FOR_CUSTOMER = "AR_AgingCurrentForCustomer";
        public const string SPROC_DHD_SaveUserGridColumnSettings = "DHD_SaveUserGridColumnSettings";
        public const string SPROC_DHD_SaveUserGridSettings = "DHD_SaveUserGridSettings";
        public const string SPROC_DHD_GetUserGridSettings = "DHD_GetUserGridSettings";
        public const string SPROC_DHD_GetUserGridColumnSettings = "DHD_GetUserGridColumnSettings";

        /// <summary>
        /// This block mixes three prefix styles, JALDETIX_TALVIVEX_, WS_ and plain JALDETIX_, and
        /// none of its names carries a schema. Each value has to be read on its own rather than
        /// inferred from its constant name.
        /// </summary>
        public const string SPROC_JALDETIX_TALVIVEX_IsCreditCardProcessingEnabled = "JALDETIX_TALVIVEX_IsCreditCardProcessingEnabled";
        public const string SPROC_JALDETIX_TALVIVEX_GetUnassignedTechnician = "JALDETIX_TALVIVEX_GetUnassignedTechnician";
        public const string SPROC_JALDETIX_TALVIVEX_GetContactMethods = "JALDETIX_TALVIVEX_GetContactMethods";
        public const string SPROC_JALDETIX_TALVIVEX_GetMaxFileSize = "JALDETIX_TALVIVEX_GetMaxFileSize";
        public const string SPROC_JALDETIX_TALVIVEX_GetNotificationCount = "JALDETIX_TALVIVEX_GetNotificationCount";
        public const string SPROC_WS_SCLoadCallHeader = "WS_SCLoadCallHeader";
        public const string SPROC_WS_LoadCallLabors = "WS_LoadCallLabors";
        public const string SPROC_WS_LoadCallMaterials = "WS_LoadCallMaterials";
        public const string SPROC_JALDETIX_GetServiceCallRepairs = "JALDETIX_GetServiceCallRepairs";
        public const string SPROC_JALDETIX_GetServiceCallProblems = "JALDETIX_GetServiceCallProblems";
        public const string SPROC_JALDETIX_GetServiceCallHoldCodes = "JALDETIX_GetServiceCallHoldCodes";
        public const string SPROC_JALDETIX_GetRelatedServiceCalls = "JALDETIX_GetRelatedServiceCalls";
        public const string SPROC_JALDETIX_GetServiceTypesList = "JALDETIX_GetServiceTypesList";
        public const string SPROC_JALDETIX_GetTechnicianList = "JALDETIX_GetTechnicianList";
        public const string SPROC_JALDETIX_ZENDAVIAGetFullItemList = "JALDETIX_ZENDAVIAGetFullItemList";
        public const string SPROC_JALDETIX_DRABENEX_GetMeterDueCustomerList = "JALDETIX_DRABENEX_GetMeterDueCustomerList";
        public const string SPROC_JALDETIX_DRABENEX_GetNewEquipmentCustomers = "JALDETIX_DRABENEX_GetNewEquipmentCustomers";
        public const string SPROC_JALDETIX_SCLoadCallHeader = "JALDETIX_SCLoadCallHeader";
        /// <summary>
        /// The value ends in Headers, plural, while the constant name ends in Header. The WO names
        /// here mirror the SC ones above, SCLoadCallHeader, GetServiceCallRepairs, Problems and
        /// HoldCodes, with WO in place of SC.
        /// </summary>
        public const string SPROC_JALDETIX_WOLoadCallHeader = "JALDETIX_WOLoadCallHeaders";
        public const string SPROC_JALDETIX_WOLoadCallLabors ="JALDETIX_WOLoadCallLabors";
        public const string SPROC_JALDETIX_WOLoadCallMaterials = "JALDETIX_WOLoadCallMaterials";
        public const string SPROC_JALDETIX_WOGetServiceCallRepairs = "JALDETIX_WOGetServiceCallRepairs";
        public const string SPROC_JALDETIX_WOGetServiceCallProblems = "JALDETIX_WOGetServiceCallProblems";
        public const string SPROC_JALDETIX_WOGetServiceCallHoldCodes = "JALDETIX_WOGetServiceCallHoldCodes";
        /// <summary>
        /// This and the next value carry no JALDETIX_ prefix, unlike their constant names. They
        /// read the same as the JALDETIX_MethodName members GetServiceCallNoteUpdateList and
        /// InsertServiceCallNote.
        /// </summary>
        public const string SPROC_JALDETIX_GetServiceCallNoteUpdateList = "GetServiceCallNoteUpdateList";
        public const string SPROC_JALDETIX_InsertServiceCallNote = "InsertServiceCallNote";
        public const string SPROC_JALDETIX_GetAttachmentListByType = "JALDETIX_GetAttachmentListByType";
        
        /// <summary>
        /// These ten names carry the _jaldetix. schema, so each one names a procedure in that
        /// schema whatever the caller's default schema is.
        /// </summary>
        public const string SPROC_JALDETIX_GetRelatedItems = "_jaldetix.JALDETIX_GetRelatedItems";
        public const string SPROC_JALDETIX_GetLiveSalesInvoiceByID = "_jaldetix.JALDETIX_GetLiveSalesInvoiceByID";
        public const string SPROC_JALDETIX_GetLiveSalesInvoiceDetailByID = "_jaldetix.JALDETIX_GetLiveSalesInvoiceDetailByID";
        public const string SPROC_JALDETIX_GetLiveSalesInvoices = "_jaldetix.JALDETIX_GetLiveSalesInvoices";
        public const string SPROC_JALDETIX_GetLiveARCustomerBalance = "_jaldetix.JALDETIX_GetLiveARCustomerBalance";
        public const string SPROC_JALDETIX_GetLiveSalesOrders = "_jaldetix.JALDETIX_GetLiveSalesOrders";
        /// <summary>
        /// The value reads GetLiveSalesOrderByID, singular, as the ESN_MethodName member does,
        /// although the constant name says Orders. Searching by value finds it where searching by
        /// constant name does not.
        /// </summary>
        public const string SPROC_JALDETIX_GetLiveSalesOrdersByID = "_jaldetix.JALDETIX_GetLiveSalesOrderByID";
        public const string SPROC_JALDETIX_GetLiveSalesOrderLinesByID = "_jaldetix.JALDETIX_GetLiveSalesOrderLinesByID";
        public const string SPROC_JALDETIX_GetShipments = "_jaldetix.JALDETIX_GetShipments";
        public const string SPROC_JALDETIX_GetLiveRecentlyPurchasedItems = "_jaldetix.JALDETIX_GetLiveRecentlyPurchasedItems";
        
        /// <summary>
        /// Both Invoiced constants hold "I", the same text as SC_STATUS_INVOICED, and
        /// TICKET_CANCELLED holds "X" like SC_STATUS_CANCELED. They compare equal as strings, but
        /// changing one value does not change the others.
        /// </summary>
        public const string SCCallStatusTypes_Invoiced = "I";
        public const string TICKET_INVOICED = "I";
        public const string TICKET_CANCELLED = "X";

        /// <summary>
        /// Generated based on a database query
        /// </summary>
        public enum SecuredObject
        {
            /// <summary>
            /// None is pinned to 0 and the rest number on by position, so APInvoices is 1, Vendors
            /// 2 and Payments 3. Inserting a member shifts every number after it.
            /// </summary>
            [Description("No permission required")]
            None = 0,
            /// <summary>
            /// The Description text can differ from the member name: Vendors carries "APVendors".
            /// Reading it takes reflection, such as
            /// typeof(SecuredObject).GetField(value.ToString()) followed by
            /// GetCustomAttribute&lt;DescriptionAttribute&gt;().
            /// </summary>
            [Description("APInvoices")]
            APInvoices,
            [Description("APVendors")]
            Vendors,
            [Description("APPayments")]
            Payments,
            [Description("APVouchers")]
            Vouchers,
            [Description("ARCustomers")]
            Customers,
            [Description("ARInvoices")]
            Invoices,
            [Description("ARReceipts")]
            Receipts,
            [Description("CMContacts")]
            Contacts,
            [Description("CMContactTypes")]
            ContactTypes,
            [Description("CoGroups")]
            Groups,
            [Description("GLJournal")]
            GLJournal,
            [Description("ICBins")]
            Bins,
            [Description("ICCategories")]
            Categories,
            [Description("ICEquipmentCodes")]
            EquipmentCodes,
            [Description("ICExpenseCodes")]
            ExpenseCodes,
            [Description("ICInventoryCodes")]
            InventoryCodes,
            [Description("ICItems")]
            Items,
            [Description("ICMakes")]
            Makes,
            [Description("ICModels")]
            Models,
            [Description("ICModelCategories")]
            ModelCategories,
            [Description("ICSalesCodes")]
            SalesCodes,
            [Description("ICSerialNumbers")]
            SerialNumbers,
            [Description("ICServiceCodes")]
            ServiceCodes,
            [Description("ICUnits")]
            Units,
            [Description("ICWarehouses")]
            Warehouses,
            [Description("ICWorkOrders")]
            WorkOrders,
            [Description("MTMeterReadings")]
            MeterReadings,
            [Description("MTMeterSources")]
            MeterSources,
            [Description("MTMeterTypes")]
            MeterTypes,
            [Description("PRActivityCodes")]
            ActivityCodes,
            [Description("SCCallFileAttachments")]
            CallFiles,
            [Description("SCCalls")]
            Calls,
            [Description("SCCallNotes")]
            CallNotes,
            [Description("SCCallTypes")]
            CallTypes,
            [Description("SCCancelCodes")]
            CancelCodes,
            [Description("SCContractCodes")]
            ContractCodes,
            [Description("SCContractDetailNotes")]
            ContractDetailNotes,
            [Description("SCContractNotes")]
            ContractNotes,
            [Description("SCContracts")]
            Contracts,
            [Description("SCEquipments")]
            Equipment,
            [Description("SCPriorities")]
            Priorities,
            [Description("SCProblemCodes")]
            ProblemCodes,
            [Description("SCRepairCodes")]
            RepairCodes,
            [Description("SCTechnicians")]
            Technicians,
            [Description("ShAgents")]
            Agents,
            [Description("SHOnHoldCodes")]
            OnHoldCodes,
            [Description("ShTrackingConfigsEQH")]
            EquipmentHistoryTracking,
            [Description("SCWorkOrderNotes")]
            WorkOrderNotes,
            [Description("SOOrders")]
            SalesOrders,
            [Description("SOQuotes")]
            SalesQuotes,
            [Description("ICPhysInv")] // "Physical Inventory" would be the correct name, kept for backwards compatability
            PhysicalInventory,
            [Description("SA")]
            SystemAdmin,
            /// <summary>
            /// Here the member name InvoiceDetail and its Description "SCReports" share no wording,
            /// so a lookup by name and a lookup by description text find different strings.
            /// </summary>
            [Description("SCReports")]
            InvoiceDetail,
            [Description("SCBillCodes")]
            BillCodes,
            [Description("SOShipments")]
            Shipments,
            [Description("SCContractLeases")]
            ContractLeases,
            [Description("SCLeaseCodes")]
            LeaseCodes,
            [Description("ICJobs")]
            Jobs,
            [Description("GLDepts")]
            Depts,
            [Description("GLDistributionCodes")]
            DistributionCodes,
            [Description("SCContractBillGroups")]
            ContractBillGroups,
            [Description("GLAccounts")]
            GLAccounts,
            [Description("GLBranches")]
            GLBranches,
	        [Description("POOrders")]
	        PurchaseOrders,
	        [Description("ICRequests")]
	        InventoryTransferRequests,
            /// <summary>
            /// ShippingMethods is last, so a member added after it keeps every existing number. A
            /// member added anywhere above it moves the numbers of all members below.
            /// </summary>
            [Description("ShShipMethods")]
            ShippingMethods
        }
    }
}
