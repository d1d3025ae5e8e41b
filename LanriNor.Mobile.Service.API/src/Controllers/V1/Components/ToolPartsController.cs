using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

using Serilog;

using LanriNor.Mobile.Service.API.Extensions;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Components
{
    /// <summary>
    /// Controller for tool content information.
    /// </summary>
    public sealed class ToolPartsController : ApiControllerBase
    {
        /// <summary>
        /// OData get tool part relation entries from db context.
        /// </summary>
        /// <param name="options"></param>
        /// <param name="dbContext">The data database context.</param>
        /// <returns>OData result of the selected query.</returns>
        /// <response code="200">Returns a list of all content from given tool</response>
        /// <response code="500">Internal Server Error</response>
        [HttpGet]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolPartList_Read)]
        public ODataResult Get(Microsoft.AspNetCore.OData.Query.ODataQueryOptions<ToolPart> options, [FromServices] WTDataDbContext dbContext)
        {
            var query = dbContext.ToolParts.AsNoTracking();
            return options.Query(query);
        }
    }
}
