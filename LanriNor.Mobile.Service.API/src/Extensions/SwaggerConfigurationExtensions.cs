/*
 * Registers and serves the Swagger documents for the versioned API. AddSwaggerConfiguration sets
 * up tags, how actions are assigned to documents, schema ids and order, enum names, XML comments,
 * and a Bearer scheme required on operations. UseSwaggerUi publishes one JSON endpoint and UI
 * entry per allowed API version. Both build document names as group name, " v", then version, so
 * the two must stay in step.
 */
using Asp.Versioning.ApiExplorer;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.Annotations;
using Swashbuckle.AspNetCore.SwaggerGen;
using System.Reflection;
using System.Text.Json.Nodes;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.API.OData;

namespace LanriNor.Mobile.Service.API.Extensions;

internal static class SwaggerConfigurationExtensions
{
    internal static IServiceCollection AddSwaggerConfiguration(this IServiceCollection services)
    {
        services.AddEndpointsApiExplorer();
        services.AddSwaggerGen(options =>
        {
            options.DescribeAllParametersInCamelCase();
            options.SchemaFilter<EnumSchemaFilter>();
            AddBearerAuthSupport(options);
            options.TagActionsBy(api =>
            {
                // Tags come from SwaggerOperation attributes on the action, de-duplicated and
                // sorted. An action with none falls back to its controller name, for example
                // Categories.
                var tags = api.ActionDescriptor.EndpointMetadata.OfType<SwaggerOperationAttribute>()
                    .SelectMany(attr => (IReadOnlyCollection<string?>)attr.Tags)
                    .Distinct().OrderBy(x => x)
                    .ToArray();

                if (tags.Length == 0)
                {
                    tags = [api.ActionDescriptor.RouteValues["controller"]];
                }

                return tags;
            });
            options.DocInclusionPredicate((docName, apiDesc) =>
            {
                // An action without an API version counts as 1.0. It is included only when its
                // group name plus version matches the document name exactly.
                var version = apiDesc.ApiVersion?.ToString() ?? "1.0";
                return $"{apiDesc.GroupName} v{version}" == docName;
            });
            options.SortSchemasWith(new DefaultStringComparer());
            options.DocumentFilter<TagSortingDocumentFilter>();
            // Full type names keep types that share a short name in different namespaces from
            // getting the same schema id.
            options.SchemaGeneratorOptions.SchemaIdSelector = (type) => type.FullName!;
            options.OperationFilter<OpenApiOperationIgnoreFilter>();
            var xmlFile = $"{Assembly.GetExecutingAssembly().GetName().Name}.xml";
            var xmlPath = Path.Combine(AppContext.BaseDirectory, xmlFile);
            options.IncludeXmlComments(xmlPath, includeControllerXmlComments: true);

            options.EnableAnnotations();
        });

        return services;
    }

    internal static IApplicationBuilder UseSwaggerUi(this IApplicationBuilder app)
    {
        var provider = app.ApplicationServices.GetRequiredService<IApiVersionDescriptionProvider>();

        app.UseSwagger(c =>
        {
            c.RouteTemplate = "/swagger/{documentname}/swagger.json";
        });

        app.UseSwaggerUI(options =>
        {
            options.DisplayRequestDuration();
            options.DocExpansion(Swashbuckle.AspNetCore.SwaggerUI.DocExpansion.None);
            options.DocumentTitle = "LanriNor WebApp API";

            foreach (var description in provider.ApiVersionDescriptions.Where(x => x.IsAllowedVersion()))
            {
                var name = $"{description.GroupName} v{description.ApiVersion}";
                // The tick count is read once when this configuration runs, so the document URL
                // changes between runs of the app and a browser won't reuse a cached document from
                // an earlier run.
                options.SwaggerEndpoint($"/swagger/{name}/swagger.json?v={DateTime.UtcNow.Ticks}", name);
            }
        });

        return app;
    }


    private static void AddBearerAuthSupport(SwaggerGenOptions options)
    {
        // The scheme name Bearer must match the reference built in
        // CreateOpenApiSecurityRequirement.
        options.AddSecurityDefinition("Bearer", new OpenApiSecurityScheme
        {
            In = ParameterLocation.Header,
            Name = "Authorization",
            Description = "JWT Authorization header using the Bearer scheme. " +
                          "\\r\\n\\r\\n " +
                          "Enter 'Bearer' [space] and then your token in the text input below. " +
                          "\\r\\n\\r\\n" +
                          "Example: 'Bearer 12345abcdef'",
            Type = SecuritySchemeType.Http,
            Scheme = "Bearer",
            BearerFormat = "JWT"
        });

        options.AddSecurityRequirement(CreateOpenApiSecurityRequirement());
    }

    private static Func<OpenApiDocument, OpenApiSecurityRequirement> CreateOpenApiSecurityRequirement()
    {
        // The requirement is built per document so the scheme reference resolves against that
        // document. The empty list means no scopes are required.
        return document => new OpenApiSecurityRequirement
        {
            [new OpenApiSecuritySchemeReference("Bearer", document)] = []
        };
    }

    private sealed class EnumSchemaFilter : ISchemaFilter
    {
        public void Apply(IOpenApiSchema schema, SchemaFilterContext context)
        {
            if (context.Type.IsEnum)
            {
                // Existing values are replaced by the enum's member names, so enums appear as
                // strings. If schema.Enum is null, nothing is added.
                schema.Enum?.Clear();

                Enum.GetNames(context.Type).ToList()
                    .ForEach(n => schema.Enum?.Add(JsonValue.Create(n)));
            }
        }
    }

    private sealed class TagSortingDocumentFilter : IDocumentFilter
    {
        public void Apply(OpenApiDocument swaggerDoc, DocumentFilterContext context)
        {
            // When no tags were declared, they are rebuilt from the distinct tag names used by the
            // operations. In either case, the tags are then ordered by name.
            if (swaggerDoc.Tags == null
                || swaggerDoc.Tags.Count == 0)
            {
                swaggerDoc.Tags = swaggerDoc.Paths.Values
                    .SelectMany(p => p.Operations!.Values)
                    .SelectMany(op => op.Tags!)
                    .Select(t => t.Name!)
                    .Distinct()
                    .Select(n => new OpenApiTag { Name = n })
                    .ToHashSet();
            }

            swaggerDoc.Tags = swaggerDoc.Tags
                .OrderBy(t => t.Name)
                .ToHashSet();
        }
    }
}
