using System.Diagnostics;
using System.Text.Json;
using LauncherSupport.Library.Configurations.Extensions;
using LauncherSupport.Library.Managers;
using Microsoft.Extensions.DependencyInjection;

namespace LauncherSupport.Tests;

/// <summary>
/// Runs the built program in a child process, as the launcher does, with LocalApplicationData
/// (XDG_DATA_HOME) pointed at a temporary folder that is removed after each test.
/// </summary>
public abstract class AppTestBase : IDisposable
{
    protected string Root { get; } = Directory.CreateTempSubdirectory("launcher-support-").FullName;
    protected string DataHome => Path.Combine(Root, "data");

    protected AppTestBase()
    {
        Directory.CreateDirectory(DataHome);
    }

    /// <summary>The game folder and its crash folder under DataHome, as GameFileManager.SetGlobalPath names them.</summary>
    protected (string GameFolder, string CrashFolder) GlobalFolders()
    {
        var gameFileManager = new ServiceCollection().AddLauncherSupport().BuildServiceProvider().GetRequiredService<GameFileManager>();
        gameFileManager.SetGlobalPath();
        var gameFolder = Path.Combine(DataHome, Path.GetFileName(gameFileManager.ShadersFolder));
        return (gameFolder, Path.Combine(gameFolder, Path.GetFileName(gameFileManager.CrashFolder)));
    }

    protected (int ExitCode, string Output) RunApp(params string[] args)
    {
        var startInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "LauncherSupport.App.dll"));
        foreach (var arg in args)
            startInfo.ArgumentList.Add(arg);
        startInfo.Environment["XDG_DATA_HOME"] = DataHome;

        using var process = Process.Start(startInfo)!;
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output);
    }

    /// <summary>Runs a command and parses the one JSON Result line that it prints.</summary>
    protected JsonElement Run(params string[] args)
    {
        return JsonDocument.Parse(RunApp(args).Output).RootElement;
    }

    protected static void AssertFailure(JsonElement result, string payload)
    {
        Assert.False(result.GetProperty("IsSuccess").GetBoolean());
        Assert.Equal(payload, result.GetProperty("Payload").GetString());
    }

    public void Dispose()
    {
        Directory.Delete(Root, true);
    }
}
