/*
 * Loads and saves the user's barcode configuration through the config API under one fixed key. It
 * keeps the last loaded or saved value in memory and raises a change event after each save
 * completes.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Http.Config;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Domain.Models.Barcode;

namespace LanriNor.Mobile.Client.Infrastructure.Services;

/// <summary>
/// Barcode configuration service backed by the user configuration API
/// </summary>
internal class BarcodeConfigService(IConfigApi configApi) : IBarcodeConfigService
{
    private readonly IConfigApi _configApi = configApi;
    private BarcodeConfig? _cachedConfig;
    private const string ConfigurationKey = "barcode-config";

    public event Action? OnConfigChanged;

    public async Task<BarcodeConfig> GetConfigAsync(CancellationToken cancellationToken = default)
    {
        await _configApi.GetUserConfigAsync<BarcodeConfig>(ConfigurationKey, cancellationToken)
            .ThenDo(config => _cachedConfig = config);

        // A failed load leaves the cache untouched, so the previous value is returned. When
        // nothing was ever cached, a default config is created and cached.
        return _cachedConfig ?? (_cachedConfig = new());
    }

    public async Task SaveConfigAsync(BarcodeConfig config, CancellationToken cancellationToken = default)
    {
        // The cache is set before the call, and the save result is not inspected, so later reads
        // return this config even if saving reports an error.
        _cachedConfig = config;

        await _configApi.SaveUserConfigAsync(ConfigurationKey, new CreateUpdateConfigRequest(config), cancellationToken);
        OnConfigChanged?.Invoke();
    }
}
