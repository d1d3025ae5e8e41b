/*
 * First class level: a group number and its name.
 */
namespace LanriNor.Mobile.Shared.Domain.Dtos.Classes;

public class ClassGroups1Dto
{
    public int Nr { get; set; }

    public string Name { get; set; } = string.Empty;
}
