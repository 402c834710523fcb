/*
 * Checks how EAPermissions.LookupFor turns a method name and a flag word into pairs of secured
 * object and right. Each set bit adds the entries mapped to it, a bit with no mapping throws, and
 * one bit can map to several secured objects.
 */
using System;
using System.Linq;
using SolmeNo;
using Xunit;

namespace Backend.Tests.SolmeNo
{
    public class PermissionsTests
    {
        [Fact]
        public void EachSetFlagBitNamesItsSecuredObjectAndRight()
        {
            // Flags 5 ask for bits 1 and 4; bit 2 (CallFiles) is not asked for.
            var perms = EAPermissions.LookupFor("TALVIVEXAddTicket2", 5);

            // Order matters: bit 1 gives Calls and bit 4 gives WorkOrderNotes, so 5 = 1 + 4 yields
            // exactly those two, in that order.
            Assert.Equal(new[] { Consts.SecuredObject.Calls, Consts.SecuredObject.WorkOrderNotes }, perms.Select(p => p.SecuredObject).ToArray());
            Assert.All(perms, p => Assert.Equal(DBUtils.CO_RIGHTS_ENUM.rInsert, p.Rights));
            // The secured object goes to Co_GetRights by its description, not its member name.
            Assert.Equal("APVendors", Consts.SecuredObject.Vendors.DescriptiveText());
        }

        [Fact]
        public void AFlagWithNoMappedPermissionNamesTheMethodInTheError()
        {
            // Bit value 8 has no entry for this method, so the lookup throws instead of returning
            // an empty list.
            var ex = Assert.Throws<ApplicationException>(() => EAPermissions.LookupFor("TALVIVEXAddTicket2", 8));

            Assert.Contains("TALVIVEXAddTicket2", ex.Message);
            // The message template's placeholder must be replaced by the method name, not left in
            // the text.
            Assert.DoesNotContain("[APINAME]", ex.Message);
        }

        [Fact]
        public void EveryRightMappedToTheSameFlagIsReturned()
        {
            // Flag 1 on GetContractDetail maps to four secured objects, and all of them come back
            // in the order asserted below.
            var perms = EAPermissions.LookupFor("GetContractDetail", 1);

            Assert.Equal(new[] { Consts.SecuredObject.Customers, Consts.SecuredObject.Contracts, Consts.SecuredObject.Equipment, Consts.SecuredObject.MeterReadings }, perms.Select(p => p.SecuredObject).ToArray());
        }
    }
}
