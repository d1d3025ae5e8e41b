/*
 * Positional record holding one tool duplo's fields for a create-or-update request; the place and
 * location fields are nullable.
 */
namespace LanriNor.Mobile.Client.Application.Http.Process;

public record CreateOrUpdateToolDuploRequest(
    int Id,
    int ToolNr,
    int DuploNr,
    int T,
    float ToolLife,
    string How,
    string UniqueText,
    int? DefPlace,
    int? CurPlace,
    int? CurLoc);
