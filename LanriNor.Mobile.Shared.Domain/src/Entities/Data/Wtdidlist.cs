/*
 * Row holding a Wtguid text and an int Id, tied by AppUserId to an AppUser marked null!, with a
 * non-null Pts time and three optional text parameters.
 */
using System;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Wtdidlist : Entity
{
    public string Wtguid { get; set; } = null!;

    public int Id { get; set; }

    public int AppUserId { get; set; }

    public DateTime Pts { get; set; }

    public string? Param1 { get; set; }

    public string? Param2 { get; set; }

    public string? Param3 { get; set; }

    public virtual AppUser AppUser { get; set; } = null!;
}
