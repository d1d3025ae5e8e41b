namespace LanriNor.Mobile.Service.Infrastructure.Extensions;

/// <summary>
/// The signed-in user from the login claims. Callers read the id and the name under several names.
/// </summary>
public sealed record UserInfo(int Id, string Roles, string Rights, string UserName)
{
    public int id => Id;
    public int Item1 => Id;
    public int UserNr => Id;
    public int workstation => Id;
    public string UserId => UserName;
    public string Workstation => UserName;
    public string issuer => UserName;

    public void Deconstruct(out int id, out string userName) => (id, userName) = (Id, UserName);
}
