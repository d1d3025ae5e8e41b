/*
 * Immutable record holding the Username and Password strings of a login call.
 */
namespace LanriNor.Mobile.Client.Application.Http.Authentication;

public record LoginRequest(string Username, string Password);
