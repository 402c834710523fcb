/*
 * Win32 constants: the SHGFI_ flags and file attribute passed to SHGetFileInfo, the MAX_PATH
 * buffer size used by SHFILEINFO, and the daylight time zone ID.
 */
namespace DG.Utils.operatingsystem.WinBL
{
    public static class Consts
    {
        public const int TIME_ZONE_ID_DAYLIGHT = 2;
        public const uint SHGFI_ICON = 0x100;
        public const uint SHGFI_DISPLAYNAME = 0x200;
        public const uint SHGFI_TYPENAME = 0x400;
        public const uint SHGFI_LINKOVERLAY = 0x8000;
        public const uint SHGFI_SMALLICON = 0x1;
        public const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        public const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        public const int MAX_PATH = 260;
    }
}
