/*
 * A parameterless source of a cost center name, returned as a plain string.
 */
namespace LanriNor.Mobile.Service.Domain;

public delegate string GetSpentCostCenterNameDelegate();
