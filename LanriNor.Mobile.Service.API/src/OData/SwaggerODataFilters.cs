using Microsoft.AspNetCore.OData.Query;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace LanriNor.Mobile.Service.API.OData;

public sealed class DefaultStringComparer : IComparer<string>
{
    public int Compare(string? x, string? y) => string.CompareOrdinal(x, y);
}

/// <summary>
/// Leaves the ODataQueryOptions parameter out of the documented operation: it is bound from the
/// $-query options, not from a parameter of its own.
/// </summary>
public sealed class OpenApiOperationIgnoreFilter : IOperationFilter
{
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        var ignored = context.ApiDescription.ParameterDescriptions
            .Where(p => p.Type is not null && typeof(ODataQueryOptions).IsAssignableFrom(p.Type)
                        || p.ModelMetadata?.ContainerType is { } c && typeof(ODataQueryOptions).IsAssignableFrom(c))
            .Select(p => p.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        if (ignored.Count == 0 || operation.Parameters is null) return;
        foreach (var parameter in operation.Parameters.Where(p => ignored.Contains(p.Name!)).ToList())
        {
            operation.Parameters.Remove(parameter);
        }
    }
}
