// Stand-in for Forge.Wasm.BrowserStorages: ILocalStorageServiceAsync and its registration, handed on to Blazored.LocalStorage.
using Blazored.LocalStorage;
using Forge.Wasm.BrowserStorages.Services.Abstraction;
using Microsoft.Extensions.DependencyInjection;

namespace Forge.Wasm.BrowserStorages.Services.Abstraction
{
    public interface ILocalStorageServiceAsync
    {
        Task<T?> GetAsync<T>(string key);

        Task SetAsync<T>(string key, T data);

        Task RemoveAsync(string key);
    }
}

namespace Forge.Wasm.BrowserStorages.Services.LocalStorage
{
    internal sealed class LocalStorageServiceAsync(ILocalStorageService storage) : ILocalStorageServiceAsync
    {
        public async Task<T?> GetAsync<T>(string key) => await storage.GetItemAsync<T>(key);

        public async Task SetAsync<T>(string key, T data) => await storage.SetItemAsync(key, data);

        public async Task RemoveAsync(string key) => await storage.RemoveItemAsync(key);
    }

    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddForgeLocalStorageAsyncOnly(this IServiceCollection services) =>
            services.AddBlazoredLocalStorage().AddScoped<ILocalStorageServiceAsync, LocalStorageServiceAsync>();
    }
}
