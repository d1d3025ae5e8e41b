/*
 * Positional record grouping optional width, height and quality values, each of which may be null.
 */
namespace LanriNor.Mobile.Client.Application.Http.Tools;

public record ToolImageRequest(int? Width, int? Height, int? Quality);
