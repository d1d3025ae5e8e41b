/*
 * Loads and saves the BarcodeConfig asynchronously with optional cancellation, and exposes
 * OnConfigChanged for subscribers.
 */
using LanriNor.Mobile.Client.Domain.Models.Barcode;

namespace LanriNor.Mobile.Client.Application.Features;

public interface IBarcodeConfigService
{
    event Action? OnConfigChanged;

    Task<BarcodeConfig> GetConfigAsync(CancellationToken cancellationToken = default);

    Task SaveConfigAsync(BarcodeConfig config, CancellationToken cancellationToken = default);
}
