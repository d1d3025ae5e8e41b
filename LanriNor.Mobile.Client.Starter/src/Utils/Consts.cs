/*
 * Holds a shared name, the text "Starter" via nameof, for the HTTP client factory.
 */
using System.Security;
using LanriNor.Mobile.Client.Starter.Extensions;

namespace LanriNor.Mobile.Client.Starter.Utils;

public static class Consts {
    public const string HTTP_CLIENT_FACTORY_NAME = nameof(Starter);
}
