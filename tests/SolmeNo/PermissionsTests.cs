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

            Assert.Equal(new[] { Consts.SecuredObject.Calls, Consts.SecuredObject.WorkOrderNotes }, perms.Select(p => p.SecuredObject).ToArray());
            Assert.All(perms, p => Assert.Equal(DBUtils.CO_RIGHTS_ENUM.rInsert, p.Rights));
            // The secured object goes to Co_GetRights by its description, not its member name.
            Assert.Equal("APVendors", Consts.SecuredObject.Vendors.DescriptiveText());
        }

        [Theory]
        [InlineData("TALVIVEXAddTicket2", 8)]
        [InlineData("NoSuchMethod", 1)]
        public void AFlagWithNoMappedPermissionNamesTheMethodInTheError(string method, int flags)
        {
            var ex = Assert.Throws<ApplicationException>(() => EAPermissions.LookupFor(method, flags));

            Assert.Contains(method, ex.Message);
            Assert.DoesNotContain("[APINAME]", ex.Message);
        }

        [Fact]
        public void TheServiceFlagMasksReachTheMappedViewRight()
        {
            // 013 passes these masks to ValidateRights; both must reach the view entry at bit 1.
            var view = EAPermissions.LookupFor("GetServiceHistory", (int)DBUtils.RightsCode.ViewRights).Single();
            var readWrite = EAPermissions.LookupFor("GetAssetMeters", (int)DBUtils.AccessType.ReadWrite).Single();

            Assert.Equal(DBUtils.CO_RIGHTS_ENUM.rSelect, view.Rights);
            Assert.Equal(Consts.SecuredObject.Equipment, readWrite.SecuredObject);
        }
    }
}
