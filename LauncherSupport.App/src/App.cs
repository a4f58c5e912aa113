/*
 * Turns command-line arguments into calls on MainOperations and prints each call's result to
 * standard output as one line of JSON. Run builds a System.CommandLine tree on every call:
 * create-directory, fix-permission and delete-settings sit at the root, and drive-info and info
 * sit under the hardware and crash groups. Each handler maps parsed option values onto one
 * MainOperations method, then serializes whatever that method returns through the JsonContext
 * resolver. The parse and handler run synchronously, and the exit code from System.CommandLine is
 * handed back to the caller.
 */
using LauncherSupport.Library.Models;
using LauncherSupport.Library.Models.Commands;
using LauncherSupport.Library.Utils;
using Microsoft.Extensions.Logging;
using System;
using System.CommandLine;
using System.Text;
using System.Text.Json;

namespace LauncherSupport.App;
public class App
{
    /// <summary>
    /// Performs all file, permission, hardware and crash work, so App only parses arguments and
    /// prints results.
    /// </summary>
    private readonly MainOperations _mainOperations;
    private readonly ILogger<App> _logger;

    /// <summary>
    /// Both dependencies are checked here, so the handlers can use the fields without null checks.
    /// </summary>
    public App(ILogger<App> logger, MainOperations mainOperations)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mainOperations = mainOperations ?? throw new ArgumentNullException(nameof(mainOperations));
    }

    public int Run(string[] args)
    {
        // Set console encoding to UTF-8
        Console.OutputEncoding = Encoding.UTF8;

        // Configure JSON serializer options
        var jsonOptions = new JsonSerializerOptions
        {
            TypeInfoResolver = JsonContext.Default
        };

        // Create the root command
        var rootCommand = new RootCommand("Launcher Support CLI");

        // Create the 'create-directory' command
        var createDirectoryCommand = new Command("create-directory", "Creates one or more directories in a specified location.");
        // Repeating the option collects every value into the array, e.g. "--path A --path B" gives
        // ["A", "B"].
        var createDirectoryPathOption = new Option<string[]>("--path", "A list of directory paths. Multiple paths can be provided.");
        createDirectoryCommand.AddOption(createDirectoryPathOption);

        // Handlers are bound by option instance, not by name, so each command reads the value
        // parsed for itself.
        createDirectoryCommand.SetHandler((string[] directoriesPathValue) =>
        {
            var result = _mainOperations.CreateDirectories(directoriesPathValue);
            // Printing one serialized line per invocation lets a calling process read the outcome
            // from stdout.
            Console.WriteLine(JsonSerializer.Serialize(result, jsonOptions));
        }, createDirectoryPathOption);

        rootCommand.Add(createDirectoryCommand);

        // Command to fix permissions
        var fixPermissionCommand = new Command("fix-permission", "Fixes permissions for specified directories to ensure proper access.");
        // This reuses the same option instance that create-directory uses, so changing its name or
        // description changes every command that shares it.
        fixPermissionCommand.AddOption(createDirectoryPathOption);

        fixPermissionCommand.SetHandler((string[] directoriesPathValue) =>
        {
            var result = _mainOperations.FixPermissions(directoriesPathValue);
            Console.WriteLine(JsonSerializer.Serialize(result, jsonOptions));
        }, createDirectoryPathOption);

        rootCommand.Add(fixPermissionCommand);

        // Command to delete local settings
        var deleteLocalSettingsCommand = new Command("delete-settings", "Removes local settings files and folders based on specified options.");
        // This is a separate single-value option that also uses the name --path, so
        // delete-settings takes exactly one directory rather than a list.
        var pathOption = new Option<string>("--path", "The directory path of the game/channel where settings are stored.");
        // For a bool option, the bare flag parses as true and an omitted flag as false; "--shaders
        // false" can also be written out.
        var deleteShaderOption = new Option<bool>("--shaders", "Flag indicating whether shader settings should be deleted. Set to true to remove shader-related settings.");
        var deleteScreenshotOption = new Option<bool>("--screenshots", "Flag indicating whether screenshot settings should be deleted. Set to true to remove screenshot-related settings.");
        var deleteUsersOption = new Option<bool>("--user", "Flag indicating whether user settings should be deleted. Set to true to remove user-specific data.");
        var deleteKeyBindingsOption = new Option<bool>("--keybindings", "Flag indicating whether key bindings should be deleted. Set to true to remove user-defined key bindings.");
        var deletePreferencesOption = new Option<bool>("--preferences", "Flag indicating whether general preferences should be deleted. Set to true to remove preferences settings.");
        var deleteCharactersOption = new Option<bool>("--characters", "Flag indicating whether character-related settings should be deleted. Set to true to remove character-specific data.");

        deleteLocalSettingsCommand.AddOption(pathOption);
        deleteLocalSettingsCommand.AddOption(deleteShaderOption);
        deleteLocalSettingsCommand.AddOption(deleteScreenshotOption);
        deleteLocalSettingsCommand.AddOption(deleteUsersOption);
        deleteLocalSettingsCommand.AddOption(deleteKeyBindingsOption);
        deleteLocalSettingsCommand.AddOption(deletePreferencesOption);
        deleteLocalSettingsCommand.AddOption(deleteCharactersOption);

        // Lambda parameters are filled in the order of the options listed after the lambda, so
        // reordering either list silently swaps which setting each flag controls.
        deleteLocalSettingsCommand.SetHandler((directoryPathValue, deleteShadersValue, deleteScreenshotsValue, deleteUsersValue, deleteKeyBindingsValue, deletePreferencesValue, deleteCharactersValue) =>
        {
            // The arguments must stay in the constructor's parameter order, because the six bools
            // can't be told apart by type.
            var deleteLocalSettingsCommand = new DeleteLocalSettingsCommand(
                directoryPathValue,
                deleteShadersValue,
                deleteScreenshotsValue,
                deleteUsersValue,
                deleteKeyBindingsValue,
                deletePreferencesValue,
                deleteCharactersValue
                );
            var result = _mainOperations.DeleteLocalSettings(deleteLocalSettingsCommand);
            Console.WriteLine(JsonSerializer.Serialize(result, jsonOptions));
        }, pathOption, deleteShaderOption, deleteScreenshotOption, deleteUsersOption, deleteKeyBindingsOption, deletePreferencesOption, deleteCharactersOption);

        rootCommand.Add(deleteLocalSettingsCommand);

        // Command for hardware management
        var hardwareCommand = new Command("hardware", "Manage hardware of the user.");
        // This group has no handler; its subcommands are reached as, for example, "hardware
        // drive-info --path D:\".
        rootCommand.Add(hardwareCommand);

        var getHardwareStoragesCommand = new Command("drive-info", "Request information about one or more specific disk drives (local or network).");
        // This is the shared string[] --path option, so several drives can be queried in one call.
        getHardwareStoragesCommand.AddOption(createDirectoryPathOption);
        getHardwareStoragesCommand.SetHandler((string[] directoriesPathValue) =>
        {
            var result = _mainOperations.HardwareDriveInfo(directoriesPathValue);
            Console.WriteLine(JsonSerializer.Serialize(result, jsonOptions));
        }, createDirectoryPathOption);

        hardwareCommand.Add(getHardwareStoragesCommand);

        // Command for crash information management
        var crashCommand = new Command("crash", "Manage Star Citizen crash information.");
        rootCommand.Add(crashCommand);

        var getCrashInfoCommand = new Command("info", "Retrieves the crash digest ID from Star Citizen's build.info file.");
        // The command takes no options, and GetCrashInfo reads no input passed from the command
        // line.
        getCrashInfoCommand.SetHandler(() =>
        {
            var result = _mainOperations.GetCrashInfo();
            Console.WriteLine(JsonSerializer.Serialize(result, jsonOptions));
        });

        crashCommand.Add(getCrashInfoCommand);

        // Invoke the command handler
        var exitCode = rootCommand.InvokeAsync(args).Result;

        // The message is logged after every invocation, including ones that ended in a parse
        // error.
        _logger.LogInformation("Application ended.");
        // Program returns this value from Main as the process exit code.
        return exitCode;
    }
}
