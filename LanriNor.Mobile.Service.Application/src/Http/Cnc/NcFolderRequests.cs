/*
 * Request model for updating an NC folder, where every field is optional, plus an extension that
 * maps it to NcFolderUpdateDto.
 */
using LanriNor.Mobile.Service.Application.Dtos.Cnc;

namespace LanriNor.Mobile.Service.Application.Http.Cnc
{
    public class NcFolderUpdateRequest
    {
        public int? NcfolderStatusNr { get; set; }

        public short? RCState { get; set; }

        public string? RCChangeReason { get; set; }

        public string? Rem { get; set; }
    }

    public static class NcFolderUpdateRequestExtensions
    {
        public static NcFolderUpdateDto ToDto(this NcFolderUpdateRequest request)
        {
            // Fields are passed positionally, so this order must follow the NcFolderUpdateDto
            // constructor.
            return new NcFolderUpdateDto(
                request.NcfolderStatusNr,
                request.RCState,
                request.RCChangeReason,
                request.Rem);
        }
    }
}
