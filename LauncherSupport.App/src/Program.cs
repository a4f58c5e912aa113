using LauncherSupport.Library.Configurations.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System.Threading.Tasks;

namespace LauncherSupport.App;
internal class Program
{
    /// <summary>
    /// Returns the exit code that App.Run gets from System.CommandLine, non-zero for a usage error.
    /// </summary>
    static async Task<int> Main(string[] args)
    {
        var host = CreateHostBuilder().Build();

        try
        {
            // The host is started so hosted services and logging are running before the command
            // runs.
            await host.StartAsync();

            var exitCode = host.Services
                .GetRequiredService<App>()
                .Run(args);

            await host.StopAsync();
            return exitCode;
        }
        finally
        {
            host?.Dispose();
        }
    }

    private static IHostBuilder CreateHostBuilder()
    {
        return Host.CreateDefaultBuilder()
            .ConfigureServices((context, services) =>
            {
                // Transient, so each GetRequiredService call builds a new App with its
                // dependencies injected.
                services.AddTransient<App>();
                services
                    .AddLauncherSupport(); // Register services from the Library project here.
            });
    }
}
