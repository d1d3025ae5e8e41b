using Serilog.Configuration;

namespace Serilog;

public static class PersistentFileLoggerConfigurationExtensions
{
    public static LoggerConfiguration PersistentFile(this LoggerSinkConfiguration sinkConfiguration, string path, string outputTemplate,
        long? fileSizeLimitBytes, bool rollOnFileSizeLimit, int? retainedFileCountLimit) =>
        sinkConfiguration.File(path, outputTemplate: outputTemplate, fileSizeLimitBytes: fileSizeLimitBytes,
            rollOnFileSizeLimit: rollOnFileSizeLimit, retainedFileCountLimit: retainedFileCountLimit);
}
