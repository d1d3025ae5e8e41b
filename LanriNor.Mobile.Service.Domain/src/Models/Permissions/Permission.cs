using LanriNor.Mobile.Service.Domain.Models.Permissions.Dto;

namespace LanriNor.Mobile.Service.Domain.Models.Permissions;

/// <summary>
/// A role's right on a target. Rights are graded (see Right): a higher right holds the lower ones.
/// </summary>
[Obsolete("Old F# permission model")]
public class Permission
{
    public int RoleId { get; set; }
    public int Right { get; set; }
    public IPermissionTarget Target { get; set; } = null!;

    public bool HasRight(Right right) => Right >= (int)right;
}

[Obsolete("Old F# permission model")]
public abstract class IdPermissionTarget(int id) : PermissionTarget, IPermissionTarget
{
    public int Id { get; } = id;

    public override object GetValue() => Id;

    public override bool Equals(PermissionTarget? other) => other is not null && other.GetType() == GetType() && Equals(other.GetValue(), GetValue());

    public bool Equals(IPermissionTarget? other) => Equals(other as PermissionTarget);

    public override bool Equals(object? obj) => Equals(obj as PermissionTarget);

    public override int GetHashCode() => HashCode.Combine(GetType().Name, GetValue());
}

[Obsolete("Old F# permission model")]
public sealed class Category(int id) : IdPermissionTarget(id);

[Obsolete("Old F# permission model")]
public sealed class Dashboard(int id) : IdPermissionTarget(id);

/// <summary>
/// The one target of the right to change permissions; it has no id of its own (value 0).
/// </summary>
[Obsolete("Old F# permission model")]
public sealed class ModifyPermission : IdPermissionTarget
{
    public static readonly ModifyPermission Instance = new();

    private ModifyPermission() : base(0)
    {
    }
}
