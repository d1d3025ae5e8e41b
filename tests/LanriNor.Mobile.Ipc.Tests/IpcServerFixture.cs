/*
 * Starts the IPC server's copied build under mono and stops it again. The constructor copies the
 * binaries, seeds a temporary SQLite database, and only then starts the server and pings it until
 * it answers, so the server runs fresh binaries and finds its tables. Dispose kills the server and
 * deletes the folder. Without mono nothing starts, and tests that carry the attributes below are
 * skipped.
 */
using System.Diagnostics;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Shared;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Mobile.Ipc.Tests;

/// <summary>
/// Runs the IPC server's build output under mono from bin/&lt;Configuration&gt;/Server.LanriNorIpcServer, beside this
/// test's own folder, so both share the app root the pipe names are made from. Its database is a temporary
/// SQLite file with the tables the jobs read.
/// </summary>
public sealed class IpcServerFixture : IDisposable
{
    /// <summary>
    /// An unset PATH gives one empty entry, so in that case only a file named mono in the current
    /// directory counts.
    /// </summary>
    public static readonly bool HasMono = (Environment.GetEnvironmentVariable("PATH") ?? "")
        .Split(Path.PathSeparator).Any(dir => File.Exists(Path.Combine(dir, "mono")));

    public readonly string Folder = Directory.CreateTempSubdirectory("lanrinor-ipc-").FullName;
    public readonly IServiceProvider Services = new ServiceCollection().AddLanriNorIpcServices().BuildServiceProvider();
    private readonly Process _server;

    public IpcServerFixture()
    {
        if (!HasMono) return;
        // Trimming the trailing separator makes GetDirectoryName return the parent, so from
        // …/bin/Debug/net8.0/ the configuration becomes Debug.
        var testBin = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        var configuration = Path.GetFileName(Path.GetDirectoryName(testBin))!;
        // Five levels up from bin/<Configuration>/<framework> leaves the tests folder and leads to
        // the server project's net48 output for the same configuration.
        var build = Path.GetFullPath(Path.Combine(testBin, "../../../../../LanriNor.Mobile.Service.Ipc.Server/bin", configuration, "net48"));
        var serverDir = Path.GetFullPath(Path.Combine(testBin, "..", SysConsts.IpcServerInstallationFolder));
        // Subfolders are kept and older copies are overwritten; File.Copy does not create folders,
        // so CreateDirectory runs first.
        foreach (var file in Directory.GetFiles(build, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(serverDir, Path.GetRelativePath(build, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target)!);
            File.Copy(file, target, true);
        }

        var db = Path.Combine(Folder, "lanrinor.db");
        Directory.CreateDirectory(Path.Combine(Folder, "UserReports", "6-Stock"));
        File.WriteAllText(Path.Combine(Folder, "UserReports", "6-Stock", "Mine.mrt"), "<StiSerializer />");
        using (var connection = new SqliteConnection("Data Source=" + db))
        {
            connection.Open();
            using var command = connection.CreateCommand();
            // The rows serve the tests: the key Main.Form1.btnOk, actions 1 and 2 for the report
            // and 3 to be left out, and DefUserReports pointing at the UserReports folder that
            // holds Mine.mrt.
            command.CommandText = $"""
                CREATE TABLE Translations (Application TEXT, Object TEXT, Name TEXT, Caption TEXT);
                CREATE TABLE AppUsers (AppUserId INTEGER PRIMARY KEY, Name TEXT);
                CREATE TABLE WTDIDList (WTGUID TEXT, ID INT, AppUserId INT, PTS DATETIME, PRIMARY KEY (WTGUID, ID));
                CREATE TABLE Actions (Nr INTEGER PRIMARY KEY, PartId INT, Value INT, Text TEXT);
                CREATE TABLE DataPaths (Nr INTEGER PRIMARY KEY, DPName TEXT, DataPath TEXT);
                INSERT INTO Translations VALUES ('Main', 'Form1', 'btnOk', 'OK');
                INSERT INTO AppUsers VALUES (7, 'reporter');
                INSERT INTO Actions VALUES (1, 10, 5, 'Taken out'), (2, 10, 3, 'Given back'), (3, 11, 9, 'Not asked for');
                INSERT INTO DataPaths VALUES (1, 'DefUserReports', '{Path.Combine(Folder, "UserReports")}');
                """;
            command.ExecuteNonQuery();
        }
        // Pooled connections would keep the file open in this process; clearing the pools releases
        // it.
        SqliteConnection.ClearAllPools();

        var start = new ProcessStartInfo("mono", "LanriNor.Mobile.Service.Ipc.Server.exe") { WorkingDirectory = serverDir, RedirectStandardOutput = true };
        start.Environment["LANRINOR_SQLITE_DB"] = db;
        _server = Process.Start(start)!;
        // Reading the redirected output, even into an empty handler, keeps the pipe from filling
        // and stalling the server's writes.
        _server.OutputDataReceived += (_, _) => { };
        _server.BeginOutputReadLine();
        var env = Services.GetRequiredService<ILanriNorEnvService>();
        // At most 31 pings: failures at tries 0 to 29 wait 500 ms and retry, while the 31st
        // failure, or one after the server has exited, fails the fixture.
        for (var tries = 0; ; tries++)
        {
            try { env.Ping(); break; }
            catch (AggregateException) when (tries < 30 && !_server.HasExited) { Thread.Sleep(500); }
        }
    }

    public void Dispose()
    {
        // _server is null without mono, and Kill(true) also ends child processes.
        if (_server is { HasExited: false }) _server.Kill(true);
        _server?.WaitForExit();
        Directory.Delete(Folder, true);
    }
}

/// <summary>
/// xUnit reads Skip when it discovers a test, so without mono these tests are reported as skipped
/// instead of failing in the fixture.
/// </summary>
public sealed class MonoFactAttribute : FactAttribute
{
    public MonoFactAttribute()
    {
        if (!IpcServerFixture.HasMono) Skip = "mono is not installed (apt-get install mono-runtime …, see README): the IPC server runs under mono";
    }
}

public sealed class MonoTheoryAttribute : TheoryAttribute
{
    public MonoTheoryAttribute()
    {
        if (!IpcServerFixture.HasMono) Skip = "mono is not installed (apt-get install mono-runtime …, see README): the IPC server runs under mono";
    }
}
