/*
 * Builds a static table, filled on first use, that maps an operation name plus a power-of-two flag
 * value to the secured object and access right that operation requires. It answers two kinds of
 * lookup against that table. LookupFor walks the set bits of a caller's flag mask and collects the
 * entries for each matching bit, throwing when none match. AllPermissionsFor walks the suffixes 1,
 * 2, 4 and so on until the first one that is missing. Both call PopulateMappedPermissions first,
 * which fills the dictionary once under a lock through AddMappedPermission. Repeated name and
 * suffix pairs are kept in numbered extra slots, which AddEntriesFor gathers together with the
 * first entry.
 */
using System;
using System.Collections.Generic;


namespace SolmeNo
{
	/// <summary>
	/// This class maps EA_PermissionsAttribute APIName and value to the list of Permissions it needs.
	/// </summary>
	public class EAPermissions
	{
		/// <summary>
		/// Keys have the form Name_Flag, with extra slots Name_Flag_2, Name_Flag_3 and so on for
		/// repeated pairs, and each value is one EA_Permission. The field stays null until the
		/// first lookup and is filled exactly once. In the code shown it is never cleared or
		/// replaced afterwards, so every later lookup reads the same instances.
		/// </summary>
		private static Dictionary<string, EA_Permission> _mappedPermissions;
		/// <summary>
		/// Used only as the lock target in PopulateMappedPermissions, so two first calls arriving
		/// together cannot both see a null map and both fill it. Being static and readonly, the
		/// same object guards the fill for every caller in the process.
		/// </summary>
		private static readonly object _populateLock = new object();

        /// <summary>
        /// Returns the permissions for each set bit in lookupFlags that has an entry under APIName,
        /// ordered from the lowest bit to the highest. Each entry is the shared instance stored in
        /// the map, not a copy.
        /// </summary>
        public static List<EA_Permission> LookupFor(string APIName, int lookupFlags)
		{
			// A new list is made on each call, so a caller may add to or remove from it without
			// affecting later lookups; only the EA_Permission objects inside it are shared.
			List<EA_Permission> perms = new List<EA_Permission>();
			// Starts at the lowest bit. Each pass doubles it, so the bits tested are 1, 2, 4, 8
			// and so on in turn, matching the suffixes used when the table is filled.
			int currentFlagValue = 1;
            // Set only when some requested bit has a mapped key, and it alone decides whether the
            // method returns the list or throws.
            bool found = false;
			// Must run before the loop, because _mappedPermissions is null until the first fill
			// and calling ContainsKey on a null field would throw a NullReferenceException.
			PopulateMappedPermissions();
			// A zero or negative lookupFlags never enters the loop, so nothing is found and the
			// method throws below. Because a negative value is never looped over, the sign bit is
			// never tested and currentFlagValue cannot shift into it here.
			while (lookupFlags > 0)//we loop through the flags until there are no more flags to check
			{
				// Worked example for GetServiceTypesList with lookupFlags 6. Pass one tests bit 1,
				// which is clear, and leaves 6. Pass two tests bit 2, matches CallTypes and leaves
				// 4. Pass three tests bit 4, matches ProblemCodes and leaves 0, which ends the
				// loop with two entries.
				if ((currentFlagValue & lookupFlags) != 0)//if the current flag is there, then check if the permission is mapped, and if so add it to the list
				{
					// The string is built the same way as the key in AddMappedPermission, so
					// APIName must be the exact name of a Consts.ESN_MethodName member.
					string key = APIName + "_" + currentFlagValue.ToString();
					// Only the base key is tested here. Extra slots such as Name_1_2 are never
					// looked up by a flag directly; they are reached through AddEntriesFor once
					// the base key is known to exist.
					if (_mappedPermissions.ContainsKey(key))
					{
						// Adds the base entry and every numbered slot after it, in the order they
						// were registered. An operation with four calls under suffix 1 therefore
						// contributes four permissions for bit 1 alone.
						AddEntriesFor(perms, key);
                        found = true;
					}
				}
				// Clearing each bit once it has been checked means the loop ends right after the
				// highest set bit, not after all 32 bit positions. Set bits that have no mapped
				// entry are skipped without an error. For example, flags 5 for TALVIVEXAddTicket2
				// check "_1" and "_4" and return Calls rInsert and WorkOrderNotes rInsert. Bit 2
				// is never looked at because it is not set.
				lookupFlags &= ~currentFlagValue;//iterate this way so we can continue processing after we bypass flags that we don't need to check
				// The shift comes after the clear, so the bit just cleared is always the one just
				// tested. With lookupFlags 0x40000000 the loop clears that single bit on its
				// thirty-first pass and ends before the shifted value is used again.
				currentFlagValue <<= 1;
			}
			// The method throws only when none of the requested bits has an entry. If at least one
			// bit matches, it returns just those permissions, even if other requested bits have no
			// entry.
			if (!found)
			{
				// The [APINAME] token in the resource text is replaced with the name that was
				// requested, so the message shows which operation had no entry.
				throw new ApplicationException(SolmeNo.Resources.ResErrors.NO_PERMISSIONS_DEFINED.Replace("[APINAME]", APIName));
			}
			// When several bits match, entries are grouped by bit in ascending order, and within
			// one bit they keep registration order. For TALVIVEXFindAny with flags 15 the result
			// is Customers, Contacts, Contracts and Equipment, in that order.
			return perms;
		}
		/// <summary>
		/// gets all of the permission for a method
		/// </summary>
        /// <param name="APIName">The name of the method</param>
		public static List<EA_Permission> AllPermissionsFor(string APIName)
		{
			// Unlike LookupFor, this method never throws. An APIName with no _1 entry leaves this
			// list empty, and the empty list is returned.
			List<EA_Permission> perms = new List<EA_Permission>();
			// The walk must begin at the first suffix, so an operation registered only under
			// suffix 2 or higher returns nothing here.
			int currentFlagValue = 1;
			// The first key is built before the map is filled. That order is harmless, because
			// building the string does not touch _mappedPermissions.
			string key = APIName + "_" + currentFlagValue.ToString();
			// The map has to be filled before the while condition below reads it.
			PopulateMappedPermissions();
			// Entries stored under a suffix that is not a power of two are never reached by this
			// loop.
			while (_mappedPermissions.ContainsKey(key))
			{
				// Each step also picks up the extra slots for the same suffix. GetCustomerEquipExt
				// gives nine entries from suffix 1 alone; the loop then moves to _2, finds no
				// entry, and stops.
				AddEntriesFor(perms, key);
				// Doubling keeps the suffix on powers of two. For TALVIVEXAddTicket3 the loop
				// reads _1, _2, _4 and _8, finds no _16, and ends with four entries.
				currentFlagValue <<= 1;
				// The key is rebuilt from the new flag value rather than appended to, so it always
				// has the plain Name_Flag form that AddMappedPermission gave the first entry.
				key = APIName + "_" + currentFlagValue.ToString();
			}
			// A gap ends the walk. If an operation had suffixes 1 and 4 but no 2, only its
			// suffix-1 entries would be returned here, even though LookupFor with flags 4 would
			// still find the later one.
			return perms;
		}

		/// <summary>
		/// Fills the map once, on the first call to either lookup method. Later calls see a field
		/// that is not null and return at once. Both public methods call this before they read the
		/// map.
		/// </summary>
		static private void PopulateMappedPermissions()
		{
			// The lock covers the null test as well as the fill. A second thread entering during
			// the fill waits here, then finds the map already built and skips the block. Every
			// call, including those long after the fill, still takes the lock once before
			// returning.
			lock (_populateLock)
			if (_mappedPermissions == null)
			{
				// The field is set before the entries are added, so the null check above passes as
				// soon as this line has run.
				_mappedPermissions = new Dictionary<string, EA_Permission>();
				// Each line registers one requirement: the operation name, the flag bit it belongs
				// to, the secured object, and the right needed on that object. Most operations
				// have a single entry at bit 1, which is the bit reached by a caller passing flags
				// 1 and by AllPermissionsFor.
				AddMappedPermission(Consts.ESN_MethodName.AddItem2, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.AddMake, 1, Consts.SecuredObject.Makes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.AddMaterialsToServiceCall, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rInsert);
				// The rights come only from this table, and the wording of an operation's name
				// plays no part in choosing them. AddSalesRepToCustomer therefore yields rUpdate
				// on Customers, exactly as registered here.
				AddMappedPermission(Consts.ESN_MethodName.AddSalesRepToCustomer, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.AddShipmentPackage, 1, Consts.SecuredObject.Shipments, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.AddUnit, 1, Consts.SecuredObject.Units, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.AddVendor, 1, Consts.SecuredObject.Vendors, DBUtils.CO_RIGHTS_ENUM.rInsert);
				// Several operations share identical requirements, such as these AssetId entries,
				// which all need rSelect on Equipment. Each still needs its own line, because
				// lookups match the exact name and never share entries between names.
				AddMappedPermission(Consts.ESN_MethodName.AssetIdAccessories, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.AssetIdDetail, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.AssetIdDetailMore, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.AssetIdList, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.ContractTypeDetail, 1, Consts.SecuredObject.ContractCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.ContractTypeList, 1, Consts.SecuredObject.ContractCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.CustomerBalance, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.CustomerDetail, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.CustomerInvoiceDetail, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerInvoiceDetailExt, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.CustomerInvoiceList, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.CustomerList, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.DeleteSalesRepFromCustomer, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.PRIVILIXCustomerList, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// The order of these calls matters only for repeated name and suffix pairs, where
				// it sets the order of the returned entries. Otherwise any order produces the same
				// map.
				AddMappedPermission(Consts.ESN_MethodName.ZENDAVIACancelServiceCall, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.ZENDAVIAGetFullItemList, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.ZENDAVIAUpdateServiceCall, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddContact, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddContractDetailNoteDetail, 1, Consts.SecuredObject.ContractDetailNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				// TALVIVEXAddFile and bit 2 of TALVIVEXAddTicket2 both require rInsert on
				// CallFiles, but they are stored under different keys. Changing one of these lines
				// does not affect the other.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddFile, 1, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddNoteAttachment, 1, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				// For operations with several entries, the flag bits the caller passes choose
				// which extra rights are required. Suffix 1 covers the main object, and the higher
				// bits add the related objects listed in the lines that follow.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddTicket2, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rInsert);
				// Bit 2 of TALVIVEXAddTicket2 adds rInsert on CallFiles. A caller passing flags 3
				// gets Calls then CallFiles, and flags 7 gets all three entries.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddTicket2, 2, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddTicket2, 4, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				// TALVIVEXAddTicket3 repeats the three TALVIVEXAddTicket2 entries and adds bit 8
				// for CallNotes, so flags 15 returns four permissions. The two names build
				// different keys, so neither set affects the other.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddTicket3, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddTicket3, 2, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddTicket3, 4, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAddTicket3, 8, Consts.SecuredObject.CallNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAttachmentDetail, 1, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAttachmentDetail2, 1, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXAttachmentList, 1, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// Entries for SecuredObject.None still give an operation a mapped key, so
				// LookupFor returns an entry for it instead of throwing.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXClearCCAuthorization, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXCoGetRegValue, 1, Consts.SecuredObject.SystemAdmin, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXContactMethods, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXContractDetailsNoteDetails, 1, Consts.SecuredObject.ContractDetailNotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// The same secured object appears under two bits with different rights: bit 1 asks
				// for rSelect and bit 2 asks for rInsert.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXContractDetailsNoteDetails, 2, Consts.SecuredObject.ContractDetailNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXCreditCardEnabled, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.ECIDHDDBFileDelete, 1, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rDelete);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXDeleteContractDetailNoteDetail, 1, Consts.SecuredObject.ContractDetailNotes, DBUtils.CO_RIGHTS_ENUM.rDelete);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXDeleteFile, 1, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rDelete);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXDeleteTicketNote, 1, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rDelete);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditContact, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditContractDetailNoteDetail, 1, Consts.SecuredObject.ContractDetailNotes, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditTicket, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				// The Edit ticket entries pair rUpdate on Calls at bit 1 with rInsert on related
				// objects at the higher bits. The right is therefore chosen per bit, not per
				// operation.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditTicket2, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditTicket2, 2, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditTicket2, 4, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				// TALVIVEXEditTicket3 uses the same four bits as TALVIVEXAddTicket3 but with
				// rUpdate at bit 1. With flags 9, LookupFor returns rUpdate on Calls and rInsert
				// on CallNotes.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditTicket3, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditTicket3, 2, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditTicket3, 4, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXEditTicket3, 8, Consts.SecuredObject.CallNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFileHeaderIDUpdate, 1, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFileHeaderInfoUpdate, 1, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				// TALVIVEXFindAny and TALVIVEXFindCEIAny both use bits 1 to 8 but map them to
				// different objects, so one flag value stands for different requirements under
				// each name. Flags 12 gives Contracts and Equipment for TALVIVEXFindAny, and Items
				// and Equipment for TALVIVEXFindCEIAny.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindAny, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindAny, 2, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindAny, 4, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindAny, 8, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindCEIAny, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindCEIAny, 2, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindCEIAny, 4, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindCEIAny, 8, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindCntEquip, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXFindCustomers, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetCallNoteDetails, 1, Consts.SecuredObject.CallNotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetContactEmailAddressUniqueness, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetContactEnableForEInfo, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetContacts, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetContract, 1, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetContractDetailNoteDetails, 1, Consts.SecuredObject.ContractDetailNotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetContractDetails, 1, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetCustomerDashboard, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetCustomerDashboard2, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetCustomerDetail, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetCustomerOpenServiceByPeriod, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetCustomerServiceSummary, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetCustomerServiceSummary2, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetDefaultCallType, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetEinfoSetting, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetEquipment, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetFileSettings, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetHistoricalCommunications, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetHistoryTickets, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetItem, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// Bit 2 of TALVIVEXGetItem brings in a second object, Calls, on top of Items. A
				// caller passing only 2 gets just the Calls entry, because bit 1 is clear and so
				// never tested.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetItem, 2, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetOnHoldCodeTypes, 1, Consts.SecuredObject.OnHoldCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetLocations, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetNoteTypes, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetNotificationCount, 1, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetNotificationList, 1, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetProblemCodeHistory, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetResolutionCodeHistory, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetSageSettings, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetTechsInGroup, 1, Consts.SecuredObject.Technicians, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetUnassignedTech, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXGetUserGridSettings, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXInsertCCAuthorization, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXInsertTicket, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXInsertTicketNote, 1, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXIsFeatureEnabled, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXLinkNoteToTicket, 1, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXMoveFile, 1, Consts.SecuredObject.CallFiles, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXNotesList, 1, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXSaveUserGridColumnSettings, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXSaveUserGridSettings, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXTicketDetails, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXTicketList, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXTicketList2, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXTicketQueueList, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXUpdateCallNote, 1, Consts.SecuredObject.CallNotes, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				// TALVIVEXUpdateCallNote maps both of its bits to CallNotes with different rights.
				// Flags 3 returns rUpdate and then rInsert as two separate entries on the same
				// object.
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXUpdateCallNote, 2, Consts.SecuredObject.CallNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXUpdateLaborDetail, 1, Consts.SecuredObject.InvoiceDetail, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXUpdateNotificationRead, 1, Consts.SecuredObject.WorkOrderNotes, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.TALVIVEXUserProfile, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.PRIVILIXEquipCustUpdateList, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.PRIVILIXEquipmentList, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.DRABENEXCustomerList, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.DRABENEXEquipmentList, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.DRABENEXInsertMeterReadings, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.DRABENEXInsertSalesQuote, 1, Consts.SecuredObject.SalesQuotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.DRABENEXUpdateAccountAuditDate, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.PRIVILIXGetAttachmentListByType, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.PRIVILIXInsertMeterReadings, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.PRIVILIXUpdateAccountAuditList, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.PRIVILIXUpdateAccounts, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.PRIVILIXUpdateDevice, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.EmployeeList, 1, Consts.SecuredObject.Agents, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetActiveSalesQuoteDetails, 1, Consts.SecuredObject.SalesQuotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetActiveSalesQuotesByDate, 1, Consts.SecuredObject.SalesQuotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetAPInvoiceList, 1, Consts.SecuredObject.APInvoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetAPInvoiceDetails, 1, Consts.SecuredObject.APInvoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetAssetDetail, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetAssetList, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetAssetMeters, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCategory, 1, Consts.SecuredObject.Categories, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCategoryList, 1, Consts.SecuredObject.Categories, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// These four calls share suffix 1; each later one is stored in an extra slot, so
				// all of them are kept and returned for this flag.
				AddMappedPermission(Consts.ESN_MethodName.GetContractDetail, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// This second call finds GetContractDetail_1 taken and stores its entry under
				// GetContractDetail_1_2; the third goes to _1_3 and the fourth to _1_4. LookupFor
				// with flags 1 then returns Customers, Contracts, Equipment and MeterReadings, in
				// that order.
				AddMappedPermission(Consts.ESN_MethodName.GetContractDetail, 1, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractDetail, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractDetail, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// The same applies to the calls below: every entry with a given name and suffix
				// stays in the map. The same is true for
				// GetContractLeaseDetail, GetCustomerEquipExt, GetContractList,
				// GetCustomerContactWebRights, GetCustomerContactDetails and GetContactCustomers.
				AddMappedPermission(Consts.ESN_MethodName.GetContractDetailExt, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractDetailExt, 1, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractDetailExt, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractDetailExt, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// Seven entries share GetContractLeaseDetail_1: the base key plus slots _1_2
				// through _1_7. Asking for bit 1 of this operation returns all seven permissions.
				AddMappedPermission(Consts.ESN_MethodName.GetContractLeaseDetail, 1, Consts.SecuredObject.ContractLeases, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractLeaseDetail, 1, Consts.SecuredObject.LeaseCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractLeaseDetail, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractLeaseDetail, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractLeaseDetail, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractLeaseDetail, 1, Consts.SecuredObject.Makes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractLeaseDetail, 1, Consts.SecuredObject.Models, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractLeaseList, 1, Consts.SecuredObject.ContractLeases, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractLeaseListByCustomer, 1, Consts.SecuredObject.ContractLeases, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractsByCustomer, 1, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// Each registration tries the slots from _1_2 upward before storing, so the ninth
				// call for GetCustomerEquipExt passes eight taken keys first. That cost is paid
				// once, during the single fill.
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipExt, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipExt, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipExt, 1, Consts.SecuredObject.Makes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipExt, 1, Consts.SecuredObject.Models, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipExt, 1, Consts.SecuredObject.MeterTypes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipExt, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipExt, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipExt, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipExt, 1, Consts.SecuredObject.Technicians, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractList, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractList, 1, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerContactWebRights, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerContactWebRights, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerContactDetails, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerContactDetails, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquip, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerEquipWithinDates, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerLocations, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerWithKey, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetEquipmentCode, 1, Consts.SecuredObject.EquipmentCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetEquipmentCodeList, 1, Consts.SecuredObject.EquipmentCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetEquipmentTrackingConfigList, 1, Consts.SecuredObject.EquipmentHistoryTracking, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetExpenseCodeList, 1, Consts.SecuredObject.ExpenseCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetGLJournalEntries, 1, Consts.SecuredObject.GLJournal, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetInventoryCode, 1, Consts.SecuredObject.InventoryCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetInventoryCodeList, 1, Consts.SecuredObject.InventoryCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetItem, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetItemByAlternateNumber, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// SerialNumbers is keyed at bit 2 for GetItemByAlternateNumber, so whether that
				// requirement applies depends on the flags the caller passes to LookupFor.
				AddMappedPermission(Consts.ESN_MethodName.GetItemByAlternateNumber, 2, Consts.SecuredObject.SerialNumbers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetItemListEx, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetLocationList, 1, Consts.SecuredObject.Warehouses, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// GetLocationList and LocationList use the same two objects in opposite bit order.
				// Here bit 1 is Warehouses and bit 2 is Bins, while LocationList has Bins at bit 1
				// and Warehouses at bit 2.
				AddMappedPermission(Consts.ESN_MethodName.GetLocationList, 2, Consts.SecuredObject.Bins, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMachinePerformance, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMakeList, 1, Consts.SecuredObject.Makes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMeterCodeList, 1, Consts.SecuredObject.MeterTypes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMeterDueCustomerList, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMeterDueCustomerList2, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMeterDueList, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMeterDueList2, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMeterReadInfo, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetModelCategoryList, 1, Consts.SecuredObject.ModelCategories, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetModelList, 1, Consts.SecuredObject.Models, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetModelList2, 1, Consts.SecuredObject.Models, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetOrderStatus, 1, Consts.SecuredObject.SalesQuotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// GetOrderStatus maps bit 1 to SalesQuotes and bit 2 to SalesOrders, so flags 2
				// yields only the SalesOrders entry.
				AddMappedPermission(Consts.ESN_MethodName.GetOrderStatus, 2, Consts.SecuredObject.SalesOrders, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetPhysicalInventoryCountList, 1, Consts.SecuredObject.PhysicalInventory, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetPhysicalInventoryCounts, 1, Consts.SecuredObject.PhysicalInventory, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetRelatedServiceCalls, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetSalesCode, 1, Consts.SecuredObject.SalesCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetSalesCodeList, 1, Consts.SecuredObject.SalesCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetSalesRepForCustomer, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetSecurityRoles, 1, Consts.SecuredObject.Groups, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceCall, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceCallNoteUpdateList, 1, Consts.SecuredObject.CallNotes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceCallStatusList, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceCallUpdatesByMakeModelSerial, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceCode, 1, Consts.SecuredObject.ServiceCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceCodeList, 1, Consts.SecuredObject.ServiceCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceCallDetails, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceHistory, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTicketUpdateList, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// This is the longest chain of flags in the table. The suffixes 1 to 512 have no
				// gaps, so AllPermissionsFor returns all ten entries.
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// Bit 1 of GetServiceTypesList maps to SecuredObject.None, so flags 1 alone
				// returns one entry with no specific object. Flags 1023 sets all ten bits and
				// returns all ten entries. Flags 1024 sets only a bit with no entry, so LookupFor
				// throws.
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 2, Consts.SecuredObject.CallTypes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 4, Consts.SecuredObject.ProblemCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 8, Consts.SecuredObject.RepairCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 16, Consts.SecuredObject.Priorities, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 32, Consts.SecuredObject.ActivityCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 64, Consts.SecuredObject.ContactTypes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 128, Consts.SecuredObject.OnHoldCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 256, Consts.SecuredObject.CancelCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// This is the highest suffix in the table. Any requested bit above 512 for this
				// name finds no key and adds nothing.
				AddMappedPermission(Consts.ESN_MethodName.GetServiceTypesList, 512, Consts.SecuredObject.BillCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetShipments, 1, Consts.SecuredObject.Shipments, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetTechnicianList, 1, Consts.SecuredObject.Technicians, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetUnit, 1, Consts.SecuredObject.Units, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetUnitList, 1, Consts.SecuredObject.Units, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetUser, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetUserList, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetVendorDetail, 1, Consts.SecuredObject.Vendors, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetVendorList, 1, Consts.SecuredObject.Vendors, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetVendorList2, 1, Consts.SecuredObject.Vendors, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.InsertInvoicePayment, 1, Consts.SecuredObject.Receipts, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.InsertMeterMulti, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.InsertOrder, 1, Consts.SecuredObject.SalesQuotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.InsertOrderMulti, 1, Consts.SecuredObject.SalesQuotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.InsertOrderMultiPriceCost, 1, Consts.SecuredObject.SalesQuotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.InsertPhysicalInventoryCount, 1, Consts.SecuredObject.PhysicalInventory, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.InsertPhysicalInventoryCountMulti, 1, Consts.SecuredObject.PhysicalInventory, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.InsertSalesQuote, 1, Consts.SecuredObject.SalesQuotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.InsertServiceCall, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.InsertServiceCallNote, 1, Consts.SecuredObject.CallNotes, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.InsertVendorPayment, 1, Consts.SecuredObject.Payments, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.InvoiceDetail, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.InvoiceDetail2, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.InvoiceList, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.InvoiceList2, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.ItemDetail, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.ItemIdDetail, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.ItemIdList, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.LocationDetail, 1, Consts.SecuredObject.Warehouses, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.LocationList, 1, Consts.SecuredObject.Bins, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.LocationList, 2, Consts.SecuredObject.Warehouses, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.MeterCodeList, 1, Consts.SecuredObject.MeterTypes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.SaveItem, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.SaveVendor, 1, Consts.SecuredObject.Vendors, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.UpdateItemCost, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.UpdateItemVendor, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.USFTUpdateServiceCallTech, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.GetContactCustomers, 1, Consts.SecuredObject.Contacts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// GetContactCustomers keeps Contacts in the base key and Customers in
				// GetContactCustomers_1_2. The order of these two lines is the order LookupFor
				// returns them.
				AddMappedPermission(Consts.ESN_MethodName.GetContactCustomers, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerDetailExt, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerServiceCallsByDate, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.UpdateEquipment, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rUpdate);
				AddMappedPermission(Consts.ESN_MethodName.GetRelatedItems, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetActiveSalesOrdersByDate, 1, Consts.SecuredObject.SalesOrders, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMeterSources, 1, Consts.SecuredObject.MeterSources, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetActiveSalesOrderDetails, 1, Consts.SecuredObject.SalesOrders, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.PRIVILIXEquimentListLookup, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMeterReadings, 1, Consts.SecuredObject.MeterReadings, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMiscChargeInvoice, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetInvoiceListByCustomer, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetServiceInvoice, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractInvoice, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetSalesInvoice, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetOpenServiceCallsByEquipment, 1, Consts.SecuredObject.Calls, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetSCLeaseCodesList, 1, Consts.SecuredObject.LeaseCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetJobs, 1, Consts.SecuredObject.Jobs, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetDepts, 1, Consts.SecuredObject.Depts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetDistributionCodes, 1, Consts.SecuredObject.DistributionCodes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractBillGroupList, 1, Consts.SecuredObject.ContractBillGroups, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetGLAccounts, 1, Consts.SecuredObject.GLAccounts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetBranches, 1, Consts.SecuredObject.GLBranches, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetVendors, 1, Consts.SecuredObject.Vendors, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomProperties, 1, Consts.SecuredObject.None, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// Each of these CustomProperties operations is registered against a specific
				// object with rSelect. GetCustomProperties, on the line above, uses
				// SecuredObject.None instead.
				AddMappedPermission(Consts.ESN_MethodName.GetContractDetailCustomProperties, 1, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetContractCustomProperties, 1, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetCustomerCustomProperties, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetEmployeeCustomProperties, 1, Consts.SecuredObject.Agents, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetEquipmentCustomProperties, 1, Consts.SecuredObject.Equipment, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetGLAccountCustomProperties, 1, Consts.SecuredObject.GLAccounts, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetInventoryRequestCustomProperties, 1, Consts.SecuredObject.InventoryTransferRequests, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetItemCustomProperties, 1, Consts.SecuredObject.Items, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetMakeCustomProperties, 1, Consts.SecuredObject.Makes, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetModelCustomProperties, 1, Consts.SecuredObject.Models, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetPurchaseOrderCustomProperties, 1, Consts.SecuredObject.PurchaseOrders, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetSalesOrderCustomProperties, 1, Consts.SecuredObject.SalesOrders, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetVendorCustomProperties, 1, Consts.SecuredObject.Vendors, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetWarehouseCustomProperties, 1, Consts.SecuredObject.Warehouses, DBUtils.CO_RIGHTS_ENUM.rSelect);

				// Entries after the blank lines are still inside the null check, so they are added
				// during the same single fill as the rest of the table.
				AddMappedPermission(Consts.ESN_MethodName.GetContracts, 1, Consts.SecuredObject.Contracts, DBUtils.CO_RIGHTS_ENUM.rSelect);

				AddMappedPermission(Consts.ESN_MethodName.InsertPOInvoice, 1, Consts.SecuredObject.APInvoices, DBUtils.CO_RIGHTS_ENUM.rInsert);
				AddMappedPermission(Consts.ESN_MethodName.GetLiveSalesInvoiceByID, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetLiveSalesInvoices, 1, Consts.SecuredObject.Invoices, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetLiveARCustomerBalance, 1, Consts.SecuredObject.Customers, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetLiveSalesOrders, 1, Consts.SecuredObject.SalesOrders, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetLiveCheckoutShipMethods, 1, Consts.SecuredObject.ShippingMethods, DBUtils.CO_RIGHTS_ENUM.rSelect);
				AddMappedPermission(Consts.ESN_MethodName.GetLiveSalesOrderByID, 1, Consts.SecuredObject.SalesOrders, DBUtils.CO_RIGHTS_ENUM.rSelect);
				// This is the last registration. Once it runs, control leaves the if and then the
				// lock, and the map is complete for all later calls.
				AddMappedPermission(Consts.ESN_MethodName.GetLiveRecentlyPurchasedItems, 1, Consts.SecuredObject.SalesOrders, DBUtils.CO_RIGHTS_ENUM.rSelect);


			}
		}

        /// <summary>
        /// The suffix should be a power of two so that it lines up with one flag bit in LookupFor
        /// and is reached by the doubling loop in AllPermissionsFor.
        /// </summary>
        static private void AddMappedPermission(Consts.ESN_MethodName API_Name, int suffix, Consts.SecuredObject secured, DBUtils.CO_RIGHTS_ENUM right)
		{
			// The key is the enum member's name, an underscore and the flag value, so
			// TALVIVEXAddTicket3 with suffix 8 is stored as "TALVIVEXAddTicket3_8". LookupFor and
			// AllPermissionsFor build the same text from the caller's string, so that string must
			// match the enum member name exactly, including case. A second call with the same
			// name and suffix is stored under the key followed by "_2", then "_3" and so on, and
			// the lookups return these with the first entry. The four GetContractDetail calls all
			// use suffix 1, so all four remain in the map.
			string key = API_Name.ToString() + "_" + suffix.ToString();
			// slot starts as the plain key, so the first registration for a name and suffix takes
			// the base key that LookupFor and AllPermissionsFor test.
			string slot = key;
			// The loop always appends n to the base key, not to the previous slot, which gives
			// Name_1_2 and Name_1_3 rather than nested suffixes. For the third
			// GetContractLeaseDetail call, _1 is taken and _1_2 is taken, so the loop stops on the
			// free _1_3.
			for (int n = 2; _mappedPermissions.ContainsKey(slot); n++)
				slot = key + "_" + n.ToString();
			// The loop above ends on a free slot, so the indexer always adds a new key here and
			// never replaces an existing entry. Each call makes its own EA_Permission, so two
			// identical registrations would stay as two separate entries, and LookupFor would
			// return both.
			_mappedPermissions[slot] = new EA_Permission(secured, right);
		}

		/// <summary>
		/// Adds the entry stored under key and any further entries stored for the same key.
		/// </summary>
		static private void AddEntriesFor(List<EA_Permission> perms, string key)
		{
			// The indexer throws KeyNotFoundException for a missing key, so the key must be known
			// to exist first. LookupFor tests ContainsKey before calling, and AllPermissionsFor
			// calls this only inside its ContainsKey loop.
			perms.Add(_mappedPermissions[key]);
			// Numbered slots are read from 2 upward, the same order AddMappedPermission filled
			// them, so the list keeps registration order. Slots are filled without gaps, so the
			// first missing number marks the end of the set for this key.
			for (int n = 2; _mappedPermissions.ContainsKey(key + "_" + n.ToString()); n++)
				perms.Add(_mappedPermissions[key + "_" + n.ToString()]);
		}
	}
}
