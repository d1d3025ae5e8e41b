/*
 * Holds main and minor version numbers, a release date, a language and two CatDownComp version
 * numbers; the class shows no key property.
 */
using System;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class WtData : Entity
{
    public short MainVersion { get; set; }

    public short Version { get; set; }

    public DateTime? Release { get; set; }

    public string? Language { get; set; }

    public short CatDownCompMainVersion { get; set; }

    public short CatDownCompVersion { get; set; }
}
