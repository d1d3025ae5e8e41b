/*
 * Holds optional job filters: a state, a location id and folder numbers that start empty.
 */
namespace LanriNor.Mobile.Client.Application.Http.Process;

public class JobsRequest
{
    public List<int> NCFolderNrs { get; private set; } = [];

    public JobsRequest()
    {
    }

    public JobsRequest(short? rcState, IEnumerable<int> ncFolderNrs, Int32? locationId)
    {
        RCState = rcState;
        // A null sequence is skipped, leaving the list empty.
        if (ncFolderNrs is not null)
            NCFolderNrs.AddRange(ncFolderNrs);
        LocationId = locationId;
    }

    public short? RCState { get; set; }
    public Int32? LocationId { get; set; }
}
