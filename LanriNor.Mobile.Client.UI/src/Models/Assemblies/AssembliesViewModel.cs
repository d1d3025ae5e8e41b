/*
 * View models for a list of tool assemblies and for the parts inside one, each built from a data
 * entity by an extension method.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Assemblies;

public class AssembliesViewModel
{
    public int Nr { get; set; }
    public int? TNumber { get; set; }
    public string? Descript { get; set; }
    public string? Design { get; set; }
    public string? Sort { get; set; }
    public string? Remark { get; set; }
    public string? Drawing { get; set; }
    public DateTime? GDate { get; set; }
    public DateTime? MDate { get; set; }
}

public class AssemblyPartViewModel
{
    public short Nr { get; set; }
    public string? ImageSrc { get; set; }
    public string? Uid { get; set; }
    public string? Descript { get; set; }
    public string? Mid { get; set; }
    public int? Unr { get; set; }
    public string? Design { get; set; }
}

public static class AssemblyExtensions
{
    /// <summary>
    /// Rem goes to Remark and Gdate/Mdate to GDate/MDate; Drawing is not among the copied fields,
    /// so it keeps its default.
    /// </summary>
    public static AssembliesViewModel ToViewModel(this Tool tool) => new()
    {
        Nr = tool.Nr, TNumber = tool.TNumber, Descript = tool.Descript, Design = tool.Design, Sort = tool.Sort,
        Remark = tool.Rem, GDate = tool.Gdate, MDate = tool.Mdate
    };

    /// <summary>
    /// The part's Adapt value is used as ImageSrc; the other fields keep their names.
    /// </summary>
    public static AssemblyPartViewModel ToAssemblyPartViewModel(this Part part) => new()
    {
        Nr = part.Nr, ImageSrc = part.Adapt, Uid = part.Uid, Descript = part.Descript, Mid = part.Mid, Unr = part.Unr,
        Design = part.Design
    };
}
