using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The version and permission-flag names that some operations hand to DBUtils.ValidateRights.
    /// Each flag is the bit that EAPermissions maps for the operation named in the call.
    /// </summary>
    public partial class SerializedContract
    {
        // AP, security-role and sales-rep operations: the version and first mapped right the others pass.
        private const string VERSION = Consts.AUTH_VERSION;
        private const int APP_ID_ESN = 1;

        // Ticket rights: call information, saving the call (files) and linking notes.
        private enum ApiFeatureMask { CallInformation = 1, SaveEditCall = 2, CallNote = 4 }

        // @EquipCreate of DHD_InsertTicket: create the equipment when it is not found, and link it.
        private enum DHD_EquipmentNotFoundCreate { CreateAndLink = 1 }

        // Item, invoice and location operations: DF_RESCHEDULE is the warehouse right of LocationList.
        private static class ProgramSecurity
        {
            public const int DF_ADD = 1;
            public const int DF_RESCHEDULE = 2;
        }
    }
}
