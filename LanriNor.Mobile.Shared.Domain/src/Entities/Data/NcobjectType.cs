/*
 * Describes a kind of NC object file: caption, server application settings, file extension, naming
 * and length rules, format, icon and usage flags. Machines attach editors, paths and ports per
 * type, files carry their type, and verbs and role entries link to it through its collections.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcobjectType : Entity
{
    public int Nr { get; set; }

    public string Caption { get; set; }

    public string Descript { get; set; }

    public short ServerAppType { get; set; }

    public string ServerAppName { get; set; }

    public short InternalServerType { get; set; }

    public string FileExtension { get; set; }

    /// <summary>
    /// Each naming setting comes with a Fixed flag: FileNameType pairs with FileNameTypeFixed, and
    /// FileNameLengthMax with FileNameLengthFixed.
    /// </summary>
    public short FileNameType { get; set; }

    public bool FileNameTypeFixed { get; set; }

    public short FileNameLengthMax { get; set; }

    public bool FileNameLengthFixed { get; set; }

    public short FileFormat { get; set; }

    public bool EnableRctool { get; set; }

    public byte[] FileIcon { get; set; }

    public bool UseOnCopy { get; set; }

    public bool UseFile { get; set; }

    public DateTime? DummyTs { get; set; }

    /// <summary>
    /// Unlike UseOnCopy and UseFile, this flag is nullable and can be left unset.
    /// </summary>
    public bool? UseOnExport { get; set; }

    public virtual ICollection<NcmachineEditor> NcmachineEditors { get; set; } = new List<NcmachineEditor>();

    public virtual ICollection<NcmachinePath> NcmachinePaths { get; set; } = new List<NcmachinePath>();

    public virtual ICollection<NcobjectTypeVerb> NcobjectTypeVerbs { get; set; } = new List<NcobjectTypeVerb>();

    public virtual ICollection<NcobjectsFile> NcobjectsFiles { get; set; } = new List<NcobjectsFile>();

    public virtual ICollection<Ncport> Ncports { get; set; } = new List<Ncport>();

    public virtual ICollection<NcroleObjectType> NcroleObjectTypes { get; set; } = new List<NcroleObjectType>();
}
