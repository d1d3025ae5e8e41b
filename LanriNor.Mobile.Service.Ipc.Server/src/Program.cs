/*
 * Starts the IPC server host. Main sets up configuration, file logging through Serilog and the
 * service implementations, then registers IpcServers as a hosted service. IpcServers opens one
 * named-pipe server per contract, and each server resolves a fresh implementation from the
 * container for every connection. Run blocks until the host stops, and the stopping token then
 * ends all pipe servers.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JKang.IpcServiceFramework.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Serilog;
using GalviDex.Base;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Service.Ipc.Server.Services;
using LanriNor.Mobile.Service.Ipc.Server.Settings;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.Ipc.Server
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Using the executable's folder as content root makes configuration files load from
            // beside the program, whatever the current directory is.
            var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { Args = args, ContentRootPath = AppDomain.CurrentDomain.BaseDirectory });
            // dispose: true makes the logging provider dispose the Serilog logger, flushing the
            // file, when the host shuts down.
            builder.Logging.AddSerilog(new LoggerConfiguration().WriteTo.File(SysConsts.IpcLogFile).CreateLogger(), dispose: true);
            builder.Services.Configure<ServerMainSettings>(builder.Configuration.GetSection(ServerMainSettings.ConfigurationSectionName));
            // The factory runs on first resolution, and that one WTDataProvider instance is then
            // shared by all services.
            builder.Services.AddSingleton(_ => WTDataProvider.GetInstance());
            builder.Services.AddTransient<ILanriNorEnvService, LanriNorEnvService>()
                .AddTransient<IReportService, ReportService>()
                .AddTransient<IToolImageService, ToolImageService>()
                .AddHostedService<IpcServers>();
            builder.Build().Run();
        }
    }

    /// <summary>
    /// One pipe per contract, named as the clients of AddLanriNorIpcServices expect.
    /// ILicenseService and IOperationEvaluationService have no implementation and are not served.
    /// </summary>
    internal sealed class IpcServers : BackgroundService
    {
        private readonly IServiceProvider _services;
        private readonly ILogger<IpcServers> _logger;

        public IpcServers(IServiceProvider services, ILogger<IpcServers> logger)
        {
            _services = services;
            _logger = logger;
        }

        /// <summary>
        /// The three servers run concurrently, and the returned task completes only after all of
        /// them have finished.
        /// </summary>
        protected override Task ExecuteAsync(CancellationToken stoppingToken) =>
            Task.WhenAll(Serve<ILanriNorEnvService>(stoppingToken), Serve<IReportService>(stoppingToken), Serve<IToolImageService>(stoppingToken));

        private Task Serve<TContract>(CancellationToken stoppingToken) where TContract : class
        {
            // The pipe name is the contract's type name plus the version and root folder postfix,
            // e.g. "IReportService" followed by ServerConsts.PostfixByVersionAndAppRootFolder.
            var server = new NamedPipeIpcServer<TContract>(typeof(TContract).Name + ServerConsts.PostfixByVersionAndAppRootFolder,
                () => _services.GetRequiredService<TContract>())
            {
                OnError = e => _logger.LogError(e, "IPC connection of {Contract} failed", typeof(TContract).Name)
            };
            _logger.LogInformation("Serving {Contract} on pipe {PipeName}", typeof(TContract).Name, server.PipeName);
            return server.RunAsync(stoppingToken);
        }
    }
}
