/*
 * Account transfer shapes: an id with an optional name and role list, and a payload of right
 * numbers to add to and remove from a role; all lists start empty.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Dtos.Account;

public class AccountDto
{
    public int Id { get; set; }

    public string? Name { get; set; }

    public List<AppUserRole> Roles { get; set; } = new();
}

public class RoleRightsChangePayloadDto
{
    public List<int> RightsToAdd { get; set; } = new();

    public List<int> RightsToRemove { get; set; } = new();
}
