using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Shared.Domain.Dtos.CustomDataObjects;

public static class CustomDataDtoExtensions
{
    /// <summary>
    /// Copies the transfer object's fields onto the given entity and returns it; Nr and the
    /// creation/modification stamps are left unchanged.
    /// </summary>
    public static CustomData ToEntity(this CustomDataDto dto, CustomData entity)
    {
        entity.Cnamespace = dto.Cnamespace;
        entity.Cname = dto.Cname;
        entity.Pos = dto.Pos;
        entity.ValC = dto.ValC;
        entity.ValL = dto.ValL;
        entity.ValF = dto.ValF;
        entity.ValB = dto.ValB;
        entity.ValD = dto.ValD;
        entity.PartId = dto.PartId;
        entity.ToolNr = dto.ToolNr;
        entity.ToolListNr = dto.ToolListNr;
        entity.CutDataNr = dto.CutDataNr;
        entity.NcfolderNr = dto.NcfolderNr;
        entity.NcobjectsFilesNr = dto.NcobjectsFilesNr;
        entity.JobId = dto.JobId;
        entity.ToolDuploId = dto.ToolDuploId;
        entity.ToolListToolNr = dto.ToolListToolNr;
        entity.JobDuplosId = dto.JobDuplosId;

        return entity;
    }
}
