/*
 * Converts a new-dashboard request into the legacy NewDashboardDto by copying the scalar fields
 * and then appending the dashboard items.
 */
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;
using System.Linq;

namespace LanriNor.Mobile.Service.Application.Http.Dashboard.V1
{
  public static class NewDashboardRequestExtensions
  {
    [System.Obsolete("This DTO belongs to legacy F# application. Do not use it in new code.")]
    public static NewDashboardDto ToDto(this NewDashboardRequest request)
    {
      var dto = new NewDashboardDto()
      {
        Name = request.Name,
        Description = request.Description,
        Configuration = request.Configuration,
        Order = request.Order,
      };

      // Skipped when empty; ToList copies the items before ForEach adds each one to the DTO's
      // collection.
      if (request.DashboardItems.Count > 0)
      {
        request.DashboardItems.ToList().ForEach(x => dto.DashboardItems.Add(x));
      }

      return dto;
    }
  }
}
