/*
 * Carries an optional location id and lists of job statuses and job ids, both starting empty.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class ToolDuploRequest
{
    public int? LocationId { get; set; }
    public ICollection<int> JobStatus { get; set; } = [];
    public ICollection<int> JobIds { get; set; } = [];
}
