/*
 * Second class level; ClassGroup1Nr names its first-level group.
 */
namespace LanriNor.Mobile.Shared.Domain.Dtos.Classes;

public class ClassGroups2Dto
{
    public int Nr { get; set; }

    public string Name { get; set; } = string.Empty;

    public int ClassGroup1Nr { get; set; }
}
