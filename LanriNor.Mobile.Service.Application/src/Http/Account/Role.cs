/*
 * Immutable pairing of a numeric role id with its role name.
 */
namespace LanriNor.Mobile.Service.Application.Http.Account;

public record Role(int UserRoleId, string UserRole);
