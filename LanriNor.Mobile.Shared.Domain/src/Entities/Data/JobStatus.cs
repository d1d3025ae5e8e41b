/*
 * Pairs a status Id with its Caption and lists the Jobs that carry that status.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class JobStatus : Entity
{
    public int Id { get; set; }

    public string Caption { get; set; }

    public virtual ICollection<Job> Jobs { get; set; } = new List<Job>();
}
