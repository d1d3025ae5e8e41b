/*
 * Broadcasts a notification from the calling user to two audiences: clients connected through the
 * SignalR hub, tracked by the connection registry, and users served by the notification
 * dispatcher. For each audience the controller builds a set of user ids to leave out, starting
 * with the sender and adding every candidate whose stored booking-notification setting is off,
 * then sends to everyone else. Both audiences get the same message instance, stamped once with the
 * UTC time. The setting check runs one account lookup and one config lookup per candidate user,
 * one after another.
 */
using System.Security.Claims;
using System.Text.Json;
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Client.Application.Features.Notifications;
using LanriNor.Mobile.Service.Application.Notifications;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Notifications;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.SmartBooker;
using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

[ApiExplorerSettings(IgnoreApi = true)]
public sealed class NotificationsController : ApiControllerBase
{
    private readonly ILogger<NotificationsController> _logger;
    private readonly IHubContext<NotificationHub, INotificationClient> _hubContext;
    private readonly IWasmUsersConnectionRegistry _wasmUsersConnectionRegistry;
    private readonly INotificationDispatcher _notificationDispatcher;
    private readonly IConfigService _configService;
    private readonly IAccountService _accountService;

    public NotificationsController(
        ILogger<NotificationsController> logger,
        IHubContext<NotificationHub, INotificationClient> hubContext,
        IWasmUsersConnectionRegistry connectionRegistry,
        INotificationDispatcher notificationDispatcher,
        IConfigService configService,
        IAccountService accountService)
    {
        _logger = logger;
        _hubContext = hubContext;
        _wasmUsersConnectionRegistry = connectionRegistry;
        _notificationDispatcher = notificationDispatcher;
        _configService = configService;
        _accountService = accountService;
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpPost("broadcast")]
    public async Task<ActionResult> BroadcastAsync([FromBody] NotificationRequest request, CancellationToken cancellationToken = default)
    {
        // Only the two listed kinds are accepted; any other kind gets 400 before the caller's
        // identity is even read.
        if (request.Kind is not NotificationKind.Normal and not NotificationKind.LoadingCompleted)
        {
            return BadRequest("The notification id must be 0 or 1.");
        }

        // The sender comes from the NameIdentifier claim and must parse as an int; a missing,
        // blank or non-numeric claim yields 401.
        var senderUserId = User.FindFirstValue(ClaimTypes.NameIdentifier);
        if (string.IsNullOrWhiteSpace(senderUserId) || !int.TryParse(senderUserId, out var senderUserIdInt))
        {
            return Unauthorized();
        }

        var allBlazorAssemblyClientUsers = _wasmUsersConnectionRegistry.GetUserIds(senderUserIdInt);
        // The sender is excluded from the start so they do not receive their own broadcast over
        // the hub.
        var restrictedUserIds = new HashSet<int> { senderUserIdInt };
        await FilterUsersBySmartBookerAsync(allBlazorAssemblyClientUsers, restrictedUserIds, cancellationToken);
        // The hub excludes by connection, so the excluded user ids are turned into the connection
        // ids to skip.
        var restrictedConnectionIds = _wasmUsersConnectionRegistry.GetRestrictedConnectionIds(restrictedUserIds);
        var notificationMessage = new NotificationMessage(request.Kind, request.MessageId, senderUserIdInt, DateTimeOffset.UtcNow);
        // AllExcept sends to every hub connection not in the list, so connections whose users were
        // not among the candidates still receive the message.
        await _hubContext.Clients.AllExcept(restrictedConnectionIds).ReceiveNotification(notificationMessage);

        var allBlazorServerUsers = _notificationDispatcher.GetUserIds(senderUserIdInt);
        // Exclusions restart with only the sender for the dispatcher audience, whose candidates
        // are checked on their own.
        restrictedUserIds = [senderUserIdInt];
        await FilterUsersBySmartBookerAsync(allBlazorServerUsers, restrictedUserIds, cancellationToken);
        // Unlike the hub path, the dispatcher gets an explicit recipient list: candidates minus
        // exclusions.
        var users = allBlazorServerUsers.Except(restrictedUserIds).ToList();
        await _notificationDispatcher.BroadcastAsync(notificationMessage, users);

        // The logged excluded count covers hub connections only, not dispatcher users.
        if (_logger.IsEnabled(LogLevel.Information))
        {
            _logger.LogInformation(
                "Notification {NotificationKind} with MessageId {MessageId} broadcast by {SenderUserId}. Excluded {ExcludedConnectionCount} connection(s).",
                request.Kind,
                request.MessageId,
                senderUserId,
                restrictedConnectionIds.Count);
        }

        return NoContent();
    }

    /// <summary>
    /// Adds to restrictedUserIds every user in allUserIds whose SmartBooker config disallows
    /// booking notifications; the caller's set is mutated and nothing is returned.
    /// </summary>
    private async Task FilterUsersBySmartBookerAsync(IEnumerable<int> allUserIds, HashSet<int> restrictedUserIds, CancellationToken cancellationToken)
    {
        foreach (var userId in allUserIds)
        {
            // ThenDoAsync runs only when the account lookup succeeds, so a user whose account
            // cannot be loaded is not excluded.
            await _accountService.GetUserAsync(userId, cancellationToken)
                .ThenDoAsync(async user =>
                {
                    // A failed config read, a blank value, or JSON that deserializes to null all
                    // fall back to a default SmartBookerUserConfig, so the default's
                    // AllowBookingNotifications decides those users.
                    await _configService.GetUserConfigAsync(user.Name, SysConsts.SmartBookerUserConfigKey, cancellationToken)
                    .Then(data => !string.IsNullOrWhiteSpace(data)
                        ? JsonSerializer.Deserialize<SmartBookerUserConfig>(data) ?? new SmartBookerUserConfig()
                        : new SmartBookerUserConfig())
                    .Else(_ => new SmartBookerUserConfig())
                    .ThenDo(smartBookerUserConfig =>
                    {
                        if (!smartBookerUserConfig.AllowBookingNotifications)
                        {
                            restrictedUserIds.Add(userId);
                        }
                    });
                });
        }
    }
}
