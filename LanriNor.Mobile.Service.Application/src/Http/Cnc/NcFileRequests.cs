/*
 * Maps HTTP request models for NC files and folders to application DTOs, handing each field to the
 * DTO constructor.
 */
using LanriNor.Mobile.Service.Application.Dtos.Cnc;

namespace LanriNor.Mobile.Service.Application.Http.Cnc
{
    public static class NcFileUpdateRequestExtensions
    {
        public static NcFileUpdateDto ToDto(this Mobile.Shared.Domain.Dtos.Cnc.NcFileUpdateRequest request)
        {
            // Arguments are positional, so their order must follow the NcFileUpdateDto
            // constructor; swapping two string fields would still compile.
            return new NcFileUpdateDto(
                request.Comment,
                request.Content,
                request.Name,
                request.RCState,
                request.RCChangeReason);
        }
    }

    public class NcFolderRequest
    {
        public short? RCState { get; set; }

        /// <summary>
        /// Null when the client sends no job ids; it is handed to the DTO as is.
        /// </summary>
        public int[]? JobIds { get; set; }

        public string? FileName { get; set; }
    }

    public static class NcFolderRequestExtensions
    {
        public static NcFolderDto ToDto(this NcFolderRequest request)
        {
            return new NcFolderDto(
                request.RCState,
                request.JobIds,
                request.FileName);
        }
    }
}
