using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

using Serilog;

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Components
{
    /// <summary>
    /// Controller for tool list item management.
    /// </summary>
    public sealed class ToolListItemsController : ApiControllerBase
    {
        /// <summary>
        /// OData get all tool list entries.
        /// </summary>
        /// <param name="options"></param>
        /// <param name="dbContext">The data database context.</param>
        /// <returns>OData result of the selected query.</returns>
        /// <response code="200">Returns a list of all tool list entries</response>
        /// <response code="500">Internal Server Error</response>
        [HttpGet]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolListHeaders_Read)]
        public ODataResult Get(Microsoft.AspNetCore.OData.Query.ODataQueryOptions<ToolList> options, [FromServices] WTDataDbContext dbContext)
        {
            var query = dbContext.ToolLists.AsNoTracking();

            return options.Query(query);
        }
    }
}
