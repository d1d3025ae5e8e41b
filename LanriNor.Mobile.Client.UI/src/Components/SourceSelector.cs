/*
 * Chooses whether a tool or a part is the source.
 */
namespace LanriNor.Mobile.Client.UI.Components;

public enum SourceSelector { Tool, Part }
