/*
 * Connects an NcobjectType to an NcobjectVerb with a Parameter string under its own Nr, and lists
 * the role entries that refer to this pairing.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcobjectTypeVerb : Entity
{
    public int Nr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public int NcobjectVerbNr { get; set; }

    public string Parameter { get; set; }

    public virtual NcobjectType NcobjectTypeNrNavigation { get; set; }

    public virtual NcobjectVerb NcobjectVerbNrNavigation { get; set; }

    public virtual ICollection<NcroleObjectTypeVerb> NcroleObjectTypeVerbs { get; set; } = new List<NcroleObjectTypeVerb>();
}
