/*
 * Declares an obsolete, equatable permission target that exposes its value as object, and rights
 * numbered in steps of ten.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Permissions;

[Obsolete("Old F# permission model")]
public interface IPermissionTarget : IEquatable<IPermissionTarget>
{
    object GetValue();
}

public enum Right
{
    NoRight = 0,
    Read = 10,
    Update = 20,
    Create = 30,
    Delete = 40
}
