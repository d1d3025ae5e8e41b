namespace LanriNor.Mobile.Shared.Domain.Dtos.Classes;

/// <summary>
/// Third class level; Nr 0 means a new class.
/// </summary>
public class ClassDto
{
    public int Nr { get; set; }

    public string Name { get; set; } = string.Empty;

    public string? Comment { get; set; }

    public int ClassGroup2Nr { get; set; }
}
