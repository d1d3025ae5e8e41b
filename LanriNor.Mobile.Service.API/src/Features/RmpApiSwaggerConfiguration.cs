using Asp.Versioning.ApiExplorer;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;
using System.Linq;
using LanriNor.Mobile.Service.API.Extensions;


// Configures the Swagger generation options.
// This allows API versioning to define a Swagger document per API version after the
// service provider version is available.
// This way, Swagger will separate versions into tabs, so we can see all the methods available for every
// API version.
namespace LanriNor.Mobile.Service.API.Features;

public class RmpApiSwaggerConfiguration(IApiVersionDescriptionProvider provider) : IConfigureOptions<SwaggerGenOptions>
{
    /// <summary>
    /// Only descriptions passing IsAllowedVersion get a document; the rest are left out of Swagger.
    /// </summary>
    public void Configure(SwaggerGenOptions options)
    {
        // add a swagger document for each discovered API version
        foreach (var description in provider.ApiVersionDescriptions.Where(x => x.IsAllowedVersion()))
        {
            // The name serves as both document key and title, so group "v1.1" with version 1.1
            // gives "v1.1 v1.1".
            var name = $"{description.GroupName} v{description.ApiVersion}";
            options.SwaggerDoc(name, new OpenApiInfo { Title = name, Version = description.ApiVersion.ToString() });
        }
    }
}
