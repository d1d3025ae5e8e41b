/*
 * Tests password hashing on AppUser and the claim-based HttpContext extensions. A stored hash must
 * accept only the exact password of the user it was made for. Rights must be read from a "Rights"
 * claim, and admin status from the name or role claims. SignedIn builds the principal shared by
 * the rights and admin tests, always with user id 7.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;
using Xunit;

namespace LanriNor.Mobile.Service.Tests;

public class SecurityTests
{
    [Fact]
    public void Password_hash_checks_the_password()
    {
        var user = new AppUser { AppUserId = 7, Name = "bob" };
        user.Phash = user.CreatePasswordHash("secret");

        Assert.True(user.IsPasswordValid("secret"));
        // The check is case-sensitive: "Secret" must not match a hash made from "secret".
        Assert.False(user.IsPasswordValid("Secret"));
        // A different user id with the same stored hash must fail, so the hash is expected to
        // depend on the user as well as the password.
        Assert.False(new AppUser { AppUserId = 8, Phash = user.Phash }.IsPasswordValid("secret"));
    }

    /// <summary>
    /// Roles and rights each go in as a single claim string, such as "users,admins" or "Job,
    /// ToolsView", so the extensions must split these lists themselves.
    /// </summary>
    private static HttpContext SignedIn(string name, string roles, string rights) => new DefaultHttpContext
    {
        User = new ClaimsPrincipal(new ClaimsIdentity(
        [
            new Claim(ClaimTypes.NameIdentifier, "7"), new Claim(ClaimTypes.Name, name),
            new Claim(ClaimTypes.Role, roles), new Claim("Rights", rights)
        ], "test"))
    };

    [Fact]
    public void Rights_come_from_the_rights_claim()
    {
        var context = SignedIn("bob", "users", "Job, ToolsView");

        Assert.True(context.HasAllRights(WtRight.Job, WtRight.ToolsView));
        // WtAdmin is not in the claim, so the check fails even though Job is present.
        Assert.False(context.HasAllRights(WtRight.Job, WtRight.WtAdmin));
        // The id comes from the NameIdentifier claim "7", parsed to the number 7.
        Assert.Equal((7, "bob"), (context.UserInfo().Id, context.UserInfo().UserName));
    }

    /// <summary>
    /// Admin is true when the roles list holds "admins" or the name is "Admin"; a plain "users"
    /// role with another name is not admin.
    /// </summary>
    [Theory]
    [InlineData("bob", "users,admins", true)]
    [InlineData("Admin", "users", true)]
    [InlineData("bob", "users", false)]
    public void Admin_is_the_admin_user_or_the_admins_role(string name, string roles, bool isAdmin) =>
        Assert.Equal(isAdmin, SignedIn(name, roles, "").IsAdmin());
}
