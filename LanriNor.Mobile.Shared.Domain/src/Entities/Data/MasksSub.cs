/*
 * Holds a sub-entry of a Mask, found through the short MaskNr, with its own code, picture bytes
 * and a nullable DummyTs. It lists the part defaults, dimmings and validations that use it.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class MasksSub : Entity
{
    public short Nr { get; set; }

    public short MaskNr { get; set; }

    public string MasksSubCode { get; set; }

    public byte[] MasksSubPic { get; set; }

    public DateTime? DummyTs { get; set; }

    public virtual Mask MaskNrNavigation { get; set; }

    public virtual ICollection<PartsDefault> PartsDefaults { get; set; } = new List<PartsDefault>();

    public virtual ICollection<PartsDimming> PartsDimmings { get; set; } = new List<PartsDimming>();

    public virtual ICollection<PartsValidation> PartsValidations { get; set; } = new List<PartsValidation>();
}
