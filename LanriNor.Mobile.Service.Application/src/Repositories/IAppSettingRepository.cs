using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories
{
    /// <summary>
    /// Settings are exposed for querying only; this contract offers no way to change them.
    /// </summary>
    public interface IAppSettingRepository
    {
        /// <summary>
        /// Gets the <see cref="AppSetting"/> entries based on the specified OData query options.
        /// </summary>
        /// <param name="options">The <see cref="ODataQueryOptions{AppSetting}"/>.</param>
        /// <returns>Returns the <see cref="ODataResult"/>.</returns>
        ODataResult GetSettings(ODataQueryOptions<AppSetting> options);
    }
}
