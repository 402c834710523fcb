/*
 * Declares the WCF service contract for the ESN service as a single interface, in which each
 * method becomes a SOAP operation with its own request and response messages. Every operation
 * starts with the pgmid, userid and password strings, so each call carries its own credentials.
 * Most operations then take dataBaseInstance and end with an additionalParameters list of string
 * pairs. The interface holds no state and sets no SessionMode or call order, so each operation
 * stands on its own on the wire. Results are data contract types, many named after their
 * operation, and the regions only group the source.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using EquipmentLookup;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// This defines the interface for our services.
    /// </summary>
    [ServiceContract]
    public interface ISerializedContract
    {
        /// <summary>
        /// Every operation below is exposed under its method name, so renaming a method changes the
        /// SOAP action and request element that existing clients send. WCF also rejects two
        /// operations with the same name in one contract, so a new overload needs a distinct Name
        /// on its OperationContract.
        /// </summary>
        [OperationContract]
        CustomerInvoiceDetailExt GetCustomerInvoiceDetailExt(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string internalInvoiceNumber
            );

        /// <summary>
        /// Parameter names become the element names in the request message. Renaming a parameter,
        /// even only its case, makes the service read that value as missing or default for clients
        /// built against the current contract.
        /// </summary>
        [OperationContract]
        LiveSalesInvoiceByID GetLiveSalesInvoiceByID(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            string invoiceNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );
    
        /// <summary>
        /// currentPage and perPage are plain ints, so a client that leaves them out sends zero. The
        /// contract puts no range on either value.
        /// </summary>
        [OperationContract]
        LiveSalesInvoiceList GetLiveSalesInvoices(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            List<KeyValuePair<string, string>> filters,
            int currentPage, int perPage,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// A method and its return type may share a name, as here and in many operations below.
        /// Either one can be renamed on its own, but both renames change the wire contract.
        /// </summary>
        [OperationContract]
        GetContractDetailExt GetContractDetailExt(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string contractNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The filters argument is a data contract type, not a key/value list. Adding members to
        /// that type stays compatible only while the new members are optional in the serialized
        /// form.
        /// </summary>
        [OperationContract]
        Contracts GetContracts(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            SyviZo.Filters.ContractFilters filters,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The balance lookup is keyed by customerNumber alone. Because it is a string, a null or
        /// empty value reaches the implementation as sent, and the contract has no date parameter
        /// to ask for a balance as of some moment.
        /// </summary>
        [OperationContract]
        LiveARCustomerBalance GetLiveARCustomerBalance(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The filters type here is CustomPropertyFilters from the SyviZo.Filters namespace. It is
        /// a reference type, so the message may omit it and the operation then receives null
        /// filters.
        /// </summary>
        [OperationContract]
        CustomProperties GetCustomProperties(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            SyviZo.Filters.CustomPropertyFilters filters,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This follows the same shape as GetContracts: credentials, instance, a dedicated filter
        /// type and options. Because each operation has its own filter class, adding a member to
        /// BranchFilters does not change the message of any other operation.
        /// </summary>
        [OperationContract]
        Branches GetBranches(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            SyviZo.Filters.BranchFilters filters,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The result type Accounts is named differently from the method, so renaming GetGLAccounts
        /// leaves the response type untouched. An unrelated parameter elsewhere, the Account[]
        /// array in PRIVILIXUpdateAccounts, is also named Accounts.
        /// </summary>
        [OperationContract]
        Accounts GetGLAccounts(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            SyviZo.Filters.AccountFilters filters,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The order is looked up by salesOrderNumber alone, with no customer number.
        /// GetLiveSalesOrderByID, by contrast, requires both customerNumber and orderNumber.
        /// </summary>
        [OperationContract]
        ActiveSalesOrderDetails GetActiveSalesOrderDetails(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string salesOrderNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The paging parameters follow the GetLiveSalesInvoices layout, with filters, then
        /// currentPage, then perPage. Both ints are non-nullable, so a client that leaves them out
        /// sends zero for each.
        /// </summary>
        [OperationContract]
        LiveRecentlyPurchasedItems GetLiveRecentlyPurchasedItems(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            List<KeyValuePair<string, string>> filters,
            int currentPage, int perPage,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Both filters and additionalParameters are lists of string pairs with identical wire
        /// shapes. A client can put a pair in the wrong list without any serializer error, and only
        /// the element name tells the two apart.
        /// </summary>
        [OperationContract]
        LiveSalesOrders GetLiveSalesOrders(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            List<KeyValuePair<string, string>> filters,
            int currentPage, int perPage,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This mirrors GetLiveSalesInvoiceByID: it takes customerNumber and orderNumber as two
        /// separate strings, and both travel as independent elements.
        /// </summary>
        [OperationContract]
        LiveSalesOrderByID GetLiveSalesOrderByID(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            string orderNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This is the quote counterpart of GetActiveSalesOrderDetails. It takes a single
        /// salesQuoteNumber string and the options list, with no customer number.
        /// </summary>
        [OperationContract]
        ActiveSalesQuoteDetails GetActiveSalesQuoteDetails(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string salesQuoteNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// startDate and endDate are non-nullable DateTime values. A caller cannot omit them, and
        /// an unset value arrives as DateTime.MinValue, not as "no bound".
        /// </summary>
        [OperationContract]
        ActiveSalesOrdersByDate GetActiveSalesOrdersByDate(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string contactNumber, string shipTo, DateTime startDate, DateTime endDate,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The method name differs from the name of its return type. The name clients call is the
        /// method name as spelled here, so correcting its spelling breaks every existing caller.
        /// </summary>
        [OperationContract]
        PRIVILIXEquipmentLookUpList PRIVILIXEquimentListLookup(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber, string equipmentNumber, string itemDescription, string make, string model, string serialNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This operation takes only credentials and the database instance, with no
        /// additionalParameters list. Adding one later changes the request message for all clients.
        /// </summary>
        [OperationContract]
        GetContractBillGroupList GetContractBillGroupList(
            string pgmid, string userid, string password,
            string dataBaseInstance
            );

        /// <summary>
        /// It takes customerNumber and contractNumber, both as strings that may each be null or
        /// empty. The signature alone does not say whether a blank contractNumber widens the
        /// result.
        /// </summary>
        [OperationContract]
        ContractsByCustomer GetContractsByCustomer(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            string contractNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The parameters match TALVIVEXGetLocations exactly, but the two are separate operations
        /// with different result types, so either can be changed without affecting the other.
        /// </summary>
        [OperationContract]
        CustomerLocations GetCustomerLocations(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// dateTime is a non-nullable DateTime, while the search fields are strings that may each
        /// be null or empty in the message.
        /// </summary>
        [OperationContract]
        CustomerListExt GetCustomerListExt(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            DateTime dateTime, 
            string name, string address, string city, string state, string zip, string phone, string contact, string email, string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The quote version of GetActiveSalesOrdersByDate keeps the same parameter names and
        /// order. startDate and endDate are again required DateTime values, and omitting them sends
        /// DateTime.MinValue.
        /// </summary>
        [OperationContract]
        ActiveSalesQuotesByDate GetActiveSalesQuotesByDate(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string contactNumber, string shipTo, DateTime startDate, DateTime endDate,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This is keyed by customerNumber, while GetContractLeaseList is keyed by
        /// leaseCompanyNumber. The two operations share no parameter besides the common
        /// credentials, instance and options.
        /// </summary>
        [OperationContract]
        GetContractLeaseListByCustomer GetContractLeaseListByCustomer(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// DistributionCodeFilters is a data contract of its own. A client that omits the filters
        /// element passes null to the operation.
        /// </summary>
        [OperationContract]
        DistributionCodes GetDistributionCodes(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            SyviZo.Filters.DistributionCodeFilters filters,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// It has the same layout as the other filter-based lookups. DeptFilters is the only input
        /// specific to departments, and options follow it.
        /// </summary>
        [OperationContract]
        Depts GetDepts(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            SyviZo.Filters.DeptFilters filters,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// JobFilters plays the same role here as the other SyviZo filter types do in their
        /// operations. Its members define what a client can narrow by.
        /// </summary>
        [OperationContract]
        Jobs GetJobs(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            SyviZo.Filters.JobFilters filters,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The operation takes only equipmentNumber, with no date range, paging or status flags.
        /// Any narrowing beyond the equipment can only come through additionalParameters.
        /// </summary>
        [OperationContract]
        OpenServiceCallsByEquipment GetOpenServiceCallsByEquipment(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string equipmentNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// pageSize comes before currentPage here, the reverse of the order used by the other paged
        /// operations. Parameters are bound by element name, but proxies generated positionally
        /// will swap the two if the order is changed.
        /// </summary>
        [OperationContract]
        CustomerServiceCallsByDate GetCustomerServiceCallsByDate(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            DateTime startDate, DateTime endDate,
            bool includeOpen,
            bool includeClosed,
            bool includeDetail,
            int pageSize, int currentPage,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// contactNumber comes before customerNumber, and both are strings. A caller that swaps the
        /// two arguments compiles without error and sends each value under the other's element
        /// name.
        /// </summary>
        [OperationContract]
        CustomerContactDetails GetCustomerContactDetails(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string contactNumber, string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This differs from CustomerDetail, which takes a string dateTime and no options list,
        /// even though both look up a single customer by customerNumber.
        /// </summary>
        [OperationContract]
        GetCustomerDetailExt GetCustomerDetailExt(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// attachmentType and attachmentLink are free strings on the wire. No enum or code type
        /// constrains which attachment types a client may ask for.
        /// </summary>
        [OperationContract]
        PRIVILIXGetAttachmentListByType PRIVILIXGetAttachmentListByType(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string attachmentType, string attachmentLink,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The lookup runs from contactNumber to customers and takes no customer number. It is the
        /// reverse direction of GetCustomerContactDetails, which needs both numbers.
        /// </summary>
        [OperationContract]
        ContactCustomers GetContactCustomers(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string contactNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The list is keyed only by leaseCompanyNumber. Compare GetContractLeaseDetail, which adds
        /// leaseNumber to the same key.
        /// </summary>
        [OperationContract]
        GetContractLeaseList GetContractLeaseList(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string leaseCompanyNumber, 
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// It takes leaseCompanyNumber and leaseNumber together. Both are strings, so a missing
        /// leaseNumber arrives as null rather than being rejected by the serializer.
        /// </summary>
        [OperationContract]
        GetContractLeaseDetail GetContractLeaseDetail(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string leaseCompanyNumber, string leaseNumber, 
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Declared on one line like the other compact signatures. Line layout has no effect on the
        /// contract.
        /// </summary>
        [OperationContract]
        CustomerEquipsExt GetCustomerEquipExt(string pgmid, string userid, string password, string dataBaseInstance, string customerNumber, string customPropertyAttribute, bool includeDetails, List<KeyValuePair<string, string>> additionalParameters);

        /// <summary>
        /// The parameters are identical to GetCustomerContactDetails and
        /// TALVIVEXGetContactEnableForEInfo, in the same order, so the same swap risk with the two
        /// strings applies here.
        /// </summary>
        [OperationContract]
        CustomerContactWebRights GetCustomerContactWebRights(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string contactNumber, string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// fromDate, toDate and wasUsedForBilling are nullable, so they are serialized as nillable
        /// elements and may arrive as null. Unlike the non-nullable dates elsewhere, a null here is
        /// distinguishable from a supplied value.
        /// </summary>
        [OperationContract]
        HistoricalMeterReadings GetMeterReadings(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string equipmentNumber, DateTime? fromDate, DateTime? toDate, bool? wasUsedForBilling,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// invoiceNumber is followed by invoiceMessageName1 and invoiceMessageName2.
        /// GetServiceInvoice, GetSalesInvoice and GetMiscChargeInvoice share this exact shape, but
        /// they are separate operations.
        /// </summary>
        [OperationContract]
        ContractInvoice GetContractInvoice(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Like GetContractBillGroupList, this takes no additionalParameters list. Any new input
        /// would change its request message.
        /// </summary>
        [OperationContract]
        GetSCLeaseCodesList GetSCLeaseCodesList(
            string pgmid, string userid, string password,
            string dataBaseInstance
            );

        /// <summary>
        /// The service invoice variant shares the parameter list of GetContractInvoice. Only the
        /// operation name and the ServiceInvoice result type differ.
        /// </summary>
        [OperationContract]
        ServiceInvoice GetServiceInvoice(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// fromDate and toDate are nullable, so either bound may be absent.
        /// </summary>
        [OperationContract]
        InvoiceListByCustomer GetInvoiceListByCustomer(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber, DateTime? fromDate, DateTime? toDate,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The sales invoice variant shares the same three invoice strings as the other invoice
        /// operations. Its result type is SalesInvoice.
        /// </summary>
        [OperationContract]
        SalesInvoice GetSalesInvoice(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2, 
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The miscellaneous-charge variant repeats the same invoice parameter list. It returns
        /// MiscChargeInvoice.
        /// </summary>
        [OperationContract]
        MiscChargeInvoice GetMiscChargeInvoice(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// equipmentNumber precedes customerNumber in this one-line signature. Both are strings, so
        /// their order matters only to positional callers.
        /// </summary>
        [OperationContract]
        RelatedItems GetRelatedItems(string pgmid, string userid, string password, string dataBaseInstance, string equipmentNumber, string customerNumber, List<KeyValuePair<string, string>> additionalParameters);

        /// <summary>
        /// Apart from credentials and instance, this takes only the options list. The contract has
        /// no key to narrow which meter sources come back.
        /// </summary>
        [OperationContract]
        MeterSources GetMeterSources(string pgmid, string userid, string password, string dataBaseInstance, List<KeyValuePair<string, string>> additionalParameters);

        /// <summary>
        /// callNumbers and statusCodes are string arrays, and either may arrive null or empty. This
        /// operation has no additionalParameters list.
        /// </summary>
        [OperationContract]
        GetServiceCallStatusList GetServiceCallStatusList(string pgmid, string userid, string password, string dataBaseInstance,
                          string[] callNumbers,
                          string[] statusCodes);

        /// <summary>
        /// estimatedDeliveryDate and deliveryDate are both required DateTime values, so there is no
        /// way to send "not yet delivered" except by an agreed sentinel date. freight, freightCost
        /// and weight are decimals, and a caller that omits them sends zero.
        /// </summary>
        [OperationContract]
        AddShipmentPackage AddShipmentPackage(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string shipmentNumber, string trackingNumber,
            System.DateTime estimatedDeliveryDate,
            System.DateTime deliveryDate,
            string shipMethod,
            string shipmentNotes,
            decimal freight,
            decimal freightCost,
            decimal weight,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// A single string parameter, soNumberOrShipmentNumber, accepts either kind of number. The
        /// contract has no separate field telling which kind was sent.
        /// </summary>
        [OperationContract]
        GetShipments GetShipments(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string soNumberOrShipmentNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// updateSince is a required DateTime, while make, model and serialNumber are strings that
        /// may each be null. An omitted updateSince arrives as DateTime.MinValue.
        /// </summary>
        [OperationContract]
        GetServiceCallUpdatesByMakeModelSerial GetServiceCallUpdatesByMakeModelSerial(string pgmid, string userid, string password, string dataBaseInstance,
                          System.DateTime updateSince, string make, string model, string serialNumber,
                          List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This version takes make and an options list. GetModelList takes neither, so the two are
        /// separate operations with different messages.
        /// </summary>
        [OperationContract]
        GetModelList2 GetModelList2(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string make,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Two required dates are followed by six identifying strings: make, model, serialNumber,
        /// equipmentNumber, callNumber and workOrderNumber. All the strings may be null
        /// independently.
        /// </summary>
        [OperationContract]
        GetServiceCallDetails GetServiceCallDetails(string pgmid, string userid, string password, string dataBaseInstance,
                        System.DateTime startDate,
                        System.DateTime endDate,
                        string make,
                        string model,
                        string serialNumber,
                        string equipmentNumber,
                        string callNumber,
                        string workOrderNumber,
                        List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This has the same date range and the make, model and serialNumber strings as
        /// GetServiceCallDetails. It has no equipment, call or work-order number.
        /// </summary>
        [OperationContract]
        GetServiceHistory GetServiceHistory(string pgmid, string userid, string password, string dataBaseInstance,
                        System.DateTime startDate,
                        System.DateTime endDate,
                        string make,
                        string model,
                        string serialNumber,
                        List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// items is an array of Item data contracts. An empty array and a null array serialize
        /// differently, and the implementation may receive either.
        /// </summary>
        [OperationContract]
        LiveShipMethodList GetLiveCheckoutShipMethods(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            string address,
            string city,
            string state,
            string country,
            string zip,
            Item[] items,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The vendor is looked up by vendorNumber. Compare GetVendors, which takes a VendorFilters
        /// object instead of a single key.
        /// </summary>
        [OperationContract]
        GetVendorDetail GetVendorDetail(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string vendorNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The default value excludeNegativeBalances=false exists only in C#. WSDL does not carry
        /// optional parameter defaults, so generated proxies expose the parameter as required, and
        /// a caller that omits the element gets false only because that is the bool default.
        /// </summary>
        [OperationContract]
        CustomerInvoiceList CustomerInvoiceList(string pgmid, string userid, string password, string dataBaseInstance,
            string dateTime, string customerNumber,
            string invoiceStatus, bool excludeNegativeBalances=false
            );

        /// <summary>
        /// The parameters match GetCustomerInvoiceDetailExt exactly, and neither takes an options
        /// list. They remain separate operations with different result types.
        /// </summary>
        [OperationContract]
        CustomerInvoiceDetail CustomerInvoiceDetail(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string internalInvoiceNumber
            );

        /// <summary>
        /// Payment amounts, dates and the EFT fee are strings, not decimal or DateTime, so parsing
        /// and culture handling happen in the implementation rather than in the serializer. The
        /// parameter names starting with EFT are capitalized, and that casing is part of the wire
        /// contract.
        /// </summary>
        [OperationContract]
        InvoicesPaymentsStatuses InsertInvoicesPayment(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string paymentType, string paymentDate, string paymentAmount, 
            string checkNumber, string checkDate,
            string EFTCashbookGL, string EFTReference, string EFTFee,
            Invoices[] invoiceNumbers
            );

        /// <summary>
        /// The parameters match InsertInvoicesPayment except that this one takes customerNumber
        /// instead of an invoice array. The string-typed amounts and dates follow the same rule.
        /// </summary>
        [OperationContract]
        UnappliedPaymentStatuses InsertUnappliedPayment(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string paymentType, string paymentDate, string paymentAmount,
            string checkNumber, string checkDate, string customerNumber,
            string EFTCashbookGL, string EFTReference, string EFTFee
            );

        /// <summary>
        /// customProperties is a List of a model type from a different namespace than the
        /// SyviZo filters used elsewhere. It serializes as a collection, just as an array
        /// would.
        /// </summary>
        [OperationContract]
        EquipmentUpdateStatus UpdateEquipment(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string equipmentNumber,
            List<QuaroVik.Models.ESN_CustomProperty> customProperties,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// VendorFilters is the filter type for this lookup. GetVendorList takes no filter or
        /// options, and GetVendorList2 takes options only.
        /// </summary>
        [OperationContract]
        Vendors GetVendors(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            SyviZo.Filters.VendorFilters filters,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Every argument is positional in C#, but on the wire each one is matched by name.
        /// Inserting a new parameter anywhere in this list keeps older clients working only if the
        /// new element may be absent.
        /// </summary>
        [OperationContract]
        SaveVendor SaveVendor(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string vendorNumber, string vendorName, string address, string city, string state, string zipCode, string country, string website,
            bool active, string ein, string vendorAccountNumber, decimal creditLimit, bool do1099, string remarks, string contact,
            string phone, string fax, string email, string purchaseContact, string purchasePhone, string purchaseFax, string purchaseEmail,
            string term, string shipMethod, 
            bool hold, string onHoldCode,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// fromDate and toDate are required DateTime values. module is a free string with no enum
        /// behind it, so any value is accepted on the wire.
        /// </summary>
        [OperationContract]
        GetGLJournalEntries GetGLJournalEntries(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            System.DateTime fromDate, System.DateTime toDate, 
            string module,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// amountToPay is a decimal, and checkDate is a required DateTime.
        /// </summary>
        [OperationContract]
        InsertVendorPayment InsertVendorPayment( 
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string vendorNumber, 
            decimal amountToPay, 
            string description, System.DateTime checkDate, 
            string checkNumber,
            VendorInvoice[] VendorInvoiceNumbers,
            List<KeyValuePair<string, string>> additionalParameters
            );

         /// <summary>
         /// dateTime is a DateTime here. CustomerInvoiceList and InvoiceList2 take a parameter with
         /// the same name as a string, so clients cannot reuse one format for both.
         /// </summary>
         [OperationContract]
        GetAPInvoiceList GetAPInvoiceList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string vendorNumber,
            string invoiceStatus, System.DateTime dateTime, 
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// An AP invoice is addressed by vendorNumber plus vendorInvoiceNumber, both strings, with
        /// no internal invoice number.
        /// </summary>
        [OperationContract]
        GetAPInvoiceDetails GetAPInvoiceDetails(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string vendorNumber, string vendorInvoiceNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This takes only credentials and the instance, with no options list. Adding one later
        /// changes the request message.
        /// </summary>
        [OperationContract]
        GetSecurityRoles GetSecurityRoles(
            string pgmid, string userid, string password,
            string dataBaseInstance
            );

        /// <summary>
        /// The three sales-rep operations take only an array of their own request type, with no
        /// additionalParameters list.
        /// </summary>
        [OperationContract]
        GetSalesRepForCustomer GetSalesRepForCustomer(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            CustomerSalesRep[] CustomerForSalesRepArray
            );

        /// <summary>
        /// The array element is DeleteSalesRep, and the parameter name DeleteSalesRepArray starts
        /// with a capital letter. That casing is the element name clients must send.
        /// </summary>
        [OperationContract]
        DeleteSalesRepFromCustomer DeleteSalesRepFromCustomer(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            DeleteSalesRep[] DeleteSalesRepArray
            );

        /// <summary>
        /// The add operation takes an AddSalesRep[] named AddSalesRepArray. It is kept apart from
        /// the delete and query operations by its own element type.
        /// </summary>
        [OperationContract]
        AddSalesRepToCustomer AddSalesRepToCustomer(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            AddSalesRep[] AddSalesRepArray
            );

        /// <summary>
        /// siteKey is a key/value list used as the lookup input itself, not as extra options.
        /// </summary>
        [OperationContract]
        GetCustomerWithKey GetCustomerWithKey(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            List<KeyValuePair<string, string>> siteKey
            );

        /// <summary>
        /// sourceApplication is sent alongside each batch update in this group. Each array may be
        /// null or empty on arrival.
        /// </summary>
        [OperationContract]
        PRIVILIXUpdateAccounts PRIVILIXUpdateAccounts(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string sourceApplication,
            Account[] Accounts
            );

        /// <summary>
        /// The array parameter is named Accounts, as in PRIVILIXUpdateAccounts, but its element
        /// type is AccountAuditDate. The two operations have separate messages, so the shared name
        /// causes no clash.
        /// </summary>
        [OperationContract]
        PRIVILIXUpdateAccountAuditDate PRIVILIXUpdateAccountAuditDate(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string sourceApplication,
            AccountAuditDate[] Accounts
            );

        /// <summary>
        /// The UpdateAssetData array is named AssetMeterData. PRIVILIXInsertMeterReadings uses the
        /// same parameter name for a different element type.
        /// </summary>
        [OperationContract]
        PRIVILIXUpdateDevice PRIVILIXUpdateDevice(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string sourceApplication,
            UpdateAssetData[] AssetMeterData
            );

        /// <summary>
        /// The InsertAssetData array is named AssetMeterData, like the one in PRIVILIXUpdateDevice.
        /// The element types differ, so the two messages are not interchangeable.
        /// </summary>
        [OperationContract]
        PRIVILIXInsertMeterReadings PRIVILIXInsertMeterReadings(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string sourceApplication,
            InsertAssetData[] AssetMeterData
            );

        /// <summary>
        /// modifiedDate is required, so a full list has to be requested with an early date rather
        /// than by leaving the date out.
        /// </summary>
        [OperationContract]
        PRIVILIXEquipCustUpdateList PRIVILIXEquipCustUpdateList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            DateTime modifiedDate
            );

        /// <summary>
        /// onlyWithMetersDue is a required bool, and omitting it on the wire gives false.
        /// </summary>
        [OperationContract]
        PRIVILIXEquipmentList PRIVILIXEquipmentList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            bool onlyWithMetersDue
            );

        /// <summary>
        /// Both flags are required bools, so an omitted flag becomes false. DRABENEXCustomerList
        /// takes the same two flags plus an options list.
        /// </summary>
        [OperationContract]
        PRIVILIXCustomerList PRIVILIXCustomerList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            bool onlyWithMetersDue,
            bool includeNewEquipment
            );

        /// <summary>
        /// customers is a single string, not a list. Any separator inside it is decided by the
        /// implementation.
        /// </summary>
        [OperationContract]
        GetServiceCallNoteUpdateList GetServiceCallNoteUpdateList(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            DateTime updateSince,
            string customers
            );



        /// <summary>
        /// MaterialsUsed is a List of MaterialUsed and is named with a leading capital. It
        /// serializes as a collection, and it may arrive null or empty.
        /// </summary>
        [OperationContract]
        AddMaterialsToServiceCall AddMaterialsToServiceCall(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string callNumber,
            List<MaterialUsed> MaterialsUsed,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// It takes callNumber and note only, with no note type and no options.
        /// TALVIVEXInsertTicketNote, by contrast, takes a note with no call number.
        /// </summary>
        [OperationContract]
        InsertServiceCallNote InsertServiceCallNote(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string callNumber, string note
            );

        /// <summary>
        /// workOrderNumber and equipmentNumber are both strings, and there is no options list.
        /// Either string may be left null by the caller.
        /// </summary>
        [OperationContract]
        GetServiceCallsByWorkOrder GetServiceCallsByWorkOrder(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string workOrderNumber, string equipmentNumber
            );

        /// <summary>
        /// The call is looked up by callNumber alone, with no options. GetServiceCall takes the
        /// same key plus additionalParameters and is a separate operation.
        /// </summary>
        [OperationContract]
        GetServiceCall2 GetServiceCall2(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string callNumber
            );

         /// <summary>
         /// The parameters match GetServiceCallNoteUpdateList: a required updateSince and a single
         /// customers string. The result type differs.
         /// </summary>
         [OperationContract]
        GetServiceTicketUpdateList GetServiceTicketUpdateList(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            DateTime updateSince,
            string customers
            );


        /// <summary>
        /// SKU, UPC, MFGPartNumber, MFGVendorCode and TVMemberID keep their upper-case names on the
        /// wire. Clients must send them with exactly that casing.
        /// </summary>
        [OperationContract]
        TVStockPosition TVStockPosition(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string SKU, string UPC, string MFGPartNumber, string MFGVendorCode, string TVMemberID, 
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// environment is free text, with no enum constraining its values.
        /// </summary>
        [OperationContract]
        TALVIVEXAutoUpdate TALVIVEXAutoUpdate(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string environment,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This takes a CustomerInfo array and options. PRIVILIXUpdateAccountAuditDate instead
        /// takes sourceApplication and an AccountAuditDate array, so the two are not wire
        /// compatible.
        /// </summary>
        [OperationContract]
        DRABENEXUpdateAccountAuditDate DRABENEXUpdateAccountAuditDate(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            CustomerInfo[] customers,
            List<KeyValuePair<string, string>> additionalParameters
            );


        /// <summary>
        /// The five identifying strings, AuxiliaryID, AssetID, Make, Model and SerialNumber, are
        /// capitalized. They match GetAssetDetail in name and order.
        /// </summary>
        [OperationContract]
        GetAssetMeters GetAssetMeters(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string AuxiliaryID, string AssetID, string Make, string Model, string SerialNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This signature adds deleteLaborDetailArray, which TALVIVEXEditTicket3 does not take. The
        /// two operations are separate contracts, and their parameter lists have to be changed
        /// independently.
        /// </summary>
        [OperationContract]
        TALVIVEXEditTicket4 TALVIVEXEditTicket4(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string CallNumber, string ProblemCodes, string ResolutionCodes, string QueueNumber, string TechnicianNumber, string EquipmentNumber, 
            string Item, string CustomerNumber, string BillToNumber, string ContractNumber, string ContactNumber, string Caller,
            DateTime CallDate, string Description, string CallType, string Priority, string BillCode, string Status, string OnHoldCode, 
            DateTime EstStartDate, 
            bool IsTicket, 
            int DBFileHeaderID, 
            string CancelCode, string CancelDescription, string CloseDate,
            DHD_AddFile2[] addFileArray,
            DHD_DeleteFile[] deleteFileArray,
            DHD_NoteAttachment2[] noteAttachmentArray,
            DHD_UpdateLaborDetail[] updateLaborDetailArray,
            DHD_DeleteLaborDetail[] deleteLaborDetailArray,
            DHD_LinkNoteToWorkOrder[] linkNoteToWorkOrderArray,
            DHD_LinkNoteToTicket[] linkNoteToTicketArray,
            DHD_SetHolds[] setHoldsArray,
            DHD_RemoveHolds[] removeHoldsArray,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The parameters match TALVIVEXGetContractDetails exactly. Only the operation name and the
        /// result type separate the two.
        /// </summary>
        [OperationContract]
        TALVIVEXGetContractDetails2 TALVIVEXGetContractDetails2(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string ContractNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This adds contractNumber between equipmentNumber and ticketNumber, compared with
        /// TALVIVEXGetEquipment. Older clients of the first operation are unaffected by this one.
        /// </summary>
        [OperationContract]
        TALVIVEXGetEquipment2 TALVIVEXGetEquipment2(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string equipmentNumber, string contractNumber, string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Six identifying strings are followed by StartDateTime and EndDateTime, both required.
        /// The contract does not require the end to come after the start.
        /// </summary>
        [OperationContract]
        TALVIVEXGetHistoricalCommunications TALVIVEXGetHistoricalCommunications(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string TicketNumber, string CustomerNumber, string ContactNumber, string EquipmentNumber, string ContractNumber, string ItemNumber,
            DateTime StartDateTime, DateTime EndDateTime,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This adds customerNumber and contractNumber to the itemNumber and ticketNumber taken by
        /// TALVIVEXGetItem.
        /// </summary>
        [OperationContract]
        TALVIVEXGetItem2 TALVIVEXGetItem2(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string itemNumber, string customerNumber, string contractNumber, string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The ticket is looked up by ticketNumber. The signature is the same as
        /// TALVIVEXTicketDetails, but the result types differ.
        /// </summary>
        [OperationContract]
        TALVIVEXTicketDetails2 TALVIVEXTicketDetails2(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This takes only the options list beyond credentials and instance. There is no parameter
        /// to narrow the hold code types returned.
        /// </summary>
        [OperationContract]
        TALVIVEXGetOnHoldCodeTypes TALVIVEXGetOnHoldCodeTypes(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );
    
        /// <summary>
        /// The same two required flags as PRIVILIXCustomerList are followed by an
        /// additionalParameters list, which makes this a distinct message shape.
        /// </summary>
        [OperationContract]
        DRABENEXCustomerList DRABENEXCustomerList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            bool onlyWithMetersDue,
            bool includeNewEquipment,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This combines customerNumber and onlyWithMetersDue from PRIVILIXEquipmentList with the
        /// required modifiedDate of PRIVILIXEquipCustUpdateList, and adds options.
        /// </summary>
        [OperationContract]
        DRABENEXEquipmentList DRABENEXEquipmentList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber,
            bool onlyWithMetersDue, 
            DateTime modifiedDate,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Four required bools pick which categories to search. currentPage precedes pageSize here,
        /// the reverse of GetCustomerServiceCallsByDate.
        /// </summary>
        [OperationContract]
        TALVIVEXFindCEIAny TALVIVEXFindCEIAny(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string filter, string customerNumber,
            bool GetEquipmentAndItemsOnContract, bool GetEquipmentNotOnContract, bool GetItemsNotOnContract, bool GetContracts,
            int currentPage, int pageSize,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This takes itemNumber and ticketNumber. TALVIVEXGetItem2 adds customerNumber and
        /// contractNumber and is a separate operation.
        /// </summary>
        [OperationContract]
        TALVIVEXGetItem TALVIVEXGetItem(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string itemNumber, string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );



        /// <summary>
        /// meterDate is required. The meter values themselves travel in the MeterReadInfo array,
        /// and the identifying fields are strings that may each be null.
        /// </summary>
        [OperationContract]
        DRABENEXInsertMeterReadings DRABENEXInsertMeterReadings(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string assetID, string auxiliaryID, string make, string model, string serialNumber, string macAddress, string ipAddress,
            DateTime meterDate,
            string sourceApplication, string user, 
            MeterReadInfo[] meterReadings,
            List<KeyValuePair<string, string>> additionalParameters
            );

        #region "A4P Meter Headers"

         /// <summary>
         /// The region markers only group the source; they have no effect on the contract.
         /// </summary>
         [OperationContract]
        GetContractDetail GetContractDetail(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string contractNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// delta is a required DateTime used together with the customer and bill group strings.
        /// </summary>
        [OperationContract]
        GetContractList GetContractList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string billToCustomerNumber, string billGroup, DateTime delta,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// updatesSince is a DateTime here. MeterCodeList takes a string dateTime instead, so the
        /// two operations parse their dates in different places.
        /// </summary>
        [OperationContract]
        GetMeterCodeList GetMeterCodeList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            DateTime updatesSince,
            List<KeyValuePair<string, string>> additionalParameters
            );

        #endregion "A4P Meter Headers"

        /// <summary>
        /// This has the same parameters as TALVIVEXEditTicket4 except for deleteLaborDetailArray.
        /// Sharing the DHD_ array types means a change to any of them affects all the ticket
        /// operations that use it.
        /// </summary>
        [OperationContract]
        TALVIVEXEditTicket3 TALVIVEXEditTicket3(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string CallNumber, string ProblemCodes, string ResolutionCodes, string QueueNumber, string TechnicianNumber, string EquipmentNumber, 
            string Item, string CustomerNumber, string BillToNumber, string ContractNumber, string ContactNumber, string Caller,
            DateTime CallDate, string Description, string CallType, string Priority, string BillCode, string Status, string OnHoldCode, 
            DateTime EstStartDate, 
            bool IsTicket, 
            int DBFileHeaderID, 
            string CancelCode, string CancelDescription, string CloseDate,
            DHD_AddFile2[] addFileArray,
            DHD_DeleteFile[] deleteFileArray,
            DHD_NoteAttachment2[] noteAttachmentArray,
            DHD_UpdateLaborDetail[] updateLaborDetailArray,
            DHD_LinkNoteToWorkOrder[] linkNoteToWorkOrderArray,
            DHD_LinkNoteToTicket[] linkNoteToTicketArray,
            DHD_SetHolds[] setHoldsArray,
            DHD_RemoveHolds[] removeHoldsArray,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// TALVIVEXAddTicket3 takes no CallNumber or DBFileHeaderID, unlike the edit operations, and
        /// it has no delete-file or delete-labor arrays. The array parameter is named
        /// linkNoteToWOArray here, not linkNoteToWorkOrderArray, and that name is what clients
        /// send.
        /// </summary>
        [OperationContract]
        TALVIVEXAddTicket3 TALVIVEXAddTicket3(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            DateTime CallDate, string BillToNumber,
            string EquipmentNumber, string EquipDesc, string EquipModel, string EquipSN, 
            string Item, string ContractNumber, string Caller, string ContactNumber,
            string Description, string EQCustNumber, string CallType, string QueueNumber, string TechnicianNumber, 
            string ProblemCodes, string ResolutionCodes,
            string Priority, string BillCode, string Status, string OnHoldCode,
            DateTime EstStartDate,
            bool IsTicket,
            string CancelCode, string CancelDescription, string CloseDate,
            DHD_AddFile2[] addFileArray,
            DHD_NoteAttachment2[] noteAttachmentArray,
            DHD_UpdateLaborDetail[] updateLaborDetailArray,
            DHD_LinkNoteToWorkOrder[] linkNoteToWOArray,
            DHD_LinkNoteToTicket[] linkNoteToTicketArray,
            DHD_SetHolds[] setHoldsArray,
            DHD_RemoveHolds[] removeHoldsArray,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// noteDetailID is a non-nullable int. The userID parameter differs from the credential
        /// userid only by case, and both names appear in the message as separate elements.
        /// </summary>
        [OperationContract]
        TALVIVEXUpdateCallNote TALVIVEXUpdateCallNote(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            int noteDetailID, string callNumber, string note, string noteType, string userID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Call notes are requested by ticketNumber. TALVIVEXNotesList takes the same parameter
        /// with a different result type.
        /// </summary>
        [OperationContract]
        TALVIVEXGetCallNoteDetails TALVIVEXGetCallNoteDetails(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// preferredVendor is bool?, so null is distinct from false. The other numeric fields are
        /// plain decimals, and omitting them sends zero.
        /// </summary>
        [OperationContract]
        UpdateItemVendor UpdateItemVendor(string pgmid, string userid, string password, 
                                        string dataBaseInstance, 
                                        bool addIfNotExists,
                                        string itemNumber,        decimal cost,          string unitOfMeasure,  decimal conversionFactor, 
                                        string vendorProductNumber,         string vendorNumber,    bool? preferredVendor,
                                        List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// callNumber and technicianNumber are both strings. A caller that swaps them compiles and
        /// sends each value under the wrong element name.
        /// </summary>
        [OperationContract]
        USFTUpdateServiceCallTech USFTUpdateServiceCallTech(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string callNumber, string technicianNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        #region DHD Provided V2Services



        /// <summary>
        /// This operation carries additionalParameters, while TALVIVEXAttachmentDetail does not. The
        /// two are separate operations with their own messages.
        /// </summary>
        [OperationContract]
        TALVIVEXAttachmentDetail2 TALVIVEXAttachmentDetail2(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            int DBFileID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// No parameter names a feature. Besides credentials and instance, only
        /// additionalParameters is sent.
        /// </summary>
        [OperationContract]
        TALVIVEXIsFeatureEnabled TALVIVEXIsFeatureEnabled(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Today is a required DateTime supplied by the caller, so the request carries the
        /// reference date rather than leaving it to the contract. The parameter names are
        /// capitalized.
        /// </summary>
        [OperationContract]
        TALVIVEXGetCustomerServiceSummary2 TALVIVEXGetCustomerServiceSummary2 (
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string CustomerNumber, DateTime Today,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This has the same parameters as TALVIVEXGetCustomerDashboard, with customerNumber,
        /// callNumber and a required today value, but a different result type.
        /// </summary>
        [OperationContract]
        TALVIVEXGetCustomerDashboard2 TALVIVEXGetCustomerDashboard2 (
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string customerNumber, string callNumber, DateTime today,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// queueNames is one string rather than a list, and any separator inside it is left to the
        /// implementation. updatesSince is required.
        /// </summary>
        [OperationContract]
        TALVIVEXTicketList2 TALVIVEXTicketList2(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string technicianNumber, string queueNames, DateTime updatesSince,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This shares its five identifying strings with GetAssetMeters, but it returns
        /// GetAssetDetail.
        /// </summary>
        [OperationContract]
        GetAssetDetail GetAssetDetail(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string AuxiliaryID, string AssetID, string Make, string Model, string SerialNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// BeginDate and EndDate are required DateTime values. MACAddress and CustomerNumber join
        /// the same identifying strings used by GetAssetDetail.
        /// </summary>
        [OperationContract]
        GetAssetList GetAssetList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string AuxiliaryID, string Make, string Model, string SerialNumber, string MACAddress,
            string CustomerNumber, DateTime BeginDate, DateTime EndDate,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// begDate and endDate are DateTime values here and no int flags are taken, unlike
        /// GetMeterDueCustomerList, which uses string dates and three int flags.
        /// </summary>
        [OperationContract]
        GetMeterDueCustomerList2 GetMeterDueCustomerList2(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            DateTime begDate, DateTime endDate,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// custid precedes the required date pair. GetMeterDueList takes the same key with string
        /// dates and int flags instead.
        /// </summary>
        [OperationContract]
        GetMeterDueList2 GetMeterDueList2(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string custid, DateTime begDate, DateTime endDate,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// closeDate is nullable here, while the ticket edit operations take close dates as
        /// strings.
        /// </summary>
        [OperationContract]
        ZENDAVIACancelServiceCall ZENDAVIACancelServiceCall(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string callNumber, string cancelCode, string cancelDescription, DateTime? closeDate,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The parameters match GetCustomerContactDetails and GetCustomerContactWebRights. Only the
        /// name and the result type distinguish them.
        /// </summary>
        [OperationContract]
        TALVIVEXGetContactEnableForEInfo TALVIVEXGetContactEnableForEInfo(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string contactNumber, string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The FTP connection details are passed as plain string parameters in the request body.
        /// </summary>
        [OperationContract]
        ZENDAVIAGetFullItemList ZENDAVIAGetFullItemList(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string ftpSite, string filename, string ftpFilePath, string ftpLogin, string ftpPassword,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The operation takes a Path and a File string, both capitalized, with no separate
        /// destination parameter.
        /// </summary>
        [OperationContract]
        TALVIVEXMoveFile TALVIVEXMoveFile(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string Path, string File,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Only Path is sent, with no file name parameter, unlike TALVIVEXMoveFile.
        /// </summary>
        [OperationContract]
        TALVIVEXDeleteFile TALVIVEXDeleteFile(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string Path,
            List<KeyValuePair<string, string>> additionalParameters
            );



        /// <summary>
        /// The parameter editNotesArrys keeps that spelling on the wire, and correcting it would
        /// break existing callers.
        /// </summary>
        [OperationContract]
        TALVIVEXContractDetailsNoteDetails TALVIVEXContractDetailsNoteDetails(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            DHD_AddContractDetailNoteDetails[] addNotesArray,
            DHD_EditContractDetailNoteDetails[] editNotesArrys,
            DHD_DeleteContractDetailNoteDetails[] deleteNotesArray,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This signature uses DHD_AddFile, DHD_NoteAttachment and DHD_LinkNoteToTicket2, which
        /// differ from the types used by TALVIVEXEditTicket3 and TALVIVEXEditTicket4. Changing one of
        /// these types does not affect the others.
        /// </summary>
        [OperationContract]
        TALVIVEXEditTicket2 TALVIVEXEditTicket2(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string CallNumber, string ProblemCodes, string ResolutionCodes, string TechnicianNumber, string EquipmentNumber, string CustomerNumber, string BillToNumber,
            string ContractNumber, string ContactNumber, string Caller,
            DateTime CallDate, string Description, string CallType, string Priority, string Status, string OnHoldCode, DateTime EstStartDate, bool IsTicket, int DBFileHeaderID, string CancelCode, string CancelDescription, string CloseDate,
            DHD_AddFile[] addFileArray,
            DHD_DeleteFile[] deleteFileArray,
            DHD_NoteAttachment[] noteAttachmentArray,
            DHD_UpdateLaborDetail[] updateLaborDetailArray,
            DHD_LinkNoteToTicket2[] linkNoteToTicketArray,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// alternateNumber is the only lookup key. GetItem takes itemNumber instead and has no
        /// options list.
        /// </summary>
        [OperationContract]
        GetItemByAlternateNumber GetItemByAlternateNumber(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string alternateNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Beyond credentials and instance, this takes only options. GetVendorList takes no options
        /// at all.
        /// </summary>
        [OperationContract]
        GetVendorList2 GetVendorList2(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This signature takes the address fields directly, which TALVIVEXAddTicket3 does not, and
        /// it uses the same older attachment array types as TALVIVEXEditTicket2.
        /// </summary>
        [OperationContract]
        TALVIVEXAddTicket2 TALVIVEXAddTicket2(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            DateTime CallDate, string BillToNumber, string EquipmentNumber, string EquipDesc, string EquipModel, string EquipSN, string Caller, string ContactNumber,
            string Description, string EQCustNumber, string CallType, string TechnicianNumber, string AddressStreet, string AddressCity, string AddressState, string AddressZip,
            string ProblemCodes, string ResolutionCodes, string Priority, string Status, string OnHoldCode, DateTime EstStartDate, bool IsTicket, string CancelCode, string CancelDescription, string CloseDate,
            DHD_AddFile[] addFileArray,
            DHD_NoteAttachment[] noteAttachmentArray,
            DHD_UpdateLaborDetail[] updateLaborDetailArray,
            DHD_LinkNoteToTicket2[] linkNoteToTicketArray,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Four identifying strings are followed by a required StartDateTime and EndDateTime. There
        /// is no problem-code filter, unlike the resolution-code history operation.
        /// </summary>
        [OperationContract]
        TALVIVEXGetProblemCodeHistory TALVIVEXGetProblemCodeHistory(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string CustomerNumber, string EquipmentNumber, string TechnicianNumber, string CallType,
            DateTime StartDateTime, DateTime EndDateTime,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// IncludeTicketWNoProbCode is a required bool, and omitting it means false.
        /// </summary>
        [OperationContract]
        TALVIVEXGetResolutionCodeHistory TALVIVEXGetResolutionCodeHistory(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string ProblemCodes, string CustomerNumber, string EquipmentNumber, string TechnicianNumber, string CallType,
            DateTime StartDateTime, DateTime EndDateTime,
            bool IncludeTicketWNoProbCode,
            List<KeyValuePair<string, string>> additionalParameters
            );


        /// <summary>
        /// substituteItemFromPurchaseHistory is a required bool. quoteDetails carries the quote
        /// lines, and it may arrive empty.
        /// </summary>
        [OperationContract]
        DRABENEXInsertSalesQuote DRABENEXInsertSalesQuote(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string billToCustomerNumber, string shipToCustomerNumber, DateTime quoteDate, DateTime orderDate,
            string quoteNumber, string PONumber,
            string assetID, string Make, string Model, string SerialNumber, string notes, string source,
            bool substituteItemFromPurchaseHistory,
            FMAQuoteItemData[] quoteDetails,
            List<KeyValuePair<string, string>> additionalParameters
            );

        #endregion

        #region ESN A4P Service Call

        /// <summary>
        /// useUnknownEquipment is a required bool sent together with assetID. callDate and dueDate
        /// are both required DateTime values.
        /// </summary>
        [OperationContract]
        InsertServiceCall InsertServiceCall(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 

            string callNumber,
            string assetID,
            bool useUnknownEquipment,
            string caller,
            string description,
            string customerNumber,
            System.DateTime callDate,
            System.DateTime dueDate,
            string addressStreet,
            string addressCity,
            string addressState,
            string addressZip,
            string addressCountry,
            string technicianNumber,
            string poNumber,
            string callType,
            string notes,
            string problemCode,
            List<KeyValuePair<string, string>> additionalParameters
            );

        #endregion

        #region New and Improved ESN 3.4

        #region ESN API Methods

        /// <summary>
        /// mfgDiscontinuedDate and serviceDiscontinuedDate are non-nullable, so "not discontinued"
        /// can only be expressed by an agreed date value. AddItem2 takes trackingConfig, which
        /// SaveItem does not.
        /// </summary>
        [OperationContract]
        AddItem2 AddItem2(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            
            string itemNumber, bool active, string barCode, string categoryCode, decimal cost, 
            string description, string equipmentCode, string inventoryCode, 
            DateTime introductionDate, bool metered, string model, decimal msrp, 
            bool oemCompatible, string oemNumber, string remarks, bool returnable, 
            string salesCode, string segment, bool serialized, string serviceCode, 
            string unitOfMeasure, string vendorStatus, bool webEnabled, decimal weight, 
            string weightUnitOfMeasure, int yield, string make, string modelCategory,
            bool modelIsHost, bool modelIsAccessory,
            DateTime mfgDiscontinuedDate, DateTime serviceDiscontinuedDate, string trackingConfig
        );

        /// <summary>
        /// This takes makeName and description and has no options list. A new input would have to
        /// change the message itself.
        /// </summary>
        [OperationContract]
        AddMake AddMake(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string makeName, string description);

        /// <summary>
        /// unit, description and type are strings, and active is a required bool, so omitting it
        /// sends false.
        /// </summary>
        [OperationContract]
        AddUnit AddUnit(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string unit, string description, string type,
            bool active);

        /// <summary>
        /// The vendor fields largely match SaveVendor, but in a different order and with zip
        /// instead of zipCode, and there is no options list. Clients cannot reuse one request shape
        /// for both operations.
        /// </summary>
        [OperationContract]
        AddVendor AddVendor(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string vendorNumber, string vendorName, string address, string city,
            string state, string zip, string contact, string country, string phone,
            string fax, string email, string website, bool active, string term,
            string shipMethod, string purchaseContact, string purchasePhone,
            string purchaseFax, string ein, string vendorAccountNumber,
            decimal creditLimit, bool do1099, bool hold, string remarks,
            string onHoldCode);

        /// <summary>
        /// assetID is the only key. It shares this shape with AssetIdDetail and AssetIdDetailMore.
        /// </summary>
        [OperationContract]
        AssetIdAccessories AssetIdAccessories(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string assetID);

        /// <summary>
        /// The single assetID string identifies the asset, and no options list is taken.
        /// </summary>
        [OperationContract]
        AssetIdDetail AssetIdDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string assetID);

        /// <summary>
        /// This has the same single assetID parameter as AssetIdDetail but returns
        /// AssetIdDetailMore.
        /// </summary>
        [OperationContract]
        AssetIdDetailMore AssetIdDetailMore(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string assetID);

        /// <summary>
        /// The five identifying strings use equipmentID and modelNumber, names that differ from the
        /// AuxiliaryID and Model used by GetAssetList.
        /// </summary>
        [OperationContract]
        AssetIdList AssetIdList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string equipmentID, string make, string modelNumber, 
            string serialNumber, string macAddress);

        /// <summary>
        /// dateTime is a string, so its format is checked by the implementation and not by the
        /// serializer.
        /// </summary>
        [OperationContract]
        ContractTypeList ContractTypeList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string dateTime);

        /// <summary>
        /// The contract type is passed as a free string named contractType.
        /// </summary>
        [OperationContract]
        ContractTypeDetail ContractTypeDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string contractType);

        /// <summary>
        /// This operation takes only credentials, the instance and options. Its result is the only
        /// output.
        /// </summary>
        [OperationContract]
        Authenticate Authenticate(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            List<KeyValuePair<string, string>> additionalParameters);

        /// <summary>
        /// APIList is an array of API_NameData entries, and it may arrive null or empty.
        /// </summary>
        [OperationContract]
        InternalEvaluatePermissions InternalEvaluatePermissions(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            API_NameData[] APIList,
            List<KeyValuePair<string, string>> additionalParameters);

        /// <summary>
        /// Several counts are sent in one call for one PhysicalInventoryNumber.
        /// </summary>
        [OperationContract]
        InsertPhysicalInventoryCountMulti InsertPhysicalInventoryCountMulti(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string PhysicalInventoryNumber,
            ESN_InventoryCount[] InventoryCountList,
            List<KeyValuePair<string, string>> additionalParameters);

        /// <summary>
        /// QuantityCounted is a decimal, so fractional counts are representable. SerialNumbers may
        /// be empty for items that are not serialized.
        /// </summary>
        [OperationContract]
        InsertPhysicalInventoryCount InsertPhysicalInventoryCount(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string PhysicalInventoryNumber, string ItemNumber, string Warehouse, string Bin,
            decimal QuantityCounted, string InventoriedBy, 
            ESN_SerialNumber[] SerialNumbers,
            List<KeyValuePair<string, string>> additionalParameters);

        /// <summary>
        /// PhysicalInventoryNumber is capitalized, as in the insert operations, and that casing is
        /// what clients must send.
        /// </summary>
        [OperationContract]
        GetPhysicalInventoryCounts GetPhysicalInventoryCounts(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            string PhysicalInventoryNumber,
            List<KeyValuePair<string, string>> additionalParameters);

        /// <summary>
        /// This takes no inventory number, only options, and returns the list of counts.
        /// </summary>
        [OperationContract]
        GetPhysicalInventoryCountList GetPhysicalInventoryCountList(
            string pgmid, string userid, string password,
            string dataBaseInstance, 
            List<KeyValuePair<string, string>> additionalParameters);

        #region Dispatchalpha
        /// <summary>
        /// DBFileHeaderID, DBFileID and DBFileLinkID are all required ints, and any that are not
        /// supplied arrive as zero.
        /// </summary>
        [OperationContract]
        ECIDHDDBFileDelete ECIDHDDBFileDelete(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            int DBFileHeaderID, int DBFileID, int DBFileLinkID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// companyID is the only input besides credentials, instance and options.
        /// </summary>
        [OperationContract]
        TALVIVEXGetSageSettings TALVIVEXGetSageSettings(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string companyID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// noteDetailID and noteID are both required ints, so an omitted value arrives as zero
        /// rather than null.
        /// </summary>
        [OperationContract]
        TALVIVEXLinkNoteToTicket TALVIVEXLinkNoteToTicket(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string callNumber, int noteDetailID, int noteID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Only the note text is sent, with no call number. Linking the note to a ticket is done
        /// through TALVIVEXLinkNoteToTicket.
        /// </summary>
        [OperationContract]
        TALVIVEXInsertTicketNote TALVIVEXInsertTicketNote(
            string pgmid, string userid, string password, 
            string dataBaseInstance,

            string note,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// parentID is an int and is required on the wire.
        /// </summary>
        [OperationContract]
        TALVIVEXCoGetRegValue TALVIVEXCoGetRegValue(
            string pgmid, string userid, string password, 
            string dataBaseInstance,

            int parentID, string subKey, string name,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Three required bools select the categories to search. Paging follows with currentPage
        /// before pageSize.
        /// </summary>
        [OperationContract]
        TALVIVEXFindAny TALVIVEXFindAny(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string filter, bool getCustomers, bool getContacts, bool getEquipmentContracts, int currentPage, int pageSize,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Unlike the other ticket edit operations, closeDate is a required DateTime here and the
        /// cancellation text comes after it. Parameters are matched by name, so this order only
        /// matters for positional callers.
        /// </summary>
        [OperationContract]
        TALVIVEXEditTicket TALVIVEXEditTicket(
            string pgmid, string userid, string password, 
            string dataBaseInstance,

            string callNumber, string problemCodes, string resolutionCodes, string technicianNumber, string equipmentNumber,
            string customerNumber, string billToNumber, string contractNumber, string contactNumber, string caller,
            DateTime date, string description, string callType, string priority, string status,
            string onHoldCode, DateTime estStartDate, 
            bool isTicket,
            int DBFileHeaderID, string cancelCode, DateTime closeDate, string cancellationDescription,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// EquipCreate is an int, not a bool, so any integer value is accepted by the contract.
        /// </summary>
        [OperationContract]
        TALVIVEXInsertTicket TALVIVEXInsertTicket(
            string pgmid, string userid, string password, 
            string dataBaseInstance,

            DateTime CallDate, string EquipmentNumber, string Caller, string Description, string BillToNumber, string EQCustNumber,
            string EquipDesc, string EquipModel, string EquipSN, int EquipCreate, string CallType, string TechnicianNumber,
            string ContactNumber, string AddressStreet, string AddressCity, string AddressState, string AddressZip,
            string ProblemCodes, string ResolutionCodes, string Priority, string Status, string OnHoldCode, DateTime EstStartDate,
            bool IsTicket,
            int DBFileHeaderID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// SearchBy is an int selector, and its meaning is defined by the implementation. PageSize
        /// comes before CurrentPage.
        /// </summary>
        [OperationContract]
        TALVIVEXGetHistoryTickets TALVIVEXGetHistoryTickets(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 

            int SearchBy, string Number, int PageSize, int CurrentPage, string FilterText, string FilterByAgentNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Beyond credentials and instance, this takes only the options list.
        /// </summary>
        [OperationContract]
        TALVIVEXGetDefaultCallType TALVIVEXGetDefaultCallType(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Like the other settings lookups, this takes only the options list.
        /// </summary>
        [OperationContract]
        TALVIVEXGetEinfoSetting TALVIVEXGetEinfoSetting(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// No key is taken, so the whole set of note types is requested every time.
        /// </summary>
        [OperationContract]
        TALVIVEXGetNoteTypes TALVIVEXGetNoteTypes(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The parameters match TALVIVEXGetCustomerServiceSummary2, including the required Today,
        /// but the result type differs.
        /// </summary>
        [OperationContract]
        TALVIVEXGetCustomerServiceSummary TALVIVEXGetCustomerServiceSummary(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string CustomerNumber, DateTime Today,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Period is an int, and its unit is defined by the implementation.
        /// </summary>
        [OperationContract]
        TALVIVEXGetCustomerOpenServiceByPeriod TALVIVEXGetCustomerOpenServiceByPeriod(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string CustomerNumber, int Period, DateTime Today,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// CustomerNumber is capitalized, unlike the customerNumber used by GetCustomerDetailExt,
        /// and each casing is fixed on its own operation.
        /// </summary>
        [OperationContract]
        TALVIVEXGetCustomerDetail TALVIVEXGetCustomerDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string CustomerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// ContractNumber is capitalized. TALVIVEXGetContractDetails2 has the same signature.
        /// </summary>
        [OperationContract]
        TALVIVEXGetContractDetails TALVIVEXGetContractDetails(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string ContractNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// ContractDetailID is a required int, so an omitted value arrives as zero.
        /// </summary>
        [OperationContract]
        TALVIVEXGetContractDetailNoteDetails TALVIVEXGetContractDetailNoteDetails(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            int ContractDetailID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// EmailAddress and ContactNumber are both strings. The result reflects whatever the
        /// implementation compares, which the contract does not show.
        /// </summary>
        [OperationContract]
        TALVIVEXGetContactEmailAddressUniqueness TALVIVEXGetContactEmailAddressUniqueness(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string EmailAddress, string ContactNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// NoteDetailID, Note and NoteType are capitalized here. The delete and add operations use
        /// lower-case names, so each operation's element names must match its own spelling.
        /// </summary>
        [OperationContract]
        TALVIVEXEditContractDetailNoteDetail TALVIVEXEditContractDetailNoteDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            int NoteDetailID, string Note, string NoteType,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// noteDetailID is lower-case and a required int.
        /// </summary>
        [OperationContract]
        TALVIVEXDeleteContractDetailNoteDetail TALVIVEXDeleteContractDetailNoteDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            int noteDetailID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// FileSize is a string while the ids are ints.
        /// </summary>
        [OperationContract]
        TALVIVEXAddNoteAttachment TALVIVEXAddNoteAttachment(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            int DBFileTypeID, string FileName, string ContentType, string FileSize, int DBFileContentID, string NetworkFilePath,
            int NoteID, int NoteDetailID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The ids are ints, so an omitted id arrives as zero. FileSize is a string, so its format
        /// is not validated at the contract level.
        /// </summary>
        [OperationContract]
        TALVIVEXAddFile TALVIVEXAddFile(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            int DBFileHeaderID, int DBFileTypeID, int DBFileLinkTypeID, string CallNumber, string FileName, string Description,
            string UploadComputer, string UploadPath, string ContentType, string FileSize, int DBFileContentID, string NetworkFilePath,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// contractDetailID, note and noteType are lower-case. The edit operation uses capitalized
        /// names for the same kind of data.
        /// </summary>
        [OperationContract]
        TALVIVEXAddContractDetailNoteDetail TALVIVEXAddContractDetailNoteDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            int contractDetailID, string note, string noteType,
            List<KeyValuePair<string, string>> additionalParameters
            );
        #endregion

        /// <summary>
        /// customerIsTaxExempt is a string rather than a bool. The quote lines use QuoteItemData,
        /// which differs from the FMAQuoteItemData used by DRABENEXInsertSalesQuote.
        /// </summary>
        [OperationContract]
        InsertSalesQuote InsertSalesQuote(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string billToCustomerNumber, string shipToCustomerNumber, DateTime quoteDate, DateTime orderDate, string quoteNumber,
            string orderCategory, string ARCode, string customerIsTaxExempt,
            string customerPONumber, string assetID, string notes, string source,
            QuoteItemData[] quoteDetails,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Beyond credentials and instance, this takes only the options list.
        /// </summary>
        [OperationContract]
        GetUserList GetUserList(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The user is looked up by userName, which is separate from the userid credential.
        /// </summary>
        [OperationContract]
        GetUser GetUser(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string userName,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// sortFields and sortDirections are two separate strings, so pairing a field with its
        /// direction is left to the content of both values.
        /// </summary>
        [OperationContract]
        TALVIVEXSaveUserGridSettings TALVIVEXSaveUserGridSettings(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string agentNumber, bool showMyTicketsOnly, string filteredQueueNames, string sortFields, string sortDirections, string groups,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Each call carries one column's settings. sortOrder and width are ints, and pinned and
        /// visible are bools, all of which default on the wire when omitted.
        /// </summary>
        [OperationContract]
        TALVIVEXSaveUserGridColumnSettings TALVIVEXSaveUserGridColumnSettings(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string agentNumber, int sortOrder, string resourceID, bool pinned, bool visible, int width,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The grid settings are read by agentNumber, the same key the save operations use.
        /// </summary>
        [OperationContract]
        TALVIVEXGetUserGridSettings TALVIVEXGetUserGridSettings(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string agentNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This takes equipmentNumber and ticketNumber. The variant ending in 2 adds
        /// contractNumber.
        /// </summary>
        [OperationContract]
        TALVIVEXGetEquipment TALVIVEXGetEquipment(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string equipmentNumber, string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The card number and card-holder details are ordinary string parameters in the message
        /// body. amount is a decimal, and resultCode is a required int.
        /// </summary>
        [OperationContract]
        TALVIVEXInsertCCAuthorization TALVIVEXInsertCCAuthorization(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string callNumber, int chargeAccountID, string authorizationNumber, decimal amount, string transactionNumber, string results,
            int resultCode, string userID, int chargeAccountTypeID, string name, string address, string city, string state, string zip, string phone, string cardNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This has the same parameters as TALVIVEXGetCustomerDashboard2, with today required, but
        /// a different result type.
        /// </summary>
        [OperationContract]
        TALVIVEXGetCustomerDashboard TALVIVEXGetCustomerDashboard(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string customerNumber, string callNumber, DateTime today,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Only callNumber is sent, with no authorization number to pick a single authorization.
        /// </summary>
        [OperationContract]
        TALVIVEXClearCCAuthorization TALVIVEXClearCCAuthorization(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string callNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// numAttachments is an int supplied by the caller, and the contract does not check it
        /// against any stored count.
        /// </summary>
        [OperationContract]
        TALVIVEXFileHeaderInfoUpdate TALVIVEXFileHeaderInfoUpdate(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            int DBFileHeaderID, int numAttachments, string description,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// ticketDate is a string, not a DateTime, so no date parsing happens during
        /// deserialization.
        /// </summary>
        [OperationContract]
        TALVIVEXGetContract TALVIVEXGetContract(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string contractNumber, string ticketDate, string equipmentNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The search uses customerNumber and searchString, with paging given as currentPage then
        /// pageSize.
        /// </summary>
        [OperationContract]
        TALVIVEXFindCntEquip TALVIVEXFindCntEquip(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string customerNumber, string searchString, int currentPage, int pageSize,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Beyond credentials and instance, this takes only the options list.
        /// </summary>
        [OperationContract]
        TALVIVEXGetFileSettings TALVIVEXGetFileSettings(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// tempPassword is an ordinary string element. emailType is a bool, not a code.
        /// </summary>
        [OperationContract]
        TALVIVEXAddContact TALVIVEXAddContact(
            string pgmid, string userid, string password, 
            string dataBaseInstance,

            string contactNumber, string customerNumber, string lastName, string firstName, string middleName, string prefName,
            string prefFullName, string address, string city, string state, string zip, string country, string phone1, string phone2,
            string fax, string email, string remarks, bool active, string preferredContactMethod,
            bool emailType, string creatorID, string contactType, string tempPassword,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Compared with TALVIVEXAddContact, this omits middleName, country, phone2, remarks and
        /// active, and it places customerNumber later in the list.
        /// </summary>
        [OperationContract]
        TALVIVEXEditContact TALVIVEXEditContact(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 

            string contactNumber, string lastName, string firstName,
            string prefName, string prefFullName, string address, string city, string state, string zip,
            string phone1, string email, string fax, string preferredContactMethod,
            bool emailType, string customerNumber, string contactType, string creatorID, string tempPassword,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// A single searchString is sent, with no paging parameters.
        /// </summary>
        [OperationContract]
        TALVIVEXFindCustomers TALVIVEXFindCustomers(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string searchString,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Contacts are listed by customerNumber.
        /// </summary>
        [OperationContract]
        TALVIVEXGetContacts TALVIVEXGetContacts(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Notifications are keyed by agentNumber, which TALVIVEXGetNotificationCount also uses.
        /// </summary>
        [OperationContract]
        TALVIVEXGetNotificationList TALVIVEXGetNotificationList(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string agentNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// startDateTime and endDateTime are both required. The contract does not require end to be
        /// after start.
        /// </summary>
        [OperationContract]
        TALVIVEXUpdateLaborDetail TALVIVEXUpdateLaborDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string callNumber, int laborDetailID, string technicianNumber, string activityCode, DateTime startDateTime, DateTime endDateTime,
            string remarks, string notes, string userID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// callNumber and a required int dbFileHeaderID are sent. Here the id name starts with a
        /// lower-case letter.
        /// </summary>
        [OperationContract]
        TALVIVEXFileHeaderIDUpdate TALVIVEXFileHeaderIDUpdate(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string callNumber, int dbFileHeaderID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// noteID and noteDetailID are required ints, so an omitted value arrives as zero.
        /// </summary>
        [OperationContract]
        TALVIVEXDeleteTicketNote TALVIVEXDeleteTicketNote(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            int noteID, int noteDetailID,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// groupNumber is the only key.
        /// </summary>
        [OperationContract]
        TALVIVEXGetTechsInGroup TALVIVEXGetTechsInGroup(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string groupNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// noteRead is a required bool, so an omitted value means false.
        /// </summary>
        [OperationContract]
        TALVIVEXUpdateNotificationRead TALVIVEXUpdateNotificationRead(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            int noteID, int noteDetailID, bool noteRead,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Beyond credentials and instance, this takes only the options list.
        /// </summary>
        [OperationContract]
        TALVIVEXContactMethods TALVIVEXContactMethods(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// There is no key, only options.
        /// </summary>
        [OperationContract]
        TALVIVEXCreditCardEnabled TALVIVEXCreditCardEnabled(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This takes the same agentNumber key as TALVIVEXGetNotificationList.
        /// </summary>
        [OperationContract]
        TALVIVEXGetNotificationCount TALVIVEXGetNotificationCount(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string agentNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Beyond credentials and instance, this takes only the options list.
        /// </summary>
        [OperationContract]
        TALVIVEXGetUnassignedTech TALVIVEXGetUnassignedTech(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// callDate is a required DateTime sent with originalServiceCallNumber.
        /// </summary>
        [OperationContract]
        GetRelatedServiceCalls GetRelatedServiceCalls(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string originalServiceCallNumber, DateTime callDate,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// callNumber plus options is the variant of GetServiceCall2 that carries
        /// additionalParameters.
        /// </summary>
        [OperationContract]
        GetServiceCall GetServiceCall(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string callNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Beyond credentials and instance, this takes only the options list.
        /// </summary>
        [OperationContract]
        GetTechnicianList GetTechnicianList(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// packageID, securityCode and esnAdministrationUrl are all plain strings in the message
        /// body.
        /// </summary>
        [OperationContract]
        InternalESNAutoUpdate InternalESNAutoUpdate(
            string pgmid, string userid, string password,
            string dataBaseInstance,
            string packageID, string securityCode, string esnAdministrationUrl,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// dateTime is a string. InvoiceList takes the same three strings without an options list.
        /// </summary>
        [OperationContract]
        InvoiceList2 InvoiceList2(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string dateTime, string customerNumber, string invoiceStatus,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// UserID1 is separate from the userid credential, and each travels as its own element.
        /// </summary>
        [OperationContract]
        TALVIVEXUserProfile TALVIVEXUserProfile(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string UserID1,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This operation has no dataBaseInstance parameter, and every meter field, including
        /// meterDate and meterRead, is a string.
        /// </summary>
        [OperationContract]
        InsertMeters InsertMeter(
            string pgmid, string userid, string password, 
            string equipid, string model, string serial, string meterType, string meterCode, 
            string meterDate, 

            string meterRead, string meterCopies, string callID, string comments, 
            string userName, string appName);

        #region ESN API Methods #2, ESN Connect Methods

        /// <summary>
        /// This operation has no additionalParameters list, so options cannot be added without
        /// changing its message.
        /// </summary>
        [OperationContract]
        CustomerBalance CustomerBalance(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string customerNumber);

        /// <summary>
        /// This matches InvoiceDetail but adds an options list.
        /// </summary>
        [OperationContract]
        InvoiceDetail2 InvoiceDetail2(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string dateTime, string internalInvoiceNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// dateTime is a string and no options list is taken.
        /// </summary>
        [OperationContract]
        CustomerDetail CustomerDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string dateTime, string customerNumber);

        /// <summary>
        /// This signature matches GetCustomerListExt exactly but returns CustomerList. Both are
        /// separate operations.
        /// </summary>
        [OperationContract]
        CustomerList CustomerList(string pgmid, string userid, string password, 
            string dataBaseInstance, 
            DateTime dateTime, 
            string name, string address, string city, string state, string zip, string phone, string contact, string email, string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The parameters match GetCustomerLocations, but this operation has a separate result
        /// type.
        /// </summary>
        [OperationContract]
        TALVIVEXGetLocations TALVIVEXGetLocations(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Notes are listed by ticketNumber.
        /// </summary>
        [OperationContract]
        TALVIVEXNotesList TALVIVEXNotesList(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// serviceTypes is a List&lt;string&gt;, which is serialized as an array of strings.
        /// </summary>
        [OperationContract]
        GetServiceTypesList GetServiceTypesList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            DateTime startDateTime, List<string> serviceTypes,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The parameters match TALVIVEXTicketDetails2.
        /// </summary>
        [OperationContract]
        TALVIVEXTicketDetails TALVIVEXTicketDetails(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// DBFileID is a required int. This operation has no options list, unlike
        /// TALVIVEXAttachmentDetail2.
        /// </summary>
        [OperationContract]
        TALVIVEXAttachmentDetail TALVIVEXAttachmentDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            int DBFileID);

        /// <summary>
        /// Attachments are listed by ticketNumber, while TALVIVEXAttachmentDetail takes an int
        /// DBFileID.
        /// </summary>
        [OperationContract]
        TALVIVEXAttachmentList TALVIVEXAttachmentList(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// The parameters match TALVIVEXTicketList2, including the single queueNames string.
        /// </summary>
        [OperationContract]
        TALVIVEXTicketList TALVIVEXTicketList(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string technicianNumber, string queueNames, DateTime updatesSince,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// Queues are listed by technicianNumber only.
        /// </summary>
        [OperationContract]
        TALVIVEXTicketQueueList TALVIVEXTicketQueueList(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string technicianNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// dateTime is a required DateTime here, and no options list is taken.
        /// </summary>
        [OperationContract]
        EmployeeList EmployeeList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            DateTime dateTime);

        /// <summary>
        /// The category is passed as a free string, and no options list is taken.
        /// </summary>
        [OperationContract]
        GetCategory GetCategory(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string category);

        /// <summary>
        /// The code is passed as the equipmentCode string.
        /// </summary>
        [OperationContract]
        GetEquipmentCode GetEquipmentCode(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string equipmentCode);

        /// <summary>
        /// Despite the List in its name, this takes an expenseCode string key.
        /// </summary>
        [OperationContract]
        GetExpenseCodeList GetExpenseCodeList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string expenseCode);

        /// <summary>
        /// The code is passed as the inventoryCode string.
        /// </summary>
        [OperationContract]
        GetInventoryCode GetInventoryCode(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string inventoryCode);

        /// <summary>
        /// The result type MachinePerformance is named differently from the method. The process
        /// dates are strings, and the FTP details are plain string parameters.
        /// </summary>
        [OperationContract]
        MachinePerformance GetMachinePerformance(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string fileFilter, string fileRename, 
            string processFromDate, string processToDate, 
            string ftpSite, string ftpLogin, string ftpPassword,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// This takes no make and no options, unlike GetModelList2.
        /// </summary>
        [OperationContract]
        GetModelList GetModelList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// GetOrderStatus, GetCustomerEquip and GetCustomerEquipWithinDates take no
        /// dataBaseInstance parameter.
        /// </summary>
        [OperationContract]
        OrderStatus GetOrderStatus(
            string pgmid, string userid, string password, 
            string invoiceNumber);

        /// <summary>
        /// No key and no options are taken.
        /// </summary>
        [OperationContract]
        GetCategoryList GetCategoryList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// This has no dataBaseInstance parameter, and custid is the only key.
        /// </summary>
        [OperationContract]
        CustomerEquip GetCustomerEquip(
            string pgmid, string userid, string password, 
            string custid);

        /// <summary>
        /// begDate and endDate are strings, so no date validation happens during deserialization.
        /// </summary>
        [OperationContract]
        CustomerEquipWithinDates GetCustomerEquipWithinDates(
            string pgmid, string userid, string password, 
            string custid, string begDate, string endDate);

        /// <summary>
        /// No key and no options are taken.
        /// </summary>
        [OperationContract]
        GetEquipmentCodeList GetEquipmentCodeList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// No key and no options are taken.
        /// </summary>
        [OperationContract]
        GetEquipmentTrackingConfigList GetEquipmentTrackingConfigList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// Beyond credentials and instance, this takes only the options list.
        /// </summary>
        [OperationContract]
        InternalGetESNServiceVersion InternalGetESNServiceVersion(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// No key and no options are taken.
        /// </summary>
        [OperationContract]
        GetInventoryCodeList GetInventoryCodeList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// itemNumber is the only key, with no options list.
        /// </summary>
        [OperationContract]
        GetItem GetItem(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string itemNumber);

        /// <summary>
        /// oemVendorNum, make and model are all strings that may each be null.
        /// </summary>
        [OperationContract]
        GetItemListEx GetItemListEx(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string oemVendorNum, string make, string model);

        /// <summary>
        /// No key and no options are taken.
        /// </summary>
        [OperationContract]
        GetMakeList GetMakeList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// reqFlag, estFlag and svcFlag are ints, not bools. This signature and GetMeterDueList
        /// have no dataBaseInstance parameter.
        /// </summary>
        [OperationContract]
        MetersDue GetMeterDueCustomerList(string pgmid, string userid, string password,
            string begDate, string endDate, int reqFlag, int estFlag, int svcFlag);

        /// <summary>
        /// custid is followed by string dates and three int flags, and there is no dataBaseInstance
        /// parameter.
        /// </summary>
        [OperationContract]
        GetMeterDueList GetMeterDueList(string pgmid, string userid, string password,
            string custid, string begDate, string endDate, int reqFlag, int estFlag, int svcFlag);

        /// <summary>
        /// This operation has no dataBaseInstance parameter. meterind is a string, and its values
        /// are defined by the implementation.
        /// </summary>
        [OperationContract]
        MeterReads GetMeterReadInfo(string pgmid, string userid, string password,
            string model, string serial, string equipid, string meterind);

        /// <summary>
        /// Despite the List in its name, this takes a modelCategory string.
        /// </summary>
        [OperationContract]
        GetModelCategoryList GetModelCategoryList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string modelCategory);

        /// <summary>
        /// The code is passed as the salesCode string.
        /// </summary>
        [OperationContract]
        GetSalesCode GetSalesCode(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string salesCode);

        /// <summary>
        /// No key and no options are taken.
        /// </summary>
        [OperationContract]
        GetSalesCodeList GetSalesCodeList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// The code is passed as the serviceCode string.
        /// </summary>
        [OperationContract]
        GetServiceCode GetServiceCode(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string serviceCode);

        /// <summary>
        /// No key and no options are taken.
        /// </summary>
        [OperationContract]
        GetServiceCodeList GetServiceCodeList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// The unit is passed as the unit string.
        /// </summary>
        [OperationContract]
        GetUnit GetUnit(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string unit);

        /// <summary>
        /// No key and no options are taken.
        /// </summary>
        [OperationContract]
        GetUnitList GetUnitList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// No key and no options are taken, unlike GetVendorList2 and GetVendors.
        /// </summary>
        [OperationContract]
        GetVendorList GetVendorList(
            string pgmid, string userid, string password, 
            string dataBaseInstance);

        /// <summary>
        /// This takes a single invoice with string-typed amount and dates, unlike
        /// InsertInvoicesPayment, which takes an array.
        /// </summary>
        [OperationContract]
        InsertInvoicePayments InsertInvoicePayment(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string internalInvoiceNumber, string paymentDate, string paymentAmount,
            string checkNumber, string checkDate);

        /// <summary>
        /// details is an array of AssetData. sourceApplication, callID and user apply to the whole
        /// batch.
        /// </summary>
        [OperationContract]
        InsertMeterMulti InsertMeterMulti(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string assetID, string sourceApplication, string callID, string user, AssetData[] details
            );

        /// <summary>
        /// This operation has no dataBaseInstance parameter. Every field, including dates and
        /// quantity, is a string, and only one product line can be sent per call.
        /// </summary>
        [OperationContract]
        InsertOrders InsertOrder(
            string pgmid, string userid, string password, string customerNumber, 
            string shiptoCustomerNumber, string invoiceDate, string orderDate, 
            string invoiceNumber, string vendorProductNumber, string orderQuantity, 
            string location, string orderCategory, string arCode, 
            string customerTaxExempt, string productTaxExempt, string poNumber, 
            string modelNumber, string serialNumber, string vendorNumber, string source);

        /// <summary>
        /// invoiceDate and orderDate are DateTime here, unlike InsertOrder. The lines go in the
        /// ItemData array.
        /// </summary>
        [OperationContract]
        InsertOrderMulti InsertOrderMulti(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string billtoCustomerNumber, string shiptoCustomerNumber, DateTime invoiceDate, 
            DateTime orderDate, string invoiceNumber, string orderCategory, string arCode, 
            string customerTaxExempt, string poNumber,
            string assetID, string source,
            ItemData[] details);

        /// <summary>
        /// dateTime is a string. InvoiceDetail2 takes the same inputs plus options.
        /// </summary>
        [OperationContract]
        InvoiceDetail InvoiceDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string dateTime, string internalInvoiceNumber);

        /// <summary>
        /// This takes the same three strings as InvoiceList2 but has no options list.
        /// </summary>
        [OperationContract]
        InvoiceList InvoiceList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string dateTime, string customerNumber, string invoiceStatus);

        /// <summary>
        /// itemID and vendorNumber are strings. ItemIdDetail shares this exact shape.
        /// </summary>
        [OperationContract]
        ItemDetail ItemDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string itemID, string vendorNumber);

        /// <summary>
        /// The parameters match ItemDetail, but the result type is ItemIdDetail.
        /// </summary>
        [OperationContract]
        ItemIdDetail ItemIdDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string itemID, string vendorNumber);

        /// <summary>
        /// vendorProductNumber and oemNumber are both strings.
        /// </summary>
        [OperationContract]
        ItemIdList ItemIdList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string vendorProductNumber, string oemNumber);

        /// <summary>
        /// itemId and locationNumber are both strings.
        /// </summary>
        [OperationContract]
        LocationDetail LocationDetail(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string itemId, string locationNumber);

        /// <summary>
        /// dateTime is a string, and no options list is taken.
        /// </summary>
        [OperationContract]
        LocationList LocationList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string dateTime);

        /// <summary>
        /// This adds locationNumber and options to the dateTime string taken by LocationList.
        /// </summary>
        [OperationContract]
        GetLocationList GetLocationList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string dateTime, string locationNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        /// <summary>
        /// dateTime is a string here, while GetMeterCodeList takes a DateTime.
        /// </summary>
        [OperationContract]
        MeterCodeList MeterCodeList(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string dateTime);

        /// <summary>
        /// SaveItem matches AddItem2 without trackingConfig.
        /// </summary>
        [OperationContract]
        SaveItem SaveItem(
            string pgmid, string userid, string password, 
            string dataBaseInstance,

            string itemNumber, bool active, string barCode, string categoryCode, decimal cost, string description,
            string equipmentCode, string inventoryCode, 
            DateTime introductionDate, bool metered, string model, decimal msrp,
            bool oemCompatible, string oemNumber, string remarks, bool returnable, string salesCode, string segment, bool serialized,
            string serviceCode, string unitOfMeasure, string vendorStatus, bool webEnabled, decimal weight, 
            string weightUnitOfMeasure, int yield,
            string make, string modelCategory, 
            bool modelIsHost, 
            bool modelIsAccessory, DateTime mfgDiscontinuedDate, DateTime serviceDiscontinuedDate
            );

        /// <summary>
        /// cost is a decimal, and the item is located by both make and itemNumber.
        /// </summary>
        [OperationContract]
        UpdateItemCost UpdateItemCost(
            string pgmid, string userid, string password, 
            string dataBaseInstance, 
            string make, string itemNumber, decimal cost);

        /// <summary>
        /// The description, notes and poNumber strings may each arrive null. The contract does not
        /// show whether null leaves a field unchanged or clears it.
        /// </summary>
        [OperationContract]
        ZENDAVIAUpdateServiceCall ZENDAVIAUpdateServiceCall(
            string pgmid, string userid, string password, 
            string dataBaseInstance,
            string callNumber, string description, string notes, string poNumber,
            List<KeyValuePair<string, string>> additionalParameters
            );

        #endregion
        #endregion

        #endregion
    }
}
