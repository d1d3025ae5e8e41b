/*
 * Response record carrying a single integer Id.
 */
namespace LanriNor.Mobile.Client.Application.Http.ExternalProcess;

public record ExternalProcessIdResponse(int Id);
