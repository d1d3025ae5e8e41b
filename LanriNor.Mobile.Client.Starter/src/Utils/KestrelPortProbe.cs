/*
 * Tests whether a TCP port can be taken right now by actually binding and listening on a socket,
 * then releasing it. The outcome becomes a verdict with a message. Check turns the host string
 * into one or more endpoints and passes each to TryBindTcp, which converts socket errors into
 * verdicts.
 */
using System.Net;
using System.Net.Sockets;

namespace LanriNor.Mobile.Client.Starter.Utils
{
    public static class KestrelPortProbe
    {
        public static PortCheckResult Check(string host, int port)
        {
            if (port is < 1 or > 65535)
                return new PortCheckResult(PortVerdict.InvalidHostOrPort, "Invalid port (1-65535).");

            // A null host becomes empty. An empty host is neither "localhost" nor a parsable
            // address, so it falls through to the wildcard probes, while "*" is probed as
            // localhost.
            host = (host ?? "").Trim();
            if (string.Equals("*", host, StringComparison.OrdinalIgnoreCase))
                host = "localhost"; 

            if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase))
            {
                var v4 = TryBindTcp(new IPEndPoint(IPAddress.Loopback, port), dualMode: false);
                // IPv6 loopback is skipped as Free where the address family is unsupported, so on
                // an IPv4-only machine the IPv4 result alone decides.
                var v6 = TryBindTcp(new IPEndPoint(IPAddress.IPv6Loopback, port), dualMode: false, ignoreNotSupported: true);
                // The IPv4 failure is returned first when both loopbacks fail.
                if (v4.Verdict != PortVerdict.Free) return v4;
                if (v6.Verdict != PortVerdict.Free) return v6;
                return new PortCheckResult(PortVerdict.Free, "Free (localhost: IPv4+IPv6 loopback).");
            }

            // Only IPv4 literals are bound directly; IPv6 literals and host names go on to the
            // wildcard probes.
            if (IPAddress.TryParse(host, out var ip) && ip.AddressFamily == AddressFamily.InterNetwork)
            {
                return TryBindTcp(new IPEndPoint(ip, port), dualMode: false);
            }

            // With ignoreNotSupported false, a machine without IPv6 gets UnknownError here and the
            // IPv4Any probe still runs.
            var v6any = TryBindTcp(new IPEndPoint(IPAddress.IPv6Any, port), dualMode: true, ignoreNotSupported: false);
            if (v6any.Verdict == PortVerdict.Free)
                return new PortCheckResult(PortVerdict.Free, "Free (wildcard: IPv6Any dual-mode).");

            var v4any = TryBindTcp(new IPEndPoint(IPAddress.Any, port), dualMode: false);
            if (v4any.Verdict == PortVerdict.Free)
                return new PortCheckResult(PortVerdict.Free, "Free (wildcard: IPv4Any).");

            // Reaching here, v4any is not Free, so the IPv4Any failure is what gets returned.
            return v4any.Verdict == PortVerdict.Free ? v6any : v4any;
        }

        private static PortCheckResult TryBindTcp(IPEndPoint endPoint, bool dualMode, bool ignoreNotSupported = false)
        {
            try
            {
                // The using declaration disposes the socket on every return path, so the port is
                // released as soon as the probe ends.
                using var socket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                if (endPoint.AddressFamily == AddressFamily.InterNetworkV6)
                    socket.DualMode = dualMode;

                // Setting ExclusiveAddressUse may throw on some platforms; the error is swallowed
                // so the bind probe still runs.
                try
                {
                    // На Windows ExclusiveAddressUse корисний для “захоплення” порту
                    socket.ExclusiveAddressUse = true;
                }
                catch
                {
                    // ignore - не критично
                }

                socket.Bind(endPoint);
                socket.Listen(backlog: 1);
                return new PortCheckResult(PortVerdict.Free, $"Free: {endPoint.Address}:{endPoint.Port}");
            }
            catch (SocketException ex) when (ignoreNotSupported
                                             && (ex.SocketErrorCode == SocketError.AddressFamilyNotSupported
                                                 || ex.SocketErrorCode == SocketError.OperationNotSupported))
            {
                // This only applies to IPv6 loopback callers, and it is reported as Free so it
                // never blocks the overall verdict.
                return new PortCheckResult(PortVerdict.Free, $"IPv6 not supported here, skipped: {endPoint.Address}:{endPoint.Port}");
            }
            catch (SocketException ex) when (ex.SocketErrorCode == SocketError.AddressAlreadyInUse)
            {
                return new PortCheckResult(PortVerdict.InUse, $"In use: {endPoint.Address}:{endPoint.Port}");
            }
            catch (SocketException ex) when (ex.SocketErrorCode == SocketError.AccessDenied)
            {
                return new PortCheckResult(PortVerdict.AccessDenied, $"No permission to bind: {endPoint.Address}:{endPoint.Port} (AccessDenied).");
            }
            catch (Exception ex)
            {
                // Other SocketException codes also land here, reported only by exception type
                // name.
                return new PortCheckResult(PortVerdict.UnknownError, $"Unknown error {endPoint.Address}:{endPoint.Port}: {ex.GetType().Name}");
            }
        }
    }
}
