/*
 * Holds one part record: identifying numbers, required text fields, many float measures and bool
 * flags, three match slots plus one MatchM slot, the U and O field series, and navigation
 * properties to related tables. Where a number has a navigation property, a non-null number pairs
 * with a navigation initialised to null!, and a nullable number pairs with a nullable navigation.
 * Collection navigations start as empty lists, while reference navigations stay null until they
 * are assigned or loaded.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Part : Entity
{
    /// <summary>
    /// OwnerNr and Nr are short, range -32768 to 32767, while Id and GroupId are int, and OwnerNr
    /// is paired with OwnerNrNavigation.
    /// </summary>
    public short OwnerNr { get; set; }

    public short Nr { get; set; }

    public int Id { get; set; }

    public int GroupId { get; set; }

    public int? PartPicId { get; set; }

    public short MaskNr { get; set; }

    public int? Uclass { get; set; }

    public int? Unr { get; set; }

    /// <summary>
    /// Mid, KeyWord and Descript are non-nullable but start as null through null!, so a newly
    /// constructed Part holds null in them until they are set.
    /// </summary>
    public string Mid { get; set; } = null!;

    public string KeyWord { get; set; } = null!;

    public string Descript { get; set; } = null!;

    public string? Sort { get; set; }

    public string? Design { get; set; }

    public string? Adapt { get; set; }

    public string? Dinnorm { get; set; }

    public string? Rem1 { get; set; }

    public string? Rem2 { get; set; }

    /// <summary>
    /// The float fields are single precision, about seven significant digits, so a value like
    /// 1234.5678 is kept only approximately.
    /// </summary>
    public float Oprice { get; set; }

    public string? Ostock { get; set; }

    public bool Ostandard { get; set; }

    public string Ounit { get; set; } = null!;

    public int Oquant { get; set; }

    public string? Otext { get; set; }

    public string? Uid { get; set; }

    public string? Urem { get; set; }

    public DateTime? Umdate { get; set; }

    public string? Usign { get; set; }

    public bool Uactiv { get; set; }

    public bool Standard { get; set; }

    public bool Cutter { get; set; }

    public bool AddOn { get; set; }

    public bool NameGiving { get; set; }

    public bool Adapter { get; set; }

    public bool Clutch { get; set; }

    public bool MultiC { get; set; }

    public bool MeasurePoint { get; set; }

    /// <summary>
    /// The first of three match slots with the same shape: a nullable MatchCode number, a short
    /// mode and a min and max float. Slot 2, for example, is MatchC2, MatchCmode2, MatchCmin2 and
    /// MatchCmax2. Each mode navigation is declared non-null even when the slot's code number is
    /// null.
    /// </summary>
    public int? MatchC1 { get; set; }

    public short MatchCmode1 { get; set; }

    public float MatchCmin1 { get; set; }

    public float MatchCmax1 { get; set; }

    public int? MatchC2 { get; set; }

    public short MatchCmode2 { get; set; }

    public float MatchCmin2 { get; set; }

    public float MatchCmax2 { get; set; }

    public int? MatchC3 { get; set; }

    public short MatchCmode3 { get; set; }

    public float MatchCmin3 { get; set; }

    public float MatchCmax3 { get; set; }

    public short Following { get; set; }

    /// <summary>
    /// A fourth slot with a different shape: a nullable code, a mode and one MatchSize1 float
    /// instead of a min and max pair.
    /// </summary>
    public int? MatchM1 { get; set; }

    public short MatchMmode1 { get; set; }

    public float MatchSize1 { get; set; }

    public string? Isonorm { get; set; }

    public bool NonMetric { get; set; }

    public float Dmc { get; set; }

    public string How { get; set; } = null!;

    public bool AdjDm { get; set; }

    public bool Dmchange { get; set; }

    /// <summary>
    /// No check in this class ties Dmmin to Dmmax, or Zmin to Zmax, so any pair of floats can be
    /// stored.
    /// </summary>
    public float Dmmin { get; set; }

    public float Dmmax { get; set; }

    public float Clength { get; set; }

    public float Length { get; set; }

    public float Zinfluence { get; set; }

    public bool AdjZ { get; set; }

    public float Zmin { get; set; }

    public float Zmax { get; set; }

    public float Cwidth { get; set; }

    public float Xinfluence { get; set; }

    public bool AdjArc { get; set; }

    public float CmainArc { get; set; }

    public float CfreeArc { get; set; }

    public float Cradius { get; set; }

    public float Carc { get; set; }

    public short ArcInfluence { get; set; }

    public float Dmconflict { get; set; }

    public float Zconflict { get; set; }

    public float Dmnose { get; set; }

    public float Znose { get; set; }

    public short Teeth { get; set; }

    public float Weight { get; set; }

    /// <summary>
    /// Sense is a required short with a non-null navigation, while SpinDir further down is a
    /// nullable short with a nullable navigation, and both point at TypeOfRotation.
    /// </summary>
    public short Sense { get; set; }

    public bool Coolent { get; set; }

    public bool CenterCut { get; set; }

    /// <summary>
    /// U1 to U9 are non-nullable strings that start as null, whereas O1 to O5 are floats and O6 to
    /// O9 are strings.
    /// </summary>
    public string U1 { get; set; } = null!;

    public string U2 { get; set; } = null!;

    public string U3 { get; set; } = null!;

    public string U4 { get; set; } = null!;

    public string U5 { get; set; } = null!;

    public string U6 { get; set; } = null!;

    public string U7 { get; set; } = null!;

    public string U8 { get; set; } = null!;

    public string U9 { get; set; } = null!;

    public float O1 { get; set; }

    public float O2 { get; set; }

    public float O3 { get; set; }

    public float O4 { get; set; }

    public float O5 { get; set; }

    public string O6 { get; set; } = null!;

    public string O7 { get; set; } = null!;

    public string O8 { get; set; } = null!;

    public string O9 { get; set; } = null!;

    /// <summary>
    /// SpinArc, NeckDia and UseLength are nullable, so null stays distinct from a stored 0.
    /// </summary>
    public float? SpinArc { get; set; }

    public short? SpinDir { get; set; }

    public float? NeckDia { get; set; }

    public float? UseLength { get; set; }

    public string? InfoLink { get; set; }

    public string? InfoLink1 { get; set; }

    public string? InfoLink2 { get; set; }

    public string? InfoLink3 { get; set; }

    /// <summary>
    /// WearPart is a required short whose TypeOfWearPart navigation is declared non-null.
    /// </summary>
    public short WearPart { get; set; }

    public int? PackageSize { get; set; }

    public bool IsUnique { get; set; }

    public float? Yinfluence { get; set; }

    public short? ArcInfluenceX { get; set; }

    public short? ArcInfluenceZ { get; set; }

    /// <summary>
    /// Unlike MaskNr, MasksSubNr has no navigation property on this class.
    /// </summary>
    public short? MasksSubNr { get; set; }

    public DateTime? Gdate { get; set; }

    public string? Gsign { get; set; }

    public virtual ICollection<Action> Actions { get; set; } = new List<Action>();

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();

    public virtual Group Group { get; set; } = null!;

    public virtual ICollection<JobAddOn> JobAddOns { get; set; } = new List<JobAddOn>();

    public virtual Mask MaskNrNavigation { get; set; } = null!;

    public virtual MatchCode? MatchC1Navigation { get; set; }

    public virtual MatchCode? MatchC2Navigation { get; set; }

    public virtual MatchCode? MatchC3Navigation { get; set; }

    public virtual TypeOfMatchMode MatchCmode1Navigation { get; set; } = null!;

    public virtual TypeOfMatchMode MatchCmode2Navigation { get; set; } = null!;

    public virtual TypeOfMatchMode MatchCmode3Navigation { get; set; } = null!;

    public virtual MatchCode? MatchM1Navigation { get; set; }

    public virtual TypeOfMatchMode MatchMmode1Navigation { get; set; } = null!;

    public virtual ICollection<Machine> Machines { get; set; } = new List<Machine>();

    /// <summary>
    /// A single optional reference with no key field on Part, unlike the collections around it.
    /// </summary>
    public virtual NotePart? NotePart { get; set; }

    public virtual Owner OwnerNrNavigation { get; set; } = null!;

    public virtual PartPic? PartPic { get; set; }

    /// <summary>
    /// There are two PartAddOn collections because PartAddOn refers to Part twice, through Part and
    /// Apart, and this Part may sit on either side of a link.
    /// </summary>
    public virtual ICollection<PartAddOn> PartAddOnAparts { get; set; } = new List<PartAddOn>();

    public virtual ICollection<PartAddOn> PartAddOnParts { get; set; } = new List<PartAddOn>();

    public virtual ICollection<Rcpart> Rcparts { get; set; } = new List<Rcpart>();

    public virtual TypeOfRotation SenseNavigation { get; set; } = null!;

    public virtual ICollection<SitePart> SiteParts { get; set; } = new List<SitePart>();

    public virtual TypeOfRotation? SpinDirNavigation { get; set; }

    public virtual Class? UclassNavigation { get; set; }

    public virtual ICollection<ToolAddOn> ToolAddOns { get; set; } = new List<ToolAddOn>();

    public virtual ICollection<ToolListAddOn> ToolListAddOns { get; set; } = new List<ToolListAddOn>();

    public virtual ICollection<ToolPart> ToolParts { get; set; } = new List<ToolPart>();

    public virtual TypeOfWearPart WearPartNavigation { get; set; } = null!;
}
