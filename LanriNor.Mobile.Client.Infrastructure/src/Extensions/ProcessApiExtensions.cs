/*
 * Builds query strings for job and duplo list requests on a Flurl Url. Each method returns the url
 * untouched for a null request. Otherwise it sets a parameter only for a filter that has a value
 * or a non-empty collection. SetQueryParam replaces an existing parameter of the same name, so
 * calling a method twice does not add a second copy.
 */
using Flurl;
using LanriNor.Mobile.Client.Application.Http.Process;

namespace LanriNor.Mobile.Client.Infrastructure.Extensions;

internal static class ProcessApiExtensions
{
    internal static Url AppendJobsQueryUriString(this Url url, JobsRequest? jobsRequest)
    {
        if (jobsRequest == null)
        {
            return url;
        }

        if (jobsRequest.RCState != null)
        {
            url = url.SetQueryParam("RCState", jobsRequest.RCState.Value, NullValueHandling.Remove);
        }

        if (jobsRequest.NCFolderNrs.Count > 0)
        {
            url = url.SetQueryParam("NCFolderNrs", jobsRequest.NCFolderNrs, NullValueHandling.Remove);
        }

        if (jobsRequest.LocationId != null)
        {
            url = url.SetQueryParam("LocationId", jobsRequest.LocationId, NullValueHandling.Remove);
        }

        return url;
    }

    internal static Url AppendDuplosQueryUriString(this Url url, ToolDuploRequest? duploRequest)
    {
        if (duploRequest == null)
        {
            return url;
        }

        if (duploRequest.JobStatus.Count > 0)
        {
            // Flurl expands a collection value into repeated parameters, so a JobStatus with two
            // entries gives JobStatus=a&JobStatus=b.
            url = url.SetQueryParam("JobStatus", duploRequest.JobStatus.ToList(), NullValueHandling.Remove);
        }

        if (duploRequest.JobIds.Count > 0)
        {
            url = url.SetQueryParam("JobIds", duploRequest.JobIds.ToList(), NullValueHandling.Remove);
        }

        if (duploRequest.LocationId != null)
        {
            url = url.SetQueryParam("LocationId", duploRequest.LocationId, NullValueHandling.Remove);
        }

        // HasCurrentDuplo exists only on the LocationPlaceDuploRequest subtype, so this check adds
        // it just for that kind of request.
        if (duploRequest is LocationPlaceDuploRequest locationPlaceDuploRequest)
        {
            if (locationPlaceDuploRequest.HasCurrentDuplo != null)
            {
                // bool.ToString gives "True" or "False", and lowering it sends "true" or "false".
                url = url.SetQueryParam("HasCurrentDuplo", locationPlaceDuploRequest.HasCurrentDuplo.Value.ToString().ToLower(), false, NullValueHandling.Remove);
            }
        }

        return url;
    }
}
