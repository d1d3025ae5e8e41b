namespace LanriNor.Mobile.Shared.Domain.Dtos.CustomDataObjects;

/// <summary>
/// The writable fields of a CustomData row. Nr comes from the route or the database, and the
/// Gdate/Guser/Mdate/Muser stamps are set by the server.
/// </summary>
public class CustomDataDto
{
    public string Cnamespace { get; set; } = string.Empty;

    public string Cname { get; set; } = string.Empty;

    public int? Pos { get; set; }

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public double? ValF { get; set; }

    public bool? ValB { get; set; }

    public DateTime? ValD { get; set; }

    public int? PartId { get; set; }

    public int? ToolNr { get; set; }

    public int? ToolListNr { get; set; }

    public int? CutDataNr { get; set; }

    public int? NcfolderNr { get; set; }

    public int? NcobjectsFilesNr { get; set; }

    public int? JobId { get; set; }

    public int? ToolDuploId { get; set; }

    public int? ToolListToolNr { get; set; }

    public int? JobDuplosId { get; set; }
}
