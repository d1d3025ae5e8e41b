/*
 * Request body with an optional RC state, job ids and file name, each null when not given.
 */
namespace LanriNor.Mobile.Client.Application.Http.Cnc;

public class NcFolderRequest
{
    public short? RCState { get; set; }

    public int[]? JobIds { get; set; }

    public string? FileName { get; set; }
}
