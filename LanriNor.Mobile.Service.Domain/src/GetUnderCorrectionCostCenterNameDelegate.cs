/*
 * A parameterless source of another cost center name, also a plain string.
 */
namespace LanriNor.Mobile.Service.Domain;

public delegate string GetUnderCorrectionCostCenterNameDelegate();
