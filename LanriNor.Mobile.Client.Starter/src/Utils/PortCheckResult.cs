/*
 * Pairs a PortVerdict with a message, as an immutable record with value equality.
 */
namespace LanriNor.Mobile.Client.Starter.Utils;

public sealed record PortCheckResult(PortVerdict Verdict, string Message);
