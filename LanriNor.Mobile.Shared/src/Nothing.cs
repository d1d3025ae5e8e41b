namespace LanriNor.Mobile.Shared
{
    /// <summary>
    /// The unit value: a result that carries no value on success.
    /// </summary>
    public struct Nothing
    {
    }
}
