using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;

namespace LanriNor.Mobile.Client.Starter;

/// <summary>
/// Contains the global using directives and shared imports for the LanriNor Mobile Client Starter Blazor application.
/// </summary>
/// <remarks>This class centralizes common namespaces used across the application's Razor components, simplifying
/// the development and maintenance of UI and logic files. The imports cover Blazor, routing, authentication, and layout
/// features, enabling consistent access to essential types and services throughout the project. No methods or instances
/// of this class should be used directly.</remarks>
public class _Imports {
    /// <summary>
    /// Empty on purpose; the class exists only to carry shared imports and is never called.
    /// </summary>
    protected void Execute() {}
}
