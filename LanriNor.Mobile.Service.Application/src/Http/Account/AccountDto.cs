/*
 * A role's right ids to add and remove, and an account response with id, name and roles.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Service.Application.Http.Account
{
    public class RoleRightsChangePayload
    {
        public List<int> RightsToAdd { get; set; } = new List<int>();

        public List<int> RightsToRemove { get; set; } = new List<int>();
    }

    public class AccountResponse
    {
        public int Id { get; set; }

        public string? Name { get; set; }

        /// <summary>
        /// Callers can add roles to this list but cannot replace it.
        /// </summary>
        public List<Role> Roles { get; private set; } = new List<Role>();
    }
}
