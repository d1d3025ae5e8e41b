/*
 * Abstract base for permission targets that compare with each other and expose their payload
 * through GetValue as an untyped object.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Permissions;

[Obsolete("Old F# permission model")]
public abstract class
    PermissionTarget : IEquatable<PermissionTarget>
{
    public abstract bool Equals(PermissionTarget? other);

    public abstract object GetValue();
}
