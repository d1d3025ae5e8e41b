/*
 * Filter criteria of job statuses, job ids and an optional location, which only this class can
 * reassign.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Service.Application.Dtos.Process
{
    public class ToolDuploDto
    {
        public ToolDuploDto(
            ICollection<int> jobStatus,
            ICollection<int> jobIds,
            int? locationId = null)
        {
            // Null inputs leave the lists empty; elements are copied, so later changes to the
            // caller's collections do not show here.
            if (jobStatus != null) JobStatus.AddRange(jobStatus);
            if (jobIds != null) JobIds.AddRange(jobIds);

            LocationId = locationId;
        }

        public List<int> JobStatus { get; private set; } = new List<int>();

        public List<int> JobIds { get; private set; } = new List<int>();

        public int? LocationId { get; private set; }
    }
}
