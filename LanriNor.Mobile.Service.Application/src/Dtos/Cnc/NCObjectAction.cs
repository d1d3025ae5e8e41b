namespace LanriNor.Mobile.Service.Application.Dtos.Cnc
{
    /// <summary>
    /// Defines the supported actions that can be performed on NC (Numerical Control) objects within the automation system.
    /// </summary>
    /// <remarks>Each value of the NCObjectAction enumeration corresponds to a specific operation related to
    /// NC object management, such as modification, retrieval, printing, or comparison.</remarks>
    public enum NCObjectAction
    {
        /// <summary>
        /// Values are explicit and have gaps (no 9, 11 or 12), so the numbers are part of the
        /// contract and must not be renumbered or compacted.
        /// </summary>
        Modify = 1,
        Save = 2,
        Retrieve = 3,
        Output = 4,
        Copy = 5,
        Delete = 6,
        Print = 7,
        Assign = 8,
        Enter = 10,
        Rename = 13,
        Special = 14,
        Compare = 15
    }
}
