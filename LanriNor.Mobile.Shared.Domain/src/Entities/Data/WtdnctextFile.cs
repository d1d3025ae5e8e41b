/*
 * Stores one TextLine under a Wtguid with an Nr and a Pts time; none of the four is nullable, and
 * there are no links.
 */
using System;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class WtdnctextFile : Entity
{
    public string Wtguid { get; set; } = null!;

    public int Nr { get; set; }

    public DateTime Pts { get; set; }

    public string TextLine { get; set; } = null!;
}
