/*
 * Outcomes of checking a host and port: free, in use, or a failure reason.
 */
namespace LanriNor.Mobile.Client.Starter.Utils;

public enum PortVerdict {
    Free,
    InUse,
    AccessDenied,
    InvalidHostOrPort,
    UnknownError
}
