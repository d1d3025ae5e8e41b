/*
 * One data row: an integer foreign key plus column values keyed by string, where any value may be
 * null.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Client.Application.Http.GridExtension;

public class GridExtensionDataRowDto
{
    public int ForeignKeyValue { get; set; }

    public Dictionary<string, object?> Data { get; set; } = new();
}
