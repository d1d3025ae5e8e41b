/*
 * Request shapes for tool-list edits: adding a component or a tool to a list, creating a list
 * header, and changing one list item. Their property names and types match the like-named ones on
 * ToolListAddOn, ToolList and ToolLists, so values can be copied field by field.
 */
namespace LanriNor.Mobile.Shared.Domain.Dtos.ToolList;

public class AddComponentToListDto
{
    public int ToolListNr { get; set; }

    public int ApartId { get; set; }
}

public class AddToolToListDto
{
    public int ToolListNr { get; set; }

    public int ToolNr { get; set; }
}

public class CreateToolListDto
{
    /// <summary>
    /// Starts as an empty string, so a request that leaves out Ident gives "" rather than null;
    /// Descript and MachineNr stay null when absent.
    /// </summary>
    public string Ident { get; set; } = string.Empty;

    public string? Descript { get; set; }

    public int? MachineNr { get; set; }
}

public class UpdateToolListItemDto
{
    /// <summary>
    /// Identifies the item by the same Nr as ToolList; there is no ToolListNr, ToolNr or Pos here,
    /// so this shape carries no new list, tool or position for the item.
    /// </summary>
    public int Nr { get; set; }

    public int? T { get; set; }

    public int? D { get; set; }

    public int? H { get; set; }

    public int? D2 { get; set; }

    public int? H2 { get; set; }

    public int? D3 { get; set; }

    public int? H3 { get; set; }

    /// <summary>
    /// Unlike the nullable ints, S, Revolver and the plain float fields cannot be null, so a new
    /// instance holds 0 for them.
    /// </summary>
    public short S { get; set; }

    public float Time { get; set; }

    public float OperatingTime { get; set; }

    public float ToolQuantity { get; set; }

    public float Size { get; set; }

    public short Revolver { get; set; }

    public int? Station { get; set; }

    public int? Orientation { get; set; }

    public int? Speed { get; set; }

    public float? Feed { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }
}
