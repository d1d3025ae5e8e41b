/*
 * Carries an optional state, a sequence of folder numbers and an optional location id as one
 * value.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Service.Application.Dtos
{
    public class JobDto
    {
        public JobDto(short? rcState, IEnumerable<int> ncFolderNrs, int? locationId)
        {
            RCState = rcState;
            // A null sequence becomes an empty list, so callers can enumerate it right after
            // construction without a null check.
            NCFolderNrs = ncFolderNrs == null ? new List<int>() : ncFolderNrs;
            LocationId = locationId;
        }


        public short? RCState { get; set; }

        public IEnumerable<int> NCFolderNrs { get; set; } = new List<int>();

        public int? LocationId { get; set; }
    }
}
