/*
 * Describes a mask identified by the short Nr, with a Code and Text and a long run of strings
 * ending in Cmt, among them U1cmt to U9cmt. The sub-masks, parts, part defaults, part validations
 * and tools tied to the mask are listed in its collections.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Mask : Entity
{
    /// <summary>
    /// MasksSub.MaskNr is declared as short too, matching the type of this key.
    /// </summary>
    public short Nr { get; set; }

    public string Code { get; set; }

    public string Text { get; set; }

    public string Midcmt { get; set; }

    public string KeyWordCmt { get; set; }

    public string DesignCmt { get; set; }

    public string SortCmt { get; set; }

    public string AdaptCmt { get; set; }

    public string StandardCmt { get; set; }

    public string CutterCmt { get; set; }

    public string AddOnCmt { get; set; }

    public string NameGivingCmt { get; set; }

    public string AdapterCmt { get; set; }

    public string ClutchCmt { get; set; }

    public string MultiCcmt { get; set; }

    public string MatchCcmt { get; set; }

    public string Dmccmt { get; set; }

    public string AdjDmcmt { get; set; }

    public string DmchangeCmt { get; set; }

    public string DmminCmt { get; set; }

    public string DmmaxCmt { get; set; }

    public string ClengthCmt { get; set; }

    public string LengthCmt { get; set; }

    public string ZinfluenceCmt { get; set; }

    public string AdjZcmt { get; set; }

    public string ZminCmt { get; set; }

    public string ZmaxCmt { get; set; }

    public string CwidthCmt { get; set; }

    public string XinfluenceCmt { get; set; }

    public string AdjArcCmt { get; set; }

    public string CmainArcCmt { get; set; }

    public string CfreeArcCmt { get; set; }

    public string CradiusCmt { get; set; }

    public string CarcCmt { get; set; }

    public string ArcInfluenceCmt { get; set; }

    public string DmnoseCmt { get; set; }

    public string ZnoseCmt { get; set; }

    public string TeethCmt { get; set; }

    public string SenseCmt { get; set; }

    public string CoolentCmt { get; set; }

    /// <summary>
    /// U1cmt to U9cmt form a numbered set of nine; adding a tenth means a new property, since they
    /// are not held in a collection.
    /// </summary>
    public string U1cmt { get; set; }

    public string U2cmt { get; set; }

    public string U3cmt { get; set; }

    public string U4cmt { get; set; }

    public string U5cmt { get; set; }

    public string U6cmt { get; set; }

    public string U7cmt { get; set; }

    public string U8cmt { get; set; }

    public string U9cmt { get; set; }

    public string SpinArcCmt { get; set; }

    public string SpinDirCmt { get; set; }

    public string NeckDiaCmt { get; set; }

    public string UseLengthCmt { get; set; }

    /// <summary>
    /// ZconflictCmt and DmconflictCmt close the list of Cmt strings; all of them are plain strings
    /// with no default, so they start as null.
    /// </summary>
    public string ZconflictCmt { get; set; }

    public string DmconflictCmt { get; set; }

    /// <summary>
    /// Every collection starts as an empty list, so code can add to it on a fresh Mask without a
    /// null check.
    /// </summary>
    public virtual ICollection<MasksSub> MasksSubs { get; set; } = new List<MasksSub>();

    public virtual ICollection<Part> Parts { get; set; } = new List<Part>();

    public virtual ICollection<PartsDefault> PartsDefaults { get; set; } = new List<PartsDefault>();

    public virtual ICollection<PartsValidation> PartsValidations { get; set; } = new List<PartsValidation>();

    public virtual ICollection<Tool> Tools { get; set; } = new List<Tool>();
}
