/*
 * Holds an optional location id and two job filter lists that start empty.
 */
namespace LanriNor.Mobile.Client.Application.Http.Process;

public class ToolDuploRequest
{
    public int? LocationId { get; set; }

    public ICollection<int> JobStatus { get; set; } = new List<int>();
    public ICollection<int> JobIds { get; set; } = new List<int>();
}
