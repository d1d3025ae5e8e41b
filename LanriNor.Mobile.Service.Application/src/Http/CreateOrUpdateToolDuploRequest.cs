/*
 * Holds the fields of a tool duplo to create or update, and one extension method copies them into
 * the application DTO.
 */
using LanriNor.Mobile.Service.Application.Dtos.Process;

namespace LanriNor.Mobile.Service.Application.Http;

public class CreateOrUpdateToolDuploRequest
{
    public int Id { get; set; }
    public int ToolNr { get; set; }
    public int DuploNr { get; set; }
    public int T { get; set; }
    public float ToolLife { get; set; }
    public string? How { get; set; }
    public int? DefPlace { get; set; } = null;
    public int? CurPlace { get; set; } = null;
    public int? CurLoc { get; set; } = null;
    public string? UniqueText { get; set; } = null;
}

public static class CreateOrUpdateToolDuploRequestExtensions
{
    public static CreateOrUpdateToolDuploDto ToDto(this CreateOrUpdateToolDuploRequest request)
    {
        // Arguments are positional, and UniqueText is passed before DefPlace, CurPlace and CurLoc,
        // unlike the property order above, so any reordering on either side must be mirrored in
        // this call.
        return new CreateOrUpdateToolDuploDto(
            request.Id,
            request.ToolNr,
            request.DuploNr,
            request.T,
            request.ToolLife,
            request.How,
            request.UniqueText,
            request.DefPlace,
            request.CurPlace,
            request.CurLoc
        );
    }
}
