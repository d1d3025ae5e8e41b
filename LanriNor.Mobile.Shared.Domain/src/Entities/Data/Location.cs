/*
 * Models a node in a tree of locations: UpLocationId and UpLocation point at the parent, and
 * Children holds the nodes below it. A location also links to its type, an account, a machine, an
 * NC machine and a JobMaster. It can point at other locations as its ToolCrib and ToolCart, and
 * InverseToolCrib and InverseToolCart list the locations that point back at it. The places inside
 * it, the tool duplos currently or previously at it, and the jobs tied to it are held in the
 * remaining collections.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Location : Entity
{
    public int LocationId { get; set; }

    public string Name { get; set; }

    public string Address { get; set; }

    /// <summary>
    /// Null means the location has no parent above it.
    /// </summary>
    public int? UpLocationId { get; set; }

    public int? StorageLocationId { get; set; }

    public int LocationTypeId { get; set; }

    public int? AccountNr { get; set; }

    public int? MachineType { get; set; }

    public int? ToolCribId { get; set; }

    public int? ToolCartId { get; set; }

    public int? NcmachineNr { get; set; }

    public int? JobMasterId { get; set; }

    public int IsRevolverNr { get; set; }

    public int Dimensions { get; set; }

    public bool MeasuredTools { get; set; }

    public bool JustParts { get; set; }

    public int RealPlaces { get; set; }

    public int? Overload { get; set; }

    public byte[] LocationPic { get; set; }

    public virtual Account AccountNrNavigation { get; set; }

    public virtual JobMaster JobMaster { get; set; }

    public virtual LocationType LocationType { get; set; }

    public virtual Machine MachineTypeNavigation { get; set; }

    public virtual Ncmachine NcmachineNrNavigation { get; set; }

    public virtual ICollection<Location> InverseToolCart { get; set; } = new List<Location>();

    public virtual ICollection<Location> InverseToolCrib { get; set; } = new List<Location>();

    public virtual ICollection<JobDuplo> JobDuplos { get; set; } = new List<JobDuplo>();

    public virtual ICollection<Job> JobMlocations { get; set; } = new List<Job>();

    public virtual ICollection<Job> JobToolCarts { get; set; } = new List<Job>();

    public virtual ICollection<LocationPlace> LocationPlaces { get; set; } = new List<LocationPlace>();

    public virtual ICollection<ToolDuplo> ToolDuplosCurLocNavigation { get; set; } = new List<ToolDuplo>();

    public virtual ICollection<ToolDuplo> ToolDuplosPrevLocNavigation { get; set; } = new List<ToolDuplo>();

    public virtual Location ToolCart { get; set; }

    public virtual Location ToolCrib { get; set; }

    public Location UpLocation { get; set; }

    /// <summary>
    /// Starts as an empty list, so children can be added to a new instance without a null check; a
    /// setter can still replace it with null.
    /// </summary>
    public virtual ICollection<Location> Children { get; set; } = new List<Location>();
}
