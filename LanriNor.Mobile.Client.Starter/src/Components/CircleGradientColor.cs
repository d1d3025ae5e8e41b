/*
 * Selects which of three gradient colours a circle is drawn with.
 */
namespace LanriNor.Mobile.Client.Starter.Components;

public enum CircleGradientColor {
    Red,
    Green,
    Yellow
}
