/*
 * Holds one tool record: description and sorting text, many float measurements, the C1 to C15 text
 * slots, optional drawing bytes, dates, flags, and references to a class, coolent type, machine,
 * mask, note and stock state. Ten collections link the tool to related rows such as list items,
 * add-ons, parts, ToolDuplo rows and multi-tool pairs. Non-nullable value properties start at 0 or
 * false on a new instance, while nullable ones use null for no value.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Tool : Entity
{
    /// <summary>
    /// ToolAddOn, ToolList, ToolPart and ToolDuplo hold a ToolNr, and ToolMulti holds a MasterNr
    /// and a SubNr, each next to a reference of type Tool.
    /// </summary>
    public int Nr { get; set; }

    /// <summary>
    /// MachineNr is nullable and so is MachineNrNavigation, so a tool need not be tied to a
    /// machine.
    /// </summary>
    public int? MachineNr { get; set; }

    public string? Descript { get; set; }

    public string? Design { get; set; }

    public string? Sort { get; set; }

    public string? KeyWord { get; set; }

    public bool Coolent { get; set; }

    public bool CenterCut { get; set; }

    public short Sense { get; set; }

    public float Dmc { get; set; }

    public float Width { get; set; }

    public float Length { get; set; }

    public float Clength { get; set; }

    public float Cradius { get; set; }

    public float Cwidth { get; set; }

    public float Carc { get; set; }

    public float CmainArc { get; set; }

    public float Da { get; set; }

    public float Ds { get; set; }

    public float Dp { get; set; }

    public float La { get; set; }

    public float G { get; set; }

    public float P { get; set; }

    public float Xc { get; set; }

    public float V2 { get; set; }

    public float V3 { get; set; }

    public short Teeth { get; set; }

    public string? Rem { get; set; }

    public int? ClassNr { get; set; }

    public float Weight { get; set; }

    public float Price { get; set; }

    public short StockState { get; set; }

    public DateTime? Gdate { get; set; }

    public DateTime? Mdate { get; set; }

    public string? Msign { get; set; }

    public bool Transferred { get; set; }

    public bool Locked { get; set; }

    /// <summary>
    /// A three-state bool?, so null is kept apart from false.
    /// </summary>
    public bool? Preferred { get; set; }

    public string? UserId { get; set; }

    public string? OldName { get; set; }

    public string? ReplacedBy { get; set; }

    public float X1 { get; set; }

    public float Z1 { get; set; }

    public float Z1a { get; set; }

    public float X1a { get; set; }

    public float Z2 { get; set; }

    public float X2 { get; set; }

    public float Z2a { get; set; }

    public float X2a { get; set; }

    public float Z3 { get; set; }

    public float X3 { get; set; }

    public float Size { get; set; }

    public short MaskNr { get; set; }

    public short Orientation { get; set; }

    public float Rcoll { get; set; }

    public float Lcoll { get; set; }

    public string? C1 { get; set; }

    public string? C2 { get; set; }

    public string? C3 { get; set; }

    public string? C4 { get; set; }

    public string? C5 { get; set; }

    public string? C6 { get; set; }

    public string? C7 { get; set; }

    public string? C8 { get; set; }

    public string? C9 { get; set; }

    public string? C10 { get; set; }

    public string? C11 { get; set; }

    public string? C12 { get; set; }

    public string? C13 { get; set; }

    public string? C14 { get; set; }

    public string? C15 { get; set; }

    /// <summary>
    /// Raw drawing bytes; null when no drawing is stored.
    /// </summary>
    public byte[]? Drawing { get; set; }

    public bool NonMetric { get; set; }

    public int? TNumber { get; set; }

    public float ToolLife { get; set; }

    public float WarningThreshold { get; set; }

    /// <summary>
    /// Fmax through AngleB are nullable floats, so an unset value is null rather than the 0 that
    /// the earlier float fields hold on a new instance.
    /// </summary>
    public float? Fmax { get; set; }

    public float? SiemensType { get; set; }

    public float? Stype { get; set; }

    public float? Wk { get; set; }

    public float? X1min { get; set; }

    public float? X1max { get; set; }

    public float? Z1min { get; set; }

    public float? Z1max { get; set; }

    public float? R1min { get; set; }

    public float? R1max { get; set; }

    public float? R1 { get; set; }

    public float? R1measured { get; set; }

    public float? Z0 { get; set; }

    public float? AngleA { get; set; }

    public float? AngleB { get; set; }

    public string? Awv1 { get; set; }

    public string? Focus1 { get; set; }

    public string? Measure1 { get; set; }

    public string? Range1 { get; set; }

    public string? Form1 { get; set; }

    public string? Prog1 { get; set; }

    public string? Absolute1 { get; set; }

    public string? Awv2 { get; set; }

    public string? Focus2 { get; set; }

    public string? Measure2 { get; set; }

    public string? Range2 { get; set; }

    public string? Form2 { get; set; }

    public string? Prog2 { get; set; }

    public string? Absolute2 { get; set; }

    public string? Awv3 { get; set; }

    public string? Focus3 { get; set; }

    public string? Measure3 { get; set; }

    public string? Range3 { get; set; }

    public string? Form3 { get; set; }

    public string? Prog3 { get; set; }

    public string? Absolute3 { get; set; }

    public string? NumberMeasurePoints { get; set; }

    public string? SpecialAdapter { get; set; }

    public DateTime? DummyTs { get; set; }

    public bool Virtual { get; set; }

    public string? ToolInfoLink { get; set; }

    public string? ToolInfoLink1 { get; set; }

    public string? ToolInfoLink2 { get; set; }

    public string? ToolInfoLink3 { get; set; }

    public bool Dmodified { get; set; }

    public int? CoolentType { get; set; }

    public string? Gsign { get; set; }

    public virtual Class? ClassNrNavigation { get; set; }

    public virtual CoolentType? CoolentTypeNavigation { get; set; }

    public virtual Machine? MachineNrNavigation { get; set; }

    public virtual Mask? MaskNrNavigation { get; set; }

    /// <summary>
    /// No key property on Tool matches this reference.
    /// </summary>
    public virtual NoteTool? NoteTool { get; set; }

    /// <summary>
    /// StockState is a non-nullable short and this reference is marked null!, so every tool is
    /// expected to have a TypeOfAssemblyState; null! only silences the nullable warning until the
    /// value is set.
    /// </summary>
    public virtual TypeOfAssemblyState StockStateNavigation { get; set; } = null!;

    /// <summary>
    /// Each collection starts as an empty list, so a new tool can take related items without a null
    /// check.
    /// </summary>
    public virtual ICollection<Camtool> Camtools { get; set; } = new List<Camtool>();

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();

    public virtual ICollection<Rctool> Rctools { get; set; } = new List<Rctool>();

    public virtual ICollection<ToolAddOn> ToolAddOns { get; set; } = new List<ToolAddOn>();

    public virtual ICollection<ToolDuplo> ToolDuplos { get; set; } = new List<ToolDuplo>();

    public virtual ICollection<ToolList> ToolLists { get; set; } = new List<ToolList>();

    /// <summary>
    /// ToolMulti points at two tools, MasterNr and SubNr; these two collections keep this tool's
    /// pairs apart by role, master or sub.
    /// </summary>
    public virtual ICollection<ToolMulti> ToolMultiMasterNrNavigations { get; set; } = new List<ToolMulti>();

    public virtual ICollection<ToolMulti> ToolMultiSubNrNavigations { get; set; } = new List<ToolMulti>();

    public virtual ICollection<ToolPart> ToolParts { get; set; } = new List<ToolPart>();
}
