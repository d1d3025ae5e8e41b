/*
 * Job query inputs: NC folder numbers, empty by default, plus an optional state and location.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class JobsRequest
{
    public IEnumerable<int> NCFolderNrs { get; set; } = new List<int>();
    public short? RCState { get; set; }
    public int? LocationId { get; set; }
}
