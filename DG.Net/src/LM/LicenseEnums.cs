/*
 * Three integer enums for licensing: product features labelled with display text through
 * Description attributes, internal license-manager version ordinals, and license kinds.
 */
namespace DG.LM {
    
    public enum Features : int {
        [System.ComponentModel.Description("Digital Quote Manager Admin")]
        DG_SALESQMGR_ADMIN = 0,
        [System.ComponentModel.Description("e-automate system accessory")]
        UNLICENSED_COMPONENT = 0,
        /// <summary>
        /// Values from 1 to 512 are single bits, so they can be combined and tested with bitwise
        /// masks.
        /// </summary>
        [System.ComponentModel.Description("e-automate")]
        E_AUTOMATE = 1,
        [System.ComponentModel.Description("e-automate")]
        E_AUTOREADONLY = 2,
        [System.ComponentModel.Description("e-info")]
        EINFO = 4,
        [System.ComponentModel.Description("Remote Tech")]
        DG_REMOTETECH = 8,
        [System.ComponentModel.Description("Digital Barcode")]
        DG_BARCODE = 16,
        [System.ComponentModel.Description("Digital Quote Manager")]
        DG_SALESQMGR = 32,
        [System.ComponentModel.Description("Partner Integration Portal (PIP)")]
        DG_PIP = 64,
        [System.ComponentModel.Description("e-automate Commisions")]
        DG_ECM = 128,
        [System.ComponentModel.Description("PO Processor")]
        DG_POP = 256,
        [System.ComponentModel.Description("e-automate equipment sub-lease module")]
        DG_EquipmentSubLeases = 512,
        /// <summary>
        /// From here to 516 the values are not single bits: 513 is 512 plus 1, so a mask test for
        /// DG_EquipmentSubLeases or E_AUTOMATE also matches it.
        /// </summary>
        [System.ComponentModel.Description("AR Sales Tax addin")]
        DG_ARSalesTaxAddin = 513,
        [System.ComponentModel.Description("GL Budget addin")]
        DG_GLBudgetAddin = 514,
        [System.ComponentModel.Description("Advanced Contract Import addin")]
        DG_SCAdvContractImportAddin = 515,
        [System.ComponentModel.Description("DeskTech")]
        DG_DESKTECH = 516,
        /// <summary>
        /// 16777248 is 2^24 plus 32, and 33554464 below is 2^25 plus 32, so both also carry the
        /// DG_SALESQMGR bit.
        /// </summary>
        [System.ComponentModel.Description("Digital Pricer")]
        DG_DQM_DP = 16777248,
        [System.ComponentModel.Description("Digital TCO")]
        DG_DQM_TCO = 33554464,
    }
    
    internal enum LMVersion : int {
        vNONE = 0,
        v550 = 1,
        v604 = 2,
        v810 = 3,
        v850 = 4,
    }
    
    public enum LicenseTypes : int {
        UNDEFINED = 0,
        USERLICENSE = 1,
        FULLDAYUSERLICENSE = 2,
        SITELICENSE = 3,
        DYNAMICINTERVALUSERLICENSE = 4,
        /// <summary>
        /// Values 5 through 15 are only placeholders.
        /// </summary>
        DG_LICENSE_UNUSED3 = 5,
        DG_LICENSE_UNUSED4 = 6,
        DG_LICENSE_UNUSED5 = 7,
        DG_LICENSE_UNUSED6 = 8,
        DG_LICENSE_UNUSED7 = 9,
        DG_LICENSE_UNUSED8 = 10,
        DG_LICENSE_UNUSED9 = 11,
        DG_LICENSE_UNUSED10 = 12,
        DG_LICENSE_UNUSED11 = 13,
        DG_LICENSE_UNUSED12 = 14,
        DG_LICENSE_UNUSED13 = 15,
    }
}
