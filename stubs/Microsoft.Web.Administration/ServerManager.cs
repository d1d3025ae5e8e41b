/*
 * Holds sites and application pools as plain objects serialised to a JSON file rather than IIS
 * configuration. Start and Stop on sites and pools only change the stored State, so no IIS site or
 * worker process is ever started or stopped. Dispose releases nothing.
 */
using System.Text.Json;

namespace Microsoft.Web.Administration;

[Flags]
public enum SslFlags { None = 0, Sni = 1, CentralCertStore = 2 }

public enum ObjectState { Starting, Started, Stopping, Stopped, Unknown }

public enum ProcessModelIdentityType { LocalSystem, LocalService, NetworkService, SpecificUser, ApplicationPoolIdentity }

/// <summary>Reads the config file on creation and writes it back on CommitChanges, like applicationHost.config.</summary>
public sealed class ServerManager : IDisposable
{
    private sealed class Config
    {
        public SiteCollection Sites { get; set; } = [];
        public ApplicationPoolCollection ApplicationPools { get; set; } = [];
    }

    private readonly string _path;
    private readonly Config _config;

    public ServerManager() : this(Path.Combine(AppContext.BaseDirectory, "applicationHost.json")) { }

    public ServerManager(string applicationHostConfigurationPath)
    {
        _path = applicationHostConfigurationPath;
        _config = File.Exists(_path) ? JsonSerializer.Deserialize<Config>(File.ReadAllText(_path))! : new Config();
    }

    public SiteCollection Sites => _config.Sites;

    public ApplicationPoolCollection ApplicationPools => _config.ApplicationPools;

    public void CommitChanges() => File.WriteAllText(_path, JsonSerializer.Serialize(_config, new JsonSerializerOptions { WriteIndented = true }));

    public void Dispose() { }
}

public class SiteCollection : List<Site>
{
    public Site? this[string name] => Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

    public Site Add(string name, string physicalPath, int port)
    {
        var site = new Site { Name = name, Id = Count == 0 ? 1 : this.Max(s => s.Id) + 1, PhysicalPath = physicalPath };
        site.Bindings.Add($"*:{port}:", "http");
        Add(site);
        return site;
    }
}

public class Site
{
    public string Name { get; set; } = string.Empty;
    public long Id { get; set; }
    public string PhysicalPath { get; set; } = string.Empty;
    public ObjectState State { get; set; } = ObjectState.Stopped;
    public BindingCollection Bindings { get; set; } = [];
    public ApplicationDefaults ApplicationDefaults { get; set; } = new();

    public ObjectState Start() => State = ObjectState.Started;

    public ObjectState Stop() => State = ObjectState.Stopped;
}

public class ApplicationDefaults
{
    public string ApplicationPoolName { get; set; } = string.Empty;
}

public class BindingCollection : List<Binding>
{
    public Binding Add(string bindingInformation, string bindingProtocol)
    {
        var binding = new Binding { BindingInformation = bindingInformation, Protocol = bindingProtocol };
        Add(binding);
        return binding;
    }

    public Binding Add(string bindingInformation, byte[] certificateHash, string certificateStoreName, SslFlags sslFlags)
    {
        var binding = Add(bindingInformation, "https");
        binding.CertificateHash = certificateHash;
        binding.CertificateStoreName = certificateStoreName;
        binding.SslFlags = sslFlags;
        return binding;
    }
}

public class Binding
{
    public string Protocol { get; set; } = string.Empty;
    public string BindingInformation { get; set; } = string.Empty;
    public byte[]? CertificateHash { get; set; }
    public string? CertificateStoreName { get; set; }
    public SslFlags SslFlags { get; set; }
}

public class ApplicationPoolCollection : List<ApplicationPool>
{
    public ApplicationPool? this[string name] => Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

    public ApplicationPool Add(string name)
    {
        var pool = new ApplicationPool { Name = name };
        Add(pool);
        return pool;
    }
}

public class ApplicationPool
{
    public string Name { get; set; } = string.Empty;
    public string ManagedRuntimeVersion { get; set; } = "v4.0";
    public ObjectState State { get; set; } = ObjectState.Stopped;
    public ProcessModel ProcessModel { get; set; } = new();

    public ObjectState Start() => State = ObjectState.Started;

    public ObjectState Stop() => State = ObjectState.Stopped;
}

public class ProcessModel
{
    public ProcessModelIdentityType IdentityType { get; set; } = ProcessModelIdentityType.ApplicationPoolIdentity;
    public string UserName { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
}
