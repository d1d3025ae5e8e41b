/*
 * Wires the IPC contracts into dependency injection and supplies the local wrappers that forward
 * each call over a named pipe. AddLanriNorIpcServices registers one named-pipe client per
 * contract, then binds each interface to an internal scoped wrapper. Each wrapper asks its factory
 * for a client by the same name that was used at registration. The synchronous wrappers block on
 * the task's Result, while the image wrapper hands the task back to the caller.
 */
using JKang.IpcServiceFramework.Client;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Settings;

namespace Microsoft.Extensions.DependencyInjection;

public static class LanriNorServices
{
    public static IServiceCollection AddLanriNorIpcServices(this IServiceCollection services)
    {
        // Each client is registered under the bare interface name, which the wrappers later pass
        // to CreateClient. Its pipe name is that name plus
        // ServerConsts.PostfixByVersionAndAppRootFolder, so the server must listen on the same
        // suffixed name.
        services.AddNamedPipeIpcClient<ILicenseService>(
                "ILicenseService",
    "ILicenseService" + ServerConsts.PostfixByVersionAndAppRootFolder)
    .AddNamedPipeIpcClient<ILanriNorEnvService>(
        "ILanriNorEnvService",
        "ILanriNorEnvService" + ServerConsts.PostfixByVersionAndAppRootFolder)
    .AddNamedPipeIpcClient<IToolImageService>(
    "IToolImageService",
    "IToolImageService" + ServerConsts.PostfixByVersionAndAppRootFolder)
    .AddNamedPipeIpcClient<IOperationEvaluationService>(
        "IOperationEvaluationService",
        "IOperationEvaluationService" + ServerConsts.PostfixByVersionAndAppRootFolder)
    .AddNamedPipeIpcClient<IReportService>(
        "IReportService",
        "IReportService" + ServerConsts.PostfixByVersionAndAppRootFolder)
    ;

        // With a scoped lifetime, each scope gets its own wrapper, and so its own client created
        // in that wrapper's constructor.
        services.AddScoped<ILicenseService, LicenseService>()
        .AddScoped<ILanriNorEnvService, LanriNorEnvService>()
        .AddScoped<IToolImageService, ToolImageService>()
        .AddScoped<IOperationEvaluationService, OperationEvaluationService>()
        .AddScoped<IReportService, ReportService>();

        return services;
    }

    [Obsolete("Belongs to Old F#")]
    internal sealed class LicenseService : ILicenseService
    {
        readonly IIpcClient<ILicenseService> _svc;
        /// <summary>
        /// This string must match the name given to AddNamedPipeIpcClient above for the client to
        /// use the pipe configured there.
        /// </summary>
        public LicenseService(IIpcClientFactory<ILicenseService> factory)
            => _svc = factory.CreateClient("ILicenseService");

        [Obsolete("Belongs to Old F#")]
        public bool OccupyLicense(LicenseTypes licenseTypes)
            => _svc.InvokeAsync(x => x.OccupyLicense(licenseTypes))
                     .Result;

        [Obsolete("Belongs to Old F#")]
        public bool ReleaseLicense(LicenseTypes licenseTypes)
            => _svc.InvokeAsync(x => x.ReleaseLicense(licenseTypes))
                     .Result;
    }

    /// <summary>
    /// Wraps the environment contract, and its obsolete attributes repeat those on the interface
    /// members.
    /// </summary>
    internal sealed class LanriNorEnvService : ILanriNorEnvService
    {
        readonly IIpcClient<ILanriNorEnvService> _svc;
        public LanriNorEnvService(IIpcClientFactory<ILanriNorEnvService> factory)
            => _svc = factory.CreateClient("ILanriNorEnvService");

        /// <summary>
        /// Every member of this wrapper forwards the request object unchanged through InvokeAsync
        /// and blocks for the reply the same way.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetTranslations(GetLangRequest request)
            => _svc.InvokeAsync(x => x.GetTranslations(request))
                .Result;

        public Result<Nothing, string> Ping()
            => _svc.InvokeAsync(x => x.Ping())
            .Result;

        [Obsolete("Belongs to Old F#")]
        public Result<Nothing, string> RegisterWTComp()
            => _svc.InvokeAsync(svc => svc.RegisterWTComp())
            .Result;

        [Obsolete("Belongs to Old F#")]
        public Result<Nothing, string> RelinkDb()
            => _svc.InvokeAsync(svc => svc.RelinkDb())
            .Result;

        [Obsolete("Belongs to Old F#")]
        public Result<Nothing, string> UnRegisterWTComp()
            => _svc.InvokeAsync(svc => svc.UnRegisterWTComp())
            .Result;

        [Obsolete("Belongs to Old F#")]
        public Result<string, string> DefaultDashboardsDir()
            => _svc.InvokeAsync(x => x.DefaultDashboardsDir())
            .Result;

        public Result<Nothing, string> Login(LoginRequest request) =>
            _svc.InvokeAsync(x => x.Login(request)).Result;

        public Result<Nothing, string> UpdateUserReportsDir(UserFolders userFolders) =>
            _svc.InvokeAsync(x => x.UpdateUserReportsDir(userFolders)).Result;
    }

    internal sealed class ReportService : IReportService
    {
        readonly IIpcClient<IReportService> _svc;
        public ReportService(IIpcClientFactory<IReportService> factory) 
            => _svc = factory.CreateClient("IReportService");

        /// <summary>
        /// Both report calls pass the request object through unchanged and block on Result like the
        /// other synchronous wrappers.
        /// </summary>
        public Result<GenerateReportResponse, string> GenerateReport(GenerateReportRequest req) 
            => _svc.InvokeAsync(x => x.GenerateReport(req)).Result;

        public Result<string[], string> GetReportTemplates(GetReportTemplatesRequest req) 
            => _svc.InvokeAsync(x => x.GetReportTemplates(req)).Result;
    }

    [Obsolete("Belongs to Old F#")]
    internal sealed class OperationEvaluationService : IOperationEvaluationService
    {
        readonly IIpcClient<IOperationEvaluationService> _svc;
        public OperationEvaluationService(IIpcClientFactory<IOperationEvaluationService> factory)
            => _svc = factory.CreateClient("IOperationEvaluationService");

        [Obsolete("Belongs to Old F#")]
        public Result<EvaluationResponse, string> Evaluate(EvaluationRequest request) =>
            _svc.InvokeAsync(svc => svc.Evaluate(request))
                .Result;
    }

   internal sealed class ToolImageService : IToolImageService
    {
        readonly IIpcClient<IToolImageService> svc;
        public ToolImageService(IIpcClientFactory<IToolImageService> factory) => 
            svc = factory.CreateClient("IToolImageService");

        /// <summary>
        /// Returns the task from InvokeAsync as it is, so the caller awaits the reply instead of
        /// blocking here.
        /// </summary>
        public Task<byte[]> ConvertDrawingToJpgAsync(ConvertDrawingToJpgReq request) => 
            svc.InvokeAsync(x => x.ConvertDrawingToJpgAsync(request));

        public Task<byte[]> ConvertImageToDrawingAsync(ConvertImageToDrawingReq request) => 
            svc.InvokeAsync(x => x.ConvertImageToDrawingAsync(request));
    }
}
