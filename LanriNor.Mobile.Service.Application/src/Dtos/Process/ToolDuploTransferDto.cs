/*
 * Read-only values for a transfer of one duplo: the user name, optional place and location ids,
 * and the duplo id, all set once in the constructor.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Process
{
    public class ToolDuploTransferDto
    {
        public ToolDuploTransferDto(
            string userName,
            int? placeId,
            int? locationId,
            int duploId)
        {
            UserName = userName;
            PlaceId = placeId;
            LocationId = locationId;
            DuploId = duploId;
        }

        public string UserName { get; }

        public int? PlaceId { get; }

        public int? LocationId { get; }

        public int DuploId { get; }
    }
}
