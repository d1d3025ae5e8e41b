/*
 * Claim type names read from a user's identity: the standard XML-SOAP and Microsoft claim URIs for
 * id, name and role, plus a plain "Rights" claim.
 */
namespace LanriNor.Mobile.Shared
{
    public static class ClaimTypesConsts
    {
        public const string SysUserId       = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier";
        public const string SysUserName     = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";
        public const string SysRole         = "http://schemas.microsoft.com/ws/2008/06/identity/claims/role";
        public const string SysRights       = "Rights";
    }
}
